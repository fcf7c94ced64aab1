namespace LORLEVEX.Model.DPI.DeviceLogix
{
using LORLEVEX.Utilities;

/// <summary>
/// DeviceLogix Catalog Data
/// </summary>
public class DeviceLogixCatalogData : FreezableBase
{
    /// <summary>
    /// Gets a boolean that determines whether or not we download the editor logic or the current project in a manual override case.
    /// True if we want to download the editor logic and false if a download of the current project is what is desired.
    /// </summary>
    bool m_manualOverrideForceEditorDrivenDownload;

    /// <summary>
    /// Gets a boolean that determines whether or not we download the editor logic or the current project in a manual override case.
    /// True if we want to download the editor logic and false if a download of the current project is what is desired.
    /// </summary>
    public bool ManualOverrideForceEditorDrivenDownload
    {
        get { return m_manualOverrideForceEditorDrivenDownload; }
        set
        {
            // Once the instance is frozen, assigning this property fails instead of changing the
            // value.
            this.FailIfImmutable();
            m_manualOverrideForceEditorDrivenDownload = value;
        }
    }

    #region Freezable Methods

    /// <see cref="FreezableCloneUnfrozen"/>
    public override IFreezable CloneUnfrozen()
    {
        // The copy is built unfrozen so that the setter accepts the value copied across.
        return new DeviceLogixCatalogData
        {
            ManualOverrideForceEditorDrivenDownload = this.ManualOverrideForceEditorDrivenDownload
        };
    }

    #endregion
}
}
