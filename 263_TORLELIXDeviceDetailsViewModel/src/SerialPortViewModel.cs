/*
 * Presents the serial port settings of a device configuration for data binding, reading and
 * writing them through two CIP objects taken from the working configuration: a serial port object
 * for driver, baud rate, parity, control line, data bits and stop bits, and a Modbus serial link
 * object for media, delays, gap, broadcast pause and response timer. The constructor fetches both
 * objects, fills the option lists for the UI, forces the media value, and then applies the
 * Ethernet rule. Under that rule, when an Ethernet module is configured in slot 0 or was found on
 * the online device, driver selection is disabled, a tooltip is shown, and the driver reads as
 * shut down while online. Online changes, slot 0 module changes and configuration change events
 * all re-raise property notifications so that bindings read the CIP attributes again.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
   using System;
   using System.Collections.ObjectModel;
   using System.Diagnostics;
   using System.Diagnostics.CodeAnalysis;
   using TORLELIX.ConfigurationValidator;
   using TORLELIX.Logger;
   using TORLELIX.ModelInterface;
   using TORLELIX.ModelInterface.Common;
   using TORLELIX.ModuleExtensionInterface;
   using TORLELIX.Vsx.Globalization;
 
   /// <summary>
   /// View model over the serial port and Modbus serial link CIP objects; most config-backed
   /// properties read the attribute on every get rather than caching it.
   /// </summary>
   public class SerialPortViewModel : ViewModelBase
   {
      /// <summary>
      /// Backing fields for the Ethernet-driven driver UI state, written only through their
      /// properties by UpdateDriverViewByEthernetStatus.
      /// </summary>
      private bool isDriverTooltipEnabled_;
      private string driverTooltip_;
      /// <summary>
      /// Starts at CIPValueConst.AnyInstance, so if the constructor passes that same value, the
      /// Instance setter returns early.
      /// </summary>
      private ushort instance_ = CIPValueConst.AnyInstance;
      private bool isDriverEnabled_ = true;
      /// <summary>
      /// DF1-style settings below are held only in these fields and are never written to a CIP
      /// attribute in this class.
      /// </summary>
      private string stationAddress_ = string.Empty;
      private string df1Mode_ = string.Empty;
      private string errorDetection_ = string.Empty;
      private string embeddedResponses_ = string.Empty;
      private string ackTimeout_ = string.Empty;
      private string enqRetries_ = string.Empty;
      private string nakRetries_ = string.Empty;
      private string transmitRetries_ = string.Empty;
      private bool isDuplicateDetection = true;
      /// <summary>
      /// Option lists for the combo boxes, built once by InitializeViewModelListsValue; the three
      /// lists that method does not touch stay empty.
      /// </summary>
      private ObservableCollection<DisplayValue> bandRateList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> dataBitsList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> dF1ModeList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> driverList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> embResponseList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> errDetectionList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> parityList_ = new ObservableCollection<DisplayValue>();
      private ObservableCollection<DisplayValue> stopBitsList_ = new ObservableCollection<DisplayValue>();
 
      /// <summary>
      /// The order matters: both CIP objects must be fetched before InitializeViewModelListsValue,
      /// because that method sets Media, which reads ModbusSerialLinkObject.
      /// </summary>
      public SerialPortViewModel(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData, ushort instance)
         : base(deviceConfig, metaData)
      {
         this.IsDirtyTriggerEnabled = true;
         this.Instance = instance;
 
         // The "as" cast yields null if the returned object is not an ICIPObject, and every
         // attribute property would then fail on first access.
         this.SerialPortObject = this.WorkingConfig.GetCIPObj(CIPDefConsts.CIP_SerialPortObj) as ICIPObject;
         this.ModbusSerialLinkObject = this.WorkingConfig.GetCIPObj(CIPDefConsts.CIP_ModbusSerialObj) as ICIPObject;
         // Fills the lists and sets Media to RS232 3-wire, which writes the working configuration
         // during construction.
         this.InitializeViewModelListsValue();
 
         // Uses slot 0 and the cached IsENETPresent, which is still false here because no online
         // check has run yet.
         this.UpdateDriverViewByEthernetStatus(this.IsENETConfiguredOrPresent);
      }
 
      /// <summary>
      /// Drops the references to both CIP objects before base cleanup, so the view model no longer
      /// holds parts of the working configuration.
      /// </summary>
      protected override void Cleanup()
      {
         this.SerialPortObject = null;
         this.ModbusSerialLinkObject = null;
         base.Cleanup();
      }
 
      private ICIPObject SerialPortObject { get; set; }
 
      private ICIPObject ModbusSerialLinkObject { get; set; }
 
      /// <summary>
      /// CIP instance number this view model was created for; a change calls UpdateConfiselmeBex,
      /// and an equal value is ignored.
      /// </summary>
      public ushort Instance
      {
         get
         {
            return this.instance_;
         }
 
         set
         {
            if (value == this.instance_)
            {
               return;
            }
 
            this.instance_ = value;
            this.UpdateConfiselmeBex();
         }
      }
 
      /// <summary>
      /// Driver code as decimal text; the combo box binds to it, and the IsDF1Driver,
      /// IsModbusDriver, IsDriverShutDown and IsShowUnitAddress flags are derived from it.
      /// </summary>
      public string Driver
      {
         get
         {
            this.ThrowExceptionIfDisposed();
 
            // While online with Ethernet configured or present, this reports ShutDown whatever the
            // attribute holds, so every flag derived from Driver follows it.
            if (this.IsOnline && this.IsENETConfiguredOrPresent)
            {
               return ((byte)SerialPortValueConstants.eDriver.ShutDown).ToString();
            }
 
            // The getter formats DataType.RealValue, while the setter compares against GetValue();
            // the change check is therefore made on the attribute's own string form.
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.ComDriverId);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.ComDriverId);
            // Equal values are ignored, so re-selecting the current driver neither rewrites the
            // baud rate nor touches the control line or data bits.
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               // Must run after SetValue, because UpdateBaudRate reads Driver to pick the default
               // baud rate.
               this.UpdateBaudRate();
 
               // The derived flags are raised along with Driver because they have no setters of
               // their own and would otherwise stay stale in the UI.
               this.OnPropertyChanged("Driver");
               this.OnPropertyChanged("IsDF1Driver");
               this.OnPropertyChanged("IsModbusDriver");
               this.OnPropertyChanged("IsDriverShutDown");
               this.OnPropertyChanged("IsShowUnitAddress");
               // For CIPSerial, the control line is forced to no handshake; for Modbus, below, 8
               // data bits are forced as well. Both go through the public setters, so their own
               // notifications fire.
               if (attrib.GetValue().Equals(((byte)SerialPortValueConstants.eDriver.CIPSerial).ToString(), StringComparison.Ordinal))
               {
                  this.ControlLine = ((byte)SerialPortValueConstants.eControlLine.NoHandShake).ToString();
               }
 
               if (attrib.GetValue().Equals(((byte)SerialPortValueConstants.eDriver.Modbus).ToString(), StringComparison.Ordinal))
               {
                  this.ControlLine = ((byte)SerialPortValueConstants.eControlLine.NoHandShake).ToString();
                  this.DataBits = ((byte)SerialPortValueConstants.eDataBits._8Bit).ToString();
               }
            }
         }
      }
 
      /// <summary>
      /// Baud rate as decimal text; UpdateBaudRate resets it whenever Driver changes, overwriting a
      /// user choice.
      /// </summary>
      public string BaudRate
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.BaudRate);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            // Writes only when the text differs, so repeated binding updates with the same value
            // raise no notification.
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.BaudRate);
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               this.OnPropertyChanged("BaudRate");
            }
         }
      }
 
      public string Parity
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.Parity);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.Parity);
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               this.OnPropertyChanged("Parity");
            }
         }
      }
 
      /// <summary>
      /// True when the driver equals CIPSerial; the getter returns ShutDown while online with
      /// Ethernet, so this is false in that state.
      /// </summary>
      public bool IsDF1Driver
      {
         get { return this.Driver.Equals(((byte)SerialPortValueConstants.eDriver.CIPSerial).ToString(), StringComparison.Ordinal); }
      }
 
      public bool IsModbusDriver
      {
         get { return this.Driver.Equals(((byte)SerialPortValueConstants.eDriver.Modbus).ToString(), StringComparison.Ordinal); }
      }
 
      public bool IsDriverShutDown
      {
         get { return this.Driver.Equals(((byte)SerialPortValueConstants.eDriver.ShutDown).ToString(), StringComparison.Ordinal); }
      }
 
      /// <summary>
      /// Control line code; the Driver setter changes it for CIPSerial and Modbus, so the Driver
      /// change must come before any manual edit here.
      /// </summary>
      public string ControlLine
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.ControlLine);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.ControlLine);
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               this.OnPropertyChanged("ControlLine");
            }
         }
      }
 
      /// <summary>
      /// Plain string inequality against the NoHandShake code, so any other code, or any text that
      /// is not a code, counts as handshaking.
      /// </summary>
      public bool IsNotNOHandshake
      {
         get { return this.ControlLine != ((byte)SerialPortValueConstants.eControlLine.NoHandShake).ToString(); }
      }
 
      /// <summary>
      /// Data bits code; the Driver setter forces 8 bits when Modbus is selected.
      /// </summary>
      public string DataBits
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.DataBits);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.DataBits);
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               this.OnPropertyChanged("DataBits");
            }
         }
      }
 
      public string StopBits
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.StopBits);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.SerialPortObject.GetInstanceAttribute(SerialPortConstants.StopBits);
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               this.OnPropertyChanged("StopBits");
            }
         }
      }
 
      /// <summary>
      /// True if slot 0 of the active configuration holds an Ethernet module; otherwise this falls
      /// back to the last online check stored in IsENETPresent.
      /// </summary>
      private bool IsENETConfiguredOrPresent
      {
         get
         {
            // ModuleMgr.ActiveConfig is used here, not this view model's WorkingConfig, so the
            // slot 0 check follows the globally active configuration.
            IModule module = ModuleMgr.ActiveConfig.GetModule(0);
            if (module != null && ModuleUtil.IsEthernetModule(module))
            {
               return true;
            }
 
            // Holds its last value until CheckEthernetModuleIsPresent runs again, so going offline
            // leaves it unchanged until the next online event.
            return this.IsENETPresent;
         }
      }
 
      /// <summary>
      /// Written only by CheckEthernetModuleIsPresent: true only when the online device reports
      /// Ethernet link interface type 1.
      /// </summary>
      private bool IsENETPresent { get; set; }
 
      /// <summary>
      /// False disables the driver selector; UpdateDriverViewByEthernetStatus sets it to the
      /// opposite of the Ethernet state.
      /// </summary>
      public bool IsDriverEnabled
      {
         get
         {
            return this.isDriverEnabled_;
         }
         set
         {
            if (this.isDriverEnabled_ != value)
            {
               this.isDriverEnabled_ = value;
               this.NotifyPropertyChanged("IsDriverEnabled");
            }
         }
      }
 
      /// <summary>
      /// Turned on together with a non-null DriverTooltip when Ethernet is configured or present,
      /// and off otherwise.
      /// </summary>
      public bool IsDriverTooltipEnabled
      {
         get
         {
            return this.isDriverTooltipEnabled_;
         }
         set
         {
            if (this.isDriverTooltipEnabled_ != value)
            {
               this.isDriverTooltipEnabled_ = value;
               this.NotifyPropertyChanged("IsDriverTooltipEnabled");
            }
         }
      }
 
      /// <summary>
      /// Null when Ethernet is absent, so no tooltip text is left over after the module is removed.
      /// </summary>
      public string DriverTooltip
      {
         get
         {
            return this.driverTooltip_;
         }
         set
         {
            if (this.driverTooltip_ != value)
            {
               this.driverTooltip_ = value;
               this.NotifyPropertyChanged("DriverTooltip");
            }
         }
      }
 
      /// <summary>
      /// Stored only in the view model; GetDataTypeByPropertyName maps it to no CIP data type.
      /// </summary>
      public string StationAddress
      {
         get
         {
            return this.stationAddress_;
         }
         set
         {
            if (this.stationAddress_ != value)
            {
               this.stationAddress_ = value;
               this.OnPropertyChanged("StationAddress");
            }
         }
      }
 
      /// <summary>
      /// Both bounds come from CIPSerialValueConstants.DF1StationAddrBounds: index 0 is the minimum
      /// and index 1 the maximum.
      /// </summary>
      public int StationAddressMinValue
      {
         get { return CIPSerialValueConstants.DF1StationAddrBounds[0]; }
      }
 
      public int StationAddressMaxValue
      {
         get { return CIPSerialValueConstants.DF1StationAddrBounds[1]; }
      }
 
      /// <summary>
      /// Read-only, with no notification; it returns the backing field, which this class never
      /// assigns.
      /// </summary>
      public string DF1Mode
      {
         get { return this.df1Mode_; }
      }
 
      /// <summary>
      /// ErrorDetection and EmbeddedResponses carry decimal codes matching the values in
      /// ErrDetectionList and EmbReponseList.
      /// </summary>
      public string ErrorDetection
      {
         get
         {
            return this.errorDetection_;
         }
 
         set
         {
            if (this.errorDetection_ != value)
            {
               this.errorDetection_ = value;
               this.OnPropertyChanged("ErrorDetection");
            }
         }
      }
 
      public string EmbeddedResponses
      {
         get
         {
            return this.embeddedResponses_;
         }
 
         set
         {
            if (this.embeddedResponses_ != value)
            {
               this.embeddedResponses_ = value;
               this.OnPropertyChanged("EmbeddedResponses");
            }
         }
      }
 
      public string ACKTimeout
      {
         get
         {
            return this.ackTimeout_;
         }
 
         set
         {
            if (this.ackTimeout_ != value)
            {
               this.ackTimeout_ = value;
               this.OnPropertyChanged("ACKTimeout");
            }
         }
      }
 
      public string ENQRetries
      {
         get
         {
            return this.enqRetries_;
         }
 
         set
         {
            if (this.enqRetries_ != value)
            {
               this.enqRetries_ = value;
               this.OnPropertyChanged("ENQRetries");
            }
         }
      }
 
      public string NAKRetries
      {
         get
         {
            return this.nakRetries_;
         }
 
         set
         {
            if (this.nakRetries_ != value)
            {
               this.nakRetries_ = value;
               this.OnPropertyChanged("NAKRetries");
            }
         }
      }
 
      public string TransmitRetries
      {
         get
         {
            return this.transmitRetries_;
         }
 
         set
         {
            if (this.transmitRetries_ != value)
            {
               this.transmitRetries_ = value;
               this.OnPropertyChanged("TransmitRetries");
            }
         }
      }
 
      /// <summary>
      /// Defaults to true and, like the other DF1-style fields, lives only in this view model.
      /// </summary>
      public bool IsDuplicateDetection
      {
         get
         {
            return this.isDuplicateDetection;
         }
 
         set
         {
            if (this.isDuplicateDetection != value)
            {
               this.isDuplicateDetection = value;
               this.OnPropertyChanged("IsDuplicateDetection");
            }
         }
      }
 
      /// <summary>
      /// Same test as IsModbusDriver, but using the culture-free default string Equals; it is true
      /// only for the Modbus driver code.
      /// </summary>
      public bool IsShowUnitAddress
      {
         get
         {
            if (!this.Driver.Equals(((byte)SerialPortValueConstants.eDriver.Modbus).ToString()))
            {
               return false;
            }
 
            return true;
         }
      }
 
      /// <summary>
      /// Set only by the Media setter, and only for RS232 3-wire, to the localized range text; it
      /// stays null until that setter has run.
      /// </summary>
      public string MediaName { get; private set; }
 
      /// <summary>
      /// Media code stored as item 5 of the composite Characteristics attribute of the Modbus
      /// serial link object.
      /// </summary>
      public string Media
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            // The Characteristics data type is cast with "as"; a non-composite type would give
            // null and fail at GetItem.
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Characteristics);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            return type.GetItem(5).RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Characteristics);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            // Only a changed item raises Media and IsRS232withRTSDelay, while the RS232 3-wire
            // check below runs on every set.
            if (!type.GetItem(5).Value.Equals(value, StringComparison.Ordinal))
            {
               type.GetItem(5).Value = value;
               this.NotifyPropertyChanged("Media");
               this.NotifyPropertyChanged("IsRS232withRTSDelay");
            }
 
            // RS232_3_Wire is the only accepted value; it updates MediaName, and any other value
            // is logged and thrown as a plain Exception to the caller, including a binding.
            if (value.Equals(((byte)ModbusSerialLinkValueConstants.eMedia.RS232_3_Wire).ToString()))
            {
               this.MediaName = ConfigViewsRex.ModbusDriverMediaRS2323WireRangeValue;
               this.NotifyPropertyChanged("MediaName");
            }
            else
            {
               string exceptionMessage = "Invalid value of Media, only ModbusSerialLinkValueConstants.eMedia.RS232_3_Wire.ToString() is allowed";
               Logger.Debug(exceptionMessage);
               throw new Exception(exceptionMessage);
            }
         }
      }
 
      /// <summary>
      /// Compares Media to RS232_RTS_CTS; the Media setter refuses that value, so it can be true
      /// only if the stored item already holds it, for example after a configuration change.
      /// </summary>
      public bool IsRS232withRTSDelay
      {
         get
         {
            return this.Media.Equals(((byte)ModbusSerialLinkValueConstants.eMedia.RS232_RTS_CTS).ToString(), StringComparison.Ordinal);
         }
      }
 
      /// <summary>
      /// The composite Delay attribute holds four timing items: RTSPreDelay at index 1,
      /// RTSPostDelay at 2, BroadcastPause at 3 and Gap at 4.
      /// </summary>
      public string RTSPreDelay
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            return type.GetItem(1).RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            if (!type.GetItem(1).Value.Equals(value, StringComparison.Ordinal))
            {
               type.GetItem(1).Value = value;
               this.OnPropertyChanged("RTSPreDelay");
            }
         }
      }
 
      /// <summary>
      /// Same pattern as RTSPreDelay: read RealValue of item 2, and write Value only when the text
      /// differs.
      /// </summary>
      public string RTSPostDelay
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            return type.GetItem(2).RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            if (!type.GetItem(2).Value.Equals(value, StringComparison.Ordinal))
            {
               type.GetItem(2).Value = value;
               this.OnPropertyChanged("RTSPostDelay");
            }
         }
      }
 
      /// <summary>
      /// Unlike the Delay items, the response timer is its own attribute, so it uses
      /// GetValue/SetValue directly.
      /// </summary>
      public string ResponseTimer
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.ResponseTimer);
            return attrib.DataType.RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.ResponseTimer);
            if (!attrib.GetValue().Equals(value, StringComparison.Ordinal))
            {
               attrib.SetValue(value);
               this.OnPropertyChanged("ResponseTimer");
            }
         }
      }
 
      /// <summary>
      /// Delay item 3; validation fetches its data type through
      /// ModbusSerialLinkObjectFullNames.BroadcastPause, not through the Delay attribute.
      /// </summary>
      public string BroadcastPause
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            return type.GetItem(3).RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            if (!type.GetItem(3).Value.Equals(value, StringComparison.Ordinal))
            {
               type.GetItem(3).Value = value;
               this.OnPropertyChanged("BroadcastPause");
            }
         }
      }
 
      /// <summary>
      /// Delay item 4, handled like the other Delay items, with validation keyed by the property
      /// name "Gap".
      /// </summary>
      public string Gap
      {
         get
         {
            this.ThrowExceptionIfDisposed();
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            return type.GetItem(4).RealValue.ToString();
         }
 
         set
         {
            this.ThrowExceptionIfDisposed();
 
            ICIPAttribute attrib = this.ModbusSerialLinkObject.GetInstanceAttribute(ModbusSerialLinkConstants.Delay);
            ICIPComposeDataType type = attrib.DataType as ICIPComposeDataType;
            if (!type.GetItem(4).Value.Equals(value, StringComparison.Ordinal))
            {
               type.GetItem(4).Value = value;
               this.OnPropertyChanged("Gap");
            }
         }
      }
 
      /// <summary>
      /// Filled from SerialPortValueConstants.BaudRateArray, so the list order matches the indexes
      /// UpdateBaudRate uses.
      /// </summary>
      public ObservableCollection<DisplayValue> BaudRateList
      {
         get
         {
            return this.bandRateList_;
         }
      }
 
      public ObservableCollection<DisplayValue> DataBitsList
      {
         get
         {
            return this.dataBitsList_;
         }
      }
 
      public ObservableCollection<DisplayValue> DF1ModeList
      {
         get
         {
            return this.dF1ModeList_;
         }
      }
 
      public ObservableCollection<DisplayValue> DriverList
      {
         get
         {
            return this.driverList_;
         }
      }
 
      public ObservableCollection<DisplayValue> EmbReponseList
      {
         get
         {
            return this.embResponseList_;
         }
      }
 
      public ObservableCollection<DisplayValue> ErrDetectionList
      {
         get
         {
            return this.errDetectionList_;
         }
      }
 
      public ObservableCollection<DisplayValue> ParityList
      {
         get
         {
            return this.parityList_;
         }
      }
 
      public ObservableCollection<DisplayValue> StopBitsList
      {
         get
         {
            return this.stopBitsList_;
         }
      }
 
      /// <summary>
      /// Returns RealValue of the first stop bits entry, the one-stop-bit item added first in
      /// InitializeViewModelListsValue; it would throw if read before the list is filled.
      /// </summary>
      public string StopBitsListText
      {
         get { return this.stopBitsList_[0].RealValue; }
      }
 
      protected void UpdateConfiselmeBex()
      {
      }
 
      /// <summary>
      /// Picks a default baud rate from the driver: BaudRateArray[5] for CIPSerial,
      /// BaudRateArray[4] for any other driver.
      /// </summary>
      public void UpdateBaudRate()
      {
         // Reads the Driver getter, so while online with Ethernet, where Driver reads ShutDown,
         // index 4 is chosen even if CIPSerial is stored.
         if (this.Driver.Equals(((byte)SerialPortValueConstants.eDriver.CIPSerial).ToString(), StringComparison.Ordinal))
         {
            // Goes through the BaudRate setter, so nothing is written or raised when the rate
            // already matches.
            this.BaudRate = SerialPortValueConstants.BaudRateArray[5];
         }
         else
         {
            this.BaudRate = SerialPortValueConstants.BaudRateArray[4];
         }
      }
 
      /// <summary>
      /// Builds the option lists from constant enums and localized texts, and sets Media; the
      /// "(int)" and "(byte)" casts both give the same decimal text as long as an enum value fits
      /// in a byte.
      /// </summary>
      private void InitializeViewModelListsValue()
      {
         int i = 0;
         string str = string.Empty;
         string strValue = string.Empty;
 
         ////Initialize baud rate list
         for (i = 0; i < SerialPortValueConstants.BaudRateArray.Length; i++)
         {
            // For baud rates, the display text and the stored value are the same decimal string.
            str = strValue = SerialPortValueConstants.BaudRateArray[i].ToString();
            this.bandRateList_.Add(new DisplayValue(str, strValue));
         }
 
         ////Initialize stop bits list
         str = ConfigViewsRex.SerialPortEStopBits1StopBitRangeValue;
         strValue = ((byte)SerialPortValueConstants.eStopBits._1Bit).ToString();
         // Two stop bit options, 1 bit and 2 bit; each enum value is turned into decimal text to
         // match the attribute strings the StopBits property compares against.
         this.stopBitsList_.Add(new DisplayValue(str, strValue));
 
         str = ConfigViewsRex.SerialPortEStopBitsAsciiRangeValue;
         strValue = ((byte)SerialPortValueConstants.eStopBits._2Bit).ToString();  
         this.stopBitsList_.Add(new DisplayValue(str, strValue));
 
         ////Initialize driver list
         str = ConfigViewsRex.SerialPortEComDriverModbusRtuRangeValue;
         // The driver list offers only Modbus RTU and Shutdown, so CIPSerial cannot be picked from
         // it even though IsDF1Driver and UpdateBaudRate handle that code.
         strValue = ((byte)SerialPortValueConstants.eDriver.Modbus).ToString();  
         this.driverList_.Add(new DisplayValue(str, strValue));
 
         str = ConfigViewsRex.SerialPortEComDriverShutdownRangeValue;
         strValue = ((byte)SerialPortValueConstants.eDriver.ShutDown).ToString();  
         this.driverList_.Add(new DisplayValue(str, strValue));
 
         ////Initialize embedded responses list
         str = ConfigViewsRex.DF1DriverEmbeddedRespAfterOneRangeValue;
         // Embedded response and error detection codes use "(int)" casts of the
         // CIPSerialValueConstants enums, giving the strings bound to EmbeddedResponses and
         // ErrorDetection.
         strValue = ((int)CIPSerialValueConstants.eEmbeddedResponse.AfterOneReceived).ToString();          
         this.embResponseList_.Add(new DisplayValue(str, strValue));
 
         str = ConfigViewsRex.DF1DriverEmbeddedRespUnconditionallyRangeValue;
         strValue = ((int)CIPSerialValueConstants.eEmbeddedResponse.Unconditionally).ToString();             
         this.embResponseList_.Add(new DisplayValue(str, strValue));
 
         ////Initialize error detection list
         str = ConfigViewsRex.DF1DriverErrorDetBccRangeValue;
         // BCC is added before CRC, so BCC is the first entry in ErrDetectionList.
         strValue = ((int)CIPSerialValueConstants.eErrorDetection.BCC).ToString();         
         this.errDetectionList_.Add(new DisplayValue(str, strValue));
 
         str = ConfigViewsRex.DF1DriverErrorDetCrcRangeValue;
         strValue = ((int)CIPSerialValueConstants.eErrorDetection.CRC).ToString();         
         this.errDetectionList_.Add(new DisplayValue(str, strValue));
 
         //// Initialize Media
         this.Media = ((int)ModbusSerialLinkValueConstants.eMedia.RS232_3_Wire).ToString();
 
         //// Initialize Parity list
         str = ConfigViewsRex.SerialPortEParityNoneRangeValue;
         strValue = ((byte)SerialPortValueConstants.eParity.None).ToString();              
         // Parity options in the order None, Odd, Even, each storing the byte code as text.
         this.parityList_.Add(new DisplayValue(str, strValue));
 
         str = ConfigViewsRex.SerialPortEParityOddRangeValue;
         strValue = ((byte)SerialPortValueConstants.eParity.Odd).ToString();          
         this.parityList_.Add(new DisplayValue(str, strValue));
 
         str = ConfigViewsRex.SerialPortEParityEvenRangeValue;
         strValue = ((byte)SerialPortValueConstants.eParity.Even).ToString();          
         this.parityList_.Add(new DisplayValue(str, strValue));
      }
 
      /// <summary>
      /// Raises change events for every config-backed and derived property so bindings re-read the
      /// CIP attributes after the working configuration changes outside this view model.
      /// </summary>
      protected override void WorkingConfig_ConfigurationChanged(object sender, EventArgs e)
      {   
         this.OnPropertyChanged("Driver");
         this.OnPropertyChanged("IsDF1Driver");
         this.OnPropertyChanged("IsModbusDriver");
         this.OnPropertyChanged("IsDriverShutDown");
         this.OnPropertyChanged("IsShowUnitAddress");
         this.OnPropertyChanged("BaudRate");
         this.OnPropertyChanged("Parity");
         this.OnPropertyChanged("ControlLine");
         this.OnPropertyChanged("DataBits");
         this.OnPropertyChanged("StopBits");
         this.OnPropertyChanged("StationAddress");
         this.OnPropertyChanged("Media");
         this.OnPropertyChanged("IsRS232withRTSDelay");
         this.OnPropertyChanged("RTSPreDelay");
         this.OnPropertyChanged("RTSPostDelay");
         this.OnPropertyChanged("ResponseTimer");
         this.OnPropertyChanged("BroadcastPause");
         this.OnPropertyChanged("Gap");
      }
 
      /// <summary>
      /// Looks up the CIP data type behind a property and returns the validator's message; names
      /// with no mapping pass a null data type to DeviceConfigValidator.Validate.
      /// </summary>
      protected override string GetValidationError(string propertyName)
      {
         // Unmapped names, such as the view-model-only DF1 fields or any unknown name, leave
         // dataType null.
         var dataType = this.GetDataTypeByPropertyName(propertyName);
         return DeviceConfigValidator.Validate(dataType);
      }
 
      /// <summary>
      /// Maps binding property names to CIP data types of the Modbus serial link object, matching
      /// the names exactly and with case sensitivity.
      /// </summary>
      private ICIPDataType GetDataTypeByPropertyName(string propertyName)
      {
         ICIPDataType dataType = null;
         switch (propertyName)
         {
            // StationAddress and the ACK, NAK, ENQ and transmit retry fields break with no data
            // type, because they are not backed by a CIP attribute here.
            case "StationAddress": break; ////use Driver, StationAddress property that defined in SerialPortViewModel.
            case "UnitAddress":
            {
               dataType = this.ModbusSerialLinkObject.GetCIPDataType(ModbusSerialLinkObjectFullNames.UnitAddress); 
               break;
            }
 
            case "ACKTimeout": break; ////use Driver, ACKTimeout property that defined in SerialPortViewModel.
            case "NAKRetries": break; ////use Driver, NAKRetries property that defined in SerialPortViewModel.
            case "ENQRetries": break; ////use Driver, ENQRetries property that defined in SerialPortViewModel.
            case "TransmitRetries": break; ////use Driver, TransmitRetries property that defined in SerialPortViewModel.
            case "ResponseTimer":
            {
               dataType = this.ModbusSerialLinkObject.GetCIPDataType(ModbusSerialLinkObjectFullNames.ResponseTimer); 
               break;
            }
 
            case "BroadcastPause":
            {
               dataType = this.ModbusSerialLinkObject.GetCIPDataType(ModbusSerialLinkObjectFullNames.BroadcastPause); 
               break;
            }
 
            case "Gap":
            {
               dataType = this.ModbusSerialLinkObject.GetCIPDataType(ModbusSerialLinkObjectFullNames.Gap); 
               break;
            }
 
            case "RTSPreDelay":
            {
               dataType = this.ModbusSerialLinkObject.GetCIPDataType(ModbusSerialLinkObjectFullNames.RTSPreDelay);
               break;
            }
 
            case "RTSPostDelay":
            {
               dataType = this.ModbusSerialLinkObject.GetCIPDataType(ModbusSerialLinkObjectFullNames.RTSPostDelay); 
               break;
            }
         }
 
         // Null for any name not given a data type in the switch.
         return dataType;
      }
 
      /// <summary>
      /// Runs only when the Ethernet feature is supported; it refreshes the online Ethernet check
      /// first, because UpdateDriverViewByEthernetStatus reads IsENETPresent through
      /// IsENETConfiguredOrPresent.
      /// </summary>
      protected override void OnOnlinePropertyChanged()
      {
         // With the feature off, IsENETPresent is not refreshed and the driver UI state is left as
         // it is.
         if (FeatureMatrixHelper.IsEthernetFeatureSupported)
         {
            this.CheckEthernetModuleIsPresent();
            this.UpdateDriverViewByEthernetStatus(this.IsENETConfiguredOrPresent);
         }
      }
 
      /// <summary>
      /// Sets IsENETPresent from the device itself: offline, unsupported, or a failed upload all
      /// give false.
      /// </summary>
      private void CheckEthernetModuleIsPresent()
      {
         bool isPresent = false;
         // Repeats the feature check so the method is also correct when called from elsewhere.
         if (FeatureMatrixHelper.IsEthernetFeatureSupported && this.IsOnline)
         {
            IConfigObject obj = null;
            // Uploads the Ethernet link object into obj; a false result leaves isPresent false and
            // obj is not read.
            var result = this.OnlineSession.UploadCIPObject(ref obj, CIPDefConsts.CIP_EthernetLinkObj);
            if (result)
            {
               var interfaceType = CIPUtil.GetCIPObjectValue<byte>(obj, EthernetLinkObjectFullNames.InterfaceType);
               // Only interface type 1 counts as present; any other byte value gives false.
               isPresent = interfaceType == (byte)1;
            }
         }
 
         // Always assigned, so a device that loses its Ethernet link clears the earlier true
         // value.
         this.IsENETPresent = isPresent;
      }
 
      /// <summary>
      /// Reacts only to slot 0 changes while the Ethernet feature is supported; a null event
      /// argument is ignored.
      /// </summary>
      protected override void OnModuleConfigChanged(object sender, PluginEventArgs e)
      {
         // Null event arguments and other slots are ignored, because only slot 0 decides whether
         // Ethernet is configured.
         if (FeatureMatrixHelper.IsEthernetFeatureSupported && e != null && e.SlotIndex == 0)
         {
            // Uses the event's module instead of IsENETConfiguredOrPresent, so the cached online
            // result is not considered here.
            bool isENETConfigured = e.Module != null && ModuleUtil.IsEthernetModule(e.Module);
            this.UpdateDriverViewByEthernetStatus(isENETConfigured);
         }
      }
 
      /// <summary>
      /// Turns the Ethernet state into driver UI state, such as enabling, the tooltip flag and the
      /// tooltip text, and then re-raises the driver-related properties.
      /// </summary>
      private void UpdateDriverViewByEthernetStatus(bool isENETConfiguredOrPresent)
      {
         if (FeatureMatrixHelper.IsEthernetFeatureSupported)
         {
            // Driver selection is disabled exactly when Ethernet is configured or present, and the
            // tooltip explaining why is shown in that same case.
            this.IsDriverEnabled = !isENETConfiguredOrPresent;
            this.IsDriverTooltipEnabled = isENETConfiguredOrPresent;
            // The tooltip text is null rather than an empty string, so its change check clears it
            // only once.
            this.DriverTooltip = isENETConfiguredOrPresent ? ConfigViewsRex.SerialPortDriverWithEthernetPresentTooltip : null;
            this.RefreshDriverUI();
         }
      }
 
      ////Refresh the UI by notifying a change of the driver properties
      private void RefreshDriverUI()
      {
         // Raises Driver and its derived flags because the Driver getter depends on the Ethernet
         // state, which these properties do not track themselves.
         if (FeatureMatrixHelper.IsEthernetFeatureSupported)
         {
            this.NotifyPropertyChanged("Driver");
            this.NotifyPropertyChanged("IsDF1Driver");
            this.NotifyPropertyChanged("IsModbusDriver");
            this.NotifyPropertyChanged("IsDriverShutDown");
            this.NotifyPropertyChanged("IsShowUnitAddress");
         }
      }
   }
}
