namespace LORLEVEX.Model.DPI.DeviceLogix
{
using System;
using System.Collections.Generic;
using Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

/// <summary>
/// Data type implementation of <see cref="IDpiDeviceLogixHlpData"/> used in by DPI DeviceLogix class types.
/// </summary>
internal class DpiDeviceLogixHlpData : BasicChangingData<Utilities.ReadOnlyList<byte>, IDpiDeviceLogixClass>, IDpiDeviceLogixHlpData
{
    #region Constants

    /// <summary>
    /// The name of the path used by this data value.
    /// </summary>
    public const string PathName = "HlpData";

    #endregion

    #region Attributes

    /// <summary>
    /// Underlying field for the <see cref="Default"/> property.
    /// The default value for this instance.
    /// </summary>
    Datum<Utilities.ReadOnlyList<byte>> m_default;

    /// <summary>
    /// Plugin value used during data set.
    /// </summary>
    DeviceLogixPlugin m_plugin;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the DpiDeviceLogixHlpData class.
    /// </summary>
    /// <param name="owner">The owner of this instance.</param>
    public DpiDeviceLogixHlpData(IDpiDeviceLogixClass owner) : base(owner, PathName)
    {
    }

    #endregion

    #region Methods

    /// <see cref="BasicChangingDataGetData(Utilities.ReadOnlyList{Byte},DateTime)"/>
    public override Datum<Utilities.ReadOnlyList<byte>> GetData(Utilities.ReadOnlyList<byte> value, DateTime utcTimeStamp)
    {
        return new Datum<Utilities.ReadOnlyList<byte>>(value, string.Empty, utcTimeStamp);
    }

    #endregion

    #region IMemberDefinition Members

    /// <see cref="IMemberDefinitionDescription"/>
    public override string Description => Resources.DeviceLogixHlp_Desc;

    #endregion

    /// <see cref="IChangingDataDefault"/>
    public override Datum<Utilities.ReadOnlyList<byte>> Default => m_default ?? (m_default = this.GetData(new Utilities.ReadOnlyList<byte>(new List<byte>()), DateTime.MinValue));

    /// <see cref="IWritableDataTryGetValue"/>
    public ValidateResponse<Utilities.ReadOnlyList<byte>> TryGetValue(string valueString)
    {
        // HLP data is binary, so every conversion from text is refused with a parse failure
        // result.
        var result = new Result("Cannot parse HLP data from a string.", Resources.UnableToParse);
        return new ValidateResponse<Utilities.ReadOnlyList<byte>>(null, result);
    }

    /// <see cref="IWritableDataWriteSource"/>
    public IWritable<Utilities.ReadOnlyList<byte>> WriteSource { get; set; }

    /// <see cref="IValidateDataValidate"/>
    public ValidateResponse<Utilities.ReadOnlyList<byte>> Validate(Utilities.ReadOnlyList<byte> value)
    {
        if (value.IsNull())
        {
            // A null list is rejected here before the manager is asked to validate it.
            return new ValidateResponse<Utilities.ReadOnlyList<byte>>(value, new Result("Cannot have null data"));
        }

        return Manager.Validate(this, value);
    }

    /// <see cref="IChangingDataCanWriteStatus"/>
    public Result CanWrite => Manager.CanWrite(this);

    /// <see cref="ChangingDataBaseSetDataObjectIDataUpdater"/>
    public override bool SetData(Datum data, UpdatedDataSet updater)
    {
        var dataChanged = base.SetData(data, updater);
        if (dataChanged)
        {
            ((IStdDriveDeviceInfoClass)((IDpiModuleData)Manager).DeviceInfo).ConfigValueChanged(updater, data.UtcTimeStamp);
            // On change, the device configuration is flagged first and then the plugin reloads the
            // user program from the new data; this needs Initialize to have supplied the plugin
            // beforehand.
            m_plugin.LoadUserProgram(false);
        }

        // This runs whether or not the data changed, so configuration properties are refreshed
        // once per updater even when identical data is set.
        if (updater.HasBeenUpdatedLess(Manager.ConfigProperties, this))
        {
            // If the ConfigProperties haven't been updated in this updater call
            var configProps = m_plugin?.GetConfigProperties(false);
            // If the plugin is null, the null-conditional call gives null and reading Result
            // throws NullReferenceException.
            if (configProps.Result.IsSuccess())
            {
                // Configuration properties are written only when the plugin reports success, and
                // the HLP data timestamp is reused for them.
                Manager.ConfigProperties.SetData(configProps.Data, data.UtcTimeStamp, updater);
            }
        }

        return dataChanged;
    }

    /// <summary>
    /// Initializes the DpiDeviceLogixHlpData with its default data and plugin.
    /// </summary>
    /// <param name="preferredDefault">The preferred default that is trying to be set.</param>
    /// <param name="plugin">The plugin used for sending in helpfile data.</param>
    internal void Initialize(byte[] preferredDefault, DeviceLogixPlugin plugin)
    {
        // This replaces any lazily built empty default, so Default then returns the preferred
        // bytes rather than an empty list.
        m_default = GetData(new Utilities.ReadOnlyList<byte>(preferredDefault), DateTime.MinValue);
        // The current data is reset to the same default datum, which carries DateTime.MinValue as
        // its timestamp.
        Data = m_default;

        m_plugin = plugin;
    }
}
}
