/*
 * Holds one analog input channel's settings inside a shared byte array and maps them to values the
 * configuration page can bind to. The channel's filter, range and format are bit fields in the
 * channel's two-byte word near the start of the array. Its four alarm limits are signed 16-bit
 * words, each in its own block. Every setter edits the bytes in place and then writes the whole
 * array back through the data accessor. Alarm limits are stored as raw counts and shown in units
 * picked by the current format: raw, thousandths or hundredths. When the format or range changes,
 * the limits are rescaled or reset, using per-format and per-range tables of limits and defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELDALOR.DataAccessor;
using SELDALOR.IOFramework;
using SELDALOR.Logger;
using SELDALOR.UIHelper;

namespace SELDALOR.Expansion.IFx {
	/// <summary>
	/// Each instance serves one channel, picked by the channel id and alarm offset given to the
	/// constructor; other channels' bytes are only touched when the array is copied or published
	/// whole.
	/// </summary>
	public class IFxObject {
		#region Fields

		#region Variables

		#region Private

		/// <summary>
		/// Mirror of the whole configuration item; all reads and writes of this channel go through
		/// it, and SetConfigData publishes the whole array after each change.
		/// </summary>
		private byte[] _configData;
		private IConfigDataAccessor _configDataAccessor;
		private IModuleConfigPageMgr _mgr;
		private IFxValidator _validator;

		// Member fields.
		private Byte _channelID;
		/// <summary>
		/// Byte distance from this channel's config word to its HH alarm word; HH, H, LL and L
		/// blocks then follow at steps of 2 * ChannelCount.
		/// </summary>
		protected Byte _offsetOfAlarmLimit;
		/// <summary>
		/// While true, CalcUnitToRawValue skips unit scaling, so callers that already hold raw
		/// counts set it around their write.
		/// </summary>
		private bool _isResetAction;

		// Store the index of each list box elements.
		private int _rawDataFormatIndex;
		/// <summary>
		/// Keys recorded while the combobox lists are built; they are compared with the Cur and Ori
		/// indices and also used as row and column indices into the limit tables.
		/// </summary>
		private int _engineerDataFormatIndex;
		private int _percentDataFormatIndex;
		private int _inputRange0To20Index;
		private int _inputRange4To20Index;
		private int _inputRange10To10Index;
		private int _inputRange0To10Index;

		// Stored alarm values calculated on data format change.
		private double _calcHHAlarmResult;
		/// <summary>
		/// These keep the unrounded double from the last rescale, so later format changes start
		/// from it rather than from the truncated short.
		/// </summary>
		private double _calcHAlarmResult;
		private double _calcLAlarmResult;
		private double _calcLLAlarmResult;

		#endregion

		#region Public

		// Input Sort Lists
		public SortedList<int, CustomComboBoxViewModel> InputFilterContents;
		public SortedList<int, CustomComboBoxViewModel> InputFormatContents;
		public SortedList<int, CustomComboBoxViewModel> InputRangeContents;

		/// <summary>
		/// When true, UpdateAlarmControlOnDataFormatChanged starts from the stored unrounded result
		/// instead of the current alarm; ResetData and UpdateAlarmValuesOnInputRangeChange clear
		/// all four.
		/// </summary>
		public bool UseHHStoredValue;
		public bool UseHStoredValue;
		public bool UseLStroedValue;
		public bool UseLLStoredValue;

		#endregion

		#endregion

		#endregion

		#region Constants

		// Configuration Masks
		public const byte InputRangeMask = 0xF0;
		/// <summary>
		/// Bit layout: the first byte of the word holds the filter in its low nibble and the range
		/// in its high nibble; the second byte holds the format in bits 0-2, user alarm enable in
		/// bit 4 and channel enable in bit 7.
		/// </summary>
		public const byte InputFormatMask = 0x07;
		public const byte InputFilterMask = 0x0F;
		public const ushort AlarmValueMask = 0xFFFF;

		public const byte UserAlarmEnableMask = 0x10;
		public const byte ChannelEanbleMask = 0x80;

		// Input Format Values
		public const byte InputFormatRawProportionalData = 0x00;
		public const byte InputFormatEngineeringUnits = 0x01;

		//Range Values
		public const byte InputRange4To20MA = 0x02;
		public const byte InputRange0To10V = 0x04;

		/// <summary>
		/// Engineering values are stored as 1000 counts per unit and percent values as 100 counts
		/// per percent; the Decrease constants undo that scaling.
		/// </summary>
		private const ushort EngineerIncreaseConvertUnit = 1000;
		private const double EngineerDecreaseConvertUnit = 0.001;
		private const ushort PercentIncreaseConvertUnit = 100;
		private const double PercentDecreaseConvertUnit = 0.01;

		/// <summary>
		/// Decimal places and spin steps match the scale, so one step always equals one raw count.
		/// </summary>
		private const int EngineerDecimalPos = 3;
		private const double EngineerIncrement = 0.001;
		private const int PercentDecimalPos = 2;
		private const double PercentIncrement = 0.01;
		private const int RawDecimalPos = 0;
		private const int RawIncrement = 1;

		/// <summary>
		/// The channel count sets the size of each alarm block, and so every alarm offset after HH.
		/// </summary>
		private const int IF4ChannelNum = 4;
		private const int IF8ChannelNum = 8;

		#endregion

		#region Properties

		#region Private

		// ComboBox Selected Index.
		private int OriInputRangeSelectIndex {
			get {
				int selectIndex = -1;
				// Takes the key of the first range item whose payload byte equals the InputRange
				// nibble now in the mirror.
				var blindingValues = from item in InputRangeContents
				                     where Convert.ToByte(item.Value.Value) == InputRange
				                     select item.Key;

				selectIndex = blindingValues.FirstOrDefault();

				if (selectIndex == -1) {
					_logger.ErrorFormat("Can not get the original seletcted item in the Input Range ComboBox!");
					throw new Exception("Can not get the original selected item!");
				}

				return selectIndex;
			}
		}

		private int OriInputFormatSelectIndex {
			get {
				// Same lookup for the format field in the second byte of the word.
				int selectIndex = -1;
				var blindingValues = from item in InputFormatContents
				                     where Convert.ToByte(item.Value.Value) == InputFormat
				                     select item.Key;

				selectIndex = blindingValues.FirstOrDefault();

				if (selectIndex == -1) {
					_logger.ErrorFormat("Can not get the original seletcted item in the Input Format ComboBox!");
					throw new Exception("Can not get the original selected item!");
				}

				return selectIndex;
			}
		}

		// The Current Input Range Selected Index.
		private int CurInputRangeSelectIndex {
			get {
				int selectIndex = -1;

				// Reads the same InputRange nibble as OriInputRangeSelectIndex, with a guard for
				// an empty list.
				if (InputRangeContents.Count > 0) {
					var selectedValues = from item in InputRangeContents
					                     where Convert.ToByte(item.Value.Value) == InputRange
					                     select item.Key;

					selectIndex = selectedValues.FirstOrDefault();
				}

				if (selectIndex == -1) {
					_logger.ErrorFormat("Can not get the current seletcted item in the Input Range ComboBox!");
					throw new Exception("Can not get the current selected item!");
				}

				return selectIndex;
			}
		}

		private int CurInputFormatSelectIndex {
			get {
				int selectIndex = -1;

				if (InputFormatContents.Count > 0) {
					var selectedValues = from item in InputFormatContents
					                     where Convert.ToByte(item.Value.Value) == InputFormat
					                     select item.Key;

					selectIndex = selectedValues.FirstOrDefault();
				}

				if (selectIndex == -1) {
					_logger.ErrorFormat("Can not get the current seletcted item in the Input Format ComboBox!");
					throw new Exception("Can not get the current selected item!");
				}

				return selectIndex;
			}
		}

		#endregion

		#region Public

		/// <summary>
		/// Check the Reset Button enabled.
		/// </summary>
		public bool CanReset {
			// Requires the channel enable bit and a difference from the default data;
			// ResetButtonEnabled checks the enable bit again.
			get { return ChannelEnable && ResetButtonEnabled(); }
		}

		public string AlarmLimitUnitCaption {
			get { return SetAlarmLimitUnitCaption(); }
		}

		public int AlarmDecimalPosition {
			get { return GetAlarmDecimalPos(); }
		}

		public bool IsHHAlarmEnabled {
			get {
				// An alarm counts as enabled when its stored raw value differs from the MaxHH
				// value for the current format and range; UpdateHHAlarm(false) writes exactly that
				// value to turn it off.
				if (GetAlarmRawValue(CalcUnitToRawValue(this.HHAlarm)) != MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
					return true;
				}
				return false;
			}
		}

		public bool IsHAlarmEnabled {
			get {
				// The H alarm also uses the MaxHH value as its off marker, not DefHAValueRange.
				if (GetAlarmRawValue(CalcUnitToRawValue(this.HAlarm)) != MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
					return true;
				}
				return false;
			}
		}

		public bool IsLAlarmEnabled {
			get {
				// The L and LL alarms use the MinLL value as their off marker.
				if (GetAlarmRawValue(CalcUnitToRawValue(this.LAlarm)) != MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
					return true;
				}
				return false;
			}
		}

		public bool IsLLAlarmEnabled {
			get {
				if (GetAlarmRawValue(CalcUnitToRawValue(this.LLAlarm)) != MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
					return true;
				}
				return false;
			}
		}

		public decimal AlarmIncrement {
			get { return GetAlarmIncrement(); }
		}

		public decimal MaximumAlarmValue {
			// Example: engineering format with the 4-20 mA range gives raw 21000, shown as 21.
			get { return CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]); }
		}

		public decimal MinimumAlarmValue {
			get { return CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]); }
		}

		public decimal MaximumNumericValue {
			// Bounds in display units of any Int16 count: 32767 is 32.767 in engineering format,
			// 327.67 in percent and 32767 in raw.
			get { return CalcRawValueToUnit(Int16.MaxValue); }
		}

		public decimal MinimumNumericValue {
			get { return CalcRawValueToUnit(Int16.MinValue); }
		}

		protected virtual int ChannelCount {
			get {
				// Eight channels only for that one vendor/product-code/product-type triple; every
				// other module gets four.
				if (_mgr.VendorID == 1 && _mgr.ProdCode == 206 && _mgr.ProdType == 10) {
					return IF8ChannelNum;
				}
				return IF4ChannelNum;
			}
		}

		protected Int32 ConfigWordOffset {
			// Two bytes per channel at the start of the array, for example channel 3 at bytes 6
			// and 7.
			get { return _channelID * 2; }
		}

		protected UInt16 ConfigWord {
			// BitConverter uses the platform byte order, so the byte at ConfigWordOffset is the
			// low byte on little-endian machines.
			get { return BitConverter.ToUInt16(_configData, this.ConfigWordOffset); }
			set
			{
				// Both bytes are replaced before the single publish, so filter, range and both
				// flags change together.
				byte[] bytes = BitConverter.GetBytes(value);

				if (bytes != null) {
					_configData[this.ConfigWordOffset] = bytes[0];
					_configData[this.ConfigWordOffset + 1] = bytes[1];
					SetConfigData();
				}
			}
		}

		protected Int32 InputFilterOffset {
			get {
				return this.ConfigWordOffset;
			}
		}

		public Byte InputFilter {
			get { return (byte)(_configData[this.InputFilterOffset] & InputFilterMask); }
			set
			{
				byte tmp = _configData[this.InputFilterOffset];

				// Read-modify-write keeps the range nibble: byte 0x25 with filter 0x07 becomes
				// 0x27.
				tmp = (byte)((tmp & ~InputFilterMask) | (value & InputFilterMask));

				_configData[this.InputFilterOffset] = tmp;

				SetConfigData();

			}
		}

		protected Int32 InputRangeOffset {
			get {
				return this.ConfigWordOffset;
			}
		}

		public Byte InputRange {
			// Range is in the high nibble: byte 0x23 gives range 2.
			get { return (byte)((_configData[this.InputRangeOffset] & InputRangeMask) >> 4); }
			set
			{
				byte tmp = _configData[this.InputRangeOffset];

				// The new value is shifted into the high nibble and the low filter nibble is kept:
				// value 0x04 on byte 0x07 gives 0x47.
				tmp = (byte)((tmp & ~InputRangeMask) | ((value << 4) & InputRangeMask));

				_configData[this.InputRangeOffset] = tmp;

				SetConfigData();
			}
		}

		protected Int32 InputFormatOffset {
			get {
				return this.ConfigWordOffset + 1;
			}
		}

		public Byte InputFormat {
			get { return (byte)(_configData[this.InputFormatOffset] & InputFormatMask); }
			set
			{
				byte tmp = _configData[this.InputFormatOffset];

				// Only bits 0-2 change, so the user alarm and channel enable bits in the same byte
				// are kept.
				tmp = (byte)((tmp & ~InputFormatMask) | (value & InputFormatMask));

				_configData[this.InputFormatOffset] = tmp;

				SetConfigData();
			}
		}

		protected Int32 UserAlarmEnablOffset {
			get {
				return ConfigWordOffset + 1;
			}
		}

		public Boolean UserAlarmEnable {
			get { return (_configData[this.UserAlarmEnablOffset] & UserAlarmEnableMask) != 0; }
			set
			{
				byte tmp = _configData[this.UserAlarmEnablOffset];

				if (value) {
					tmp = (byte)(tmp | UserAlarmEnableMask);
				}
				else {
					tmp = (byte)(tmp & ~UserAlarmEnableMask);
				}

				// InputFormatOffset and UserAlarmEnablOffset both equal ConfigWordOffset + 1, so
				// this writes the byte that was read.
				_configData[this.InputFormatOffset] = tmp;

				SetConfigData();
			}
		}

		protected Int32 ChannelEnableOffset {
			get {
				return this.ConfigWordOffset + 1;
			}
		}

		public Boolean ChannelEnable {
			get { return (_configData[this.ChannelEnableOffset] & ChannelEanbleMask) != 0; }
			set
			{
				byte tmp = _configData[this.ChannelEnableOffset];

				if (value) {
					tmp = (byte)(tmp | ChannelEanbleMask);
				}
				else {
					tmp = (byte)(tmp & ~ChannelEanbleMask);
				}

				_configData[this.ChannelEnableOffset] = tmp;

				SetConfigData();
			}
		}

		protected Int32 HHAlarmOffset {
			get {
				// Example: channel 1 with alarm offset 8 on a four-channel module puts HH at byte
				// 10, H at 18, LL at 26 and L at 34.
				return (_channelID * 2) + _offsetOfAlarmLimit;
			}
		}

		public decimal HHAlarm {
			get {
				// Raw values get converted to engineering values
				Int16 rawValue = BitConverter.ToInt16(_configData, HHAlarmOffset);

				// The signed raw count is turned into display units for the format now in the
				// mirror.
				return UpdateHHAlarmControl(rawValue);
			}
			set
			{
				// Value gets converted from engineering to raw values.
				byte[] bytes = BitConverter.GetBytes(GetAlarmRawValue(CalcUnitToRawValue(value)));

				if (bytes != null) {
					_configData[HHAlarmOffset] = bytes[0];
					_configData[HHAlarmOffset + 1] = bytes[1];
					SetConfigData();
				}
			}
		}

		protected int HAlarmOffset {
			get {
				// One block after HH, so H sits 2 * ChannelCount bytes further on.
				return this.HHAlarmOffset + (2 * ChannelCount);
			}
		}

		public decimal HAlarm {
			get {
				// Raw values get converted to engineering values.
				Int16 rawValue = BitConverter.ToInt16(_configData, HAlarmOffset);

				return UpdateHAlarmControl(rawValue);
			}
			set
			{
				// Value gets converted from engineering to raw values.
				byte[] bytes = BitConverter.GetBytes(GetAlarmRawValue(CalcUnitToRawValue(value)));

				if (bytes != null) {
					_configData[this.HAlarmOffset] = bytes[0];
					_configData[this.HAlarmOffset + 1] = bytes[1];
					SetConfigData();
				}
			}
		}

		protected int LAlarmOffset {
			get {
				// The L block comes after the LL block, giving the order HH, H, LL, L in the
				// array.
				return this.LLAlarmOffset + (2 * ChannelCount);
			}
		}

		public decimal LAlarm {
			get {
				// Raw values get converted to engineering values
				Int16 rawValue = BitConverter.ToInt16(_configData, this.LAlarmOffset);

				return UpdateLAlarmControl(rawValue);
			}
			set
			{
				// Value gets converted from engineering to raw values.
				byte[] bytes = BitConverter.GetBytes(GetAlarmRawValue(CalcUnitToRawValue(value)));

				if (bytes != null) {
					_configData[this.LAlarmOffset] = bytes[0];
					_configData[this.LAlarmOffset + 1] = bytes[1];
					SetConfigData();
				}
			}
		}

		protected int LLAlarmOffset {
			get {
				// LL is one block after H, so it lies between H and L.
				return this.HAlarmOffset + (2 * ChannelCount);
			}
		}

		public decimal LLAlarm {
			get {
				// Raw values get converted to engineering values
				Int16 rawValue = BitConverter.ToInt16(_configData, this.LLAlarmOffset);

				return UpdateLLAlarmControl(rawValue);
			}
			set
			{
				// Value gets converted from engineering to raw values.
				byte[] bytes = BitConverter.GetBytes(GetAlarmRawValue(CalcUnitToRawValue(value)));

				if (bytes != null) {
					_configData[this.LLAlarmOffset] = bytes[0];
					_configData[this.LLAlarmOffset + 1] = bytes[1];
					SetConfigData();
				}
			}
		}

		/// <summary>
		/// Payload bytes stored for the percent format and for the two ranges not held as
		/// constants; they are compared with the config fields.
		/// </summary>
		public byte InputFormatPercentRange = 0x03;
		public byte InputRange0To20MA = 0x01;
		public byte InputRange10To10V = 0x03;

		/// <summary>
		/// Combobox key of the target format; set it before UpdateAlarmControlOnDataFormatChanged
		/// while InputFormat still holds the old format, because the rescale reads the old format
		/// from the mirror.
		/// </summary>
		public int SelectedInputFormat;

		/// <summary>
		/// Rows are format keys (0 raw, 1 engineering, 2 percent) and columns are range keys (0 for
		/// 0-20 mA, 1 for 4-20 mA, 2 for ±10 V, 3 for 0-10 V), matching InitializeComboboxList; the
		/// MinLL and MaxHH entries also mark an alarm as off.
		/// </summary>
		public short[,] MinLLAValueRange = new short[,] {
			 { Int16.MinValue,Int16.MinValue,   Int16.MinValue,   Int16.MinValue},
			 { 0,          3200,         -10500,        -500}, 
			 { 0,          -500,         0,        -500}
		 };

		public short[,] MaxHHAValueRange = new short[,] {
			 { Int16.MaxValue,Int16.MaxValue,   Int16.MaxValue,   Int16.MaxValue},
			 { 21000,       21000,        10500,         10500}, 
			 { 10500,    10625,        0,        10500} };

		/// <summary>
		/// Defaults for the L and H alarms, used on range change and by IsDefaultAlarmConfig.
		/// </summary>
		public short[,] DefLAValueRange = new short[,] {
			 { Int16.MinValue, -29822, -31207, -29789},
			 { 0,       4000,      -10000,       0}, 
			 { 0,       0,         0,       0} };

		public short[,] DefHAValueRange = new short[,] {
			 { 29647, 29086, 31207 ,  29789}, 
			 { 20000,       20000,       10000,        10000}, 
			 { 10000,    10000,       0,        10000} };

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Initialize the config data mirror array.
		/// </summary>
		private void InitializeConfigData(IConfigDataAccessor dataAccessor) {
			// Without an accessor, or when the item is missing, the manager's default data is used
			// instead.
			byte[] tmpArray = null;
			if (dataAccessor != null) {
				tmpArray = (byte[])dataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
			}

			if (tmpArray != null) {
				if (_configData == null) {
					// Clone makes a separate array, so later edits change only the mirror until
					// SetConfigData publishes it.
					_configData = (byte[])tmpArray.Clone();
				}
				else {
					// With a mirror already present, only this channel's ten bytes are refreshed:
					// the config word and the four alarm words.
					this._configData[this.ConfigWordOffset] = tmpArray[this.ConfigWordOffset];
					this._configData[this.ConfigWordOffset + 1] = tmpArray[this.ConfigWordOffset + 1];

					this._configData[this.HHAlarmOffset] = tmpArray[this.HHAlarmOffset];
					this._configData[this.HHAlarmOffset + 1] = tmpArray[this.HHAlarmOffset + 1];

					this._configData[this.HAlarmOffset] = tmpArray[this.HAlarmOffset];
					this._configData[this.HAlarmOffset + 1] = tmpArray[this.HAlarmOffset + 1];

					this._configData[this.LAlarmOffset] = tmpArray[this.LAlarmOffset];
					this._configData[this.LAlarmOffset + 1] = tmpArray[this.LAlarmOffset + 1];

					this._configData[this.LLAlarmOffset] = tmpArray[this.LLAlarmOffset];
					this._configData[this.LLAlarmOffset + 1] = tmpArray[this.LLAlarmOffset + 1];
				}
			}
			else {
				// The defaults are cloned as well, so edits never change _mgr.DefaultConfigData,
				// which ResetData and ResetButtonEnabled compare against.
				_configData = (byte[])_mgr.DefaultConfigData.Clone();
			}
		}

		/// <summary>
		/// Write the config data mirror array to the data accessor.
		/// </summary>
		private void SetConfigData() {
			// With no accessor, changes stay only in the mirror.
			_configDataAccessor?.SetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED", _configData);
		}

		/// <summary>
		/// Check the Reset Button it's enabled or not.
		/// </summary>
		private bool ResetButtonEnabled() {
			bool isEnabled = false;

			if (_mgr != null && _mgr.DefaultConfigData != null) {
				// The non-short-circuit & evaluates both sides; the result is true only when this
				// channel differs from the defaults and is enabled.
				isEnabled = !this.ByteEquals(this._configData, _mgr.DefaultConfigData) & ChannelEnable;
			}

			return isEnabled;
		}

		/// <summary>
		/// Check the two byte array is equaled or not.
		/// </summary>
		private bool ByteEquals(byte[] comp1, byte[] comp2) {
			// Compares only this channel's ten bytes; a null array or different lengths count as
			// not equal.
			if (comp1 == null || comp2 == null) {
				return false;
			}

			if (comp1.Length != comp2.Length) {
				return false;
			}

			if (comp1[this.ConfigWordOffset] != comp2[this.ConfigWordOffset]) {
				return false;
			}

			if (comp1[this.ConfigWordOffset + 1] != comp2[this.ConfigWordOffset + 1]) {
				return false;
			}

			if (comp1[this.HHAlarmOffset] != comp2[this.HHAlarmOffset]) {
				return false;
			}

			if (comp1[this.HHAlarmOffset + 1] != comp2[this.HHAlarmOffset + 1]) {
				return false;
			}

			if (comp1[this.HAlarmOffset] != comp2[this.HAlarmOffset]) {
				return false;
			}

			if (comp1[this.HAlarmOffset + 1] != comp2[this.HAlarmOffset + 1]) {
				return false;
			}

			if (comp1[this.LAlarmOffset] != comp2[this.LAlarmOffset]) {
				return false;
			}

			if (comp1[this.LAlarmOffset + 1] != comp2[this.LAlarmOffset + 1]) {
				return false;
			}

			if (comp1[this.LLAlarmOffset] != comp2[this.LLAlarmOffset]) {
				return false;
			}

			if (comp1[this.LLAlarmOffset + 1] != comp2[this.LLAlarmOffset + 1]) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Init all comb-box Comtents.
		/// </summary>
		private void InitializeComboboxList() {
			// InputFilter ComboBox Contents.
			int itemIndex = 0;
			InputFilterContents = new SortedList<int, CustomComboBoxViewModel>();
			// Keys run 0-4 while payloads are 0x00-0x03 and 0x07, so the last item's key does not
			// equal its stored filter value.
			InputFilterContents.Add(itemIndex++, new CustomComboBoxViewModel(IFxResources.IFxInputFilter_NoFilter, (byte)0x00));
			InputFilterContents.Add(itemIndex++, new CustomComboBoxViewModel(IFxResources.IFxInputFilter_2PointMovingAverage, (byte)0x01));
			InputFilterContents.Add(itemIndex++, new CustomComboBoxViewModel(IFxResources.IFxInputFilter_4PointMovingAverage, (byte)0x02));
			InputFilterContents.Add(itemIndex++, new CustomComboBoxViewModel(IFxResources.IFxInputFilter_8PointMovingAverage, (byte)0x03));
			InputFilterContents.Add(itemIndex++, new CustomComboBoxViewModel(IFxResources.IFxInputFilter_50_60HzRejection, (byte)0x07));

			// InputFormat ComboBox Contents.
			itemIndex = 0;
			InputFormatContents = new SortedList<int, CustomComboBoxViewModel>();
			// Each format key is recorded before it is added, so the index fields match the row
			// order of the limit tables.
			_rawDataFormatIndex = itemIndex;
			InputFormatContents.Add(
				itemIndex++,
				new CustomComboBoxViewModel(IFxResources.IFxInputFormat_RawData, InputFormatRawProportionalData));
			_engineerDataFormatIndex = itemIndex;
			InputFormatContents.Add(
				itemIndex++,
				new CustomComboBoxViewModel(IFxResources.IFxInputFormat_EngUnits, InputFormatEngineeringUnits));
			_percentDataFormatIndex = itemIndex;
			InputFormatContents.Add(
				itemIndex++,
				new CustomComboBoxViewModel(IFxResources.IFxInputFormat_Percent, InputFormatPercentRange));

			// InputRange ComboBox Contents.
			itemIndex = 0;
			InputRangeContents = new SortedList<int, CustomComboBoxViewModel>();
			// Range keys are recorded the same way and match the table columns.
			_inputRange0To20Index = itemIndex;
			InputRangeContents.Add(itemIndex++, 
				new CustomComboBoxViewModel(IFxResources.IFxInputRange_0_20mA, InputRange0To20MA));
			_inputRange4To20Index = itemIndex;
			InputRangeContents.Add(itemIndex++, 
				new CustomComboBoxViewModel(IFxResources.IFxInputRange_4_20mA, InputRange4To20MA));
			_inputRange10To10Index = itemIndex;
			InputRangeContents.Add(itemIndex++,
				new CustomComboBoxViewModel(IFxResources.IFxInputRange_10V, InputRange10To10V));
			_inputRange0To10Index = itemIndex;
			InputRangeContents.Add(itemIndex++, 
				new CustomComboBoxViewModel(IFxResources.IFxInputRange_0_10V, InputRange0To10V));
		}

		/// <summary>
		/// Set the IFx alarm limit unit message.
		/// </summary>
		private string SetAlarmLimitUnitCaption() {
			// Current ranges get the ampere caption and voltage ranges the volt caption, but only
			// in engineering format; percent format overrides both, and raw format leaves it
			// empty.
			string alarmLimitUnitCaption = string.Empty;
			if (CurInputRangeSelectIndex == _inputRange0To20Index || CurInputRangeSelectIndex == _inputRange4To20Index) {
				if (CurInputFormatSelectIndex == _engineerDataFormatIndex) {
					alarmLimitUnitCaption = IFxResources.IFxInputRangeUnitA;
				}
			}
			if (CurInputRangeSelectIndex == _inputRange10To10Index || CurInputRangeSelectIndex == _inputRange0To10Index) {
				if (CurInputFormatSelectIndex == _engineerDataFormatIndex) {
					alarmLimitUnitCaption = IFxResources.IFxInputRangeUnitV;
				}
			}
			if (CurInputFormatSelectIndex == _percentDataFormatIndex) {
				alarmLimitUnitCaption = IFxResources.IFxPercentRangeUnitCaption;
			}
			return alarmLimitUnitCaption;
		}

		private void UpdateHHAlarmValue(decimal alarmValue) {
			// Callers pass raw counts, so the flag stops the setter from scaling them; otherwise
			// engineering 21000 would become 21000000 and overflow the short cast.
			_isResetAction = true;
			HHAlarm = alarmValue;
			_isResetAction = false;
		}

		private void UpdateHAlarmValue(decimal alarmValue) {
			_isResetAction = true;
			HAlarm = alarmValue;
			_isResetAction = false;

		}

		private void UpdateLAlarmValue(decimal alarmValue) {
			_isResetAction = true;
			LAlarm = alarmValue;
			_isResetAction = false;
		}

		private void UpdateLLAlarmValue(decimal alarmValue) {
			_isResetAction = true;
			LLAlarm = alarmValue;
			_isResetAction = false;
		}

		/// <summary>
		/// Convert the raw values to engineering-unit values of IFx.
		/// </summary>
		private decimal CalcRawValueToUnit(int inputValue) {
			// Splits the count with integer division and remainder: engineering 4567 gives 4 + 567
			// * 0.001 = 4.567, and -1500 gives -1 + (-500) * 0.001 = -1.5; percent 1234 gives
			// 12.34; raw is returned unchanged.
			decimal outputValue = inputValue;
			if (CurInputFormatSelectIndex == _engineerDataFormatIndex) {
				// Convert the Raw values to EU values.
				int integer = (inputValue / EngineerIncreaseConvertUnit);
				int point = (inputValue % EngineerIncreaseConvertUnit);
				outputValue = (decimal)(integer + point * EngineerDecreaseConvertUnit);
			}
			else if (CurInputFormatSelectIndex == _percentDataFormatIndex) {
				// Percentage stored as 0.01 percent per bit
				int integer = (inputValue / PercentIncreaseConvertUnit);
				int point = (inputValue % PercentIncreaseConvertUnit);
				outputValue = (decimal)(integer + point * PercentDecreaseConvertUnit);
			}
			return outputValue;
		}

		/// <summary>
		/// Convert the engineering-unit values of IFx to raw values.
		/// </summary>
		private decimal CalcUnitToRawValue(decimal inputValue) {
			decimal outputValue = inputValue;
			// Multiplies by the scale, so 4.567 in engineering becomes 4567; rounding to an
			// integer happens later in GetAlarmRawValue.
			if (OriInputFormatSelectIndex == _engineerDataFormatIndex && !_isResetAction) {
				// Convert the EU values to Raw values.
				outputValue = inputValue * EngineerIncreaseConvertUnit;
			}
			else if (OriInputFormatSelectIndex == _percentDataFormatIndex && !_isResetAction) {
				// Percentage stored as 0.01 percent per bit
				outputValue = inputValue * PercentIncreaseConvertUnit;
			}
			return outputValue;
		}

		/// <summary>
		/// Get the current alarmlimit control's decimal position.
		/// </summary>
		private int GetAlarmDecimalPos() {
			// Raw format falls through to zero decimals and step 1.
			if (CurInputFormatSelectIndex == _engineerDataFormatIndex) {
				return EngineerDecimalPos;
			}
			if (CurInputFormatSelectIndex == _percentDataFormatIndex) {
				return PercentDecimalPos;
			}
			return RawDecimalPos;
		}

		/// <summary>
		/// Get alarm limit increment.
		/// </summary>
		private decimal GetAlarmIncrement() {
			if (CurInputFormatSelectIndex == _engineerDataFormatIndex) {
				return (decimal)EngineerIncrement;
			}
			if (CurInputFormatSelectIndex == _percentDataFormatIndex) {
				return (decimal)PercentIncrement;
			}
			return RawIncrement;
		}

		/// <summary>
		/// Update the HH Alarm Contorl on the coresponding different.
		/// </summary>
		private decimal UpdateHHAlarmControl(short alarmValue) {
			decimal inputValue;
			// Both branches give the unit value of the stored count; the off marker goes through
			// the same conversion.
			if (alarmValue != MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
				// Raw values get converted to engineering values
				inputValue = CalcRawValueToUnit(alarmValue);
			}
			else {
				inputValue = CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
			return inputValue;
		}

		/// <summary>
		/// Update the H Alarm Contorl on the coresponding different.
		/// </summary>
		private decimal UpdateHAlarmControl(short alarmValue) {
			decimal inputValue;
			if (alarmValue != MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
				// Raw values get converted to engineering values
				inputValue = CalcRawValueToUnit(alarmValue);
			}
			else {
				inputValue = CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
			return inputValue;
		}

		/// <summary>
		/// Update the L Alarm Contorl on the coresponding different.
		/// </summary>
		private decimal UpdateLAlarmControl(short alarmValue) {
			decimal inputValue;
			if (alarmValue != MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
				// Raw values get converted to engineering values
				inputValue = CalcRawValueToUnit(alarmValue);
			}
			else {
				inputValue = CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
			return inputValue;
		}

		/// <summary>
		/// Update the LL Alarm Contorl on the coresponding different.
		/// </summary>
		private decimal UpdateLLAlarmControl(short alarmValue) {
			decimal inputValue;
			if (alarmValue != MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]) {
				// Raw values get converted to engineering values
				inputValue = CalcRawValueToUnit(alarmValue);
			}
			else {
				inputValue = CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
			return inputValue;
		}

		/// <summary>
		/// Rounding the engineering-unit value.
		/// </summary>
		private short GetAlarmRawValue(decimal inputValue) {
			// Rounds half away from zero before truncating: 4.5 gives 5, -4.5 gives -5, 4567.4
			// gives 4567.
			decimal round = (decimal)0.5;
			decimal output;
			if (inputValue >= 0) {
				output = inputValue + round;
			}
			else {
				output = inputValue - round;
			}
			// The decimal-to-short cast truncates toward zero and throws OverflowException outside
			// -32768..32767.
			return (short)output;
		}

		/// <summary>
		/// Calclulate alarm value with different formats.
		/// </summary>
		private bool CalculateAlarmValue(double value, ref double convertValue) {
			convertValue = 0;
			try {
				// Maps the value linearly from the old format's MinLL..MaxHH span to the target
				// format's span. Example: 12000 in engineering 4-20 mA (3200..21000) to raw
				// (-32768..32767) gives 8800 * 65535 / 17800 - 32768, about -368.67.
				double tmpValue = value - MinLLAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex];
				convertValue = tmpValue * (MaxHHAValueRange[SelectedInputFormat, CurInputRangeSelectIndex] - MinLLAValueRange[SelectedInputFormat, CurInputRangeSelectIndex]) /
					(MaxHHAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex] - MinLLAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex]) +
					MinLLAValueRange[SelectedInputFormat, CurInputRangeSelectIndex];
				return true;
			}
			catch (OverflowException) {
				return false;
			}
		}

		/// <summary>
		/// Format alarm value on the conditions of different format and range.
		/// </summary>
		private short FormatAlarmValue(double alarmValue) {
			short fmtValue = 0;
			// If the raw data format is selected and the alarm value is larger than zero, 
			// add one before truncating it.
			if (alarmValue > 0 && SelectedInputFormat == _rawDataFormatIndex) {
				// Positive results in raw format get +1 before truncating, so 32399.33 becomes
				// 32400; negative results truncate toward zero, so -368.67 becomes -368.
				fmtValue = (short)(alarmValue + 1);
			}
			else {
				fmtValue = (short)alarmValue;
			}
			return fmtValue;
		}

		#endregion

		#region Public Methonds

		/// <summary>
		/// Reset the channel config to Factor Value.
		/// </summary>
		public void ResetData() {
			// The flag makes each alarm setter store the default counts unscaled.
			_isResetAction = true;

			// The config word is restored first, then the four alarm words from the defaults; each
			// assignment publishes the array again.
			if (_mgr != null && _mgr.DefaultConfigData != null) {
				// Reset input configuration.
				this.ConfigWord = BitConverter.ToUInt16(_mgr.DefaultConfigData, this.ConfigWordOffset);
				// Reset alarm configuration.
				this.HHAlarm = BitConverter.ToInt16(_mgr.DefaultConfigData, HHAlarmOffset);
				this.HAlarm = BitConverter.ToInt16(_mgr.DefaultConfigData, HAlarmOffset);
				this.LAlarm = BitConverter.ToInt16(_mgr.DefaultConfigData, LAlarmOffset);
				this.LLAlarm = BitConverter.ToInt16(_mgr.DefaultConfigData, LLAlarmOffset);
			}

			// Clearing the flags makes the next format change read the restored alarms instead of
			// older stored results.
			UseHHStoredValue = false;
			UseHStoredValue = false;
			UseLStroedValue = false;
			UseLLStoredValue = false;
			_isResetAction = false;
		}

		/// <summary>
		/// Compare the current alarm limit and default alarmlimit.
		/// </summary>
		public bool IsDefaultAlarmConfig() {
			// Returns true when any alarm differs from the table values for the current format and
			// range: HH from MaxHH, H from DefHA, L from DefLA, LL from MinLL.
			if (HHAlarm != this.CalcRawValueToUnit(MaxHHAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex]) ||
			   HAlarm != this.CalcRawValueToUnit(DefHAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex]) ||
			   LAlarm != this.CalcRawValueToUnit(DefLAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex]) ||
			   LLAlarm != this.CalcRawValueToUnit(MinLLAValueRange[OriInputFormatSelectIndex, OriInputRangeSelectIndex])) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Update all alarm limit control value on different format.
		/// </summary>
		public void UpdateAlarmControlOnDataFormatChanged() {
			double hhAlarmOldValue = 0;
			double hAlarmOldValue = 0;
			double lAlarmOldValue = 0;
			double llAlarmOldValue = 0;
			// The first call reads the alarm, converted back to counts in the old format; later
			// calls reuse the unrounded result of the previous rescale until the flag is cleared.
			if (!UseHHStoredValue) {
				hhAlarmOldValue = (double)this.CalcUnitToRawValue(this.HHAlarm);
				UseHHStoredValue = true;
			}
			else {
				hhAlarmOldValue = _calcHHAlarmResult;
			}

			if (!UseHStoredValue) {
				hAlarmOldValue = (double)this.CalcUnitToRawValue(this.HAlarm);
				UseHStoredValue = true;
			}
			else {
				hAlarmOldValue = _calcHAlarmResult;
			}

			if (!UseLStroedValue) {
				lAlarmOldValue = (double)this.CalcUnitToRawValue(this.LAlarm);
				UseLStroedValue = true;
			}
			else {
				lAlarmOldValue = _calcLAlarmResult;
			}

			if (!UseLLStoredValue) {
				llAlarmOldValue = (double)this.CalcUnitToRawValue(this.LLAlarm);
				UseLLStoredValue = true;
			}
			else {
				llAlarmOldValue = _calcLLAlarmResult;
			}

			// Because && short-circuits, an alarm at its off marker skips the rescale and keeps
			// its previous stored result.
			if ((IsHHAlarmEnabled) && (CalculateAlarmValue(hhAlarmOldValue, ref _calcHHAlarmResult))) {
				short fmtAlarmValue = FormatAlarmValue(_calcHHAlarmResult);
				UpdateHHAlarmValue(fmtAlarmValue);
			}
			else {
				// An alarm that is off or fails to rescale gets the target format's off marker, so
				// it stays off in the new format.
				UpdateHHAlarmValue(MaxHHAValueRange[SelectedInputFormat, CurInputRangeSelectIndex]);
			}

			if ((IsHAlarmEnabled) && (CalculateAlarmValue(hAlarmOldValue, ref _calcHAlarmResult))) {
				short fmtAlarmValue = FormatAlarmValue(_calcHAlarmResult);
				UpdateHAlarmValue(fmtAlarmValue);
			}
			else {
				UpdateHAlarmValue(MaxHHAValueRange[SelectedInputFormat, CurInputRangeSelectIndex]);
			}

			if ((IsLAlarmEnabled) && (CalculateAlarmValue(lAlarmOldValue, ref _calcLAlarmResult))) {
				short fmtAlarmValue = FormatAlarmValue(_calcLAlarmResult);
				UpdateLAlarmValue(fmtAlarmValue);
			}
			else {
				UpdateLAlarmValue(MinLLAValueRange[SelectedInputFormat, CurInputRangeSelectIndex]);
			}

			if ((IsLLAlarmEnabled) && (CalculateAlarmValue(llAlarmOldValue, ref _calcLLAlarmResult))) {
				short fmtAlarmValue = FormatAlarmValue(_calcLLAlarmResult);
				UpdateLLAlarmValue(fmtAlarmValue);
			}
			else {
				UpdateLLAlarmValue(MinLLAValueRange[SelectedInputFormat, CurInputRangeSelectIndex]);
			}
		}

		/// <summary>
		/// Update all alarm limit when the corresponding range changed.
		/// </summary>
		public void UpdateAlarmValuesOnInputRangeChange() {
			// A range change drops the user's limits: HH and LL go to their off markers and H and
			// L to their table defaults for the current format and new range.
			UpdateHHAlarmValue(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			UpdateHAlarmValue(DefHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			UpdateLAlarmValue(DefLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			UpdateLLAlarmValue(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);

			// The stored results belong to the old range, so the next format change must start
			// from the values just written.
			UseHHStoredValue = false;
			UseHStoredValue = false;
			UseLStroedValue = false;
			UseLLStoredValue = false;
		}

		/// <summary>
		/// Update HHAlarm control value on the condition of corresponding range.
		/// </summary>
		public void UpdateHHAlarm(bool isChecked) {
			if (isChecked) {
				// Checking moves the limit one count inside the off marker so IsHHAlarmEnabled
				// turns true: engineering 4-20 mA gives 20999, shown as 20.999.
				HHAlarm = CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex] - 1);
			}
			else {
				HHAlarm = CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
		}

		/// <summary>
		/// Update HAlarm control value on the condition of corresponding range.
		/// </summary>
		public void UpdateHAlarm(bool isChecked) {
			if (isChecked) {
				HAlarm = CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex] - 1);
			}
			else {
				HAlarm = CalcRawValueToUnit(MaxHHAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
		}

		/// <summary>
		/// Update LAlarm control value on the condition of corresponding range.
		/// </summary>
		public void UpdateLAlarm(bool isChecked) {
			if (isChecked) {
				// For the low alarms the step is upward: engineering 4-20 mA gives 3201, shown as
				// 3.201.
				LAlarm = CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex] + 1);
			}
			else {
				LAlarm = CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
		}

		/// <summary>
		/// Update LLAlarm control value on the condition of corresponding range.
		/// </summary>
		public void UpdateLLAlarm(bool isChecked) {
			if (isChecked) {
				LLAlarm = CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex] + 1);
			}
			else {
				LLAlarm = CalcRawValueToUnit(MinLLAValueRange[CurInputFormatSelectIndex, CurInputRangeSelectIndex]);
			}
		}

		public IFxValidator GetValidator() {
			// Returns the validator built in the constructor.
			return _validator;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public IFxObject(IModuleConfigPageMgr mgr, Byte channelId, Byte offsetOfAlarm, Guid pageId) {
			// Manager, channel id and alarm offset must be set before InitializeConfigData,
			// because every offset and ChannelCount depend on them.
			_mgr = mgr;
			_channelID = channelId;
			_offsetOfAlarmLimit = offsetOfAlarm;

			_configDataAccessor = mgr.DataAccessor;

			this.InitializeConfigData(_configDataAccessor);

			// The lists must exist before any Cur or Ori index property is read, and every alarm
			// getter and setter reads one.
			this.InitializeComboboxList();

			// The validator receives the mirror array reference, the channel count and the alarm
			// offset used to lay out the blocks.
			_validator = new IFxValidator(_configData, channelId, this.ChannelCount, offsetOfAlarm, pageId.ToString());
		}

		#endregion

		/// <summary>
		/// Called in a static field initializer, GetCurrentMethod gives the type initializer, so
		/// the logger is named after this class.
		/// </summary>
		private static readonly CCWLogger _logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	}
}
