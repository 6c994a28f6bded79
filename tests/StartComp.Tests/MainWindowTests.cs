using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using StartComp.Forms;
using Xunit;

namespace StartComp.Tests
{
    /// <summary>
    /// The started main window, driven as the user drives it.
    /// </summary>
    public class MainWindowTests : RegistryTest, IDisposable
    {
        SCMainForm form;

        ListView List { get { return ((SearchListView)Ui.Get(form, "searchListView")).ListView; } }

        string[] Shown { get { return List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); } }

        void Start()
        {
            form = new SCMainForm();
            form.Show();
            Ui.WaitFor(() => List.Columns.Count > 0);
        }

        void Open(string collection)
        {
            var link = ((CommandPane)Ui.Get(form, "commandPane")).Controls.OfType<CommandLink>().Single(l => l.Text == collection);
            Ui.Call(link, "OnClick", EventArgs.Empty);
            Ui.WaitFor(() => List.Columns.Count > 0 && List.Columns[0].Text == collection);
        }

        public void Dispose()
        {
            if (form != null) form.Close();
        }

        [Fact]
        public void StartsAtTheConfiguredCornerWithFavorites()
        {
            Start();
            Rectangle area = Screen.AllScreens[0].WorkingArea;
            Assert.Equal(new Point(area.Right - 640 - 5, area.Bottom - 480 - 5), form.Location);
            Assert.Equal("Favorites", List.Columns[0].Text);
        }

        [Fact]
        public void EachBuiltInCollectionOpensFromTheCommandPane()
        {
            Start();
            foreach (string collection in new[] { "Devices", "Special Folders", "Windows Tools", "Feeds", "Notes", "Utilities", "Office", "Favorites" })
            {
                Open(collection);
            }
            Open("Windows Tools");
            Assert.Contains(Properties.Resources.winToolsDisplay, Shown);
        }
    }
}
