using Microsoft.Win32;

namespace StartComp.Data
{
    /// <summary>
    /// The SCRegKeyNames class represents a registry key and its values related to StartComp.
    /// </summary>
    public static class SCRegKeyNames
    {
        /// <summary>
        /// The RegEdit is the application's name that should be returned by Registry.ClassesRoot.OpenSubKey().GetValue(null).ToString().
        /// </summary>
        public const string Regedit = "regedit.exe";

        /// <summary>
        /// Represent the subkey HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run. Here are listed all programs who has to start on startup.
        /// </summary>
        public const string Autostart = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Represents the subkey name.
        /// </summary>
        public const string AppRegName = "StartComp";

        /// <summary>
        /// Represents the subkey HKEY_CURRENT_USER\Software\StartComp.
        /// </summary>
        public const string AppRegValue = @"Software\StartComp\";

        /// <summary>
        /// Represents the subkey HKEY_CURRENT_USER\Software\StartComp\Repositories.
        /// </summary>
        public const string AppReposRegValue = @"Software\StartComp\Repositories\";

        /// <summary>
        /// Represents the subkey HKEY_CURRENT_USER\Software\StartComp\Repositories\0b766110-b80a-43f0-8a6a-5f6d9832b845.
        /// </summary>
        public const string AppUserReposRegValue = @"Software\StartComp\Repositories\0b766110-b80a-43f0-8a6a-5f6d9832b845\";

        /// <summary>
        /// Represents the subkey HKEY_CURRENT_USER\Software\StartComp\Settings.
        /// </summary>
        public const string AppSetRegValue = @"Software\StartComp\Settings\";

        /// <summary>
        /// Represents the name of a window size value.
        /// </summary>
        public const string Width = "Width";

        /// <summary>
        /// Represents the name of a window size value.
        /// </summary>
        public const string Height = "Height";

        /// <summary>
        /// Represents the name of a window location value.
        /// </summary>
        public const string HorDistance = "HorDistance";

        /// <summary>
        /// Represents the name of a window location value.
        /// </summary>
        public const string VerDistance = "VerDistance";

        /// <summary>
        /// Represents the name of a window location value.
        /// </summary>
        public const string ScreenToShow = "ScreenToShow";

        /// <summary>
        /// Represents the name of a window location value.
        /// </summary>
        public const string WindowAnchor = "WindowAnchor";

        /// <summary>
        /// Represents the name of a startup repository value.
        /// </summary>
        public const string StartupRepository = "StartupRepository";

        /// <summary>
        /// Represents the name of a hotkey value.
        /// </summary>
        public const string HotKey = "HotKey";

        /// <summary>
        /// Represents the name of a hotkey value.
        /// </summary>
        public const string HotKeyModifier1 = "HotKeyModifier1";

        /// <summary>
        /// Represents the name of a hotkey value.
        /// </summary>
        public const string HotKeyModifier2 = "HotKeyModifier2";

        /// <summary>
        /// Represents the name of a check for updates value.
        /// </summary>
        public const string CheckForUpdatesOnStartup = "CheckForUpdatesOnStartup";

        /// <summary>
        /// Represents the name of a display language value.
        /// </summary>
        public const string Culture = "Culture";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string Link = "Link";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string Args = "Args";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string IsFavorite = "IsFavorite";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string Url = "Url";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string Image = "Image";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string IsVisible = "IsVisible";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string SortColumn = "SortColumn";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string SortOrder = "SortOrder";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string View = "View";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string Content = "Content";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string CreationTime = "CreationTime";

        /// <summary>
        /// Represents the name of a repository item value.
        /// </summary>
        public const string ModifiedTime = "ModifiedTime";
    }
}
