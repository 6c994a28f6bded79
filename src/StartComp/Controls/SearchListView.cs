/*
 * Combines a list view above a search box into one control: a one-column table holds each in its
 * own white panel, and the list row takes all the height left over after the fixed-height search
 * row. Callers fill and read the inner controls directly through properties, and the search box's
 * text-change event is exposed as this control's own event. ShowOverlay lays a gray
 * TransparentPanel over each inner control and HideOverlay removes both, so the two overlay fields
 * are always set and cleared as a pair.
 */
using System;
using System.Windows.Forms;

using StartComp.Tools;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for <see cref="SearchListView"/> controls.
    /// </summary>
    public sealed class SearchListView : Control
    {
        /// <summary>
        /// Layout tree: this control holds the table, the table holds the two parent panels, and
        /// each panel holds one inner control.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel;
        private Panel listViewParentPanel, searchBoxParentPanel;
        private ListViewEx listView;
        private SearchBox searchBox;
        /// <summary>
        /// Both are null while no overlay is shown, and ShowOverlay and HideOverlay make them
        /// non-null or null together.
        /// </summary>
        private TransparentPanel listViewOverlayPanel, searchBoxOverlayPanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchListView"/> class.
        /// </summary>
        public SearchListView()
        {
            // Layout is suspended while the tree is built, so the many property changes below do
            // not each start a layout pass.
            SuspendLayout();

            tableLayoutPanel = new TableLayoutPanel();
            listViewParentPanel = new Panel();
            searchBoxParentPanel = new Panel();
            listView = new ListViewEx();
            searchBox = new SearchBox();

            tableLayoutPanel.Controls.Add(listViewParentPanel, 0, 0);
            tableLayoutPanel.Controls.Add(searchBoxParentPanel, 0, 1);
            tableLayoutPanel.BackColor = System.Drawing.Color.Black;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel.Margin = new Padding(0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // Row 0 gets the 100 percent share, which is whatever height remains after row 1's
            // absolute height from DpiHlp.CalcHeight(23). If that call returned 23, a table 170
            // high would give the list row 147.
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, DpiHlp.CalcHeight(23)));
            tableLayoutPanel.Size = new System.Drawing.Size(150, 170);
            tableLayoutPanel.TabIndex = 0;

            listViewParentPanel.Controls.Add(listView);
            listViewParentPanel.BackColor = System.Drawing.Color.White;
            listViewParentPanel.Dock = DockStyle.Fill;
            listViewParentPanel.Margin = new Padding(0);
            listViewParentPanel.Name = "listViewParentPanel";
            listViewParentPanel.Padding = new Padding(0);
            listViewParentPanel.Size = new System.Drawing.Size(150, 150);
            listViewParentPanel.TabIndex = 0;

            searchBoxParentPanel.Controls.Add(searchBox);
            searchBoxParentPanel.BackColor = System.Drawing.Color.White;
            searchBoxParentPanel.Dock = DockStyle.Fill;
            searchBoxParentPanel.Margin = new Padding(0);
            searchBoxParentPanel.Name = "searchBoxParentPanel";
            // The one-pixel top padding leaves a gap between the list row and the search box.
            searchBoxParentPanel.Padding = new Padding(0, 1, 0, 0);
            searchBoxParentPanel.Size = new System.Drawing.Size(150, 20);
            searchBoxParentPanel.TabIndex = 0;

            listView.Dock = DockStyle.Fill;
            listView.FullRowSelect = true;
            listView.Name = "listView";
            listView.Size = new System.Drawing.Size(150, 150);
            listView.TabIndex = 1;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            // Only one row can be selected at a time, and the selection spans all columns. Items
            // may also be dropped onto the list.
            listView.MultiSelect = false;
            listView.AllowDrop = true;
            listView.AllowColumnReorder = false;

            searchBox.Dock = DockStyle.Fill;
            searchBox.Name = "searchBox";
            searchBox.Size = new System.Drawing.Size(150, 20);
            searchBox.TabIndex = 2;
            searchBox.CueBannerText = Properties.Resources.searchText;

            this.Controls.Add(tableLayoutPanel);

            // We may now update the control layout
            this.ResumeLayout(false);
            // ResumeLayout(false) does not lay out the pending changes, so PerformLayout runs that
            // layout pass here, once.
            this.PerformLayout();
        }

        /// <summary>
        /// Called when the text in the search text box has been changed.
        /// </summary>
        public event EventHandler SearchBoxTextChanged
        {
            // Handlers are attached to and removed from the inner search box's TextChanged event
            // directly, and this control keeps no handler list of its own.
            add { searchBox.TextChanged += value; }
            remove { searchBox.TextChanged -= value; }
        }

        /// <summary>
        /// Gets the search list view.
        /// </summary>
        public ListViewEx ListView
        {
            get { return listView; }
        }

        /// <summary>
        /// Gets the search text box.
        /// </summary>
        public SearchBox SearchBox
        {
            get { return searchBox; }
        }

        /// <summary>
        /// Shows an overlay over the control.
        /// </summary>
        public void ShowOverlay()
        {
            // Calling this while an overlay is already shown does nothing, so a second pair of
            // panels is never stacked on top.
            if ((null == listViewOverlayPanel) && (null == searchBoxOverlayPanel))
            {
                listViewOverlayPanel = CreateOverlayPanel(ListView, listViewParentPanel);
                searchBoxOverlayPanel = CreateOverlayPanel(SearchBox, searchBoxParentPanel);
            }
        }

        /// <summary>
        /// Hides the overlay, if any, on the control.
        /// </summary>
        public void HideOverlay()
        {
            if ((null != listViewOverlayPanel) && (null != searchBoxOverlayPanel))
            {
                // Each panel is sent back, disposed and its field set to null, which lets a later
                // ShowOverlay create a fresh pair.
                listViewOverlayPanel.SendToBack();
                listViewOverlayPanel.Dispose();
                listViewOverlayPanel = null;

                searchBoxOverlayPanel.SendToBack();
                searchBoxOverlayPanel.Dispose();
                searchBoxOverlayPanel = null;
            }
        }

        /// <summary>
        /// Creates an overlay panel over the given parent panel.
        /// </summary>
        /// <param name="overlayControl">Control to be overlayed.</param>
        /// <param name="parentPanel">Panel to place overlay on top of.</param>
        /// <returns>An overlay panel.</returns>
        private TransparentPanel CreateOverlayPanel(Control overlayControl, Control parentPanel)
        {
            // The overlay copies the covered control's size and location. It is placed in that
            // control's own parent panel, so both use the same coordinates, and BringToFront puts
            // it above the control in that panel's z-order.
            TransparentPanel overlayPanel = new TransparentPanel(50, System.Drawing.Color.Gray, overlayControl);
            overlayPanel.Width = overlayControl.Width;
            overlayPanel.Height = overlayControl.Height;
            overlayPanel.Top = overlayControl.Top;
            overlayPanel.Left = overlayControl.Left;
            overlayPanel.Parent = parentPanel;
            overlayPanel.BringToFront();
            return overlayPanel;
        }
    }
}
