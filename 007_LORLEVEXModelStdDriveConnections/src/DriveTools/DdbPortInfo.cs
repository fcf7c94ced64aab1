using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// SCANport flavored port data object for device definition block data.
    /// </summary>
    internal class DdbPortInfo
    {
        /// <summary>
        /// Gets or sets the id of the current active port.
        /// </summary>
        public int CurrentPort { get; set; }

        /// <summary>
        /// Gets or sets the port storage version information about what it has on file.
        /// </summary>
        public StorageVersionInfo PortStorageVersionInfo { get; set; }

        /// <summary>
        /// Gets or sets the schema level that is valid
        /// </summary>
        public Stream_SchemaLevel SchemaLevelData { get; set; }

        /// <summary>
        /// Gets or sets the product code list data.
        /// </summary>
        public Stream_ProductCodeList ProductCodeListData { get; set; }

        /// <summary>
        /// Gets or sets the data table statistics.
        /// </summary>
        public Stream_DataTableStatistics DataTableStatistics { get; set; }

        /// <summary>
        /// Gets or sets the base parameter data.
        /// </summary>
        public Stream_BaseParameterData BaseParameterData { get; set; }

        /// <summary>
        /// Gets or sets the diagnostic item table statistics.
        /// </summary>
        public Stream_DataTableStatistics DiagnosticItemTableStatistics { get; set; }

        /// <summary>
        /// Gets or sets the base parameter data.
        /// </summary>
        public Stream_BaseParameterData DiagnosticItemParameterData { get; set; }

        /// <summary>
        /// Gets or sets the virtual data table statistics.
        /// </summary>
        public Stream_DataTableStatistics VirtualDataTableStatistics { get; set; }

        /// <summary>
        /// Gets or sets the virtual base parameter data.
        /// </summary>
        public Stream_BaseParameterData VirtualBaseParameterData { get; set; }

        /// <summary>
        /// Gets or sets the file group element data.
        /// </summary>
        public Stream_FileGroupElementData FileGroupElementData { get; set; }

        /// <summary>
        /// Gets or sets the virtual file group element data.
        /// </summary>
        public Stream_FileGroupElementData VirtualFileGroupElementData { get; set; }

        /// <summary>
        /// Gets or sets the default links data.
        /// </summary>
        public Stream_DefaultLinks DefaultLinksData { get; set; }

        /// <summary>
        /// Gets or sets the rating table data.
        /// </summary>
        public SRatingTableData RatingTableData { get; set; }

        /// <summary>
        /// Gets or sets the config object data.
        /// </summary>
        public Stream_ConfigObjectData ConfigObjectData { get; set; }

        /// <summary>
        /// Gets or sets the compatible drivers data.
        /// </summary>
        public Stream_CompatibleDriversData CompatibleDriversData { get; set; }

        /// <summary>
        /// Gets or sets the type specific selection lists.
        /// </summary>
        public Stream_TypeSpecificSelectionLists TypeSpecificSelectionLists { get; set; }

        /// <summary>
        /// Gets or sets the process display data.
        /// </summary>
        public Stream_ProcessDisplayData ProcessDisplayData { get; set; }

        /// <summary>
        /// Gets or sets the DeviceLogix data.
        /// </summary>
        public SDlxData DlxData { get; set; }

        /// <summary>
        /// Gets or sets the MFG data.
        /// </summary>
        public Stream_MfgData MfgData { get; set; }

        #region convenience Properties

        /// <summary>
        /// Gets the raw id of the drive.
        /// </summary>
        public ModuleId ID
        {
            // Every convenience property reads through SchemaLevelData, so it must be set before
            // any of them is used.
            get
            {
                // Only the Data of the response is returned, with no check of the result status
                // for an unsupported object class.
                return SchemaLevelData.DeviceDefinition.getID().Data;
            }
        }

        /// <summary>
        /// Gets the nenic text of the device.
        /// </summary>
        public string FamilyText
        {
            get
            {
                return SchemaLevelData.DeviceText;
            }
        }

        /// <summary>
        /// Gets the product specific text for the device.
        /// </summary>
        public string ConfigText
        {
            get
            {
                return SchemaLevelData.DeviceConfigText;
            }
        }

        /// <summary>
        /// Gets the customization specific text for the device.
        /// </summary>
        public string CustomizationText
        {
            get
            {
                return SchemaLevelData.DeviceCustomizationText;
            }
        }

        /// <summary>
        /// Gets the series number of the device.
        /// </summary>
        public byte SeriesNumber
        {
            get
            {
                // The series number is held as 16 bits but only the low byte is kept.
                return (byte)SchemaLevelData.DeviceDefinition.usProductSeries;
            }
        }

        /// <summary>
        /// Gets the language of the device.
        /// </summary>
        public StdDriveLanguage Language
        {
            get
            {
                // The low byte of the selected language is cast straight to the language enum,
                // with no range check.
                return (StdDriveLanguage)(byte)SchemaLevelData.DeviceDefinition.usLanguageSelected;
            }
        }

        /// <summary>
        /// Gets the text when a port is connected but disabled.
        /// </summary>
        public string DisabledText
        {
            get
            {
                // Known language codes map to localized text; code 10 is Korean, and codes 8, 9
                // and anything above 10 fall back to English.
                switch (SchemaLevelData.DeviceDefinition.usLanguageSelected)
                {
                    case 0:
                        return "Disabled";
                    case 1:
                        return "Désactvé";
                    case 2:
                        return "Inhabilitado";
                    case 3:
                        return "Disabilitato";
                    case 4:
                        return "Deaktiviert";
                    case 5:
                        return "機能オフ状態";
                    case 6:
                        return "Desativ.";
                    case 7:
                        return "禁用";
                    case 10:
                        return "사용못함";
                }

                // English is the default for any language code not listed.
                return "Disabled";
            }
        }

        /// <summary>
        /// Gets the product support bits.
        /// </summary>
        public DpiProductSupportOptions SupportBits
        {
            get
            {
                return this.SchemaLevelData.ProductSupportBits;
            }
        }

        /// <summary>
        /// Gets the extended support bits.
        /// </summary>
        public DpiProductExtendedSupportOptions ExtendedSupportBits
        {
            get
            {
                return this.SchemaLevelData.ExtendedSupportBits;
            }
        }

        /// <summary>
        /// Gets the list of ports
        /// </summary>
        public List<byte> PortList
        {
            get
            {
                return SchemaLevelData.PortList;
            }
        }

        /// <summary>
        /// Gets the associated SI driver code
        /// </summary>
        public int SI_DriverCode
        {
            get
            {
                return SchemaLevelData.SI_DriverCode;
            }
        }
        #endregion convenience Properties

        #region Methods

        /// <summary>
        /// Determines whether this instance use virtual.
        /// </summary>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <returns>
        ///   <c>true</c> if [is virtual] [the specified is virtual]; otherwise, <c>false</c>.
        /// </returns>
        public bool UseVirtual(bool isVirtual)
        {
            // A virtual view is used only when asked for and when the port supports both
            // temporary-changeable read-only parameters and virtual parameters.
            if (!isVirtual)
            {
                return false;
            }

            if (this.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.TemporaryChangeableReadOnlyParameters) &&
                this.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.VirtualObjects))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
