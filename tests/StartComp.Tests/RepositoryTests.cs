/*
 * Exercises the repository layer against the StartComp registry tree that RegistryTest empties
 * before each test. The first test saves display settings and a custom repository through one
 * RepositoryManager and checks them through a new one. The others each write items through one
 * repository object, read them back through the same object and then delete them. Custom items
 * whose file is gone and feed entries without a title or link are the edge cases covered.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StartComp.Data.Base;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using Xunit;

namespace StartComp.Tests
{
    public class RepositoryTests : RegistryTest
    {
        [Fact]
        public void ManagerLoadsBuiltInRepositoriesAndSavesTheirDisplaySettings()
        {
            var manager = new RepositoryManager();
            // A fresh tree still yields the twelve built-in repositories, and Games starts out
            // visible.
            Assert.Equal(12, manager.BaseRepositories.Count);
            Assert.True(manager.GetBaseRepository(Repository.Games).IsVisible);

            manager.GetBaseRepository(Repository.Games).IsVisible = false;
            manager.GetBaseRepository(Repository.Notes).SortOrder = SortOrder.Descending;
            manager.GetBaseRepository(Repository.Notes).View = View.Tile;
            // The dictionary key is a separate Guid from the repository's own, and only the name
            // is checked after the reload.
            manager.CustomRepositories.Add(Guid.NewGuid(), new RepositoryCustom(Guid.NewGuid()) { Name = "Tools" });
            // The second manager reads only what was saved here, so the four changes above must
            // come before this call.
            manager.SaveRepositories();

            var reloaded = new RepositoryManager();
            Assert.False(reloaded.GetBaseRepository(Repository.Games).IsVisible);
            Assert.Equal(SortOrder.Descending, reloaded.GetBaseRepository(Repository.Notes).SortOrder);
            Assert.Equal(View.Tile, reloaded.GetBaseRepository(Repository.Notes).View);
            Assert.Equal("Tools", reloaded.CustomRepositories.Values.Single().Name);
        }

        [Fact]
        public void CustomRepositoryWritesReadsDropsMissingFilesAndDeletes()
        {
            // Both files exist when their items are written, and one is deleted afterwards, so the
            // read has to drop it.
            string kept = Path.GetTempFileName(), gone = Path.GetTempFileName();
            var repository = new RepositoryCustom(Guid.NewGuid());
            var keptItem = new RepositoryItem("Kept", Guid.NewGuid(), repository.RepositoryGuid, new FileInfo(kept), "-a", true);
            repository.WriteRepositoryItem(keptItem);
            repository.WriteRepositoryItem(new RepositoryItem("Gone", Guid.NewGuid(), repository.RepositoryGuid, new FileInfo(gone), "", false));
            File.Delete(gone);

            // Single() also proves that the "Gone" item was filtered out, not just that "Kept" is
            // present.
            var item = repository.ReadRepositoryItems().Single();
            Assert.Equal("Kept", item.Text);
            Assert.Equal(kept, item.ItemLink.FullName);
            Assert.Equal("-a", item.ItemLinkArguments);
            Assert.True(item.IsFavorite);
            // The count agrees with the filtered read, giving 1 and not the 2 items written.
            Assert.Equal(1, repository.ReadRepositoryItemCount());

            repository.DeleteRepositoryItem(keptItem);
            Assert.Empty(repository.ReadRepositoryItems());
        }

        [Fact]
        public void NotesRepositoryWritesAndReadsBackNewestFirst()
        {
            var notes = new RepositoryNotes();
            // Created 2020 and modified 2021, so the check below shows that the modification time
            // is stored on its own and read back.
            var older = new RepositoryItemNotes("Older", Guid.NewGuid(), new DateTime(2020, 1, 1), new DateTime(2021, 1, 1), "first");
            notes.WriteRepositoryItem(older);
            notes.WriteRepositoryItem(new RepositoryItemNotes("Newer", Guid.NewGuid(), new DateTime(2022, 1, 1), new DateTime(2022, 1, 1), "second"));

            var read = notes.ReadRepositoryItems().Cast<RepositoryItemNotes>().ToArray();
            // The note written second, which has the later dates, comes back first.
            Assert.Equal(new[] { "Newer", "Older" }, read.Select(n => n.Text));
            Assert.Equal("first", read[1].Content);
            Assert.Equal(new DateTime(2021, 1, 1), read[1].ModifiedTime);

            notes.DeleteRepositoryItem(older);
            Assert.Single(notes.ReadRepositoryItems());
        }

        [Fact]
        public void FeedsRepositoryStoresFeedsAndReadsTheirEntries()
        {
            string rss = Path.GetTempFileName();
            // Four entries: two complete, one without a link and one without a title.
            File.WriteAllText(rss, "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>News</title><link>http://localhost/</link><description>d</description>"
                + "<item><title>First</title><link>http://localhost/1</link></item><item><title>Second</title><link>http://localhost/2</link></item>"
                + "<item><title>No link</title></item><item><description>No title</description></item></channel></rss>");
            var feeds = new RepositoryFeeds();
            feeds.WriteRepositoryItem(new RepositoryItem("News", new Uri(rss)));

            var feed = feeds.ReadRepository().Single();
            Assert.Equal("News", feed.Value.Text);

            // Entries keep the file's order, and a missing title reads back as an empty string.
            var entries = feeds.ReadFeedItems(feed.Key, false);
            Assert.Equal(new[] { "First", "Second", "No link", "" }, entries.Select(e => e.Text));
            Assert.Equal(new Uri("http://localhost/2"), ((RepositoryItem)entries[1].Tag).ItemUri);
            // Unlike the feed's first entry, the rest of the read entries aren't checked for a
            // bold font.
            Assert.True(entries[0].Font.Bold);

            feeds.DeleteRepositoryItem(feed.Value);
            Assert.Empty(feeds.ReadRepository());
        }
    }
}
