/*
 * Shuts down the machine through WMI by invoking Win32Shutdown, with the given flags, on each
 * Win32_OperatingSystem instance.
 */
namespace StartComp.Tools
{
	using System.Globalization;
	using System.Management;

	public static class Win32OperatingSystem
	{
		public static void Shutdown(NativeMethods.Win32ShutdownFlags win32ShutdownFlags)
		{
			var managementClass = new ManagementClass("Win32_OperatingSystem");
			managementClass.Get();

			// Enable the shutdown privilege in the local security authority for the current user
			managementClass.Scope.Options.EnablePrivileges = true;

			ManagementBaseObject inputArguments = managementClass.GetMethodParameters("Win32Shutdown");
			// The flags value goes in as its integer value, written in invariant culture so the
			// digits do not depend on the user's locale.
			inputArguments["Flags"] = ((int)win32ShutdownFlags).ToString(CultureInfo.InvariantCulture);
			inputArguments["Reserved"] = "0";

			foreach (ManagementObject manObject in managementClass.GetInstances())
			{
				manObject.InvokeMethod("Win32Shutdown", inputArguments, null);
			}
		}
	}
}
