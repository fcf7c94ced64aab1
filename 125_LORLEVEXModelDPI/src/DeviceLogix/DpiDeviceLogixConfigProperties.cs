//*************************************************************************************************
//  DpiDeviceLogixConfigProperties.cs
//  File defines the Configuration properties of Device configured in a DLX program.
//
//*************************************************************************************************

using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

//TMPX using static LORLEVEX.Utilities.DeviceLogix.DeviceLogixConstants;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Represents the DPI DeviceLogix configuration properties.</summary>
    /// <seealso cref="LORLEVEX.Model.Core.IChangingData{T}" />  
    class DpiDeviceLogixConfigProperties :
                BasicChangingData<ConfigProperties, IDpiDeviceLogixClass>,
                IDpiDeviceLogixConfigProperties
    {
        #region Constant Data

        /// <summary>
        /// Author text longer than this is rejected by Validate before the manager's own validation
        /// runs; a length of exactly 64 passes.
        /// </summary>
        private const int s_AuthorMaxLength = 64;   // List can only have 64 characters

        /// <summary>
        /// Revision text longer than this is rejected by Validate; the check is on string length,
        /// so 64 characters pass and 65 fail.
        /// </summary>
        private const int s_RevisionMaxLength = 64; // List can only have 64 characters

        /// <summary>
        /// Description text longer than this is rejected by Validate; for example a 255 character
        /// description fails while 254 passes.
        /// </summary>
        private const int s_DescriptionMaxLength = 254; // List can only have 254 characters

        #endregion Constant Data

        #region Datum Paths

        /// <summary>The data value's path name.</summary>
        public const String PathName = "ConfigProperties";

        #endregion Datum Paths

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DpiDeviceLogixConfigProperties"/> class.</summary>
        /// <param name="owner">The owner.</param>  
        public DpiDeviceLogixConfigProperties(IDpiDeviceLogixClass owner)
            : base(owner, PathName)
        { }

        #endregion Constructor

        #region IDpiDeviceLogixConfigProperties Properties

        /// <summary>Gets a value indicating whether this instance can write.</summary>
        /// <value>
        /// <c>true</c> if this instance can write; otherwise, <c>false</c>.
        /// </value>
        public Result CanWrite
            => Manager.CanWrite(this);

        /// <summary>Gets a default value for this object.</summary>
        /// <value>The default <see cref="ConfigProperties"/>.</value>      
        public override Datum<ConfigProperties> Default
        {
            get
            {
                // The default is built once on first access and then reused, so every caller gets
                // the same datum instance.
                if (m_default.IsNull())
                {
                    // DateTime.MinValue marks the default as older than any value read from the
                    // device.
                    m_default = GetData(new ConfigProperties(),
                                        DateTime.MinValue);
                }

                return m_default;
            }
        }

        /// <summary>Gets the description (like a tool tip) of the whole data value.</summary>
        /// <value>The <see cref="System.String" /> description.</value>
        public override String Description
            => Resources.DeviceLogixConfigProperties_Desc;

        /// <summary>Gets or sets the write source.</summary>
        /// <value>The write source.</value>
        public IWritable<ConfigProperties> WriteSource { get; set; }

        #endregion IDpiDeviceLogixConfigProperties Properties

        #region IDpiDeviceLogixConfigProperties Methods

        /// <summary>Gets a new datum composed with this object's path, given values, and given time stamp.</summary>
        /// <param name="value">A value from which this datum is defined.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <returns>A new <see cref="Datum{T}" /> instance composed from the given values.</returns>
        public override Datum<ConfigProperties> GetData(ConfigProperties value,
                                                        DateTime utcTimeStamp)
            => new Datum<ConfigProperties>(value, String.Empty, utcTimeStamp);

        /// <summary>Try to parse configuration properties with the specified string.</summary>
        /// <param name="valueString">The string with which configuration properties are parsed.</param>
        /// <returns>The <see cref="ValidateResponse{T}" /> to indicating the result of the parse and the configuration properties.</returns>
        public ValidateResponse<ConfigProperties> TryGetValue(String valueString)
        {
            // Since not editable, parse not supported
            var result = new Result("Cannot parse ConfigProperties data from a string.",
                                    Resources.UnableToParse);

            // Parsing always fails here, so callers get the type's default value together with an
            // error result instead of an exception.
            return new ValidateResponse<ConfigProperties>(default(ConfigProperties),
                                                          result);
        }

        /// <summary>
        ///   <para>Validates the specified configuration properties.</para>
        /// </summary>
        /// <param name="value">The configuration properties.</param>
        /// <returns>The <see cref="ValidateResponse{T}" />.</returns>
        public ValidateResponse<ConfigProperties> Validate(ConfigProperties value)
        {
            // Checked first because the length checks below dereference the Author, Revision and
            // Description strings.
            if (value.IsNull())
            {
                return new ValidateResponse<ConfigProperties>(value,

                                                              new Result("Cannot have null data"));
            }

            // The checks run in a fixed order and return on the first failure, so only one error
            // is reported even when several fields are too long.
            if (value.Author.Length > s_AuthorMaxLength)
            {
                return new ValidateResponse<ConfigProperties>(value,
                                                              new Result("Author string exceeded max length",
                                                                         Resources.DeviceLogixValidationFailure,
                                                                         Resources.DeviceLogixAuthor_MaxLengthExceeded));
            }

            if (value.Revision.Length > s_RevisionMaxLength)
            {
                return new ValidateResponse<ConfigProperties>(value,
                                                              new Result("Revision string exceeded max length",
                                                                         Resources.DeviceLogixValidationFailure,
                                                                         Resources.DeviceLogixRevision_MaxLengthExceeded));
            }

            if (value.Description.Length > s_DescriptionMaxLength)
            {
                return new ValidateResponse<ConfigProperties>(value,
                                                              new Result("Description string exceeded max length",
                                                                         Resources.DeviceLogixValidationFailure,
                                                                         Resources.DeviceLogixDescription_MaxLengthExceeded));
            }

            // The manager's validation is reached only after all local length limits pass, so it
            // never sees oversized strings.
            return Manager.Validate(this, value);
        }

        /// <summary>Gets a value indicating whether this instance is supported by the current connection.</summary>
        /// <returns><c>true</c> if support is unknown or the data is supported; otherwise <c>false</c>.</returns>  
        public override Boolean IsSupported
            => Manager.IsSupported;

        #endregion IDpiDeviceLogixConfigProperties Methods

        #region Public & Protected Methods

        /// <summary>
        /// Stores the plugin reference for this instance; nothing else in this class reads it.
        /// </summary>
        public void Initialize(DeviceLogixPlugin plugin)
        {
            m_plugin = plugin;
        }

        #endregion Public & Protected Methods

        #region Private Fields

        private Datum<ConfigProperties> m_default;

        private DeviceLogixPlugin m_plugin;

        #endregion Private Fields
    }
}
