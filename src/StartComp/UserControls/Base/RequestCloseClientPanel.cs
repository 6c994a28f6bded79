/*
 * A panel that adds itself to the child controls of whichever panel is assigned as its parent.
 */
using System.Windows.Forms;

namespace StartComp.UserControls.Base
{
    public sealed class RequestCloseClientPanel : Panel
    {
        private Panel parentPanel;


        public Panel ParentPanel
        {
            get { return parentPanel; }
            set {
                parentPanel = value;
                // Adding to a new parent's Controls moves this panel there; assigning null throws.
                parentPanel.Controls.Add(this);
            }
        }
    }
}
