using System;
using System.Globalization;

namespace StartComp.Tools
{
	/// <summary>
	/// Provides string helper functions to avoid repetition. Only has formatting
	/// string builders.
	/// </summary>
	public static class StrHlp
	{
		#region Formatters

		/// <summary>
		/// String formatter. Effectively does exactly what 
		/// <see cref="string.Format(Globalization.CultureInfo.CurrentCulture, string, object[])"/> does, but in much less typing.
		/// </summary>
		/// <param name="format">The format string (as required by <see cref="string.Format(Globalization.CultureInfo.CurrentCulture, string, object[])"/>).</param>
		/// <param name="args">Objects whose string representations are to be printed, in order of appearance.</param>
		/// <returns>The formatted string.</returns>
		public static string FormatCC(this string format, params object[] args)
		{
			// CurrentCulture suits text shown to the user, since numbers and dates follow the
			// user's locale.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, format, args);
		}

		/// <summary>
		/// String formatter. Effectively does exactly what 
		/// <see cref="string.Format(Globalization.CultureInfo.InvariantCulture, string, object[])"/> does, but in much less typing.
		/// </summary>
		/// <param name="format">The format string (as required by <see cref="string.Format(Globalization.CultureInfo.InvariantCulture, string, object[])"/>).</param>
		/// <param name="args">Objects whose string representations are to be printed, in order of appearance.</param>
		/// <returns>The formatted string.</returns>
		public static string FormatIC(string format, params object[] args)
		{
			// InvariantCulture gives output that does not depend on the locale, for strings that
			// are stored or compared.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
		}
		#endregion
	}
}
