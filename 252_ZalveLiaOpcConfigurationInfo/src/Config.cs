/*
 * Holds one set of OPC configuration settings that XmlSerializer reads from and writes to XML, and
 * exposes them through IConfiguration. Each construction first copies the value of every
 * DefaultValue attribute into its property, then can let a name-keyed dictionary override them, so
 * settings missing from a loaded file keep those defaults. Yes/no settings are stored as text
 * properties for the XML, while XmlIgnore'd bool properties parse and format that text, so each
 * flag exists only once on disk. The version bytes and the two paths use field initializers
 * instead of attributes, so saving never drops them for matching a default.
 */
namespace ZalveLia.Opc.ConfigurationInfo
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlRoot with an empty namespace makes the document root a plain Config element, so a file
    /// whose root element carries a namespace is not read as this type.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1708:IdentifiersShouldDifferByMoreThanCase")]
    public class Config : IConfiguration
    {
        /// <summary>
        /// The version bytes start at 1 and 9 and have no DefaultValue attribute, so every save
        /// writes them, and DocumentVersion reports 1.9 unless a loaded file says otherwise.
        /// </summary>
        private byte _paramMajorVersionField = 1;
        private byte _paramMinorVersionField = 9;
        private string _multipleProjectField;
        private string _hideMessageBoxField;
        private string _managementVariableField;
        private string _lockingSingleMemberField;
        private string _autoRestAccessGetOnAllButWriteField;
        private string _autoRestAccessGetOnWriteField;
        private string _downloadProgressByFileField;
        private string _logTheLoadedElementsField;
        /// <summary>
        /// Field initializers run before the constructor body, and neither path property has a
        /// DefaultValue attribute, so both start as the user's Documents folder until a loaded
        /// value or a setter replaces them.
        /// </summary>
        private string _projectPathField = EnvironmentExtension.GetDefaultProjectPath();
        private string _multipleProjectRootPathField = EnvironmentExtension.GetDefaultProjectPath();
        /// <summary>
        /// The fields from here on start at their type's zero value. The constructors then replace
        /// each one whose property carries a DefaultValue attribute; for example,
        /// _targetPortNumberField becomes 1131.
        /// </summary>
        private int _multipleProjectMaxDepthField;
        private ZalveliaProjectType _projectTypeField;
        private ZalveliaTargetType _targetTypeField;
        private string _downloadNetworkField;
        private int _targetPortNumberField;
        private byte _ixlTimeoutMultiFactorField;
        private int _connectRetryTimeIntervalField;
        private int _connectNoResponseTimeoutField;
        private int _resourceStartDialogDelayField;
        private int _cultureCodeField;
        private byte _downloadProgressDisplayThreshHoldField;
        private int _intervalForLoggingLoadedElementsField;
        private int _pingRetriesField;
        private int _connectMaxRetriesField;

        /// <summary>
        /// XmlSerializer creates instances through this constructor during Deserialize. Every
        /// attribute default is therefore in place before the file values are applied, and elements
        /// missing from the file keep their default.
        /// </summary>
        public Config()
        {
            this.InitDefaultValueAttribute();
        }

        /// <summary>
        /// Attribute defaults are applied first and the dictionary second, so a dictionary entry
        /// wins. With the Aad values, TargetPortNumber ends at 1132 instead of 1131 and
        /// DownloadNetwork ends at SNCP instead of ETCP. A null dictionary leaves the attribute
        /// defaults in place.
        /// </summary>
        public Config(IDefaultValueProviderDictionary defaultValues)
        {
            this.InitDefaultValueAttribute();
            this.InitDefaultValue(defaultValues);
        }      

        public byte ParamMajorVersion
        {
            get { return this._paramMajorVersionField; }
            set { this._paramMajorVersionField = value; }
        }

        public byte ParamMinorVersion
        {
            get { return this._paramMinorVersionField; }
            set { this._paramMinorVersionField = value; }
        }

        /// <summary>
        /// Flag stored as text. Its DefaultValue attribute makes it "false" until set or loaded.
        /// </summary>
        [DefaultValue("false")]
        public string MultipleProject
        {
            get { return this._multipleProjectField; }
            set { this._multipleProjectField = value; }
        }

        /// <summary>
        /// On save, XmlSerializer compares each property with its DefaultValue and leaves out the
        /// element when they are equal. HideMessageBox set to "true" is therefore not written, and
        /// a later load gets "true" back from the constructor. The comparison uses the exact
        /// string, so "True" is written.
        /// </summary>
        [DefaultValue("true")]
        public string HideMessageBox
        {
            get { return this._hideMessageBoxField; }
            set { this._hideMessageBoxField = value; }
        }

        [DefaultValue("true")]
        public string ManagementVariable
        {
            get { return this._managementVariableField; }
            set { this._managementVariableField = value; }
        }

        [DefaultValue("false")]
        public string LockingSingleMember
        {
            get { return this._lockingSingleMemberField; }
            set { this._lockingSingleMemberField = value; }
        }

        [DefaultValue("false")]
        public string AutoRestAccessGetOnAllButWrite
        {
            get { return this._autoRestAccessGetOnAllButWriteField; }
            set { this._autoRestAccessGetOnAllButWriteField = value; }
        }

        [DefaultValue("false")]
        public string AutoRestAccessGetOnWrite
        {
            get { return this._autoRestAccessGetOnWriteField; }
            set { this._autoRestAccessGetOnWriteField = value; }
        }

        /// <summary>
        /// The attribute default is "true", but the Aad dictionary sets "false". Because that value
        /// differs from the attribute, such a configuration writes this element on every save.
        /// </summary>
        [DefaultValue("true")]
        public string DownloadProgressByFile
        {
            get { return this._downloadProgressByFileField; }
            set { this._downloadProgressByFileField = value; }
        }

        [DefaultValue("false")]
        public string LogTheLoadedElements
        {
            get { return this._logTheLoadedElementsField; }
            set { this._logTheLoadedElementsField = value; }
        }

        /// <summary>
        /// This property is read-only, so XmlSerializer does not write it. It is rebuilt from the
        /// two version bytes on each call; for example, 1 and 9 give Version 1.9, with Build and
        /// Revision at -1.
        /// </summary>
        public Version DocumentVersion
        {
            get { return new Version(this._paramMajorVersionField, this._paramMinorVersionField); }
        }

        public string ProjectPath
        {
            get { return this._projectPathField; }
            set { this._projectPathField = value; }
        }

        public string MultipleProjectRootPath
        {
            get { return this._multipleProjectRootPathField; }
            set { this._multipleProjectRootPathField = value; }
        }

        /// <summary>
        /// Starts at 3. As with the other attribute-backed ints, saving leaves it out while it
        /// still equals 3.
        /// </summary>
        [DefaultValue(3)]
        public int MultipleProjectMaxDepth
        {
            get { return this._multipleProjectMaxDepthField; }
            set { this._multipleProjectMaxDepthField = value; }
        }

        /// <summary>
        /// The XmlEnum names map the members to digits, so the default Zalvelia5 is stored as 1 and
        /// a file value of 0 loads Galtabex. Any other text makes deserialization fail.
        /// </summary>
        [DefaultValue(ZalveliaProjectType.Zalvelia5)]
        public ZalveliaProjectType ProjectType
        {
            get { return this._projectTypeField; }
            set { this._projectTypeField = value; }
        }

        [DefaultValue(ZalveliaTargetType.Tic)]
        public ZalveliaTargetType TargetType
        {
            get { return this._targetTypeField; }
            set { this._targetTypeField = value; }
        }

        [DefaultValue("ETCP")]
        public string DownloadNetwork
        {
            get { return this._downloadNetworkField; }
            set { this._downloadNetworkField = value; }
        }

        [DefaultValue(1131)]
        public int TargetPortNumber
        {
            get { return this._targetPortNumberField; }
            set { this._targetPortNumberField = value; }
        }

        /// <summary>
        /// The byte cast makes the attribute hold a Byte instead of an Int32.
        /// InitDefaultValueAttribute can then pass the value straight to this byte property's
        /// setter, which would reject an Int32.
        /// </summary>
        [DefaultValue((byte)1)]
        public byte IxlTimeoutMultiFactor
        {
            get { return this._ixlTimeoutMultiFactorField; }
            set { this._ixlTimeoutMultiFactorField = value; }
        }

        [DefaultValue(30000)]
        public int ConnectRetryTimeInterval
        {
            get { return this._connectRetryTimeIntervalField; }
            set { this._connectRetryTimeIntervalField = value; }
        }

        [DefaultValue(4000)]
        public int ConnectNoResponseTimeOut
        {
            get { return this._connectNoResponseTimeoutField; }
            set { this._connectNoResponseTimeoutField = value; }
        }

        [DefaultValue(2000)]
        public int ResourceStartDialogDelay
        {
            get { return this._resourceStartDialogDelayField; }
            set { this._resourceStartDialogDelayField = value; }
        }

        [DefaultValue(1033)]
        public int CultureCode
        {
            get { return this._cultureCodeField; }
            set { this._cultureCodeField = value; }
        }

        /// <summary>
        /// Uses the same byte cast as IxlTimeoutMultiFactor; the starting threshold is 0.
        /// </summary>
        [DefaultValue((byte)0)]
        public byte DownloadProgressDisplayThreshHold
        {
            get { return this._downloadProgressDisplayThreshHoldField; }
            set { this._downloadProgressDisplayThreshHoldField = value; }
        }

        [DefaultValue(5000)]
        public int IntervalForLoggingLoadedElements
        {
            get { return this._intervalForLoggingLoadedElementsField; }
            set { this._intervalForLoggingLoadedElementsField = value; }
        }

        [DefaultValue(2)]
        public int PingRetries
        {
            get { return this._pingRetriesField; }
            set { this._pingRetriesField = value; }
        }

        [DefaultValue(4)]
        public int ConnectMaxRetries
        {
            get { return this._connectMaxRetriesField; }
            set { this._connectMaxRetriesField = value; }
        }

        #region IConfiguration members

        /// <summary>
        /// XmlIgnore keeps the bool views out of the XML, so each flag is serialized once, through
        /// its text property. These members only translate between a bool and that text.
        /// </summary>
        [XmlIgnore]
        public bool UseMultipleProject
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.MultipleProject;
                // bool.TryParse accepts "True"/"true" but not "1" or "0", so XmlConvert is the
                // fallback. Null, empty or unrecognized text makes XmlConvert throw
                // FormatException, so the getter can throw when MultipleProject holds such text.
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                // XmlConvert.ToString writes lowercase "true" or "false", which both parsers in
                // the getter accept, so a value set here reads back unchanged.
                this.MultipleProject = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool HideMessageBoxes
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.HideMessageBox;
                // Uses the same two-step parse as UseMultipleProject. "False" passes
                // bool.TryParse; "0" fails it, and XmlConvert then turns it into false; "no" fails
                // both and ends in FormatException.
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.HideMessageBox = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool UseManagementVariable
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.ManagementVariable;
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.ManagementVariable = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool UseLockingSingleMember
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.LockingSingleMember;
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.LockingSingleMember = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool UseAutoRestAccessGetOnAllButWrite
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.AutoRestAccessGetOnAllButWrite;
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.AutoRestAccessGetOnAllButWrite = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool UseAutoRestAccessGetOnWrite
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.AutoRestAccessGetOnWrite;
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.AutoRestAccessGetOnWrite = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool UseDownloadProgressByFile
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.DownloadProgressByFile;
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.DownloadProgressByFile = XmlConvert.ToString(value);
            }
        }

        [XmlIgnore]
        public bool LogLoadedElements
        {
            get
            {
                bool returnedValue;
                string xmlValue = this.LogTheLoadedElements;
                if (!bool.TryParse(xmlValue, out returnedValue))
                {
                    returnedValue = XmlConvert.ToBoolean(xmlValue);
                }
                return returnedValue;
            }
            set
            {
                this.LogTheLoadedElements = XmlConvert.ToString(value);
            }
        }

        #endregion
    }
}
