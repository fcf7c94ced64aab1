using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// Parameter values from file
    /// </summary>
    public enum TypeOfUpload { NodeLoad = 0, SingleAllParameters, SingleSelectedParameters, SingleLinksOnly };

    /// <summary>
    /// Storage is what we want at the moment, but in the future we may want to load static values
    /// from active (RUN) at the same, so ActiveStorage is a provision from that.
    /// </summary>
    public enum ActiveStorageParameters { Active = 0, Storage, ParametersOrLinks };

    /// <summary>
    /// Connection that is used to serialize the save data.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "SCANport", Justification = "moved code without changes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "moved code without changes")]
    public enum ConnectionProtocol { DPIConnection = 0, SCANportConnection };
}
