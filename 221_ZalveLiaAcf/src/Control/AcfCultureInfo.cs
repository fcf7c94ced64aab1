/*
 * Gives cultures IEC 61131 number and date formats and lets a thread switch to such a culture and
 * back. OverrideCurrentCulture clones the thread's culture, reformats it and installs it,
 * recording it with the current UI culture the first time; SetCulture throws until that has
 * happened, then installs copies of the recorded pair.
 */
using System.Globalization;
using System.Threading;

namespace ZalveLia.Acf.Control
{
	public class AcfCultureInfo : System.Globalization.CultureInfo
	{
		public AcfCultureInfo()
			: base(System.Globalization.CultureInfo.CurrentCulture.LCID, true)
		{
            InitIec61131(this);
		}

		private static System.Globalization.CultureInfo DefaultThreadCurrentCulture { get; set; }

		private static System.Globalization.CultureInfo DefaultThreadCurrentUICulture { get; set; }

		/// <summary>
		/// Built once, when the type is initialized, from whichever culture is current at that
		/// moment.
		/// </summary>
		public static readonly CultureInfo CurrentCulture = new AcfCultureInfo();

		public static CultureInfo OverrideCurrentCulture()
		{
			// Create a new CultureInfo instance by cloning the current culture
			CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();

			InitIec61131(ci);

			// Set the new culture
			Thread.CurrentThread.CurrentCulture = ci;

			// Only the first override is recorded, so later overrides don't change what SetCulture
			// restores.
			if (DefaultThreadCurrentCulture == null)
			{
				DefaultThreadCurrentCulture = ci;
				DefaultThreadCurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			}

			return ci;
		}

		public static CultureInfo SetCulture()
		{
			if (DefaultThreadCurrentCulture == null)
			{
				throw new CultureNotFoundException();
            }

			CultureInfo curCulture = (CultureInfo)DefaultThreadCurrentCulture.Clone();
			Thread.CurrentThread.CurrentCulture = curCulture;

			CultureInfo curUICulture = (CultureInfo)DefaultThreadCurrentUICulture.Clone();
			Thread.CurrentThread.CurrentUICulture = curUICulture;

			return curCulture;
		}

		private static void InitIec61131(CultureInfo cultureInfo)
		{
			// http://msdn.microsoft.com/en-us/library/system.globalization.cultureinfo.invariantculture.aspx
			// http://msdn.microsoft.com/en-us/library/system.globalization.cultureinfo.currentculture.aspx
			// http://msdn.microsoft.com/en-us/library/system.globalization.culturetypes.aspx
			// http://msdn.microsoft.com/en-us/library/system.globalization.cultureinfo.currentculture#Default_Culture
			NumberFormatInfo number = cultureInfo.NumberFormat;
			number.NegativeSign = "-";
			number.NumberDecimalSeparator = ".";
			number.NumberGroupSeparator = "_";
			// Pattern 1 puts the sign before the number; with three-digit groups, -1234.5
			// formatted as N1 reads -1_234.5.
			number.NumberNegativePattern = 1;
			number.PositiveSign = "+";

			DateTimeFormatInfo date = cultureInfo.DateTimeFormat;
			date.DateSeparator = "-";
			date.ShortDatePattern = "yyyy-MM-dd";
		}
	}
}
