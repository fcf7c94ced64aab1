using System.Globalization;

namespace LORLEVEX.Model.DPI.PortVerification
{
	/// <summary>Device information for the port verification instance</summary>
	public class DpiPortVerifDeviceInfo
	{
		/// <summary>
		/// Holds both the raw codes and the text for each code.
		/// </summary>
		public byte FamilyCode { get; private set; }
		public byte ConfigCode { get; private set; }
		public string FamilyText { get; private set; }
		public string ConfigText { get; private set; }

		public DpiPortVerifDeviceInfo(byte familyCode, byte configCode, string familyText, string configText)
		{
			FamilyCode = familyCode;
			ConfigCode = configCode;
			FamilyText = familyText;
			ConfigText = configText;
		}

		public override string ToString()
		{
			// The codes in hex, then the texts, for example "20,01,Demo Drive,400V".
			return FamilyCode.ToString("X2", CultureInfo.InvariantCulture) + "," + ConfigCode.ToString("X2", CultureInfo.InvariantCulture) + "," + FamilyText + "," + ConfigText;
		}
	}
}
