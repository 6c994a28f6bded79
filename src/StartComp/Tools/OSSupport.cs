using System;

namespace StartComp.Tools
{
	/// <summary>
	/// Provides information on whether the operating system supports advanced
	/// features or not.
	/// </summary>
	public static class OSSupport
	{
		/// <summary>
		/// Vista reports major version 6.0 and Seven reports 6.1, so both checks rely on major 6.
		/// </summary>
		private const int VistaMajorVersion = 6;
		private const int SevenMinorVersion = 1;
		private const int EightMinorVersion = 2;

		/// <summary>
		/// Returns true if OS is Vista or later.
		/// </summary>
		public static bool IsVistaOrBetter
		{
			get
			{
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					return false;
				}
				if (Environment.OSVersion.Version.Major < VistaMajorVersion)
				{
					return false;
				}
				
				return true;
			}
		}

		/// <summary>
		/// Returns true if OS is Seven or later.
		/// </summary>
		public static bool IsSevenOrBetter
		{
			get
			{
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					return false;
				}
				if (Environment.OSVersion.Version.Major < VistaMajorVersion)
				{
					return false;
				}
				// Any major version above 6 passes without looking at the minor number.
				if ((Environment.OSVersion.Version.Major == VistaMajorVersion) &&
				    (Environment.OSVersion.Version.Minor < SevenMinorVersion))
				{
					return false;
				}
				
				return true;
			}
		}

		/// <summary>
		/// Returns true if OS is Eight (6.2) or later.
		/// </summary>
		public static bool IsEightOrBetter
		{
			get
			{
				return Environment.OSVersion.Platform == PlatformID.Win32NT &&
				       Environment.OSVersion.Version >= new Version(VistaMajorVersion, EightMinorVersion);
			}
		}

		/// <summary>
		/// Returns true if desktop composition is available.
		/// </summary>
		public static bool IsCompositionEnabled
		{
			get
			{
				bool enabled = false;
				// The HRESULT is ignored. If the call fails, enabled keeps its false default.
				NativeMethods.DwmIsCompositionEnabled(out enabled);

				return enabled;
			}
		}
	}
}
