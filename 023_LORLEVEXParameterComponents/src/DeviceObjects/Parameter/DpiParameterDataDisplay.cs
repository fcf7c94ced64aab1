/*
 * Represents one DPI parameter item as a row of the parameter grid. The constructor copies the
 * port, instance number, name, units, default, minimum and maximum from the item, and builds
 * editable cells for the scaled value and the internal value. A link cell is built only when the
 * item is an IDpiParameterItem. UpdateFromModel and UpdateReadOnlyFromModel later re-read the
 * item, and each cell reloads its own data. IsValid and IsDirty are computed from the value and
 * internal value cells, so callers must use RefreshIsValid and RefreshIsDirty to tell bindings
 * that they changed.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.ParameterComponents.Styles;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	/// <summary>
	/// A single parameter (per instance) that is displayed in the Parameter Grid or Inspector panel.
	/// </summary>
	internal class DpiParameterDataDisplay : NotifyPropertyChanged, IParameterData
    {
        #region Class Fields
	    /// <summary>
	    /// Kept for the lifetime of the row; handed to every properties launcher view model and
	    /// exposed through ParameterList.
	    /// </summary>
	    private readonly IParameters m_parameterList;
        private IDpiBasicParameterItem m_parItem;
        private int m_port;
        private string m_longPortName;
        private int m_number;
        private string m_name;
        private ParameterCell m_value;
        private string m_units;
        private ParameterCell m_internalValue;
        private ParameterCell m_link;
        private string m_default;
        private string m_min;
        private string m_max;
                
        [DataGridColumn(null)]
        public IDpiBasicParameterItem ParameterItem
        {
            [DebuggerStepThrough]
            get { return m_parItem; }        
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parameterList"></param>
        /// <param name="parItem"></param>
	    public DpiParameterDataDisplay(IParameters parameterList, IDpiBasicParameterItem parItem)
		{
			m_parameterList = parameterList;
			// Must be assigned before the cells are built, because SelectDpiCellTypeScaled and
			// IsDefault read the item through this field and ParameterItem.
			m_parItem = parItem;
			m_port = parItem.Manager.Port.Number;
			// Joins the localized port number, a spaced dash and the device family text into one
			// string, which the Port column uses as its long form.
			m_longPortName = parItem.Manager.Port.Number.ToLocalString() + " - " + parItem.Manager.DeviceInfo.FamilyText;
            m_number = parItem.Instance;
            m_name = parItem.Name.OfflineValue.String;
            
            // The value cell's edit view model decides which control type GetControlType reports
            // for the properties launcher.
            m_value = SelectDpiCellTypeScaled();
            // Parameters flagged NotRecallable keep their cells from writing the instance, independent
            // of the read-only state set from write access.
            m_value.InstanceCanWrite = !m_parItem.Descriptor.HasFlag(DpiParameterDescriptor.NotRecallable);

            m_units = parItem.Units.Data.String;
            // The minimum is passed as a lambda, so the cell reads the item's current minimum
            // internal data at the moment it is called, not a copy taken here.
            m_internalValue = new DpiParameterTextField<DpiParameterData>(this, parItem, parItem.InternalValue, () => m_parItem.MinimumInternalData.Data.Value);
            m_internalValue.InstanceCanWrite = !m_parItem.Descriptor.HasFlag(DpiParameterDescriptor.NotRecallable);

            m_default = parItem.DefaultScaledData.Data.String;
			// Bit types get an empty minimum and maximum, so the grid shows no range for them; the
			// Min and Max setters apply the same filter.
			m_min = this.FilterOutBitEnum(parItem.MinimumScaledData.Data.String);
			m_max = this.FilterOutBitEnum(parItem.MaximumScaledData.Data.String);
			if (parItem is IDpiParameterItem)
			{
				// For any other item type m_link stays null. UpdateFromModel checks for null, and
				// UpdateReadOnlyFromModel repeats this same type test before it touches the link.
				m_link = SelectDpiCellTypeLink((IDpiParameterItem)parItem);
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Compares exact runtime types, so a subclass of one of the three view models does not
		/// match. Any edit view model that is none of the three maps to BitEnum.
		/// </summary>
		private ParameterCellType GetControlType()
		{
			if (this.m_value.EditViewModel.GetType().Equals(typeof(ParameterCellTextField)))
			{
				return ParameterCellType.TextBlock;
			}
			else if (this.m_value.EditViewModel.GetType().Equals(typeof(ParameterCellComboField)))
			{
				return ParameterCellType.ComboBox;
			}
			else if (this.m_value.EditViewModel.GetType().Equals(typeof(ParameterCellDIBField)))
			{
				return ParameterCellType.DIB;
			}
			else
			{
				return ParameterCellType.BitEnum;
			}
		}
		
		/// <summary>
		/// This function copies all the values from the DpiParameter in the device.
		/// </summary>
		public void UpdateFromModel()
		{
		    // The string properties go through their setters, so a notification is raised only for
		    // values that actually changed; Min and Max are filtered for bit types again.
		    Name = m_parItem.Name.OfflineValue.String;
		    Units = m_parItem.Units.Data.Value;
		    Default = m_parItem.DefaultScaledData.Data.String;
		    Min = m_parItem.MinimumScaledData.Data.String;
		    Max = m_parItem.MaximumScaledData.Data.String;

		    // Each cell reloads only if it holds no unsaved edit, so a pending user change is not
		    // overwritten by a model refresh.
		    m_value.UpdateDataFromModel();
	        m_internalValue.UpdateDataFromModel();
            if (m_link.IsNotNull()) { m_link.UpdateDataFromModel(); }

			//after the new data has been read in, check it for defaults
			Value.IsDefault = IsDefault();
        }

		/// <summary>
		/// Updates the read-only state of the value, internal value and link cells from the write access of the parameter.
		/// </summary>
		public void UpdateReadOnlyFromModel()
		{
		    // Read-only comes only from the device's write check on the scaled value; a failed
		    // check result makes the cell read-only.
		    m_value.IsReadOnly = !m_parItem.ScaledValue.CanWrite.IsSuccess();
			// Parameters of no known type keep their internal value read-only even when the device
			// allows the write.
			m_internalValue.IsReadOnly = !m_parItem.InternalValue.CanWrite.IsSuccess() || m_parItem.Descriptor.ParameterType() == DpiParameterType.Invalid;
			if (m_parItem is IDpiParameterItem)
			{
				IDpiParameterItem parInst = (IDpiParameterItem)m_parItem;
				// m_link is not null here because the constructor built it under the same type
				// test.
				m_link.IsReadOnly = !parInst.Link.CanWrite.IsSuccess();
			}
		}

		/// <summary>
		/// For example, a Bool_16 parameter with a maximum of 65535 returns an empty string, while
		/// an Int16 parameter returns its text unchanged.
		/// </summary>
		private string FilterOutBitEnum(string value)
		{
			DpiParameterType ParameterType = m_parItem.Descriptor.ParameterType();
			return (ParameterType == DpiParameterType.Bool_8 ||
			ParameterType == DpiParameterType.Bool_16 ||
			ParameterType == DpiParameterType.Bool_32) ? string.Empty : value;
		}
        
		/// <summary>
		/// Picks the value cell from the parameter type: the 8, 16 and 32-bit bit types get a bit-enum field;
		/// numeric and text parameters get a combo box when flagged Enum, a
		/// DIB field for parameter references and indirect parameters, and a text field otherwise.
		/// Any other type falls back to a text field.
		/// </summary>
		private ParameterCell SelectDpiCellTypeScaled()
		{
			// Every branch assigns this local before the break, so it is always set when IsDefault
			// is applied below.
			ParameterCell parameterCell;

			switch (m_parItem.Descriptor.ParameterType())
			{
				case DpiParameterType.Bool_8:
				case DpiParameterType.Bool_16:
				case DpiParameterType.Bool_32:
					{
						// The cast throws if an item of a bit type does not implement
						// IDpiBasicParameterItemBit.
						parameterCell = new DpiParameterBitEnumField(this, (IDpiBasicParameterItemBit)m_parItem, m_parItem.ScaledValue);
						break;
					}
				case DpiParameterType.Byte:
				case DpiParameterType.Int16:
				case DpiParameterType.Int32:
				case DpiParameterType.Single:
				case DpiParameterType.Char:
					{
						if (m_parItem.Descriptor.HasFlag(DpiParameterDescriptor.Enum))
						{
							// The cast throws if an item flagged Enum does not implement
							// IDpiBasicParameterItemEnum.
							parameterCell = new DpiParameterComboField(this, (IDpiBasicParameterItemEnum)m_parItem, m_parItem.ScaledValue);                            
						}
						else if (m_parItem is IDpiParameterItemParRef || m_parItem is IDpiParameterItemIndirect)
						{
							// A parameter reference or indirect parameter is edited by picking a
							// target parameter. The DIB field sets its own read-only state from
							// the value's write check.
							parameterCell = new DpiParameterDIBField<DpiParameterData>(this, m_parItem.ScaledValue);
                        }
						else
						{
							// Numeric or text values that are neither enumerated nor references
							// fall through to a plain text field, which is bounded by the current
							// minimum scaled data.
							parameterCell = new DpiParameterTextField<DpiParameterData>(this, m_parItem, m_parItem.ScaledValue, () => m_parItem.MinimumScaledData.Data.Value);
						}
						break;
					}
				default:
					{
						parameterCell = new DpiParameterTextField<DpiParameterData>(this, m_parItem, m_parItem.ScaledValue, () => m_parItem.MinimumScaledData.Data.Value);
						break;
					}
			}

			// True, if the value is equal to the default
		    parameterCell.IsDefault = IsDefault();

			return parameterCell;
		}

		private ParameterCell SelectDpiCellTypeLink(IDpiParameterItem parInst)
		{
			if (parInst.Link.CanWrite.IsSuccess())
			{
				// A writable link is edited as a parameter pick over a ushort link value.
				return new DpiParameterDIBField<ushort>(this, parInst.Link);
			}
			else
			{
				// A link that cannot be written is shown as a text field with a fixed minimum of
				// zero.
				return new DpiParameterTextField<ushort>(this, parInst, parInst.Link, (() => (ushort)0));
			}
		}

		private bool IsDefault()
		{
			// Compares the model's default and current scaled values, not the displayed strings.
			// The result follows the device even when a cell holds an unsaved edit.
			return ParameterItem.DefaultScaledData.Data.Value.Equals(ParameterItem.ScaledValue.Data.Value);
		}

		#endregion

		#region Properties
        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Port")]
        [DataGridShortLongColumn("Port", "LongPortName")]
		[DataGridColumnProperties(IsReadOnly = true)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Port")]
		public int Port
		{
			get { return m_port; }
			set
			{
				// Raises a change only on a real change, so bindings are not refreshed for a
				// repeated value.
				if (value != m_port)
				{
					m_port = value;
					RaisePropertyChanged("Port");
				}
			}
		}

		[DataGridColumn(null)]
		public string LongPortName
		{
			get { return m_longPortName; }
			set
			{
				if (value != m_longPortName)
				{
					m_longPortName = value;
					RaisePropertyChanged("LongPortName");
				}
			}
		}

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Number")]
        [DataGridContentColumn("Number", "ParameterLeftAlignedDisplay", "ParameterLeftAlignedDisplay", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsReadOnly = true)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Number")]
		public int Number
		{
			get { return m_number; }
			set
			{
				if (value != m_number)
				{
					m_number = value;
					RaisePropertyChanged("Number");
				}
			}
        }

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Name")]
        [DataGridContentColumn("Name", "ParameterLeftAlignedDisplay", "ParameterLeftAlignedDisplay", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsReadOnly = true)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Name")]
		public string Name
		{
			get { return m_name; }
			set
			{
				if (value != m_name)
				{
					m_name = value;
					RaisePropertyChanged("Name");
				}
			}
        }

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Value")]
        [DataGridContentColumn("Value", "ParameterFieldDisplay", "ParameterFieldEdit", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [GetResource("CellStyle", typeof(StyleElement), "ValueCellStyle")]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Value")]
		public ParameterCell Value
		{
			// Unlike the string properties, the cell setters raise a change notification on every
			// assignment, even when the same cell is assigned again.
			get { return m_value; }
			set
			{
				m_value = value;
				RaisePropertyChanged("Value");
			}
		}

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Units")]
        [DataGridContentColumn("Units", "ParameterLeftAlignedDisplay", "ParameterLeftAlignedDisplay", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsReadOnly = true)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Units")]
		public string Units
		{
			get { return m_units; }
			set
			{
				if (value != m_units)
				{
					m_units = value;
					RaisePropertyChanged("Units");
				}
			}
		}

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_InternalValue")]
        [DataGridContentColumn("InternalValue", "ParameterFieldDisplay", "ParameterFieldEdit", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [GetResource("CellStyle", typeof(StyleElement), "InternalValueCellStyle")]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_InternalValue")]
        public ParameterCell InternalValue
		{
			get { return m_internalValue; }
			set
			{
				m_internalValue = value;
				RaisePropertyChanged("InternalValue");
			}
		}

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Link")]
        [SingleBinding("Visibility", PropertyPath_Path = "DataContext.ParameterListModel.Parameters.ShowLinks", Converter = typeof(BooleanToVisibilityConverter))]
        [DataGridContentColumn("Link", "ParameterFieldDisplay", "ParameterFieldEdit", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [GetResource("CellStyle", typeof(StyleElement), "LinkCellStyle")]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Link")]
        public ParameterCell Link
		{
			get { return m_link; }
			set
			{
				m_link = value;
				RaisePropertyChanged("Link");
			}
		}

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Default")]
        [DataGridContentColumn("Default", "ParameterRightAlignedDisplay", "ParameterRightAlignedDisplay", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsReadOnly = true, CanUserSort = false)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Default")]
		public string Default
		{
			get { return m_default; }
			set
			{
				// The static Equals handles a null on either side, so moving from or to a null
				// string does not throw.
				if (!Equals(value, m_default))
				{
					m_default = value;
					RaisePropertyChanged("Default");
				}
			}
		}

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Min")]
        [DataGridContentColumn("Min", "ParameterRightAlignedDisplay", "ParameterRightAlignedDisplay", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsReadOnly = true, CanUserSort = false)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Min")]
		public string Min
		{
			get { return m_min; }
			set
			{
				// Filtering before the comparison means a bit type stays empty, and after the
				// first empty value it raises no further change notifications.
				value = FilterOutBitEnum(value);

                if (!Equals(value, m_min))
				{
					m_min = value;
					RaisePropertyChanged("Min");
				}
			}
        }

        [LocalizedDisplayName(typeof(Resources), "ParameterList_ColumnHeader_Max")]
        [DataGridContentColumn("Max", "ParameterRightAlignedDisplay", "ParameterRightAlignedDisplay", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsReadOnly = true, CanUserSort = false)]
        [DataGridPersistColumnProperties("SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList", typeof(Resources), PersistWidth = true, DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Max")]
		public string Max
		{
			get { return m_max; }
			set
			{
				// Same filtering as Min, so a bit type never shows a maximum even when the model
				// reports one.
				value = FilterOutBitEnum(value);

				if (!Equals(value, m_max))
				{
					m_max = value;
					RaisePropertyChanged("Max");
				}
			}
		}

        [DataGridContentColumn("ParameterPropertiesVM", "ParameterPropertiesHeader", "ParameterPropertiesHeader", CellTemplateResourceType = typeof(StyleElement), CellEditTemplateResourceType = typeof(StyleElement))]
        [DataGridColumnProperties(IsHeaderEmpty = true, Width = 30)]
		public ParameterPropertiesLauncherViewModel ParameterPropertiesVM
		{
			get
			{
				// A new launcher is built on every read, using the control type and the item as
				// they are at that moment.
				return new ParameterPropertiesLauncherViewModel(GetControlType(), m_parItem, m_parameterList);
			}
        }

        [DataGridColumn(null)]
        public bool IsValid
        {
            // Only the value and internal value cells count; the link cell has no effect on
            // validity.
            get { return m_internalValue.IsValid && m_value.IsValid; }
        }

        public void RefreshIsValid()
        {
            // IsValid has no backing field, so nothing raises its change by itself; whoever
            // changes a cell's validity must call this.
            RaisePropertyChanged("IsValid");
        }

		[DataGridColumn(null)]
        public bool IsDirty
        {
            get
            {
                // Like IsValid, this is computed from the two cells and ignores the link cell.
                return m_internalValue.IsDirty || m_value.IsDirty;
            }
        }

        /// <summary>
        /// Must be called after a cell's dirty state changes, because IsDirty holds no state of its
        /// own to notify from.
        /// </summary>
        public void RefreshIsDirty()
        {
            RaisePropertyChanged("IsDirty");
        }

        public void ClearDirtyState()
        {
            // Clears the same two cells that IsDirty reads, so IsDirty reads false afterwards; the
            // link cell's dirty state is left alone.
            Value.ClearDirtyState();
            InternalValue.ClearDirtyState();
        }

		[DataGridColumn(null)]
		public IParameters ParameterList
		{
			get { return m_parameterList; }
		}

		[DataGridColumn(null)]
        public string ParameterIsReadOnlyReason
        {
            get
            {
                var writeResult = m_parItem.ScaledValue.CanWrite;

                // Returns null when the write check itself is null; otherwise returns the check's
                // message, which may be empty when writing is allowed.
                return writeResult?.Message;
            }
        }
        #endregion

        internal void UpdateDisplayValue(bool enable)
        {
            // Raises DisplayValue on the two value cells so their bindings re-read the shown text;
            // the link cell is not refreshed here.
            m_value.RaisePropertyChanged("DisplayValue");
            m_internalValue.RaisePropertyChanged("DisplayValue");
        }
	}
}
