/*
 * Initializes the FTA client for a product and reports an eFTAAppInit status.
 */
using System.Windows.Forms;

namespace SELDALOR.ActivationPkg
{
    public interface IFTALoader
    {
        eFTAAppInit Init(string uniqueID, string productID, string stubPath, bool hasUI, IWin32Window owner, System.Globalization.CultureInfo culture);
    }
}
