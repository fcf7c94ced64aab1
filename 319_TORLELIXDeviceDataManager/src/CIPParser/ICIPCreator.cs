using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// The interface of create a cip object
    /// </summary>
    public interface ICIPCreator
    {
        /// <summary>
        /// create an instance of ICIPElement based on the XML
        /// </summary>
        /// <param name="element">The XML element which describes the attribute's information</param>
        /// <param name="parent">The parent of the attribute</param>
        /// <returns>the instance of ICIPElement</returns>
        ICIPElement Build(System.Xml.Linq.XElement element, object parent);
    }
}
