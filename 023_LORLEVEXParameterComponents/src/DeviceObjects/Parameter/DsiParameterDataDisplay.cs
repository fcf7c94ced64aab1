/*
 * Wraps one DSI parameter item as a single data-grid row. It copies the port, number, name, units,
 * default and limit texts into fields, and builds two editable cells: one for the scaled value and
 * one for the internal value. The constructor picks the scaled cell's kind from the descriptor's
 * parameter type, and the same type blanks the min and max texts for bit-enum and Boolean
 * parameters. Later, UpdateFromModel pulls fresh values through the property setters, which notify
 * only on change. Row validity and dirtiness are derived from both cells and must be re-announced
 * through RefreshIsValid and RefreshIsDirty.
 */
using System;
using System.Linq;
using LORLEVEX.Framework;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
   /// <summary>
   /// Each public property carries attributes that describe its grid column (header resource, cell
   /// templates, read-only state, width); most text fields are snapshots of the model and change
   /// only when UpdateFromModel or a setter runs.
   /// </summary>
   internal class DsiParameterDataDisplay : NotifyPropertyChanged, IParameterData
   {
      /// <summary>
      /// Kept only so it can be exposed through ParameterList and handed to each properties
      /// launcher view model.
      /// </summary>
      private readonly IParameters m_parameterList;
      /// <summary>
      /// The model item behind this row; every refresh, the default check and the cell selection
      /// read from it.
      /// </summary>
      private IDsiParameterItem m_parItem;
      private int m_port;
      private string m_longPortName;
      private int m_number;
      private string m_name;
      /// <summary>
      /// Cell for the scaled value; its concrete kind depends on the parameter type chosen in
      /// SelectDsiCellTypeScaled.
      /// </summary>
      private ParameterCell m_value;
      private string m_units;
      /// <summary>
      /// Cell for the raw internal value; it is always a text field.
      /// </summary>
      private ParameterCell m_internalValue;
      private string m_default;
      private string m_min;
      private string m_max;

      [DataGridColumn(null)]
      public IDsiParameterItem ParameterItem
      {
         get { return m_parItem; }
      }

      /// <summary>
      /// The parameter item must be stored before SelectDsiCellTypeScaled runs, because that method
      /// and IsDefault read it through m_parItem and ParameterItem.
      /// </summary>
      public DsiParameterDataDisplay(IParameters parameterList, IDsiParameterItem parItem)
      {
         m_parameterList = parameterList;
         m_parItem = parItem;
         m_port = parItem.Manager.PortNumber;
         // For port 3 this builds the localized port text, then " - ", then the device family
         // text, for the long column form.
         m_longPortName = m_port.ToLocalString() + " - " + parItem.Manager.DeviceInfo.FamilyText;

         m_number = parItem.Instance;
         m_name = parItem.Name.OfflineValue.String;

         // Creating the value cell here also sets its IsDefault flag from the model's default and
         // current scaled values.
         m_value = SelectDsiCellTypeScaled();
         // Initial writability comes from the descriptor's ReadOnly flag; UpdateReadOnlyFromModel
         // later uses the CanWrite results of the value objects instead.
         m_value.InstanceCanWrite = !m_parItem.Descriptor.Data.Value.ReadOnly;

         m_units = parItem.Units.Data.String;
         // The lambda reads the model's minimum internal data each time it is called, so the cell
         // sees the current minimum rather than a copy taken now.
         m_internalValue = new DsiParameterTextField<DsiInternalValue>(
            this,
            parItem,
            parItem.InternalValue,
            () => m_parItem.MinimumInternalData.Data.Value);
         m_internalValue.InstanceCanWrite = !m_parItem.Descriptor.Data.Value.ReadOnly;
         m_default = parItem.DefaultScaledData.Data.String;
         // Limits go through FilterOutBitEnum directly because the fields are set here without the
         // Min and Max setters.
         m_min = FilterOutBitEnum(parItem.MinimumScaledData.Data.String);
         m_max = FilterOutBitEnum(parItem.MaximumScaledData.Data.String);
      }

      /// <summary>
      /// Matches exact runtime types of the value cell's edit view model; anything not matched,
      /// including types derived from the three listed, is reported as BitEnum.
      /// </summary>
      private ParameterCellType GetControlType()
      {
         if (m_value.EditViewModel.GetType().Equals(typeof (ParameterCellTextField)))
            return ParameterCellType.TextBlock;
         else if (m_value.EditViewModel.GetType().Equals(typeof(ParameterCellComboField)))
               return ParameterCellType.ComboBox;
         else if (m_value.EditViewModel.GetType().Equals(typeof(ParameterCellDIBField)))
            return ParameterCellType.DIB;
         return ParameterCellType.BitEnum;
      }

      /// <summary>
      /// Rebuilds all the data from the Model.  Managers with dynamic parameters will
      /// reposition rows within the parameter items, to force the UI to rebind data.
      /// </summary>
      public void UpdateFromModel()
      {
         // Values go through the property setters so only changed ones raise notifications; Min
         // and Max also pass through FilterOutBitEnum there.
         Name = m_parItem.Name.OfflineValue.String;
         Units = m_parItem.Units.Data.Value;
         Default = m_parItem.DefaultScaledData.Data.String;
         Min = m_parItem.MinimumScaledData.Data.String;
         Max = m_parItem.MaximumScaledData.Data.String;
         m_value.UpdateDataFromModel();
         m_internalValue.UpdateDataFromModel();
         // Recomputed from the model, not from the cell's text, so it compares the model's default
         // against the current scaled value.
         Value.IsDefault = IsDefault();
      }

      /// <summary>
      /// Refreshes the read-only state of the value cells from the Model.
      /// </summary>
      public void UpdateReadOnlyFromModel()
      {
         // A cell becomes read-only when the CanWrite result of its model value is not a success.
         m_value.IsReadOnly = !m_parItem.ScaledValue.CanWrite.IsSuccess();
         m_internalValue.IsReadOnly = !m_parItem.InternalValue.CanWrite.IsSuccess();
      }

      public void UpdateDisplayValue(bool enable)
      {
         // Raising DisplayValue on both cells makes bound views re-read their shown text without
         // changing any stored data.
         m_value.RaisePropertyChanged("DisplayValue");
         m_internalValue.RaisePropertyChanged("DisplayValue");
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Port")]
      [DataGridShortLongColumn("Port", "LongPortName")]
      [DataGridColumnProperties(IsReadOnly = true)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Port")]
      public int Port
      {
         get { return m_port; }
         set
         {
            // Skipping equal values avoids a change notification and a grid rebind when a refresh
            // brings the same port.
            if (value == m_port)
               return; 
            m_port = value;
            RaisePropertyChanged("Port");
         }
      }

      [DataGridColumn(null)]
      public string LongPortName
      {
         get { return m_longPortName; }
         set
         {
            if (value == m_longPortName)
               return;
            m_longPortName = value;
            RaisePropertyChanged("LongPortName");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Number")]
      [DataGridContentColumn("Number", "ParameterLeftAlignedDisplay", "ParameterLeftAlignedDisplay",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [DataGridColumnProperties(IsReadOnly = true)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Number")]
      public int Number
      {
         get { return m_number; }
         set
         {
            if (value == m_number)
               return;
            m_number = value;
            RaisePropertyChanged("Number");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Name")]
      [DataGridContentColumn("Name", "ParameterLeftAlignedDisplay", "ParameterLeftAlignedDisplay",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [DataGridColumnProperties(IsReadOnly = true)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Name")]
      public string Name
      {
         get { return m_name; }
         set
         {
            if (value == m_name)
               return;
            m_name = value;
            RaisePropertyChanged("Name");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Value")]
      [DataGridContentColumn("Value", "ParameterFieldDisplay", "ParameterFieldEdit",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [GetResource("CellStyle", typeof(Styles.StyleElement), "ValueCellStyle")]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Value")]
      public ParameterCell Value
      {
         get { return m_value; }
         set
         {
            // Unlike the text properties there is no equality check, so assigning the same cell
            // still raises a notification.
            m_value = value;
            RaisePropertyChanged("Value");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Units")]
      [DataGridContentColumn("Units", "ParameterLeftAlignedDisplay", "ParameterLeftAlignedDisplay",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [DataGridColumnProperties(IsReadOnly = true)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Units")]
      public string Units
      {
         get { return m_units; }
         set
         {
            if (value == m_units)
               return;
            m_units = value;
            RaisePropertyChanged("Units");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_InternalValue")]
      [DataGridContentColumn("InternalValue", "ParameterFieldDisplay", "ParameterFieldEdit",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [GetResource("CellStyle", typeof(Styles.StyleElement), "InternalValueCellStyle")]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_InternalValue")]
      public ParameterCell InternalValue
      {
         get { return m_internalValue; }
         set
         {
            m_internalValue = value;
            RaisePropertyChanged("InternalValue");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Default")]
      [DataGridContentColumn("Default", "ParameterRightAlignedDisplay", "ParameterRightAlignedDisplay",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [DataGridColumnProperties(IsReadOnly = true, CanUserSort = false)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Default")]
      public string Default
      {
         get { return m_default; }
         set
         {
            // The static Equals also handles null on either side without throwing.
            if (Equals(value, m_default))
               return;
            m_default = value;
            RaisePropertyChanged("Default");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Min")]
      [DataGridContentColumn("Min", "ParameterRightAlignedDisplay", "ParameterRightAlignedDisplay",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [DataGridColumnProperties(IsReadOnly = true, CanUserSort = false)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Min")]
      public string Min
      {
         get { return m_min; }
         set
         {
            // Filtering happens before the comparison, so for a Boolean parameter a new value of
            // "1" becomes empty, equals the stored empty text, and raises nothing.
            value = FilterOutBitEnum(value);

            if (Equals(value, m_min))
               return; 
            m_min = value;
            RaisePropertyChanged("Min");
         }
      }

      [LocalizedDisplayName(typeof (Properties.Resources), "ParameterList_ColumnHeader_Max")]
      [DataGridContentColumn("Max", "ParameterRightAlignedDisplay", "ParameterRightAlignedDisplay",
         CellTemplateResourceType = typeof (Styles.StyleElement), CellEditTemplateResourceType = typeof (Styles.StyleElement))]
      [DataGridColumnProperties(IsReadOnly = true, CanUserSort = false)]
      [DataGridPersistColumnProperties(@"SOFTWARE\Fenlevio Automation\UDC\4\ParameterList",
         typeof (Properties.Resources), PersistWidth = true,
         DefaultWidthResourceName = "ParameterList_DefaultColumnWidth_Max")]
      public string Max
      {  
         get { return m_max; }
         set
         {
            // Same filtering as Min, so bit-enum and Boolean rows keep an empty maximum.
            value = FilterOutBitEnum(value);

            if (Equals(value, m_max))
               return;
                  
            m_max = value;
            RaisePropertyChanged("Max");
         }
      }

      [DataGridContentColumn("ParameterPropertiesVM", "ParameterPropertiesHeader", "ParameterPropertiesHeader",
         CellTemplateResourceType = typeof(Styles.StyleElement), CellEditTemplateResourceType = typeof(Styles.StyleElement))] 
      [DataGridColumnProperties(IsHeaderEmpty = true, Width = 30)]
      public ParameterPropertiesLauncherViewModel ParameterPropertiesVM
      {
         // A fresh launcher view model is built on every read, using the control type of the
         // current value cell.
         get { return new ParameterPropertiesLauncherViewModel(GetControlType(), m_parItem, m_parameterList); }
      }

      private string FilterOutBitEnum(string value)
      {
         // Bit-enum and Boolean parameters yield an empty string, so for example a Boolean minimum
         // of "0" shows as blank; all other types keep the text.
         switch (m_parItem.Descriptor.Data.Value.ParameterType)
         {
            case DsiParameterType.BitEnum:
            case DsiParameterType.Boolean:
               return string.Empty;
         }

         return value;
      }

      private ParameterCell SelectDsiCellTypeScaled()
      {
         ParameterCell cell;

         // BitEnum and Boolean get a bit-enum cell, ValueEnum gets a combo cell, and every other
         // type gets a text field bound to the scaled value.
         switch (m_parItem.Descriptor.Data.Value.ParameterType)
         {
            case DsiParameterType.BitEnum:
            case DsiParameterType.Boolean:
               // The cast requires the item to implement IDsiParameterItemEnum for these types;
               // otherwise it throws InvalidCastException.
               cell = new DsiParameterBitEnumField(this, (IDsiParameterItemEnum)m_parItem, m_parItem.ScaledValue);
               break;

            case DsiParameterType.ValueEnum:
               cell = new DsiParameterComboField(this, (IDsiParameterItemEnum)m_parItem, m_parItem.ScaledValue);
               break;

            default:
               cell = new DsiParameterTextField<DsiScaledValue>(
                  this,
                  m_parItem,
                  m_parItem.ScaledValue,
                  () => m_parItem.MinimumScaledData.Data.Value);
               break;
         }

         // Flags the new cell when the current scaled value equals the default.
         cell.IsDefault = IsDefault();

         return cell;
      }

      private bool IsDefault()
      {
         // With a default of 50 and a scaled value of 50 this returns true; the comparison uses
         // the Equals of the default's value object.
         return ParameterItem.DefaultScaledData.Data.Value.Equals(ParameterItem.ScaledValue.Data.Value);
      }

      [DataGridColumn(null)]
      public bool IsValid
      {
         // The row is valid only when both cells are valid.
         get { return m_internalValue.IsValid && m_value.IsValid; }
      }

      public void RefreshIsValid()
      {
         // IsValid has no setter, so bound views see a new value only when this is called.
         RaisePropertyChanged("IsValid");
      }

      [DataGridColumn(null)]
      public bool IsDirty
      {
         // The row is dirty when either cell has an edit.
         get { return m_internalValue.IsDirty || m_value.IsDirty; }
      }

      public void RefreshIsDirty()
      {
         // As with IsValid, the derived flag is announced only through this call.
         RaisePropertyChanged("IsDirty");
      }

      /// <summary>
      /// Clears both cells; IsDirty is not re-announced here, so RefreshIsDirty is needed for views
      /// to see the change.
      /// </summary>
      public void ClearDirtyState()
      {
         Value.ClearDirtyState();
         InternalValue.ClearDirtyState();
      }

      [DataGridColumn(null)]
      public IParameters ParameterList
      {
         get { return m_parameterList; }
      }

      [DataGridColumn(null)]
      public ParameterCell Link
      {
         // Always null, so this row offers no link cell.
         get { return null; }
      }

      [DataGridColumn(null)]
      public string ParameterIsReadOnlyReason
      {
         // The null-conditional access returns null when the scaled value has no CanWrite result.
         get { return ParameterItem.ScaledValue.CanWrite?.Message; }
      }
   }
}
