/*
 * COM-visible service exposing activation checks, personalization state, FTA loader setup, client
 * unloading and the product name.
 */
using System;
using System.Runtime.InteropServices;
using static SELDALOR.ActivationPkg.Activation;
using System.Windows.Forms;

namespace SELDALOR.ActivationPkg
{
    /// <summary>
    /// The explicit Guid fixes this interface's COM identity.
    /// </summary>
    [Guid("9A6FB798-5D97-4955-B67C-64E0E76CBB4B")]
    [ComVisible(true)]
    public interface IActivationService
    {
        bool IsPersonalized();
        bool CheckActivation();
        bool FTAInit(out object loader, IWin32Window window, out string errMsg);
        FLEX_ERRS UnloadFTAClient();
        string GetProductName();
    }
}
