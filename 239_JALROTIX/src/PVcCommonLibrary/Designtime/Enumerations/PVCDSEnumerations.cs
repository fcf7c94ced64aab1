using System;
using System.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PVcCommonLibrary.Designtime.Enumerations
{
	#region EnumDecPtType

	/// <summary>
	/// Describe how the decimal point is treated
	/// </summary>
	[TypeConverter(typeof(DecPtTypeEnumConverter))]
	public enum EnumDecPtType : int
	{
		/// <summary>
		/// The underlying type is declared as int so that the stored value is a plain integer: 0
		/// keeps the decimal point fixed and 1 hands it to the keypad.
		/// </summary>
		FIXED = 0,
		KEYPADCONTROL = 1,
	}
	#endregion

	#region EnumDecimalSeparator

	/// <summary>
	/// Describe required decimal separator
	/// </summary>
	[TypeConverter(typeof(DecimalSeparatorEnumConverter))]
	public enum EnumDecimalSeparator : int
	{
		/// <summary>
		/// "."
		/// </summary>
		DECIMAL_SEPARATOR_PERIOD = 0,
		/// <summary>
		/// ","
		/// </summary>
		DECIMAL_SEPARATOR_COMMA = 1,
	}
	#endregion

	#region EnumEdgeDetect
	/// <summary>
	/// Edge trigger type
	/// </summary>
	[TypeConverter(typeof(EdgeDetectEnumConverter))]
	public enum EnumEdgeDetect
	{
		/// <summary>
		/// No member has the value 0, so default(EnumEdgeDetect) is not a named trigger. Any field
		/// of this type needs an explicit initial value.
		/// </summary>
		ALARM_RISING = 1,
		ALARM_FALLING = 2,
		ALARM_LEVEL = 3,
	}
	#endregion

	#region EnumFillType
	/// <summary>
	/// Information about filling empty places
	/// </summary>
	[TypeConverter(typeof(FillTypeEnumConverter))]
	public enum EnumFillType
	{
		/// <summary>
		/// These values are implicit (0, 1, 2). Inserting or reordering members changes the numbers
		/// behind any value already stored.
		/// </summary>
		ZEROFILL,
		SPACEFILL,
		NOFILL,
	}
	#endregion

	#region EnumGroupDigits
	[TypeConverter(typeof(GroupDigitsEnumConverter))]
	public enum EnumGroupDigits
	{
		/// <summary>
		/// GROUP_2 and GROUP_3 match their group size. USELANGPREF = 0 makes following the language
		/// preference the default.
		/// </summary>
		USELANGPREF = 0,
		GROUP_NONE = 1,
		GROUP_2 = 2,
		GROUP_3 = 3,
	}
	#endregion

	#region EnumKeyType
	/// <summary>
	/// Available key types
	/// </summary>
	[TypeConverter(typeof(KeyTypeEnumConverter))]
	public enum EnumKeyType
	{
		KEY_UP = 0,
		KEY_DOWN = 1,
		KEY_PRIOR = 2,
		KEY_NEXT = 3,
		KEY_HOME = 4,
		KEY_END = 5,
		KEY_LEFT = 6,
		KEY_RIGHT = 7,
		KEY_RETURN = 8,
	}
	#endregion

	#region EnumKeypadType
	/// <summary>
	/// Availabel keypad types
	/// </summary>
	[TypeConverter(typeof(KeypadTypeEnumConverter))]
	public enum EnumKeypadType
	{
		ALPHANUM = 0,
		NUMERIC = 1,
		FLOAT = 2,
		ALPHATHUMB = 3,
		NUMERICTHUMB = 4,
	}
	#endregion

	#region EnumLanguage
	/// <summary>
	/// Language descriptions
	/// </summary>
	[TypeConverter(typeof(LanguageEnumConverter))]
	public enum EnumLanguage
	{
		/// <summary>
		/// Values are Windows locale identifiers (LCIDs). The low 10 bits hold the primary language
		/// and the bits above hold the sublanguage. For example, 1033 = 0x0409 and 2057 = 0x0809
		/// share primary language 0x09 and differ only in sublanguage (1 and 2). Keep each number
		/// exactly as it is: a value maps to a locale, not to its place in this list.
		/// </summary>
		AFRIKAANS_SOUTH_AFRICA = 1078,
		ALBANIAN_ALBANIA = 1052,
		ARABIC_SAUDI_ARABIA = 1025,
		ARABIC_IRAQ = 2049,
		ARABIC_EGYPT = 3073,
		ARABIC_LIBYA = 4097,
		ARABIC_ALGERIA = 5121,
		ARABIC_MOROCCO = 6145,
		ARABIC_TUNISIA = 7169,
		ARABIC_OMAN = 8193,
		ARABIC_YEMEN = 9217,
		ARABIC_SYRIA = 10241,
		ARABIC_JORDAN = 11265,
		ARABIC_LEBANON = 12289,
		ARABIC_KUWAIT = 13313,
		ARABIC_UAE = 14337,
		ARABIC_BAHRAIN = 15361,
		ARABIC_QATAR = 16385,
		AZERI_LATIN = 1068,
		AZERI_CYRILLIC = 2092,
		BASQUE_ES = 1069,
		BELARUSIAN_BELARUS = 1059,
		BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN = 5146,
		BULGARIAN_BULGARIA = 1026,
		CATALAN_ES = 1027,
		CHINESE_TAIWAN = 1028,
		CHINESE_CHINA = 2052,
		CHINESE_HONG_KONG_SAR_PRC = 3076,
		CHINESE_MACAO_SAR = 5124,
		CHINESE_SINGAPORE = 4100,
		CROATIAN_CROATIA = 1050,
		CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN = 4122,
		CZECH_CZECH_REPUBLIC = 1029,
		DANISH_DENMARK = 1030,
		DUTCH_NETHERLANDS = 1043,
		DUTCH_BELGIUM = 2067,
		ENGLISH_UNITED_STATES = 1033,
		ENGLISH_UNITED_KINGDOM = 2057,
		ENGLISH_AUSTRALIA = 3081,
		ENGLISH_CANADA = 4105,
		ENGLISH_NEW_ZEALAND = 5129,
		ENGLISH_IRELAND = 6153,
		ENGLISH_SOUTH_AFRICA = 7177,
		ENGLISH_JAMAICA = 8201,
		ENGLISH_CARIBBEAN = 9225,
		ENGLISH_BELIZE = 10249,
		ENGLISH_TRINIDAD = 11273,
		ENGLISH_ZIMBABWE = 12297,
		ENGLISH_PHILIPPINES = 13321,
		ESTONIAN_ESTONIA = 1061,
		FINNISH_FI = 1035,
		FRENCH_FRANCE = 1036,
		FRENCH_BELGIUM = 2060,
		FRENCH_CANADA = 3084,
		FRENCH_SWITZERLAND = 4108,
		FRENCH_LUXEMBOURG = 5132,
		FRENCH_MONACO = 6156,
		GALICIAN_GALICIA = 1110,
		GERMAN_GERMANY = 1031,
		GERMAN_SWITZERLAND = 2055,
		GERMAN_AUSTRIA = 3079,
		GERMAN_LUXEMBOURG = 4103,
		GERMAN_LIECHTENSTEIN = 5127,
		GREEK_GR = 1032,
		HUNGARIAN_HUNGARY = 1038,
		ICELANDIC_ICELAND = 1039,
		INDONESIAN_INDONESIA = 1057,
		ITALIAN_ITALY = 1040,
		ITALIAN_SWITZERLAND = 2064,
		JAPANESE_JAPAN = 1041,
		KAZAKH_KAZAKHSTAN = 1087,
		KOREAN_KOREA = 1042,
		KYRGYZ_KYRGYZSTAN = 1088,
		LATVIAN_LATVIA = 1062,
		LITHUANIAN_LITHUANIA = 1063,
		MACEDONIAN_FYROM = 1071,
		MALAY_MALAYSIA = 1086,
		MALAY_BRUNEI_DARUSSALAM = 2110,
		MALTESE_MALTA = 1082,
		MONGOLIAN_MONGOLIA = 1104,
		NORWEGIAN_BOKMAL = 1044,
		NORWEGIAN_NYNORSK = 2068,
		POLISH_POLAND = 1045,
		PORTUGUESE_BRAZIL = 1046,
		PORTUGUESE_PORTUGAL = 2070,
		ROMANIAN_ROMANIA = 1048,
		RUSSIAN_RUSSIA = 1049,
		SERBIAN_SERBIA_AND_MONTENEGRO_CYRILLIC = 3098,
		SERBIAN_BOSNIA_AND_HERZEGOVINA_CYRILLIC = 7194,
		SERBIAN_SERBIA_AND_MONTENEGRO_LATIN = 2074,
		SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN = 6170,
		SLOVAK_SLOVAKIA = 1051,
		SLOVENIAN_SLOVENIA = 1060,
		SPANISH_TRADITIONAL_SORT = 1034,
		SPANISH_INTERNATIONAL_SORT = 3082,
		SPANISH_MEXICO = 2058,
		SPANISH_GUATEMALA = 4106,
		SPANISH_COSTA_RICA = 5130,
		SPANISH_PANAMA = 6154,
		SPANISH_DOMINICAN_REPUBLIC = 7178,
		SPANISH_VENEZUELA = 8202,
		SPANISH_COLOMBIA = 9226,
		SPANISH_PERU = 10250,
		SPANISH_ARGENTINA = 11274,
		SPANISH_ECUADOR = 12298,
		SPANISH_CHILE = 13322,
		SPANISH_URUGUAY = 14346,
		SPANISH_PARAGUAY = 15370,
		SPANISH_BOLIVIA = 16394,
		SPANISH_EL_SALVADOR = 17418,
		SPANISH_HONDURAS = 18442,
		SPANISH_NICARAGUA = 19466,
		SPANISH_PUERTO_RICO = 20490,
		SWAHILI_KENYA = 1089,
		SWEDISH_SWEDEN = 1053,
		SWEDISH_FINLAND = 2077,
		TATAR_RUSSIA = 1092,
		TURKISH_TURKEY = 1055,
		UKRAINIAN_UKRAINE = 1058,
		UZBEK_UZBEKISTAN_LATIN = 1091,
		UZBEK_UZBEKISTAN_CYRILLIC = 2115,
	}
	#endregion

	#region EnumLineStyle
	/// <summary>
	/// Describe the kind of the line style
	/// </summary>
	[TypeConverter(typeof(LineStyleEnumConverter))]
	public enum EnumLineStyle
	{
		/// <summary>
		/// Hidden from the property grid by Browsable(false), but 0 is still a legal stored value.
		/// It is also what default(EnumLineStyle) produces, so an unset line style reads as
		/// LINE_NONE.
		/// </summary>
		[Browsable(false)]
		LINE_NONE = 0,
		LINE_SOLID  = 1,
		LINE_DASH  = 2,
	}
	#endregion

	#region EnumLinesPerItem

	/// <summary>
	/// Describes numer oflines per each item
	/// </summary>
	[TypeConverter(typeof(LinesPerItemEnumConverter))]
	public enum EnumLinesPerItem
	{
		/// <summary>
		/// Each value equals the number of lines it names, e.g. THREE_LINES = 3. Zero is not a
		/// member, so a default field must be set before use.
		/// </summary>
		ONE_LINE = 1,
		TWO_LINES = 2,
		THREE_LINES = 3,
		FOUR_LINES = 4,
	}
	#endregion

	#region EnumLogConfig
	/// <summary>
	/// Describes the required way of logging
	/// </summary>
	[TypeConverter(typeof(LogConfigEnumConverter))]
	public enum EnumLogConfig
	{
		NO_LOGGING = 0,
		LOG_TO_USB = 1,
		LOG_TO_SD = 2,
		LOG_TO_CARD = 3,
	}
	#endregion

	#region EnumLongDateFormat
	/// <summary>
	/// Available ways to display Longdate
	/// </summary>
	[TypeConverter(typeof(LongDateFormatEnumConverter))]
	public enum EnumLongDateFormat
	{
		/// <summary>
		/// 0x00000000 is simply 0, and the following members count up from it. LDF_LANGUAGEDEFAULT
		/// = 8 is the last one, so new formats would go after it only if their numbers are chosen
		/// explicitly.
		/// </summary>
		LDF_DDDDMMMMDDYYYY = 0x00000000,
		  
		LDF_MMMMDDYYYY = 1,
		LDF_DDDD_DDMMMMYYYY = 2,
		LDF_DDMMMMYYYY = 3,
		LDF_DDDDMMMMDYYYY = 4,
		LDF_MMMMDYYYY = 5,
		LDF_DDDD_DMMMMYYYY = 6,
		LDF_DMMMMYYYY = 7,
		LDF_LANGUAGEDEFAULT = 8,
	}
	#endregion

	#region EnumNegOrder
	/// <summary>
	/// Description how to write the negative sign in numbers
	/// </summary>
	[TypeConverter(typeof(NegOrderEnumConverter))]
	public enum EnumNegOrder
	{
		/// <summary>
		/// These numbers match EnumNegativeNumberFormats one for one (0 parentheses, 1 and 2 sign
		/// in front, 3 and 4 sign behind). Keep the two enums aligned if either is renumbered.
		/// </summary>
		NEG_PAREN = 0,
		NEG_FRONT_NOSPACE = 1,
		NEG_FRONT_SPACE = 2,
		NEG_BEHIND_NOSPACE = 3,
		NEG_BEHIND_SPACE = 4,
	}
	#endregion

	#region EnumNegativeNumberFormats

	/// <summary>
	/// Describe how the Navative numbers are displayed
	/// </summary>
	[TypeConverter(typeof(NegativeNumberFormatsEnumConverter))]
	public enum EnumNegativeNumberFormats : int
	{
		/// <summary>
		/// These numbers mirror EnumNegOrder; a change here without the matching change there makes
		/// the two disagree for the same stored value.
		/// </summary>
		NUM_IN_PAREN = 0, //parentheses around the negative number
		NEG_SYM_FRONT = 1, //negative sign before the number
		NEG_SYM_FRONT_SPACE = 2, //space between negative sign and number
		NEG_SYM_BACK = 3, //negative sign after the number
		NEG_SYM_BACK_SPACE = 4, //space between negative sign and number
	}
	#endregion

	#region EnumOrientation
	/// <summary>
	/// Text orientation type
	/// </summary>
	[TypeConverter(typeof(OrientationEnumConverter))]
	public enum EnumOrientation
	{
		ORIENTATION_AUTO = 0,
		  
		ORIENTATION_LEFT = 1,
		  
		ORIENTATION_BOTTOM = 2,
		  
		ORIENTATION_RIGHT = 3,
		  
		ORIENTATION_TOP = 4,
	 
	}
	#endregion

	#region EnumPatternStyle
	/// <summary>
	/// Describe text pattern style
	/// </summary>
	[TypeConverter(typeof(PatternStyleEnumConverter))]
	public enum EnumPatternStyle
	{
		/// <summary>
		/// Value 1 has no member, so a stored 1 converts to no named style. NONE = 0 is the default
		/// for a new field.
		/// </summary>
		NONE = 0,
		BACKCOLOR = 2,
		HLINES = 3,
		VLINES = 4,
		FDIAGONAL = 5,
		BDIAGONAL = 6,
		CROSSHATCH = 7,
		DCROSSHATCH = 8,
	}
	#endregion

	#region EnumPenActionWhenFull
	/// <summary>
	/// Describe the ation when pen is full
	/// </summary>
	[TypeConverter(typeof(PenActionWhenFullEnumConverter))]
	public enum EnumPenActionWhenFull
	{
		REMOVE_ALL_THEN_ADD = 0,
		REMOVE_ONE_THEN_ADD = 1,
	}
	#endregion

	#region EnumScreenSaverMode
	/// <summary>
	/// Describe Screensaver mode
	/// </summary>
	[TypeConverter(typeof(ScreenSaverModeEnumConverter))]
	public enum EnumScreenSaverMode
	{
		/// <summary>
		/// ENABLE_BOTH = 3 equals ENABLE_SS (1) | ENABLE_DIM (2), and DISABLE_BOTH = 0 has neither
		/// bit set. The enum carries no Flags attribute, so only these four values are named.
		/// </summary>
		DISABLE_BOTH = 0,
		ENABLE_SS = 1,
		ENABLE_DIM = 2,
		ENABLE_BOTH = 3,
	}
	#endregion

	#region EnumShape
	/// <summary>
	/// Describe the type of the shape
	/// </summary>
	[TypeConverter(typeof(ShapeEnumConverter))]
	public enum EnumShape
	{
		/// <summary>
		/// RECTANGLE = 0 is the default shape for an unset field.
		/// </summary>
		RECTANGLE = 0,
		ROUNDED_RECTANGLE = 1,
		CIRCLE = 2,
		ELLIPSE = 3,
	}
	#endregion

	#region EnumShortDateFormat
	/// <summary>
	/// Avaliable ways to display shortdate
	/// </summary>
	[TypeConverter(typeof(ShortDateFormatEnumConverter))]
	public enum EnumShortDateFormat
	{
		/// <summary>
		/// The numbers are explicit and not in alphabetical order; a stored value maps to one fixed
		/// pattern, so do not renumber when adding a format.
		/// </summary>
		SDF_MDY = 0,
		SDF_MMDDYY = 1,
		SDF_MDYYYY = 2,
		SDF_MMDDYYYY = 3,
		SDF_DMY = 4,
		SDF_DDMMYY = 5,
		SDF_DMYYYY = 6,
		SDF_DDMMYYYY = 7,
		SDF_YMD = 8,
		SDF_YYMMDD = 9,
		SDF_YYYYMD = 10,
		SDF_YYYYMMDD = 11,
		SDF_DMMYYYY = 12,
	}
	#endregion

	#region EnumShortTimeFormat
	/// <summary>
	/// Avalable ways of displaying time
	/// </summary>
	[TypeConverter(typeof(TimeFormatEnumConverter))]
	public enum EnumTimeFormat
	{
		/// <summary>
		/// The suffixes use .NET-style time pattern letters: h is a 12-hour clock without a leading
		/// zero, hh adds a leading zero, H and HH are the 24-hour forms, and tt is the AM/PM
		/// designator. A double underscore marks the 24-hour members, and tt_ at the front places
		/// the designator before the time.
		/// </summary>
		TF_hmmss_tt = 0,
		TF_hmmss = 1,
		TF_hmm_tt = 2,
		TF_hmm = 3,
		TF_hhmmss_tt = 4,
		TF_hhmmss = 5,
		TF_hhmm_tt = 6,
		TF_hhmm = 7,
		TF__Hmmss = 8,
		TF__Hmm = 9,
		TF__HHmmss = 10,
		TF__HHmm = 11,
		TF_tt_hmmss = 12,
		TF_tt_hmm = 13,
		TF_tt_hhmmss = 14,
		TF_tt_hhmm = 15,
	}
	#endregion

	#region EnumStretchMode
	/// <summary>
	/// Describe how the object should be strected
	/// </summary>
	[TypeConverter(typeof(StretchModeEnumConverter))]
	public enum EnumStretchMode
	{
		STRETCH_NONE = 0,
		STRETCH_STRETCH = 1,
		STRETCH_FIT = 2,
		STRETCH_FITIFLARGER = 3,
	}
	#endregion

	#region EnumTextLocationType
	/// <summary>
	/// Describe the type of the text localized source
	/// </summary>
	[TypeConverter(typeof(TextLocationTypeEnumConverter))]
	public enum EnumTextLocationType
	{
		TEXT_LOCATION_TYPE_GRAPHICS = 0,
		  
		TEXT_LOCATION_TYPE_ALARMS = 1,
		  
		TEXT_LOCATION_TYPE_RECIPES = 2,
	}
	#endregion

	#region EnumThousandsGrouping
	/// <summary>
	/// Information about data grouping
	/// </summary>
	[TypeConverter(typeof(ThousandsGroupingEnumConverter))]
	public enum EnumThousandsGrouping
	{
		/// <summary>
		/// Each value equals its group size (TG_2 = 2, TG_3 = 3). TG_NONE is 0 and is therefore the
		/// default, even though it is listed last.
		/// </summary>
		TG_2 = 2,
		TG_3 = 3,
		TG_NONE = 0,
	}
	#endregion

	#region EnumThousandSeparator

	/// <summary>
	/// Type of thousand separator
	/// </summary>
	[TypeConverter(typeof(ThousandsSeparatorEnumConverter))]
	public enum EnumThousandsSeparator
	{
		/// <summary>
		/// "."
		/// </summary>
		THOUSANDS_SEPARATOR_PERIOD = 0,
		/// <summary>
		/// ","
		/// </summary>
		THOUSANDS_SEPARATOR_COMMA = 1,
		/// <summary>
		/// empty
		/// </summary>
		THOUSANDS_SEPARATOR_NONE = 2,
	}
	#endregion

	#region EnumTimeSeparator

	/// <summary>
	/// Type of time separator
	/// </summary>
	[TypeConverter(typeof(TimeSeparatorEnumConverter))]
	public enum EnumTimeSeparator
	{
		/// <summary>
		/// ":"
		/// </summary>
		TIME_SEPARATOR_COLON = 0,
		/// <summary>
		/// ","
		/// </summary>
		TIME_SEPARATOR_COMMA = 1,
		/// <summary>
		/// "."
		/// </summary>
		TIME_SEPARATOR_PERIOD = 2,
	}
	#endregion

	#region EnumTimeUnit
	/// <summary>
	/// Describes the time unit
	/// </summary>
	[TypeConverter(typeof(TimeUnitEnumConverter))]
	public enum EnumTimeUnit
	{
		DAYS = 0,
		HOURS = 1,
		MINUTES = 2,
		SECONDS = 3,
	}
	#endregion

	#region EnumTriggerDataType
	/// <summary>
	/// Describes the trigger source type
	/// </summary>
	[TypeConverter(typeof(TriggerDataTypeEnumConverter))]
	public enum EnumTriggerDataType
	{
		/// <summary>
		/// As with edge detection, the values start at 1, so a zero-initialised field holds no
		/// named trigger source.
		/// </summary>
		ALARM_BIT = 1,
		ALARM_NUMERIC = 2,
	}
	#endregion

	#region EnumVisibility

	[TypeConverter(typeof(TEnumConverter<EnumVisibility>))]
	public enum EnumVisibility
	{
		/// <summary>
		/// These values are also implicit, so Invisibe = 0 and Visible = 1. The displayed text
		/// comes from the resource entries "False" and "True", not from the member names.
		/// </summary>
		[EnumDescription(typeof(CommonLibrary.PVcCommonLibraryStrRes), "False")]
		Invisibe,
		[EnumDescription(typeof(CommonLibrary.PVcCommonLibraryStrRes), "True")]
		Visible,
	}
	#endregion

	#region EnumWriteValueType
	/// <summary>
	/// Describes the write value type
	/// </summary>
	[TypeConverter(typeof(WriteValueTypeEnumConverter))]
	public enum EnumWriteValueType
	{
		/// <summary>
		/// WRITE_CAPTION = 0 is the default for an unset field.
		/// </summary>
		WRITE_CAPTION = 0,
		WRITE_VALUE = 1,
	}
	#endregion
}
