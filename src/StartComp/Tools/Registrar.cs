using System;
using System.Text;

namespace StartComp.Tools
{
	/// <summary>
	/// Contains methods to create a unique token from user-specific
	/// sources.
	/// </summary>
	public static class Registrar
	{
		/// <summary>
		/// Generates a unique hash based on the user's environment, which -should- 
		/// remain the same even when the user's account was reinstalled.
		/// </summary>
		/// <seealso cref="Registrar.GetMachineId"/>
		/// <returns>Hash with 32 Alphanumeric characters split every 4 characters and separated
		/// with a hyphen.</returns>
		/// <example>ADF2-2DC1-1A0A-0561-98BE-2F57-E5C7-C6BB</example>
		public static string GenerateUniqueUserId()
		{
			StringBuilder strUniqueId = new StringBuilder();
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			// The input depends on user name, processor count and machine name, so changing any of
			// them changes the ID.
			byte[] byteHash = System.Text.Encoding.UTF8.GetBytes(GetMachineId());
			md5.ComputeHash(byteHash);
			string hashedId = BitConverter.ToString(md5.Hash).Replace("-", string.Empty);
			// The 32 hex characters are grouped in fours. The i < Length test stops a hyphen after
			// the last group, giving 8 groups and 7 hyphens.
			for (int i = 1; i <= hashedId.Length; i++)
			{
				strUniqueId.Append(hashedId[i - 1]);
				if ((i % 4) == 0 && i < hashedId.Length)
				{
					strUniqueId.Append("-");
				}
			}
			return strUniqueId.ToString();
		}

		private static string GetMachineId()
		{
			int procCount = Environment.ProcessorCount;
			string userName = Environment.UserName;
			string machineName = Environment.MachineName;

			// There are no separators, so different user and machine names could join into the
			// same string.
			return userName + procCount.ToString(System.Globalization.CultureInfo.InvariantCulture) + machineName;
		}
	}
}
