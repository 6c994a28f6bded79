/*
 * Holds the window size, placement, startup repository and hot key settings. The constructor loads
 * them from the current user's Software\StartComp\Settings registry key, and WriteConfiguration
 * saves them back. Static helpers read and write single settings, such as autostart, update checks
 * and culture, directly in the registry without an instance. Others export the StartComp key to a
 * .reg file through regedit, or delete stored keys and values. Every registry key is opened inside
 * a using block, so no handle outlives the call that opened it.
 */
#region Usings
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using StartComp.Properties;
using StartComp.UserInterface;
using StartComp.Data.Base;
#endregion

namespace StartComp.Data
{
    #region SCConfiguration Class
    /// <summary>
    /// Instance values live only in memory between ReadConfiguration and WriteConfiguration.
    /// Setting a property changes nothing in the registry until WriteConfiguration runs.
    /// </summary>
    public sealed class SCConfiguration
    {
        #region Fields
        private int width;
        private int height;
        /// <summary>
        /// minWidth and minHeight come only from the constructor. ReadConfiguration never reads
        /// them and WriteConfiguration never stores them, unlike width and height.
        /// </summary>
        private int minWidth;
        private int minHeight;
        private int horDistance;
        private int verDistance;
        private int screenToShow;
        private WindowAnchor windowAnchor;
        private Repository startupRepository;
        /// <summary>
        /// The hot key and its two modifiers are persisted as plain ints under the HotKey,
        /// HotKeyModifier1 and HotKeyModifier2 values.
        /// </summary>
        private Keys hotKey;
        private NativeMethods.MOD hotKeyModifier1;
        private NativeMethods.MOD hotKeyModifier2;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes the configuration.
        /// </summary>
        public SCConfiguration(int minWidth, int minHeight)
        {
            // The minimums are assigned before ReadConfiguration runs, which fills every other
            // field from the registry or from its defaults.
            this.minWidth = minWidth;
            this.minHeight = minHeight;
            this.ReadConfiguration();
        }
        #endregion

        #region Properties
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public int MinWidth
        {
            get { return minWidth; }
            set { minWidth = value; }
        }

        public int MinHeight
        {
            get { return minHeight; }
            set { minHeight = value; }
        }

        public int HorDistance
        {
            get { return horDistance; }
            set { horDistance = value; }
        }

        public int VerDistance
        {
            get { return verDistance; }
            set { verDistance = value; }
        }

        public int ScreenToShow
        {
            get { return screenToShow; }
            set { screenToShow = value; }
        }

        public WindowAnchor WindowAnchor
        {
            get { return windowAnchor; }
            set { windowAnchor = value; }
        }

        public Repository StartupRepository
        {
            get { return startupRepository; }
            set { startupRepository = value; }
        }

        public Keys HotKey
        {
            get { return hotKey; }
            set { hotKey = value; }
        }

        public NativeMethods.MOD HotKeyModifier1
        {
            get { return hotKeyModifier1; }
            set { hotKeyModifier1 = value; }
        }

        public NativeMethods.MOD HotKeyModifier2
        {
            get { return hotKeyModifier2; }
            set { hotKeyModifier2 = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets autostart.
        /// </summary>
        public static Boolean GetAutostart()
        {
            // Autostart counts as on when the Run key holds a non-empty StartComp value. A missing
            // value returns the empty default, so the result is false.
            using (RegistryKey winRun = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", RegistryKeyPermissionCheck.ReadSubTree))
            {
                return ((String)winRun.GetValue("StartComp", String.Empty)).Length == 0 ? false : true;
            }
        }

        /// <summary>
        /// Sets autostart.
        /// </summary>
        public static void SetAutostart(Boolean autostart)
        {
            using (RegistryKey winRun = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // The executable path is wrapped in quotes so a path containing spaces runs as one
                // command. Turning autostart off deletes the value, and the false argument makes
                // an already absent value no error.
                if (autostart) 
                    winRun.SetValue("StartComp", "\"" + Application.ExecutablePath + "\"");
                else
                    winRun.DeleteValue("StartComp", false);
            }
        }

        /// <summary>
        /// Gets whether to check for updates on startup.
        /// </summary>
        public static Boolean GetCheckForUpdatesOnStart()
        {
            // CreateSubKey creates the Settings key if it is missing, so this read also works on a
            // first run. An absent value defaults to 1, meaning checks are on, and only a stored 1
            // counts as true.
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadSubTree))
            {
                return ((int)settingsKey.GetValue("CheckForUpdatesOnStartup", 1) == 1) ? true : false;
            }
        }

        /// <summary>
        /// Sets whether to check for updates on startup.
        /// </summary>
        public static void SetCheckForUpdatesOnStart(Boolean checkForUpdatesOnStart)
        {
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // The flag is stored as 1 or 0, which matches the == 1 test in
                // GetCheckForUpdatesOnStart.
                settingsKey.SetValue("CheckForUpdatesOnStartup", checkForUpdatesOnStart ? 1 : 0);
            }
        }

        /// <summary>
        /// Gets the locale.
        /// </summary>
        public static CultureInfo GetCulture()
        {
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadSubTree))
            {
                // Index -1, which is also the default when nothing is stored, follows the current
                // thread's culture. Index 0 picks en-US, and any other value, for example 1 or 5,
                // falls through to de-DE.
                int cultureIndex = (int)settingsKey.GetValue("Culture", -1);

                if (cultureIndex == -1)
                    return Thread.CurrentThread.CurrentCulture;
                if (cultureIndex == 0)
                    return new CultureInfo("en-US");

                return new CultureInfo("de-DE");
            }
        }

        /// <summary>
        /// Gets the locale index.
        /// </summary>
        public static int GetCultureIndex()
        {
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadSubTree))
            {
                // Returns the raw stored index, or -1 when unset, without mapping it to a culture
                // as GetCulture does.
                return (int)settingsKey.GetValue("Culture", -1);
            }
        }

        /// <summary>
        /// Sets the locale.
        /// </summary>
        public static void SetCultureIndex(int cultureIndex)
        {
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                settingsKey.SetValue("Culture", cultureIndex);
            }
        }

        /// <summary>
        /// Export configuration to a .reg file.
        /// </summary>
        public static void Export()
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\StartComp\\"))
            {
                // Exports the whole StartComp key, including its Settings and Repositories
                // subkeys.
                ExportKey(regKey);
            }
        }

        /// <summary>
        /// Exports a registry key to a .reg file.
        /// </summary>
        public static void ExportKey(RegistryKey regKey)
        {
            try
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Filter = Resources.registryFilesFilter;
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;

                    // If the user cancels the save dialog, regedit is never started and nothing is
                    // written.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The target file and the key name are both quoted so that values with
                        // spaces reach regedit as single arguments. For example, the arguments
                        // become /e "C:\x\a b.reg" "HKEY_CURRENT_USER\Software\StartComp".
                        String destKeyFileName = "\"" + new System.IO.FileInfo(saveFileDialog.FileName).FullName + "\"";
                        String sourceAbsoluteKeyPath = "\"" + regKey.Name + "\"";
                        String arguments = "/e " + destKeyFileName + " " + sourceAbsoluteKeyPath;

                        // WaitForExit blocks until regedit finishes, so the file is complete by
                        // the time ExportKey returns.
                        using (Process regEdit = new Process())
                        {
                            regEdit.StartInfo.FileName = "regedit.exe";
                            regEdit.StartInfo.UseShellExecute = false;
                            regEdit.StartInfo.Arguments = arguments;
                            regEdit.Start();
                            regEdit.WaitForExit();
                        }
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Only a Win32Exception, such as one raised when regedit cannot be started, is
                // caught. It is shown as an error dialog with its error code, centred over the
                // main form. Any other exception propagates to the caller.
                using (TaskDialog taskDialog = new TaskDialog(true))
                {
                    taskDialog.Icon = TaskDialogStandardIcon.Error;
                    taskDialog.Caption = Resources.error;
                    taskDialog.InstructionText = ex.Message;
                    taskDialog.Text = Resources.insufficientRightsInstruction + " (" + Resources.error + ": " + ex.ErrorCode + ")";
                    taskDialog.StandardButtons = TaskDialogStandardButtons.Ok;
                    taskDialog.OwnerWindowHandle = Program.FindMainFormHandle();
                    taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                    taskDialog.Cancelable = true;
                    taskDialog.Show();
                }
            }
        }

        /// <summary>
        /// Deletes the repositories and settings keys that are being stored in the user's profile.
        /// </summary>
        public static void Wipe()
        {
            // A key that is already absent is skipped, so a second Wipe, or Wipe before
            // Repositories exists, still deletes the rest. Deletes Repositories first, then
            // Settings.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\StartComp\\Repositories\\", false);
            Registry.CurrentUser.DeleteSubKeyTree("Software\\StartComp\\Settings\\", false);
        }

        /// <summary>
        /// Clears the values of the settings key that is being stored in the user's profile.
        /// </summary>
        public static void WipeStartCompSettings()
        {
            // Only the values are removed, and any subkeys of Settings remain. If the key is
            // missing it is created first, which leaves an empty Settings key.
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // The names are taken as an array before the loop, so deleting values does not
                // disturb the iteration. The false argument tolerates a value that is already
                // gone.
                String[] valueNames = settingsKey.GetValueNames();

                foreach (String valueName in valueNames)
                    settingsKey.DeleteValue(valueName, false);
            }
        }

        /// <summary>
        /// Read the configruation from the registry.
        /// </summary>
        public void ReadConfiguration()
        {
            // Each value is unboxed as an int, so stored entries must be numeric values of the
            // kind WriteConfiguration writes. Absent values take the defaults shown, for example a
            // 640 by 480 window anchored bottom right.
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\", RegistryKeyPermissionCheck.ReadSubTree))
            {
                this.Width = (int)settingsKey.GetValue("Width", 640);
                this.Height = (int)settingsKey.GetValue("Height", 480);
                this.HorDistance = (int)settingsKey.GetValue("HorDistance", 0);
                this.VerDistance = (int)settingsKey.GetValue("VerDistance", 0);
                this.ScreenToShow = (int)settingsKey.GetValue("ScreenToShow", 0);
                // Enums are read through their int values. A stored number outside the enum's
                // defined members still converts without error.
                this.WindowAnchor = (WindowAnchor)(int)settingsKey.GetValue("WindowAnchor", (int)WindowAnchor.BottomRight);
                this.StartupRepository = (Repository)(int)settingsKey.GetValue("StartupRepository", (int)Repository.Favorites);
                // When nothing is stored, the hot key defaults to C with the WIN modifier and no
                // second modifier.
                this.HotKey = (Keys)settingsKey.GetValue("HotKey", (int)Keys.C);
                this.HotKeyModifier1 = (NativeMethods.MOD)settingsKey.GetValue("HotKeyModifier1", (int)NativeMethods.MOD.WIN);
                this.HotKeyModifier2 = (NativeMethods.MOD)settingsKey.GetValue("HotKeyModifier2", (int)NativeMethods.MOD.NONE);
            }
        }

        /// <summary>
        /// Writes the configruation to the registry.
        /// </summary>
        public void WriteConfiguration()
        {
            // Writes every setting except MinWidth and MinHeight, storing each enum as its int so
            // ReadConfiguration can unbox it. CreateSubKey without a permission argument creates
            // the key if needed and opens it writable.
            using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\"))
            {
                settingsKey.SetValue("Width", this.Width);
                settingsKey.SetValue("Height", this.Height);
                settingsKey.SetValue("HorDistance", this.HorDistance);
                settingsKey.SetValue("VerDistance", this.VerDistance);
                settingsKey.SetValue("ScreenToShow", this.ScreenToShow);
                settingsKey.SetValue("WindowAnchor", (int)this.WindowAnchor);
                settingsKey.SetValue("StartupRepository", (int)this.StartupRepository);
                settingsKey.SetValue("HotKey", (int)this.HotKey);
                settingsKey.SetValue("HotKeyModifier1", (int)this.HotKeyModifier1);
                settingsKey.SetValue("HotKeyModifier2", (int)this.HotKeyModifier2);
            }
        }
        #endregion
    }
    #endregion
}
