using System;
using System.Text;
using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
  /// <summary>
  /// Custom description for enum values.
  /// </summary>
  public class EnumDescription : Attribute
  {
    /// <summary>
    /// Fixed when the attribute is constructed, so a resource-based description follows the culture
    /// current at that moment.
    /// </summary>
    readonly string strDescription;

    /// <summary>
    /// Constructor for the <code>EnumDescription</code> class.
    /// </summary>
    /// <param name="strPrinterName">Description (e.g., Left Aligned)</param>
    public EnumDescription( string strPrinterName ) 
    {
        strDescription = strPrinterName;
    }

    /// <summary>
    /// Constructor for the <code>EnumDescription</code> class.
    /// </summary>
    /// <param name="resourceSource">Assembly where resource is located</param>
    /// <param name="resourceName">Resource key to use</param>
    public EnumDescription( Type resourceSource, string resourceName )
    {
      // Looked up once when the attribute is built, not each time Description is read.
      strDescription = ResourceHelper.GetString( resourceSource, resourceName );
    }

    /// <summary>
    /// Retrieves the description associated with the enum value.
    /// </summary>
    public string Description
    {
        get
        {
            return strDescription;
        }
    }
  }
}
