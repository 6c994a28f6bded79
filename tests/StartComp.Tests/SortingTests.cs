/*
 * Checks the list-view column sorters and the size-string helper. Item wraps a RepositoryItem in a
 * ListViewItemEx and appends subitems, and Sorted orders an array with a sorter's Compare and
 * returns the texts. Each test calls Reset before changing the column or the direction.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using StartComp.Data.RepositoryItems;
using StartComp.Tools;
using StartComp.UserInterface;
using Xunit;

namespace StartComp.Tests
{
    public class SortingTests
    {
        static ListViewItemEx Item(string text, params string[] subItems)
        {
            var item = new ListViewItemEx(new RepositoryItem(text));
            item.SubItems.AddRange(subItems);
            return item;
        }

        static string[] Sorted(ColumnSorterBase sorter, params ListViewItemEx[] items)
        {
            // Array.Sort reorders the array passed in, and the texts are then taken from that
            // array.
            Array.Sort(items, (x, y) => sorter.Compare(x, y));
            return items.Select(i => i.Text).ToArray();
        }

        [Fact]
        public void StandardSorterOrdersByTextIgnoringCaseInBothDirections()
        {
            var sorter = new ColumnSorterStd();
            sorter.Reset();
            // An ordinal comparison would put "Beta" first, because capitals sort before lower
            // case; the order shown proves that case is ignored.
            Assert.Equal(new[] { "alpha", "Beta", "gamma" }, Sorted(sorter, Item("gamma"), Item("alpha"), Item("Beta")));
            sorter.OrderOfSort = SortOrder.Descending;
            Assert.Equal(new[] { "gamma", "Beta", "alpha" }, Sorted(sorter, Item("alpha"), Item("gamma"), Item("Beta")));
        }

        [Fact]
        public void DevicesSorterOrdersSizeColumnsByValue()
        {
            var sorter = new ColumnSorterDevices();
            sorter.Reset();
            // Column 1 is the first subitem. Text order would give "1 GB", "2 GB", "900 MB", so
            // the B, C, A result shows the sizes were compared by value.
            sorter.ColumnToSort = 1;
            Assert.Equal(new[] { "B", "C", "A" }, Sorted(sorter, Item("A", "2 GB", "x"), Item("B", "900 MB", "x"), Item("C", "1 GB", "x")));
        }

        [Fact]
        public void NotesSorterStartsNewestFirstByCreationTime()
        {
            var sorter = new ColumnSorterNotes();
            sorter.Reset();
            var old = new ListViewItemEx(new RepositoryItemNotes("old", Guid.NewGuid(), new DateTime(2020, 1, 1), DateTime.Now, ""));
            var recent = new ListViewItemEx(new RepositoryItemNotes("recent", Guid.NewGuid(), new DateTime(2024, 1, 1), DateTime.Now, ""));
            // The older note is passed in first but comes out last.
            Assert.Equal(new[] { "recent", "old" }, Sorted(sorter, old, recent));
        }

        [Fact]
        public void NumeralSorterKeepsTheFeedOrder()
        {
            var sorter = new ColumnSorterNumeral();
            sorter.Reset();
            var second = new ListViewItemEx(new RepositoryItem("a", Guid.NewGuid(), new Uri("http://localhost/"), 1));
            var first = new ListViewItemEx(new RepositoryItem("z", Guid.NewGuid(), new Uri("http://localhost/"), 0));
            // Text order would give "a" before "z", so the result follows the trailing numbers 0
            // and 1.
            Assert.Equal(new[] { "z", "a" }, Sorted(sorter, second, first));
        }

        [Fact]
        public void SizeStringFormatsAndParsesBackTruncatedUnits()
        {
            // 1024 stays in bytes while 1025 becomes "1 KB", so units change only above 1024 and
            // are truncated. Likewise 2040109465 bytes, about 1.9 GB, shows as "1 GB".
            Assert.Equal("1024 B", SizeString.GetSizeString(1024));
            Assert.Equal("1 KB", SizeString.GetSizeString(1025));
            Assert.Equal("1 GB", SizeString.GetSizeString(2040109465));
            Assert.Equal(5L * 1048576, SizeString.GetSizeLong("5 MB"));
            // A number that fails to parse yields 0, not an exception.
            Assert.Equal(0, SizeString.GetSizeLong("x B"));
        }
    }
}
