using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the ContextMenu of the Devices CommandLink.
    /// Parent: CommandPane.
    /// </summary>
    public class ContextMenuDevices : ContextMenuView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuDevices"/> class.
        /// </summary>
        /// <param name="listView">Handle listview.</param>
		public ContextMenuDevices(ListView listView)
			: base(listView)
		{
			// Exchange the base implementation names.
            ColumnTwoName = StartComp.Properties.Resources.freeSpace;
            // Column one keeps the base name; these must be set before AddViewAndSortMenuItems,
            // which captures names when it creates items.
            ColumnThreeName = StartComp.Properties.Resources.totalSize;
		}
    }
}
