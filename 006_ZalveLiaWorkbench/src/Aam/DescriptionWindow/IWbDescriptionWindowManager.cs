/*
 * Holds a documented part and passes RTF text into the window, and into and back out of a dialog.
 */
namespace ZalveLia.Workbench.Aam.DescriptionWindow {
    using ZalveLia.Acf.Core.Authoring;


    public interface IWbDescriptionWindowManager {
        IAcfDocumentedPart Documentation { get; set; }
        string ShowRtfDialog(string rtf);

        void SetDisplayedRtf(string rtf);
    }
}
