/*
 * Checks the stored settings, the German texts and the item form's input checks. The first test
 * writes values through one SCConfiguration and reads them back through a new one. The second
 * switches the thread's UI culture to the stored culture and restores it afterwards. The third
 * feeds paths and addresses to the item form's validity properties.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using StartComp.Data;
using StartComp.Data.Base;
using StartComp.Data.Repositories;
using StartComp.Forms;
using StartComp.UserControls;
using StartComp.UserInterface;
using Xunit;

namespace StartComp.Tests
{
    public class ConfigurationTests : RegistryTest
    {
        [Fact]
        public void ConfigurationStartsFromDefaultsAndReadsBackWhatIsWritten()
        {
            // A fresh configuration, before anything is written, has the defaults asserted below.
            var configuration = new SCConfiguration(640, 480);
            Assert.Equal(WindowAnchor.BottomRight, configuration.WindowAnchor);
            Assert.Equal(Repository.Favorites, configuration.StartupRepository);
            Assert.Equal(Keys.C, configuration.HotKey);
            Assert.Equal(NativeMethods.MOD.WIN, configuration.HotKeyModifier1);
            Assert.True(SCConfiguration.GetCheckForUpdatesOnStart());

            configuration.WindowAnchor = WindowAnchor.TopLeft;
            configuration.HotKeyModifier2 = NativeMethods.MOD.SHIFT;
            configuration.WriteConfiguration();
            // Culture index 1 is read back below as de-DE.
            SCConfiguration.SetCultureIndex(1);
            SCConfiguration.SetCheckForUpdatesOnStart(false);

            // A second instance built from the stored values must show what the first one wrote.
            var reread = new SCConfiguration(640, 480);
            Assert.Equal(WindowAnchor.TopLeft, reread.WindowAnchor);
            Assert.Equal(NativeMethods.MOD.SHIFT, reread.HotKeyModifier2);
            Assert.Equal(new CultureInfo("de-DE"), SCConfiguration.GetCulture());
            Assert.False(SCConfiguration.GetCheckForUpdatesOnStart());
        }

        [Fact]
        public void DeutschChosenInTheSettingsShowsGermanTexts()
        {
            SCConfiguration.SetCultureIndex(1);
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            // The previous culture is kept so the finally block can restore it, and other tests
            // are not left running in German.
            Thread.CurrentThread.CurrentUICulture = SCConfiguration.GetCulture();
            try
            {
                Assert.Equal("Einstellungen", Properties.Resources.settings);
                using (var settings = new SettingsControl(new SCConfiguration(640, 480), new RepositoryManager()))
                {
                    Assert.Equal("Allgemein", ((TabPage)Ui.Get(settings, "tabPage1")).Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Fact]
        public void ItemFormTakesOnlyExistingFilesAndAbsoluteAddresses()
        {
            using (var itemForm = new GroupItemForm("Add", true))
            {
                // GetTempFileName creates an empty file, so this path exists; appending .gone
                // below yields a path with no file behind it.
                itemForm.LowerText = Path.GetTempFileName();
                Assert.True(itemForm.IsEnteredValueValidExeFile);
                itemForm.LowerText += ".gone";
                Assert.False(itemForm.IsEnteredValueValidExeFile);
                itemForm.LowerText = "http://localhost/feed.xml";
                Assert.True(itemForm.IsEnteredValueValidUri);
                // A bare file name is not an absolute address and is refused.
                itemForm.LowerText = "feed.xml";
                Assert.False(itemForm.IsEnteredValueValidUri);
            }
        }
    }
}
