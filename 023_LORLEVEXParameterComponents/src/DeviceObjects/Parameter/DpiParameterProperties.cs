using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Helpers;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.ParameterComponents.View;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// Contains all the necessary DPI parameter data for updates in the Parameter Selector
    /// </summary>
    public partial class DpiParameterProperties : NotifyPropertyChanged, IParameterProperties, IParameterDIB
    {
        #region Variables

        /// <summary>
        /// Bit list property for the Bit observable control in the UI.
        /// </summary>
        private ObservableCollection<BitItem> m_bitList;

        /// <summary>
        /// Link Value
        /// </summary>
        private int m_link;

        private int m_cachedLink;
        private string m_cachedValue;
        private string m_cachedInternalValue;
        private string m_valueText;
        private string m_internalValueText;
        private ParameterCellType m_controlType;
        private double m_internalValueMax;
        private double m_internalValueMin;
        private string m_linkText;

        /// <summary>
        /// Updater object for live parameter updates
        /// </summary>
        private SingleUpdater m_liveParameterUpdates;

        private DpiParSelClientManager m_manager;

        /// <summary>
        /// Parameter item.
        /// </summary>
        private IDpiBasicParameterItem m_parItem;

        private double m_valueMax;
        private double m_valueMin;
        private bool m_canWrite;
        private string m_readOnlyDesc;
        private bool m_internalValueControlEnabled;
        private bool m_valueControlEnabled;
        private ResultLink m_readOnlyDescHelpResultLink;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets the access level.
        /// </summary>
        /// <value>The access level.</value>
        public string AccessLevel
        {
            get
            {
                // The access level is shown through the module's access-level parameter so it
                // reads as that parameter's scaled text; without it in the cache the descriptor's
                // localized level is used.
                var primaryModule = this.m_parItem.Manager.Node.PrimaryModule;
                var accessLevelParameterNumber = primaryModule.PeripheralPorts.CatalogData.AccessLevelParameter;
                if (primaryModule.Parameters.Items.TryGetValue(accessLevelParameterNumber, out var accessLevelParameter))
                {
                    var accessLevelFromParameterItem =
                        accessLevelParameter.GetScaledValue((uint)this.m_parItem.Descriptor.GetAccessLevel());
                    return accessLevelParameter.ScaledValue.GetData(accessLevelFromParameterItem, DateTime.MinValue).String;
                }
                else // If for some reason the access level parameter item didn't exist in the cache, we'll just use the value sent from the device.
                {
                    return this.m_parItem.Descriptor.GetAccessLevel().ToLocalString();
                }
            }
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        public List<Tuple<String, bool>> Attributes
        {
            get
            {
                var attributes = this.m_parItem.Descriptor;

                List<Tuple<String, bool>> values = new List<Tuple<String, bool>>
                {
                    new Tuple<String, bool>(DpiParameterDescriptor.Writable.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.Writable)),
                    new Tuple<String, bool>(DpiParameterDescriptor.NotWritableWhenEnabled.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.NotWritableWhenEnabled)),
                    new Tuple<String, bool>(DpiParameterDescriptor.NotRecallable.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.NotRecallable)),
                    new Tuple<String, bool>(DpiParameterDescriptor.ParameterExists.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.ParameterExists)),
                    new Tuple<String, bool>(DpiParameterDescriptor.Hidden.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.Hidden)),
                    new Tuple<String, bool>(DpiParameterDescriptor.Enum.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.Enum)),
                    new Tuple<String, bool>(DpiParameterDescriptor.NotALinkSink.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.NotALinkSink)),
                    new Tuple<String, bool>(DpiParameterDescriptor.NotALinkSource.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.NotALinkSource)),
                    new Tuple<String, bool>(DpiParameterDescriptor.FormulaLink.ToLocalString(), attributes.HasFlag(DpiParameterDescriptor.FormulaLink))
                };

                return values;
            }
        }

        /// <summary>
        /// Gets the bit list of how many bits to set on the bit control option.
        /// </summary>
        /// <value>The bit list.</value>
        public ObservableCollection<BitItem> BitList 
        {
            // MakeBitList stores the list it builds, so the first read creates it and later reads
            // reuse it.
            get
            {
                if(m_bitList == null)
                {
                    return MakeBitList();
                }

                return m_bitList;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can write.
        /// </summary>
        /// <value><c>true</c> if this instance can write; otherwise, <c>false</c>.</value>
        public bool CanWrite
        {
            get
            {
                return m_canWrite;
            }
        }

        /// <summary>
        /// Gets the can write message.
        /// </summary>
        /// <value>The can write message.</value>
        public string CanWriteMessage => m_parItem.ScaledValue.CanWrite?.Message;

        /// <summary>
        /// Gets the combo items.
        /// </summary>
        /// <value>The combo items.</value>
        public string[] ComboItems
        {
            get
            {
                return AddComboItems();
            }
        }

        /// <summary>
        /// Gets or sets the type of the control.
        /// </summary>
        /// <value>The type of the control.</value>
        public ParameterCellType ControlType
        {
            get
            {
                return m_controlType;
            }
            set
            {
                m_controlType = value;
                RaisePropertyChanged("ControlType");
            }
        }

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        /// <value>The data type.</value>
        public string DataType
        {
            get
            {
                DpiParameterType parType = this.m_parItem.Descriptor.ParameterType();
                string displayType = parType.ToLocalString();
                string sign = this.m_parItem.Descriptor.GetSign();

                // Integer types are shown with the descriptor's sign text in front.
                if (parType == DpiParameterType.Byte || parType == DpiParameterType.Int16 || parType == DpiParameterType.Int32)
                {
                    return $"{sign} {displayType}";
                }

                return displayType;
            }
        }

        /// <summary>
        /// Returns the maximum decimal places to show.
        /// </summary>
        public int DecimalPlacesMax => Convert.ToInt16(this.m_parItem.ExtendedDescriptor.GetFPMaxDecimals());

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>The default.</value>
        public string Default
        {
            get 
            {
                return this.m_parItem.DefaultScaledData.Data.String;
            }
        }

        /// <summary>
        /// Gets the dib content.
        /// </summary>
        /// <value>The dib content.</value>
        public IParameterDIB DibContent => this;

        /// <summary>
        /// Gets a value indicating whether the legal value list offers zero (no parameter): all
        /// parameters but a reference whose descriptor disallows zero.
        /// </summary>
        public bool HasDisabledOption
        {
            get { return !(this.ParameterItem.IsNotNull() && this.m_parItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DisallowZero)); }
        }

        /// <summary>
        /// Gets a value indicating whether a bit of the referenced parameter is chosen (digital indirect).
        /// </summary>
        public bool DoesParItemUseBits
        {
            get { return this.ParameterItem.IsNotNull() && this.ParameterItem.IsDigitalIndirect; }
        }

        /// <summary>
        /// Gets a value indicating whether the content is displayed on initial load.
        /// </summary>
        public bool DisplayOnInitialLoad
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the extended attributes.
        /// </summary>
        /// <value>The extended attributes.</value>
        public List<Tuple<String, bool>> ExtendedAttributes
        {
            get
            {
                var extendedAttributes = this.m_parItem.ExtendedDescriptor;

                List<Tuple<String, bool>> values = new List<Tuple<String, bool>>
                {
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.IndirectMode.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.IndirectMode)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.ExtendedParameterRef.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.UsesRatingTableObject.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.UsesRatingTableObject)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.WritableReferencedParam.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.WritableReferencedParam)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.DisallowZero.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.DisallowZero)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.DatalinkOut.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.DatalinkOut)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.DatalinkIn.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.DatalinkIn)),
                    new Tuple<String, bool>(DpiParameterExtendedDescriptor.NotWritableWhileIOActive.ToLocalString(), extendedAttributes.HasFlag(DpiParameterExtendedDescriptor.NotWritableWhileIOActive))
                };

                return values;
            }
        }

        /// <summary>
        /// Gets a value indicating whether attr has extended attr.
        /// </summary>
        /// <value><c>true</c> if this instance has extended attributes; otherwise, <c>false</c>.</value>
        public bool HasExtendedAttributes
        {
            get
            {
                return this.m_parItem.Descriptor.HasFlag(DpiParameterDescriptor.ExtendedDescriptor);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [internal value control enabled].
        /// </summary>
        /// <value><c>true</c> if [internal value control enabled]; otherwise, <c>false</c>.</value>
        public bool InternalValueControlEnabled
        {
            get
            {
                // The internal field is editable only when unlinked and the device reports the
                // internal value as writable.
                return this.Link == 0 && m_internalValueControlEnabled;
            }
        }

        /// <summary>
        /// Flag to determine if the internal value binding is being edited
        /// </summary>
        public bool InternalValueIsEditing { get; set; }

        /// <summary>
        /// The value and internal value setters feed each other: setting one converts and sets the
        /// other, which converts back. The loop stops because each update only assigns when the
        /// converted text differs, and the editing flags stop the user's field from being
        /// overwritten while typing.
        /// </summary>
        public string InternalValueText
        {
            get
            {
                return m_internalValueText;
            }
            set
            {
                m_internalValueText = value;

                // While the scaled field is being edited, a change to the internal text must not
                // push a conversion back into the field under the cursor.
                if (!ValueIsEditing)
                {
                    UpdateValue(value);

                    // Bit checkboxes are refreshed only after UpdateValue, because they are read
                    // from the scaled text, not the internal one.
                    if(ControlType == ParameterCellType.BitEnum)
                    {
                        UpdateBitsFromValue();
                    }
                }

                RaisePropertyChanged("InternalValueText");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter type can be shown with a sign.
        /// </summary>
        /// <value>The can parameter type be signed.</value>
        public bool CanParameterTypeBeSigned
        {
            get
            {
                DpiParameterType parType = this.m_parItem.Descriptor.ParameterType();
                switch(parType)
                {
                    case DpiParameterType.Bool_8:
                    case DpiParameterType.Bool_16:
                    case DpiParameterType.Bool_32:
                        return false;
                    default:
                        return true;

                }
            }
        }

        /// <summary>
        /// Gets the list of legal values for the list component on the UI
        /// </summary>
        public IEnumerable<DataItemBase> LegalValues
        {
            get { return GetLegalValues().Keys; }
        }

        /// <summary>
        /// Gets the link.
        /// </summary>
        /// <value>The link.</value>
        public int Link
        {
            get
            {
                return this.m_link;
            }
            // A non-zero link means the value comes from another parameter, so both value controls
            // become disabled and the texts revert to the cached device value, dropping any
            // unsaved edit.
            set
            {
                this.m_link = value;
                
                RaisePropertyChanged("Link");
                RaisePropertyChanged("ValueControlEnabled");
                RaisePropertyChanged("InternalValueControlEnabled");
                RaisePropertyChanged("ReadOnlyDescription");

                if (value != 0)
                {
                    // The field is written directly rather than through ValueText so the internal
                    // value is recomputed exactly once, by the call below.
                    m_valueText = m_cachedValue;

                    RaisePropertyChanged("ValueText");
                    UpdateInternalValue(m_cachedValue);
                }
            }
        }

        /// <summary>
        /// Gets the content of the link control.
        /// </summary>
        /// <value>The link control content.</value>
        public Object LinkControlContent
        {
            get { return this; }
        }

        /// <summary>
        /// Gets a value indicating whether links are supported by the parameter.
        /// </summary>
        /// <value>The link values enabled.</value>
        public bool LinkValuesEnabled
        {
            get
            {
                return (this.m_parItem as IDpiParameterItem)?.Link.IsSupported ?? false;
            }
        }

        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        /// <value>The manager.</value>
        public DpiParSelClientManager Manager
        {
            get 
            {
                return m_manager;
            }
            set 
            {
                m_manager = value;
                RaisePropertyChanged("Manager");
            }
        }

        /// <summary>
        /// Gets the max.
        /// </summary>
        /// <value>The max.</value>
        public string Max
        {
            get
            {
                return this.m_parItem.MaximumScaledData.Data.String;
            }
        }

        /// <summary>
        /// Gets the min.
        /// </summary>
        /// <value>The min.</value>
        public string Min
        {
            get
            {
                return this.m_parItem.MinimumScaledData.Data.String;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return this.m_parItem.Name.Data.String;
            }
        }

        /// <summary>
        /// Gets the parameter item.
        /// </summary>
        /// <value>The parameter item.</value>
        public IDpiParameterItemParRef ParameterItem
        {
            get
            {
                return this.m_parItem as IDpiParameterItemParRef;
            }
        }

        /// <summary>
        /// A device-supplied read-only message is returned first; otherwise, when the value control
        /// is disabled, the text names the linked parameter (link text for linkable items, value
        /// text otherwise). An editable value gives null.
        /// </summary>
        public string ReadOnlyDescription
        {
            get
            {
                if (this.m_readOnlyDesc.IsNotNull())
                {
                    return this.m_readOnlyDesc;
                }
                else
                {
                    if (!this.ValueControlEnabled)
                    {
                        IDpiParameterItem linkedParam = this.m_parItem as IDpiParameterItem;

                        string selectedKey = String.Empty;
                        if (linkedParam.IsNotNull())
                        {
                            selectedKey = m_linkText;
                        }
                        else
                        {
                            selectedKey = this.ValueText;
                        }

                        return String.Format(CultureInfo.CurrentCulture, LORLEVEX.ParameterComponents.Properties.Resources.ReadOnlyDescription_LinkedParameter, selectedKey);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the help link for the read only description.
        /// </summary>
        /// <value>The read only description helpresultlink.</value>
        public ResultLink ReadOnlyDescriptionHelpResultlink
        {
            get { return m_readOnlyDescHelpResultLink; }
        }

        /// <summary>
        /// Returns the parameter the scaled value is linked to
        /// </summary>
        public string SelectedParameter
        {
            get
            {
                if (this.LinkValuesEnabled)
                {
                    return this.m_linkText;
                }
                else
                {
                    return this.ValueText;
                }
            }
        }

        /// <summary>
        /// Returns the number of decimal places to show
        /// </summary>
        public int SignificantFigures => Convert.ToInt16(this.m_parItem.Descriptor.GetDecimalPlaces());

        /// <summary>
        /// Gets the Units
        /// </summary>
        public string Units
        {
            get
            {
                return this.m_parItem.Units.Data.String;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [value control enabled].
        /// </summary>
        /// <value><c>true</c> if [value control enabled]; otherwise, <c>false</c>.</value>
        public bool ValueControlEnabled
        {
            get
            {
                // The scaled field is editable only when unlinked (Link is 0) and the device
                // reports the scaled value as writable.
                return this.Link == 0 && m_valueControlEnabled;
            }
        }

        /// <summary>
        /// Flag to determine if the value binding is being edited
        /// </summary>
        public bool ValueIsEditing { get; set; }

        /// <summary>
        /// Gets or sets the value text.
        /// </summary>
        /// <value>The value text.</value>
        public string ValueText
        {
            get
            {
                return m_valueText;
            }
            // Setting the value recomputes the internal value unless the internal field is being
            // edited, so the user's partial entry there is preserved.
            set
            {
                m_valueText = value;

                if (!InternalValueIsEditing)
                {
                    UpdateInternalValue(value);
                }

                RaisePropertyChanged("ValueText");
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiParameterProperties"/> class.
        /// </summary>
        /// <param name="parItem">The par item.</param>
        /// <param name="controlType">Type of the control.</param>
        public DpiParameterProperties(IDpiBasicParameterItem parItem, ParameterCellType controlType)
        {
            // The constructor order matters: the value texts and their cached copies are set
            // before the link, so a linked parameter can later fall back to the device value, and
            // before the updater, which reads these fields.
            this.m_parItem = parItem;
            this.m_controlType = controlType;
            this.m_valueText = this.m_parItem?.ScaledValue.Data.String;
            this.m_internalValueText = this.m_parItem?.InternalValue.Data.String;
            // The cached texts hold the values as read at construction; WriteValue compares
            // against them to decide whether anything changed, and the Link setter restores
            // ValueText from them.
            this.m_cachedValue = this.m_valueText;
            this.m_cachedInternalValue = this.m_internalValueText;

            this.m_manager = new DpiParSelClientManager(this.m_parItem.Manager.Node);

            // Only items that support links carry a link number; for them ValueText keeps its raw
            // field value here, while other items go through the ValueText setter so the internal
            // value text is derived from the scaled text.
            IDpiParameterItem linkParameter = parItem as IDpiParameterItem;
            if(linkParameter.IsNotNull())
            {
                m_link = linkParameter.Link.Data.Value;
                m_linkText = linkParameter.Link.Data.String;
                m_cachedLink = m_link;
            }
            else
            {
                ValueText = this.m_parItem.ScaledValue.Data.String;
            }

            // The updater is created with an infinite interval, so no live values arrive until
            // EnableUpdates is called.
            InitializeUpdaters();

            // Limits are read once as doubles and reused by the min/max check while the user is
            // typing; they are not refreshed if the device later changes them.
            this.m_internalValueMax = m_parItem.MaximumInternalData.Data.Value.GetValueAsDouble();
            this.m_internalValueMin = m_parItem.MinimumInternalData.Data.Value.GetValueAsDouble();
            this.m_valueMax = m_parItem.MaximumScaledData.Data.Value.GetValueAsDouble();
            this.m_valueMin = m_parItem.MinimumScaledData.Data.Value.GetValueAsDouble();

            // Subscribing and then calling the handler directly seeds CanWrite and both
            // control-enabled flags, which would otherwise stay false until the node first raises
            // the event.
            this.m_parItem.Manager.Owner.Node.CanWriteRefreshed += Node_CanWriteRefreshed;
            Node_CanWriteRefreshed(null, null);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Find the item with the DIB.
        /// </summary>
        /// <param name="dib">The dib.</param>
        public void DIBItemSelected(DataItemBrowser dib)
        {
            //
            // Get info from the item selected in the DIB
            //
            DataItemBase di = dib.SelectedDataItemBase;
          
            var selectedParameter = di.GetParameterItem();
            if (selectedParameter.IsNotNull())
            {
                object val;
                string refBit = string.Empty;

                if (di.ObjectMap.TryGetValue("RefBit", out val))
                {
                    refBit = String.Format(CultureInfo.CurrentCulture, " : {0}",val.ToString());
                }

                m_linkText = selectedParameter.Instance + " - " + selectedParameter.Name + refBit;

                //
                // Set values (either 'Value' property or 'Link' depending on whether we are 
                // referencing parameters or not)
                //
                if (this.m_parItem is IDpiParameterItemParRef)
                {
                    // Indirect
                    if (DoesParItemUseBits)
                    {
                        InternalValueText = GetParameterLink(dib);
                    }
                    //linked, enumeration dib selection is same in hex and counts, so splitting this code at this point.
                    else 
                    {
                        ValueText= GetParameterLink(dib);
                    }
                }
                else // Direct
                {
                    Link = selectedParameter.Instance;
                }
            }
            else
            {
                // Not a parameter.
                // Linking to nothing...
                m_linkText = (String.Empty + 0);
                this.Link = 0;
            }

            // These notifications refresh the link control and browser button, which bind to this
            // object itself.
            RaisePropertyChanged("SelectedParameter");

            //Lets the dpi user control know to update the link control and dib button
            RaisePropertyChanged("LinkControlContent");
        }

        /// <summary>
        /// Disable the live updates
        /// </summary>
        public void DisableUpdates()
        {          
            // An infinite interval stops polling without releasing the updater, so EnableUpdates
            // can restart it.
            this.m_liveParameterUpdates.UpdateInterval = Timeout.InfiniteTimeSpan;
        }

        /// <summary>
        /// Enables the updates.
        /// </summary>
        public void EnableUpdates()
        {
            // Live values are polled every 500 ms while enabled.
            this.m_liveParameterUpdates.UpdateInterval = TimeSpan.FromMilliseconds(500);
        }

        /// <summary>
        /// Gets the legal values.
        /// </summary>
        /// <returns>Dictionary&lt;DataItemBase, System.UInt32&gt;.</returns>
        public Dictionary<DataItemBase, UInt32> GetLegalValues()
        {
            // Parameters that take references list their available references; all others list
            // available links, which is empty when links are unsupported.
            if ((this.m_parItem != null) && (this.m_parItem as IDpiParameterItemParRef) != null)
            {
                return this.GetIndirectValues();
            }
            else
            {
                return this.GetLinkValues();
            }
        }

        /// <summary>
        /// Sets to defaults.
        /// </summary>
        public void SetToDefaults()
        {
            // Going through the setter makes the scaled text and bit boxes follow the default
            // internal value.
            this.InternalValueText = this.m_parItem.InternalValue.Default.String;
        }

        /// <summary>
        /// Validates the internal value.
        /// </summary>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        public Result ValidateInternalValue()
        {
            // The error text shows the cached internal limits, which may differ from the item's
            // own checks used when not editing.
            Result errResult = new Result("The internal value is invalid", Resources.Validation_ParamProp_InternalValue_Header, string.Format(CultureInfo.CurrentCulture, Resources.Validation_ParamProp_InternalValue_Message, this.m_internalValueMin, this.m_internalValueMax));

            // While editing, an empty entry is accepted and a non-empty one is only range-checked
            // against the cached limits; outside editing the item's own validation decides and
            // empty text is an error.
            if (!this.m_internalValueText.IsNullOrEmpty())
            {
                if (InternalValueIsEditing)
                {
                    return ParameterPropertiesValidation.MinMaxValidation(this.m_internalValueText, this.m_internalValueMax, this.m_internalValueMin, InternalValueIsEditing, errResult);
                }
                else
                {
                    var response = DataExtensions.Validate(this.m_parItem.InternalValue, this.InternalValueText);
                    if (response.Result.IsError())
                    {
                        return errResult;
                    }
                    else
                    {
                        return LORLEVEX.Utilities.Result.GetSuccessResult();
                    }
                }
            }
            else if (InternalValueIsEditing)
            {
                return LORLEVEX.Utilities.Result.GetSuccessResult();
            }
            else
            {
                return errResult;
            }
        }

        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        public Result ValidateValue()
        {
            // Same rules as ValidateInternalValue, against the scaled limits; the message uses the
            // Min and Max display strings.
            Result errResult = new Result("The value is invalid", Resources.Validation_ParamProp_Value_Header, string.Format(CultureInfo.CurrentCulture, Resources.Validation_ParamProp_Value_Message, this.Min, this.Max));

            if (!this.m_valueText.IsNullOrEmpty())
            {
                if (ValueIsEditing)
                {
                    return ParameterPropertiesValidation.MinMaxValidation(this.m_valueText, this.m_valueMax, this.m_valueMin, ValueIsEditing, errResult);
                }
                else
                {
                    var response = DataExtensions.Validate(this.m_parItem.ScaledValue, this.ValueText);
                    if (response.Result.IsError())
                    {
                        return errResult;
                    }
                    else
                    {
                        return LORLEVEX.Utilities.Result.GetSuccessResult();
                    }
                }
            }
            else if (ValueIsEditing)
            {
                return LORLEVEX.Utilities.Result.GetSuccessResult();
            }
            else
            {
                return errResult;
            }
        }

        /// <summary>
        /// Writes to parameter list.
        /// </summary>
        public void WriteToParameterList()
        {
            WriteValue();
        }

        #endregion Public Methods

        #region Private Methods

        private static Tuple<string, bool> GetEnumData(Enum descriptor, Enum flag)
        {
            return new Tuple<string, bool>(flag.ToLocalString(), descriptor.HasFlag(flag));
        }

        /// <summary>
        /// Adds the combo items to the combo box for enum types.
        /// </summary>
        /// <returns>List&lt;System.String&gt;.</returns>
        private string[] AddComboItems()
        {
            IDpiBasicParameterItemEnum enumParam = this.m_parItem as IDpiBasicParameterItemEnum;
            if(enumParam.IsNotNull())
            {
                string[] values = new string[enumParam.EnumValues.Count];
                int i = 0;
                foreach (var value in enumParam.EnumValues)
                {
                    values[i] = value.Value;
                    i++;
                }

                return values;
            }

            return null;
        }

        /// <summary>
        /// Bits the count digits.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns>System.Int32.</returns>
        private int BitCountDigits(DpiParameterType parameterType)
        {
            // Non-boolean types fall back to eight bits.
            int bitCount;
            switch (parameterType)
            {
                case DpiParameterType.Bool_8:
                    bitCount = 8;
                    break;
                case DpiParameterType.Bool_16:
                    bitCount = 16;
                    break;
                case DpiParameterType.Bool_32:
                    bitCount = 32;
                    break;
                default:
                    bitCount = 8;
                    break;
            }

            return bitCount;
        }

        /// <summary>
        /// Bits the changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void BitsChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateValueFromBits();
        }

        /// <summary>
        /// Gets the indirect.
        /// </summary>
        /// <param name="dib">The dib.</param>
        /// <param name="parItem">The par item.</param>
        /// <returns>System.String.</returns>
        private string GetIndirect(DataItemBrowser dib, IStdDriveParameterItem parItem)
        {
            // A digital indirect reference also carries the bit selected in the browser; a null
            // selection becomes the parameter's zero reference.
            DpiIndirect refParam = null;

            if (parItem is IDpiBasicParameterItem)
            {
                if (this.ParameterItem.IsDigitalIndirect)
                {
                    var bitVal = dib.SelectedDataItemBase.GetBitValue();
                    refParam = new DpiIndirect(parItem as IDpiBasicParameterItem, bitVal);
                }
                else
                {
                    refParam = new DpiIndirect(parItem as IDpiBasicParameterItem);
                }
            }
            else if (parItem.IsNull())
            {
                refParam = new DpiIndirect(this.ParameterItem.GetTextForZero());
            }

            if (refParam.IsNotNull())
            {
                // The reference's numeric value is converted to the internal value and formatted
                // with no decimals, since it is written as the internal value text.
                return string.Empty + this.ParameterItem.GetInternalValue(refParam.NumericValue).ToString("0", CultureInfo.CurrentCulture);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the indirect values.
        /// </summary>
        /// <returns>Dictionary&lt;DataItemBase, System.UInt32&gt;.</returns>
        private Dictionary<DataItemBase, UInt32> GetIndirectValues()
        {
            Dictionary<DataItemBase, UInt32> res = new Dictionary<DataItemBase, UInt32>();

            // Returns null rather than an empty dictionary when the item offers no references,
            // unlike GetLinkValues.
            ICollection<DpiIndirect> availRefs = (this.m_parItem as IDpiParameterItemParRef)?.GetAllAvailableReferences();
            if (availRefs.IsNotNull())
            {
                foreach (DpiIndirect indirRef in availRefs)
                {
                    DataItemBase di = new DataItemBase();

                    di.SetParameterItem(indirRef.ParameterItem);

                    res.Add(di, indirRef.NumericValue);
                }

                return res;
            }

            return null;
        }

        /// <summary>
        /// Get the data size to use for the parameter.
        /// </summary>
        public DataSize DataTypeSize
        {
            // Types not listed fall back to a 32-bit signed size.
            get
            {
                switch(this.m_parItem.Descriptor.ParameterType())
                {
                    case DpiParameterType.Bool_8:
                        return DataSize.Bool_8;
                    case DpiParameterType.Bool_16:
                        return DataSize.Bool_16;
                    case DpiParameterType.Bool_32:
                        return DataSize.Bool_32;
                    case DpiParameterType.Byte:
                        return DataSize.Byte;
                    case DpiParameterType.Int16:
                        return this.m_parItem.Descriptor.HasFlag(DpiParameterDescriptor.SignType) ? DataSize.SignedInt16 : DataSize.UnsignedInt16;
                    case DpiParameterType.Int32:
                        return this.m_parItem.Descriptor.HasFlag(DpiParameterDescriptor.SignType) ? DataSize.SignedInt32 : DataSize.UnsignedInt32;
                    case DpiParameterType.Single:
                        return DataSize.Float;
                }

                return DataSize.SignedInt32;
            }
        }

        /// <summary>
        /// Gets the link.
        /// </summary>
        /// <param name="parItem">The par item.</param>
        /// <returns>System.String.</returns>
        private string GetLink(IStdDriveParameterItem parItem)
        {
            ushort parIndex = 0;
            string msg = "0";

            if (parItem.IsNotNull())
            {
                parIndex = parItem.Instance;
                msg = parItem.Instance + " - " + parItem.Name;
            }

            return String.Empty + parIndex;
        }

        /// <summary>
        /// Gets the link values.
        /// </summary>
        /// <returns>Dictionary&lt;DataItemBase, System.UInt32&gt;.</returns>
        private Dictionary<DataItemBase, UInt32> GetLinkValues()
        {
            Dictionary<DataItemBase, UInt32> res = new Dictionary<DataItemBase, UInt32>();

            IDpiParameterItem linkParam = this.m_parItem as IDpiParameterItem;

            // An empty dictionary is returned for items without link support so callers can
            // enumerate the keys directly.
            if (linkParam == null || !linkParam.Link.IsSupported)
            {
                return res;
            }

            var availLinks = linkParam?.Link.GetAllAvailableLinks();

            if (availLinks.IsNotNull())
            {
                foreach (IStdDriveParameterItem linkPar in availLinks)
                {
                    DataItemBase di = new DataItemBase();

                    di.SetParameterItem(linkPar);

                    // Each link is keyed by its parameter's instance number, the value the Link
                    // property stores.
                    res.Add(di, linkPar.Instance);
                }
            }

            return res;
        }

        /// <summary>
        /// Gets the parameter link.
        /// </summary>
        /// <param name="dib">The dib.</param>
        /// <returns>System.String.</returns>
        private string GetParameterLink(DataItemBrowser dib)
        {
            //
            // Get the associated parameter
            //
            var parItem = dib.SelectedDataItemBase.GetParameterItem();

            if (this.m_parItem.IsNotNull())
            {
                return GetIndirect(dib, parItem);
            }
            else
            {
                return GetLink(parItem);
            }
        }

        /// <summary>
        /// Initializes the updaters.
        /// </summary>
        private void InitializeUpdaters()
        {
            //
            // Live parameter updates
            //
            this.m_liveParameterUpdates = SingleUpdater.Create(m_parItem.ScaledValue, Timeout.InfiniteTimeSpan, this.ParameterUpdates);
            this.m_liveParameterUpdates.CallbackData = CallbackData.AllReturned;
        }

        /// <summary>
        /// Makes the bit list.
        /// </summary>
        /// <returns>ObservableCollection&lt;BitItem&gt;.</returns>
        private ObservableCollection<BitItem> MakeBitList()
        {
            // The list is built from the current scaled value and cached in m_bitList, so later
            // calls to BitList return the same items; for parameters without bits it stays empty.
            m_bitList = new ObservableCollection<BitItem>();

            IDpiBasicParameterItemBit bitParam = this.m_parItem as IDpiBasicParameterItemBit;
            if(bitParam.IsNotNull())
            {
                // BitArray indexes the bytes least significant bit first, so bits[i] is bit i of
                // the value.
                BitArray ba = new BitArray(this.m_parItem.ScaledValue.Data.Value.GetBytesToWrite());

                bool[] bits = (from bit in ba.Cast<bool>()
                               select bit).ToArray();

                var bitCount = BitCountDigits(this.m_parItem.Descriptor.ParameterType());

                string[] enumValues = AddComboItems();

                for (int i = 0; i < bitCount; i++)
                {
                    // A bit is enabled only when its position is clear in AvailableBits; the item
                    // is masked exactly when it is not enabled.
                    bool isEnabled = (bitParam.AvailableBits.Data & ((long)1 << i)) == 0 || bitCount <= i;

                    BitItem item = null;
                    // Bits with no enumeration name get a numbered label from the resource string.
                    if (i >= enumValues.Length)
                    {
                        item = new BitItem(String.Format(CultureInfo.CurrentCulture, Resources.Bit, i), i, !isEnabled, bits[i], isEnabled);
                    }
                    else
                    {
                        item = new BitItem(enumValues[i], i, !isEnabled, bits[i], isEnabled);
                    }

                    // Every checkbox change rebuilds the value text from all bits.
                    item.PropertyChanged += BitsChanged;

                    m_bitList.Add(item);
                }
            }

            return m_bitList;
        }

        private void Node_CanWriteRefreshed(object sender, EventArgs e)
        {
            // CanWrite is true only when both the manager's check on the scaled value and the
            // instance write check succeed; the indirect result is tested first.
            var writeToModule = this.m_parItem.InstanceCanWrite;
            var scaledValue = this.m_parItem.ScaledValue.CanWrite;
            var internalValue = this.m_parItem.InternalValue.CanWrite;
            var indirectCanWrite = this.m_parItem.Manager.CanWrite(this.m_parItem.ScaledValue);

            m_canWrite = indirectCanWrite.IsSuccess() ? writeToModule.IsSuccess() : false;
            // The device's read-only message for the scaled value is kept as is; when present it
            // takes priority in ReadOnlyDescription over the linked-parameter text.
            m_readOnlyDesc = scaledValue?.Message;
            m_internalValueControlEnabled = internalValue.IsSuccess();
            m_valueControlEnabled = scaledValue.IsSuccess();
            m_readOnlyDescHelpResultLink = indirectCanWrite?.HelpResultLink;

            // All dependent bindings are notified together because the enabled flags and the
            // read-only text derive from the fields set above.
            RaisePropertyChanged("CanWrite");
            RaisePropertyChanged("ReadOnlyDescription");
            RaisePropertyChanged("InternalValueControlEnabled");
            RaisePropertyChanged("ValueControlEnabled");
            RaisePropertyChanged("ReadOnlyDescriptionHelpResultlink");
        }

        /// <summary>
        /// Parameters the updates.
        /// </summary>
        /// <param name="newParameterValue">The new parameter value.</param>
        /// <param name="ui">The update info.</param>
        private void ParameterUpdates(Datum<DpiParameterData> newParameterValue, UpdateInfo ui)
        {
            // Assigning only on a difference avoids a property-change and conversion round on
            // every 500 ms poll when nothing changed.
            if (newParameterValue.String != this.ValueText)
            {
                this.ValueText = newParameterValue.String;
            }
        }

        /// <summary>
        /// Updates the bits from value.
        /// </summary>
        private void UpdateBitsFromValue()
        {
            // Spaces are removed and the characters reversed so index i of the array matches bit
            // i; "0000 0101" becomes "10100000", giving bits 0 and 2 set.
            char[] bitString = m_valueText.Replace(" ", string.Empty).ToCharArray();

            Array.Reverse(bitString);

            for (int i = 0; i < BitList.Count; i++)
            {
                // A '1' sets a bit only if it is not masked, while a '0' always clears it, so
                // masked bits can be cleared but never set from text.
                if (bitString[i] == '1')
                {
                    if (!BitList[i].IsMasked)
                    {
                        BitList[i].Value = true;
                    }
                }
                else
                {
                    BitList[i].Value = false;
                }
            }
        }

        /// <summary>
        /// Update the internal value
        /// </summary>
        /// <param name="value">The value.</param>
        private void UpdateInternalValue(string value)
        {
            // Update internal value unless the scaled value is not a valid number
            DpiParameterType parType = this.m_parItem.Descriptor.ParameterType();

            Datum<DpiParameterData> intVal;
            Datum<DpiParameterData> scaledValue;

            if (!value.IsNullOrEmpty())
            {
                // Text that does not parse as a scaled value leaves the internal text unchanged,
                // so typing an incomplete number keeps the last good internal value.
                var result = DataExtensions.TryGetData(this.m_parItem.ScaledValue, value, DateTime.MinValue, out scaledValue);

                if (result.IsSuccess())
                {
                    this.m_parItem.TryConvertScaledToInternal(scaledValue, MMDVType.Default, out intVal);

                    if (intVal.IsNotNull())
                    {
                        // Assigning only on a difference ends the mutual update between the two
                        // texts.
                        if (!this.InternalValueText.Equals(intVal.String))
                        {
                            this.InternalValueText = intVal.String;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update the value
        /// </summary>
        /// <param name="internalValue">The internal value.</param>
        private void UpdateValue(string internalValue)
        {
            Datum<DpiParameterData> intValue;

            // Update value unless the internal value is not a valid number
            if (!internalValue.IsNullOrEmpty())
            {
                // Unparseable internal text leaves the scaled text unchanged; SelectedParameter is
                // still refreshed because it may show ValueText.
                var result = DataExtensions.TryGetData(this.m_parItem.InternalValue, internalValue, DateTime.MinValue, out intValue);

                if (result.IsSuccess())
                {
                    var conversionResult = this.m_parItem.ConvertInternalToScaled(intValue, MMDVType.Default);
                    if (!this.ValueText.Equals(conversionResult.String))
                    {
                        this.ValueText = conversionResult.String;
                    }
                }

                RaisePropertyChanged("SelectedParameter");
            }
        }

        /// <summary>
        /// Updates the value from bits.
        /// </summary>
        private void UpdateValueFromBits()
        {
            // Bits are written highest index first, so the string reads most significant bit on
            // the left; with eight bits and only bits 0 and 2 set the result is "00000101".
            string result = string.Empty;

            for (int i = BitList.Count - 1; i >= 0; i--)
            {
                if (BitList[i].Value)
                {
                    result = result + "1";
                }
                else
                {
                    result = result + "0";
                }
            }

            // Setting ValueText also recomputes the internal value through its setter.
            ValueText = result;
        }

        /// <summary>
        /// Writes the link value.
        /// </summary>
        private async void WriteLinkValue()
        {
            var param = (IDpiParameterItem)this.m_parItem;
            var value = this.m_link.ToString();

            // The link is written only when the item accepts it; a rejected link is dropped
            // without notice.
            var res = DataExtensions.Validate(param.Link, value);

            if (res.Result.IsSuccess())
            {
                await param.Link.WriteAsync(value);
            }
        }

        /// <summary>
        /// Writes the value.
        /// </summary>
        private async void WriteValue()
        {
            // A changed link is written first; the value is then written only when the parameter
            // is unlinked and the scaled text differs from the value read at construction.
            if (this.m_cachedLink != Link)
            {
                WriteLinkValue();
            }

            if (Link == 0 && this.m_cachedValue != ValueText)
            {
                // Browser-driven cells write the internal value, since the reference is held as an
                // internal number; other cells write the scaled value.
                if (ControlType == ParameterCellType.DIB)
                {
                    var res = DataExtensions.Validate(this.m_parItem.InternalValue, this.InternalValueText);

                    if (res.Result.IsSuccess())
                    {
                        var val = (DpiParameterData)res.Data;

                        await this.m_parItem.InternalValue.WriteAsync(val);
                    }
                }
                else
                {
                    var res = DataExtensions.Validate(this.m_parItem.ScaledValue, this.ValueText);

                    if (res.Result.IsSuccess())
                    {
                        var val = (DpiParameterData)res.Data;

                        await this.m_parItem.ScaledValue.WriteAsync(val);
                    }
                }
            }
        }

        #endregion Private Methods
    }
}
