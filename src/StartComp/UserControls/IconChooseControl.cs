/*
 * Lets the user pick one icon inside a file as a path plus an index. Browsing sets the path and
 * resets the index to 0. IconFileTextChanged then rebuilds the image list and list view from
 * indexes 0, 1, 2 and so on until the extractor returns null. Selecting one list item copies its
 * position into the index box. ChosenIcon joins the two boxes, and the OK and Cancel footer
 * buttons only ask the host, through RequestCloseHandler, to close with that result.
 */
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserControls.Base;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace StartComp.UserControls
{
    /// <summary>
    /// Picks an icon as file and index; the list shows the icons the file holds.
    /// </summary>
    public sealed partial class IconChooseControl : RequestCloseControl
    {
        public IconChooseControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// "file,index", the form ExtractIcon.GetIconFromFileWithIndex reads.
        /// </summary>
        public string ChosenIcon
        {
            // The cast drops any fraction of the numeric box's decimal value, so a path C:\a.dll
            // with index 3 gives "C:\a.dll,3".
            get { return StrHlp.FormatCC("{0},{1}", this.tbIconFile.Text, (int)this.nudIconIndex.Value); }
        }

        protected override void FooterRightLeftClicked(object sender, EventArgs e)
        {
            // With no handler attached, the click does nothing and the control stays open.
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.OK));
            }
        }

        protected override void FooterRightRightClicked(object sender, EventArgs e)
        {
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.Cancel));
            }
        }

        protected override void InitializeControlConfig()
        {
            this.ControlConfig = new RequestCloseControlConfig();

            this.ControlConfig.IsFooterRightLeftVisible = true;
            this.ControlConfig.FooterRightLeftText = Resources.btnOk;

            this.ControlConfig.IsFooterRightRightVisible = true;
            this.ControlConfig.FooterRightRightText = Resources.btnCancel;
        }

        private void BrowseClicked(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = Resources.openApplicationExe;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.tbIconFile.Text = openFileDialog.FileName;
                    // Resets the index so that one chosen for the previous file is not carried
                    // over to the new one.
                    this.nudIconIndex.Value = 0;
                }
            }
        }

        /// <summary>
        /// Lists the icons of the file, index by index, until the file has no more.
        /// </summary>
        private void IconFileTextChanged(object sender, EventArgs e)
        {
            // Both are cleared together so that list item n keeps using image n.
            this.lvIcons.Items.Clear();
            this.ilIcons.Images.Clear();

            // A path that does not exist leaves the list empty.
            if (File.Exists(this.tbIconFile.Text))
            {
                Icon icon;
                // Stops at the first null, so a file without icons leaves the list empty.
                for (int index = 0; (icon = ExtractIcon.GetIconFromFileWithIndex(StrHlp.FormatCC("{0},{1}", this.tbIconFile.Text, index))) != null; index++)
                {
                    // The icon is disposed once ToBitmap has made the bitmap that the image list
                    // keeps.
                    using (icon)
                    {
                        this.ilIcons.Images.Add(icon.ToBitmap());
                    }
                    this.lvIcons.Items.Add(index.ToString(CultureInfo.CurrentCulture), index);
                }
            }
        }

        private void IconsSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a single selection is copied; clearing the selection leaves the index box as it
            // was. The item's position equals its icon index because the items were added in index
            // order.
            if (this.lvIcons.SelectedIndices.Count == 1)
            {
                this.nudIconIndex.Value = this.lvIcons.SelectedIndices[0];
            }
        }
    }
}
