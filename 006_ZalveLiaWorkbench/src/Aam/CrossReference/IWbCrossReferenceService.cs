namespace ZalveLia.Workbench.Aam.CrossReference {
    using System.Runtime.InteropServices;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control.Imperative;
    using Microsoft.VisualStudio.Shell.Interop;


    [ComVisibleAttribute(true)]
    [GuidAttribute("9A18F60E-513A-485c-99A7-61F0DAC087B3")]
    public interface IWbCrossReferenceService : IAcfService, IAcfPart {

        /// <summary>
        /// Shows the cross reference browser window for the given expression.
        /// It returns a flag indicating if the operation was successful.
        /// </summary>
        /// <param name="context">symbolic expression from whom the cross references will be built and displayed.</param>
        /// <returns>
        /// A flag indicating whether the operation was successful or not.
        /// </returns>
        bool ShowCrossRefBrowserWindow(IAcfExpression context);
    }
}
