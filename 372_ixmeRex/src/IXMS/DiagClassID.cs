using telvoTor.ECIP.CIP;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// CIP classes of the module's diagnostics, as IXMSDevice addresses them: the module's own
    /// object classes of aldeDorObjectClasses, and the CIP File object (class 0x37) for the card's
    /// files.
    /// </summary>
    public enum DiagClassID : ushort
    {
        Diag_GenericObjects = (ushort)aldeDorObjectClasses.iXMSDiagGeneral,
        Diag_CIP = (ushort)aldeDorObjectClasses.iXMSENIP,
        Diag_DNP3 = (ushort)aldeDorObjectClasses.iXMSDiagDNP3,
        Diag_SerialSlaves = (ushort)aldeDorObjectClasses.iXMSDiagModAndEnron,
        Diag_Conduit = (ushort)aldeDorObjectClasses.iXMSDiagConduit,
        Diag_SDCard = (ushort)aldeDorObjectClasses.iXMSDiagSDCard,
        Diag_FileObject = 0x37
    }
}
