namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The explicit values fix the numbers, so reordering the members does not change them.
    /// </summary>
    public enum AcfImportExportStatus {
        
        ImportLaunched = 0,
        
        ExportLaunched = 1,
        
        Idle = 2,
        // The status 068's notification service reads before any notification; no file gives its value.
        Success = 3,
        // Error, the status that 270's model (ObviFen import/export) holds before any session,
        // has no value in any file, so the next free one is taken.
        Error = 4,
    }
    
    public delegate void ImportExportStatusChangedEventHandler(AcfImportExportStatus status);
    
    /// <summary>
    /// The fixed GUID identifies this service type, so it must not change.
    /// </summary>
    [GuidAttribute("E4B6771D-4928-47f6-85D8-A4FBD6B3EEC3")]
    public interface IWbImportExportNotificationService {
        
        /// <summary>
        /// Implementations are expected to raise StatusUpdated and update CurrentStatus with the
        /// given value.
        /// </summary>
        void NotifyImportExportStatusChanged(AcfImportExportStatus status);
        
        event ImportExportStatusChangedEventHandler StatusUpdated;
        
        AcfImportExportStatus CurrentStatus {
            get;
        }
    }
}
