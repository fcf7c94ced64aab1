/*
 * Wraps a CIP product identity (vendor, device type, product code, revision, name), passed
 * straight to the base type, and displays it by name.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    ///    Represents a CIP Product
    /// </summary>
    public class CIPProduct : InfoModelBase.CIPProductID
    {
        public CIPProduct(ushort vendorID, ushort deviceType, ushort productCode, InfoModelBase.MajorMinorRevision revision, string productName)
            :base(vendorID, deviceType, productCode, revision, productName)
        {
        }

        public override string ToString()
        {
            // Lets lists and combo boxes show the product by name.
            return this.DisplayName;
        }
    }
}
