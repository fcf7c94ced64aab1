using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    [ComVisible(true)]
    public interface IAcfPort
    {
        //--------------------------------------------------------------------------- Annex

        /// <summary>
        /// Add annex to the export envelope
        /// </summary>
        /// <remarks><para>Nothing to do if you don't need an annex</para></remarks>
        void ExportAnnexedData(IAcfExportSession exportSession, IAcfElement sourceElement, IAcfElement destinationElement);

        /// <summary>
        /// Restore Annex into the destination element 
        /// </summary>
        /// <remarks><para>Nothing to do if you don't need an annex</para></remarks>
        void ImportAnnexedData(IAcfImportSession importSession, IAcfElement owner, IAcfElement sourceElement, IAcfElement destinationElement, bool replaced);
    }
}
