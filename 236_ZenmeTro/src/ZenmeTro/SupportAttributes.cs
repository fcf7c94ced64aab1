using System;
using System.Collections; //array list
using System.Text.RegularExpressions;

namespace ZenmeTro
{
	/// <summary>
	/// Add to a driver class to indicate which platforms (Win32/CE) the driver is compatible with.
	/// Don't add this attribute if the compatibilty is 'unknown'
	/// </summary>
	public class SupportedPlatformsAttribute : System.Attribute
	{
		/// <summary>
		/// Unlike the other support attributes here, this one has no AttributeUsage, so it uses the
		/// default targets.
		/// </summary>
		protected PlatformFlags efPlatforms;
		public SupportedPlatformsAttribute(PlatformFlags efPlatforms)
		{
			this.efPlatforms = efPlatforms;
		}
		public PlatformFlags Platforms {
			get { return efPlatforms; }
		}
	}

	/// <summary>
	/// Add to a driver class to indicate which client levels (Full/Lite) are compatible with the driver
	/// Don't add this attribute if the levels are 'unknown'
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SupportedClientLevelsAttribute : System.Attribute 
	{
		protected ClientLevelFlags efClientLevels;
		public SupportedClientLevelsAttribute(ClientLevelFlags efClientLevels) 
		{
			this.efClientLevels = efClientLevels;
		}
		public ClientLevelFlags ClientLevels {
			get { return efClientLevels; }
		}
	}

	/// <summary>
	/// Add to a driver class to indicate which protocols (ControlNetPCCC/DeviceNet) the driver is compatible with.
	/// Don't add this attribute if the compatibilty is 'unknown'
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SupportedProtocolsAttribute : System.Attribute
	{
		protected ProtocolFlags efProtocols;
		public SupportedProtocolsAttribute(ProtocolFlags efProtocols)
		{
			this.efProtocols = efProtocols;
		}
		public ProtocolFlags Protocols {
			get { return efProtocols; }
		}
	}

  /// <summary>
  /// Add to a driver class to indicate which client versions
  /// the driver is compatible with
  /// Don't add this attribute if the compatibilty is 'unknown'
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class SupportedClientVersionAttribute : System.Attribute  
  {
          /// <summary>
          /// Holds the trimmed version strings in the order given. The list is never null, because
          /// the parser always returns a list.
          /// </summary>
          private ArrayList m_arrayCompatibleClientVersion;

          public SupportedClientVersionAttribute(string strCompatibleClientVersion)
          {
                  m_arrayCompatibleClientVersion = ParseCompatibleVersionsString(strCompatibleClientVersion);
          }

          /// <summary>
          /// Splits on commas and trims each piece. A null or empty input gives an empty list.
          /// Pieces of one character or fewer are dropped, so "2" would be skipped but "2.1" kept.
          /// For example, " 3.1, 4 ,5.02" gives "3.1" and "5.02".
          /// </summary>
          public ArrayList ParseCompatibleVersionsString(string strCompatibleClientVersion)
          {
                  ArrayList versionsArray= new ArrayList();

                  if(strCompatibleClientVersion == null || strCompatibleClientVersion.Length < 1)
                          return versionsArray;

                  // The pattern "," contains no regex metacharacters, so this is a plain comma
                  // split.
                  foreach(string version in System.Text.RegularExpressions.Regex.Split(strCompatibleClientVersion, ","))
                  {
                          string trimmedVersion = version.Trim();

                          if(trimmedVersion.Length > 1)
                                  versionsArray.Add(trimmedVersion);
                  }
          
                  return versionsArray;
          }
          
          /// <summary>
          /// Splits entry i at its last dot into major and minor. For example, "3.12" gives 3 and
          /// 12, and "1.2.3" tries to parse "1.2" as the major and fails. An index past the end
          /// returns true with both values still -1. A parse failure or a negative index returns
          /// false.
          /// </summary>
          public bool GetMajMinRev(int i, out int majorRev, out int minorRev)
          {
                  majorRev = -1;
                  minorRev = -1;

                  try
                  {
                          if((m_arrayCompatibleClientVersion.Count <= i))
                                  return true;

                          string verString = (m_arrayCompatibleClientVersion[i].ToString());
                          int index = verString.LastIndexOf(".");

                          // A version with no dot gets minor 0.
                          if(index < 0)
                          {
                                  minorRev = 0;
                                  majorRev = Convert.ToInt32(verString, 10);
                          }
                          else
                          {
                                  string temp = verString.Substring(0, index);
                                  majorRev = Convert.ToInt32(temp, 10);

                                  temp = verString.Substring(index + 1, verString.Length - index - 1);
                                  minorRev = Convert.ToInt32(temp, 10);
                          }
                          return true;
                  }
                  catch
                  {
                          //no big deal, maybe this fails because the client code
                          //cannot init the object yet but it will be called later
                          return false;
                  }
          }

          public ArrayList ClientVersions
          {
                  get { return m_arrayCompatibleClientVersion; }
          }

          /// <summary>
          /// Unlike GetMajMinRev, an index out of range throws here instead of returning a flag.
          /// </summary>
          public string GetClientVersion(int i)
          {
                  string verString = (m_arrayCompatibleClientVersion[i].ToString());
                  return verString;
          }


  }
  

}
