/*
 * Class attribute that stores a brand code, a supported connection, access modes and a device-list
 * string, and parses that string once, in the constructor, into an ArrayList of Device values. The
 * string holds comma-separated entries of up to four colon-separated fields: family code, firmware
 * version, configuration code and custom code. A trailing '!' on the version clears
 * bFWVerIsMinimum. Malformed entries raise a message box and are left out, while the rest are
 * kept. For example, "12:2.5!:3" gives family 12, firmware 2.5 (not a minimum), config 3 and
 * custom -1.
 */
using System;
using System.Collections;

namespace ZenmeTro
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CompatibleDevicesAttribute : Attribute
	{
		protected BrandCodes eBrandCode;
		protected SupportedConnections eSupportedConnection;
		protected AccessModes eSupportedAccessModes;
		protected ArrayList arrayCompatibleDevices;
		protected string strCompatibleDevices;

		public CompatibleDevicesAttribute(
			BrandCodes eBrandCode,
			SupportedConnections eSupportedConnection,
			AccessModes eSupportedAccessModes,
			string strCompatibleDevices)
		{
			this.eBrandCode = eBrandCode;
			this.eSupportedConnection = eSupportedConnection;
			this.eSupportedAccessModes = eSupportedAccessModes;
			this.strCompatibleDevices = strCompatibleDevices;
			arrayCompatibleDevices = ParseCompatibleDevicesString(strCompatibleDevices);
		}

		/// <summary>
		/// A null or empty string yields an empty list rather than an error. The separator is a
		/// plain comma, so "5:1.0, 7" gives two devices, because spaces around each entry are
		/// trimmed.
		/// </summary>
		public ArrayList ParseCompatibleDevicesString(string strCompatibleDevices)
		{
			ArrayList arrayDevices = new ArrayList();

			if (strCompatibleDevices == null || strCompatibleDevices.Length < 1)
				return (arrayDevices);

			string[] astrItems =
				System.Text.RegularExpressions.Regex.Split(strCompatibleDevices, ",");

			foreach (string aItem in astrItems)
			{
				string strStrippedString = aItem.Trim();
				// Entries that are empty after trimming are skipped silently, so a
				// trailing comma does no harm.
				if (strStrippedString.Length < 1)
					continue;

				Device deviceItem;
				// A rejected entry is dropped, but parsing goes on with the remaining entries.
				if (ParseCompatibleDeviceQuadString(strStrippedString, out deviceItem) != true)
					continue;

				arrayDevices.Add(deviceItem);
			}

			return (arrayDevices);
		}

		/// <summary>
		/// The defaults are set before any return, so a false result still leaves every field
		/// defined. Fields missing from a short entry keep these values: "9" gives firmware 0.0,
		/// config -1 and custom -1.
		/// </summary>
		public bool ParseCompatibleDeviceQuadString(string strCompatibleDevice, out Device device)
		{
			device.bFWVerIsMinimum = true;
			device.nFamilyCode = Int32.MinValue;
			device.dFirmWareVersion = 0.0;
			device.nConfigCode = -1;
			device.nCustomCode = -1;

			if (strCompatibleDevice.Length < 1)
				return (false);

			int nFieldIndex = 0;
			string[] astrItems = System.Text.RegularExpressions.Regex.Split(strCompatibleDevice, ":");

			foreach (string aItem in astrItems)
			{
				// The check runs before a field is parsed, so an entry such as "1:2:3:4:5" fails
				// on its fifth field after the first four were read.
				if (nFieldIndex > 3)
				{
					System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.device_4_fields, strCompatibleDevice));
					return (false);
				}

				string strStrippedString = aItem.Trim();

				switch (nFieldIndex)
				{
					case 0:
						try
						{
							device.nFamilyCode = Convert.ToInt32(strStrippedString, 10);
							if (device.nFamilyCode < 0 && device.nFamilyCode < -16)
							{
								System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.fail_convert_pos,
									strCompatibleDevice));
								return (false);
							}
						}
						catch (Exception e)
						{
							System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.fail_convert_exception,
									strCompatibleDevice, e));
							return (false);
						}
						break;
					case 1:
						try
						{
							string strWithoutExclamation;
							// An empty version field ("1::3") makes this index -1; the exception
							// that follows is caught below and the entry is rejected.
							if (strStrippedString[strStrippedString.Length - 1] == '!')
							{
								device.bFWVerIsMinimum = false;
								strWithoutExclamation = strStrippedString.Substring(0, strStrippedString.Length - 1);
							}
							else
							{
								device.bFWVerIsMinimum = true;
								strWithoutExclamation = strStrippedString;
							}
							// Invariant culture makes "2.5" parse the same whatever the machine's
							// locale.
							device.dFirmWareVersion = double.Parse(strWithoutExclamation,
								System.Globalization.NumberFormatInfo.InvariantInfo);
							if (device.dFirmWareVersion < 0.0)
							{
								System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.firm_string_not_pos,
										strWithoutExclamation, strCompatibleDevice));
								return (false);
							}
						}
						catch (Exception e)
						{
							System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.fail_convert_double_except,
										strStrippedString, strCompatibleDevice, e));
							return (false);
						}
						break;
					case 2:
						try
						{
							device.nConfigCode = Convert.ToInt32(strStrippedString, 10);
						}
						catch (Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.fail_convert_int_except,
									strStrippedString, strCompatibleDevice, ex));
							return (false);
						}
						break;
					case 3:
						try
						{
							device.nCustomCode = Convert.ToInt32(strStrippedString, 10);
						}
						catch (Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(String.Format(My.Resources.ZenmeTroResource.fail_convert_custom_int,
									strStrippedString, strCompatibleDevice, ex));
							return (false);
						}
						break;
				}

				nFieldIndex++;
			}

			// One to four fields that all parsed count as success.
			return (true); // converted
		}

		public BrandCodes BrandCode
		{
			get
			{
				return (eBrandCode);
			}
		}

		public SupportedConnections SupportedConnection
		{
			get
			{
				return (eSupportedConnection);
			}
		}

		public AccessModes AccessMode
		{
			get
			{
				return (eSupportedAccessModes);
			}
		}

		public ArrayList CompatibleDevices
		{
			get
			{
				return (arrayCompatibleDevices);
			}
		}

		public string CompatibleDevicesString
		{
			get
			{
				return (strCompatibleDevices);
			}
		}
	}
}
