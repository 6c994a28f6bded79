using Microsoft.Win32;

namespace StartComp.Tests
{
    /// <summary>
    /// Each test starts from an empty StartComp registry tree (HOME is a temporary folder, so this
    /// is the test run's own Mono registry).
    /// </summary>
    public abstract class RegistryTest
    {
        protected RegistryTest()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\StartComp", false);
            // Windows always has the Run key that the autostart setting opens.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Dispose();
        }
    }
}
