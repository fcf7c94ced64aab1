/*
 * Converts EnumLanguage members to and from localized display text taken from the
 * PVcCommonLibraryStrRes resource class. Each converter instance reads one resource string per
 * language into its own readonly field when it is constructed, and both directions use those same
 * fields. ConvertTo picks a field with a switch on the member. ConvertFrom trims the incoming text
 * and compares it with the fields in a fixed order, returning the member of the first equal field.
 * Non-string input, null values and target types other than string go to the EnumConverter base;
 * empty text, unknown text and members without a case raise ArgumentException.
 */
namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
  using System.ComponentModel;
  using Enumerations;
  using System;
  using System.Globalization;
  using CommonLibrary;

	/// <summary>
	/// Type converter for the language enumeration with localization support.
	/// </summary>
	public class LanguageEnumConverter : EnumConverter
	{
    /////
    //// Declaration of fields.
    //// ----------------------------------------------------------------------
    ///
    #region Fields

    public readonly string AFRIKAANS_SOUTH_AFRICA = PVcCommonLibraryStrRes.Lang_AfrikaansSouthAfrica;

    /// <summary>
    /// Every field is an instance field with an initializer, so its text is fetched from the
    /// resource class once per converter, while the constructor runs (C# runs field initializers
    /// before the base constructor call). A converter that stays alive keeps the text it read then,
    /// even if the resource property would return different text later, for example under another
    /// UI culture.
    /// </summary>
    public readonly string ALBANIAN_ALBANIA = PVcCommonLibraryStrRes.Lang_AlbanianAlbania;

    /// <summary>
    /// There are 121 fields, starting with AFRIKAANS_SOUTH_AFRICA above, and each pairs with the
    /// EnumLanguage member of the same name. ConvertFrom and ConvertTo refer only to the field,
    /// never to the resource property, so the field name alone links a resource entry to a member.
    /// </summary>
    public readonly string ARABIC_SAUDI_ARABIA = PVcCommonLibraryStrRes.Lang_ArabicSaudiArabia;

    /// <summary>
    /// The Arabic members differ only by region, and ConvertFrom matches on the whole trimmed text.
    /// It can therefore tell them apart only if their resource texts differ; equal texts would all
    /// parse as the member checked first, which is ARABIC_SAUDI_ARABIA for this group.
    /// </summary>
    public readonly string ARABIC_IRAQ = PVcCommonLibraryStrRes.Lang_ArabicIraq;

    public readonly string ARABIC_EGYPT = PVcCommonLibraryStrRes.Lang_ArabicEgypt;

    public readonly string ARABIC_LIBYA = PVcCommonLibraryStrRes.Lang_ArabicLibya;

    public readonly string ARABIC_ALGERIA = PVcCommonLibraryStrRes.Lang_ArabicAlgeria;

    public readonly string ARABIC_MOROCCO = PVcCommonLibraryStrRes.Lang_ArabicMorocco;

    public readonly string ARABIC_TUNISIA = PVcCommonLibraryStrRes.Lang_ArabicTunisia;

    public readonly string ARABIC_OMAN = PVcCommonLibraryStrRes.Lang_ArabicOman;

    /// <summary>
    /// Public readonly lets any caller read a converter's texts, but only the initializers assign
    /// them; nothing in this class writes a field after construction. Reading the field from
    /// another instance gives the text that instance captured, which can differ from this one's if
    /// the resource returned different text in between.
    /// </summary>
    public readonly string ARABIC_YEMEN = PVcCommonLibraryStrRes.Lang_ArabicYemen;

    public readonly string ARABIC_SYRIA = PVcCommonLibraryStrRes.Lang_ArabicSyria;

    public readonly string ARABIC_JORDAN = PVcCommonLibraryStrRes.Lang_ArabicJordan;

    public readonly string ARABIC_LEBANON = PVcCommonLibraryStrRes.Lang_ArabicLebanon;

    public readonly string ARABIC_KUWAIT = PVcCommonLibraryStrRes.Lang_ArabicKuwait;

    public readonly string ARABIC_UAE = PVcCommonLibraryStrRes.Lang_ArabicUAE;

    public readonly string ARABIC_BAHRAIN = PVcCommonLibraryStrRes.Lang_ArabicBahrain;

    public readonly string ARABIC_QATAR = PVcCommonLibraryStrRes.Lang_ArabicQatar;

    public readonly string AZERI_LATIN = PVcCommonLibraryStrRes.Lang_AzeriLatin;

    public readonly string AZERI_CYRILLIC = PVcCommonLibraryStrRes.Lang_AzeriCyrillic;

    /// <summary>
    /// BASQUE_ES reads the entry Lang_Basque, which has no region part. CATALAN_ES, FINNISH_FI and
    /// GREEK_GR likewise pair a short resource name with a differently shaped field name, so trace
    /// a member to its text by the field name.
    /// </summary>
    public readonly string BASQUE_ES = PVcCommonLibraryStrRes.Lang_Basque;

    public readonly string BELARUSIAN_BELARUS = PVcCommonLibraryStrRes.Lang_BelarusianBelarus;

    public readonly string BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN = PVcCommonLibraryStrRes.Lang_BosnianBosniaAndHerzegovinaLatin;

    public readonly string BULGARIAN_BULGARIA = PVcCommonLibraryStrRes.Lang_BulgarianBulgaria;

    public readonly string CATALAN_ES = PVcCommonLibraryStrRes.Lang_Catalan;

    public readonly string CHINESE_TAIWAN = PVcCommonLibraryStrRes.Lang_ChineseTaiwan;

    /// <summary>
    /// CHINESE_CHINA takes its text from Lang_ChinesePRC. A rename on either side has to keep this
    /// pairing, since neither ConvertFrom nor ConvertTo knows the resource name.
    /// </summary>
    public readonly string CHINESE_CHINA = PVcCommonLibraryStrRes.Lang_ChinesePRC;

    public readonly string CHINESE_HONG_KONG_SAR_PRC = PVcCommonLibraryStrRes.Lang_ChineseHongKongSAR;

    public readonly string CHINESE_MACAO_SAR = PVcCommonLibraryStrRes.Lang_ChineseMacaoSAR;

    /// <summary>
    /// The resource name for Singapore has an extra underscore, Lang_Chinese_Singapore, unlike the
    /// other Chinese entries. The converters only ever use the field name CHINESE_SINGAPORE.
    /// </summary>
    public readonly string CHINESE_SINGAPORE = PVcCommonLibraryStrRes.Lang_Chinese_Singapore;

    public readonly string CROATIAN_CROATIA = PVcCommonLibraryStrRes.Lang_CroatianCroatia;

    /// <summary>
    /// CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN sits beside BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN and
    /// SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN as three separate members for one region and script.
    /// Only distinct resource texts keep them apart when parsing.
    /// </summary>
    public readonly string CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN = PVcCommonLibraryStrRes.Lang_CroatianBosniaAndHerzegovinaLatin;

    public readonly string CZECH_CZECH_REPUBLIC = PVcCommonLibraryStrRes.Lang_CzechCzechRepublic;

    public readonly string DANISH_DENMARK = PVcCommonLibraryStrRes.Lang_DanishDenmark;

    public readonly string DUTCH_NETHERLANDS = PVcCommonLibraryStrRes.Lang_DutchNetherlands;

    public readonly string DUTCH_BELGIUM = PVcCommonLibraryStrRes.Lang_DutchBelgium;

    /// <summary>
    /// The English block starts here with 13 regional members. Because ConvertFrom compares whole
    /// strings, text naming only the language matches nothing unless some field holds exactly that
    /// text.
    /// </summary>
    public readonly string ENGLISH_UNITED_STATES = PVcCommonLibraryStrRes.Lang_EnglishUnitedStates;

    public readonly string ENGLISH_UNITED_KINGDOM = PVcCommonLibraryStrRes.Lang_EnglishUnitedKingdom;

    public readonly string ENGLISH_AUSTRALIA = PVcCommonLibraryStrRes.Lang_EnglishAustralia;

    public readonly string ENGLISH_CANADA = PVcCommonLibraryStrRes.Lang_EnglishCanada;

    public readonly string ENGLISH_NEW_ZEALAND = PVcCommonLibraryStrRes.Lang_EnglishNewZealand;

    public readonly string ENGLISH_IRELAND = PVcCommonLibraryStrRes.Lang_EnglishIreland;

    public readonly string ENGLISH_SOUTH_AFRICA = PVcCommonLibraryStrRes.Lang_EnglishSouthAfrica;

    public readonly string ENGLISH_JAMAICA = PVcCommonLibraryStrRes.Lang_EnglishJamaica;

    public readonly string ENGLISH_CARIBBEAN = PVcCommonLibraryStrRes.Lang_EnglishCaribbean;

    public readonly string ENGLISH_BELIZE = PVcCommonLibraryStrRes.Lang_EnglishBelize;

    public readonly string ENGLISH_TRINIDAD = PVcCommonLibraryStrRes.Lang_EnglishTrinidad;

    public readonly string ENGLISH_ZIMBABWE = PVcCommonLibraryStrRes.Lang_EnglishZimbabwe;

    public readonly string ENGLISH_PHILIPPINES = PVcCommonLibraryStrRes.Lang_EnglishPhilippines;

    public readonly string ESTONIAN_ESTONIA = PVcCommonLibraryStrRes.Lang_EstonianEstonia;

    public readonly string FINNISH_FI = PVcCommonLibraryStrRes.Lang_Finnish;

    /// <summary>
    /// Six French regional members follow. Each gets its text from its own resource entry, and the
    /// converter has no fallback from a regional text to a shared language name, so every region's
    /// text must be entered exactly as stored.
    /// </summary>
    public readonly string FRENCH_FRANCE = PVcCommonLibraryStrRes.Lang_FrenchFrance;

    public readonly string FRENCH_BELGIUM = PVcCommonLibraryStrRes.Lang_FrenchBelgium;

    public readonly string FRENCH_CANADA = PVcCommonLibraryStrRes.Lang_FrenchCanada;

    public readonly string FRENCH_SWITZERLAND = PVcCommonLibraryStrRes.Lang_FrenchSwitzerland;

    public readonly string FRENCH_LUXEMBOURG = PVcCommonLibraryStrRes.Lang_FrenchLuxembourg;

    public readonly string FRENCH_MONACO = PVcCommonLibraryStrRes.Lang_FrenchMonaco;

    public readonly string GALICIAN_GALICIA = PVcCommonLibraryStrRes.Lang_GalicianGalicia;

    public readonly string GERMAN_GERMANY = PVcCommonLibraryStrRes.Lang_GermanGermany;

    public readonly string GERMAN_SWITZERLAND = PVcCommonLibraryStrRes.Lang_GermanSwitzerland;

    public readonly string GERMAN_AUSTRIA = PVcCommonLibraryStrRes.Lang_GermanAustria;

    public readonly string GERMAN_LUXEMBOURG = PVcCommonLibraryStrRes.Lang_GermanLuxembourg;

    public readonly string GERMAN_LIECHTENSTEIN = PVcCommonLibraryStrRes.Lang_GermanLiechtenstein;

    public readonly string GREEK_GR = PVcCommonLibraryStrRes.Lang_Greek;

    public readonly string HUNGARIAN_HUNGARY = PVcCommonLibraryStrRes.Lang_HungarianHungary;

    public readonly string ICELANDIC_ICELAND = PVcCommonLibraryStrRes.Lang_IcelandicIceland;

    public readonly string INDONESIAN_INDONESIA = PVcCommonLibraryStrRes.Lang_IndonesianIndonesia;

    public readonly string ITALIAN_ITALY = PVcCommonLibraryStrRes.Lang_ItalianItaly;

    public readonly string ITALIAN_SWITZERLAND = PVcCommonLibraryStrRes.Lang_ItalianSwitzerland;

    public readonly string JAPANESE_JAPAN = PVcCommonLibraryStrRes.Lang_JapaneseJapan;

    public readonly string KAZAKH_KAZAKHSTAN = PVcCommonLibraryStrRes.Lang_KazakhKazakhstan;

    public readonly string KOREAN_KOREA = PVcCommonLibraryStrRes.Lang_KoreanKorea;

    public readonly string KYRGYZ_KYRGYZSTAN = PVcCommonLibraryStrRes.Lang_KyrgyzKyrgyzstan;

    public readonly string LATVIAN_LATVIA = PVcCommonLibraryStrRes.Lang_LatvianLatvia;

    public readonly string LITHUANIAN_LITHUANIA = PVcCommonLibraryStrRes.Lang_LithuanianLithuania;

    public readonly string MACEDONIAN_FYROM = PVcCommonLibraryStrRes.Lang_MacedonianFYROM;

    public readonly string MALAY_MALAYSIA = PVcCommonLibraryStrRes.Lang_MalayMalaysia;

    public readonly string MALAY_BRUNEI_DARUSSALAM = PVcCommonLibraryStrRes.Lang_MalayBruneiDarussalam;

    public readonly string MALTESE_MALTA = PVcCommonLibraryStrRes.Lang_MalteseMalta;

    public readonly string MONGOLIAN_MONGOLIA = PVcCommonLibraryStrRes.Lang_MongolianMongolia;

    /// <summary>
    /// NORWEGIAN_BOKMAL and NORWEGIAN_NYNORSK carry no region in their names. ConvertFrom tells
    /// them apart only by their resource texts, testing Bokmal first.
    /// </summary>
    public readonly string NORWEGIAN_BOKMAL = PVcCommonLibraryStrRes.Lang_NorwegianBokmal;

    public readonly string NORWEGIAN_NYNORSK = PVcCommonLibraryStrRes.Lang_NorwegianNynorsk;

    public readonly string POLISH_POLAND = PVcCommonLibraryStrRes.Lang_PolishPoland;

    public readonly string PORTUGUESE_BRAZIL = PVcCommonLibraryStrRes.Lang_PortugueseBrazil;

    public readonly string PORTUGUESE_PORTUGAL = PVcCommonLibraryStrRes.Lang_PortuguesePortugal;

    public readonly string ROMANIAN_ROMANIA = PVcCommonLibraryStrRes.Lang_RomanianRomania;

    public readonly string RUSSIAN_RUSSIA = PVcCommonLibraryStrRes.Lang_RussianRussia;

    public readonly string SERBIAN_SERBIA_AND_MONTENEGRO_CYRILLIC = PVcCommonLibraryStrRes.Lang_SerbianSerbiaAndMontenegroCyrillic;

    public readonly string SERBIAN_BOSNIA_AND_HERZEGOVINA_CYRILLIC = PVcCommonLibraryStrRes.Lang_SerbianBosniaAndHerzegovinaCyrillic;

    public readonly string SERBIAN_SERBIA_AND_MONTENEGRO_LATIN = PVcCommonLibraryStrRes.Lang_SerbianSerbiaAndMontenegroLatin;

    public readonly string SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN = PVcCommonLibraryStrRes.Lang_SerbianBosniaAndHerzegovinaLatin;

    public readonly string SLOVAK_SLOVAKIA = PVcCommonLibraryStrRes.Lang_SlovakSlovakia;

    public readonly string SLOVENIAN_SLOVENIA = PVcCommonLibraryStrRes.Lang_SlovenianSlovenia;

    public readonly string SPANISH_TRADITIONAL_SORT = PVcCommonLibraryStrRes.Lang_SpanishTraditionalSort;

    /// <summary>
    /// SPANISH_INTERNATIONAL_SORT reads Lang_SpanishSpain, while SPANISH_TRADITIONAL_SORT just
    /// above reads its own sort-named entry. The converters go only by the field names, so the
    /// member is linked to the Spain entry.
    /// </summary>
    public readonly string SPANISH_INTERNATIONAL_SORT = PVcCommonLibraryStrRes.Lang_SpanishSpain;

    public readonly string SPANISH_MEXICO = PVcCommonLibraryStrRes.Lang_SpanishMexico;

    public readonly string SPANISH_GUATEMALA = PVcCommonLibraryStrRes.Lang_SpanishGuatemala;

    public readonly string SPANISH_COSTA_RICA = PVcCommonLibraryStrRes.Lang_SpanishCostaRica;

    public readonly string SPANISH_PANAMA = PVcCommonLibraryStrRes.Lang_SpanishPanama;

    public readonly string SPANISH_DOMINICAN_REPUBLIC = PVcCommonLibraryStrRes.Lang_SpanishDominicanRepublic;

    public readonly string SPANISH_VENEZUELA = PVcCommonLibraryStrRes.Lang_SpanishVenezuela;

    public readonly string SPANISH_COLOMBIA = PVcCommonLibraryStrRes.Lang_SpanishColombia;

    public readonly string SPANISH_PERU = PVcCommonLibraryStrRes.Lang_SpanishPeru;

    public readonly string SPANISH_ARGENTINA = PVcCommonLibraryStrRes.Lang_SpanishArgentina;

    public readonly string SPANISH_ECUADOR = PVcCommonLibraryStrRes.Lang_SpanishEcuador;

    public readonly string SPANISH_CHILE = PVcCommonLibraryStrRes.Lang_SpanishChile;

    public readonly string SPANISH_URUGUAY = PVcCommonLibraryStrRes.Lang_SpanishUruguay;

    public readonly string SPANISH_PARAGUAY = PVcCommonLibraryStrRes.Lang_SpanishParaguay;

    public readonly string SPANISH_BOLIVIA = PVcCommonLibraryStrRes.Lang_SpanishBolivia;

    public readonly string SPANISH_EL_SALVADOR = PVcCommonLibraryStrRes.Lang_SpanishElSalvador;

    public readonly string SPANISH_HONDURAS = PVcCommonLibraryStrRes.Lang_SpanishHonduras;

    public readonly string SPANISH_NICARAGUA = PVcCommonLibraryStrRes.Lang_SpanishNicaragua;

    public readonly string SPANISH_PUERTO_RICO = PVcCommonLibraryStrRes.Lang_SpanishPuertoRico;

    public readonly string SWAHILI_KENYA = PVcCommonLibraryStrRes.Lang_SwahiliKenya;

    public readonly string SWEDISH_SWEDEN = PVcCommonLibraryStrRes.Lang_SwedishSweden;

    public readonly string SWEDISH_FINLAND = PVcCommonLibraryStrRes.Lang_SwedishFinland;

    public readonly string TATAR_RUSSIA = PVcCommonLibraryStrRes.Lang_TatarRussia;

    public readonly string TURKISH_TURKEY = PVcCommonLibraryStrRes.Lang_TurkishTurkey;

    public readonly string UKRAINIAN_UKRAINE = PVcCommonLibraryStrRes.Lang_UkrainianUkraine;

    /// <summary>
    /// UZBEK_UZBEKISTAN_LATIN comes before the Cyrillic field here and in ConvertFrom, the same
    /// Latin-first order used for Azeri.
    /// </summary>
    public readonly string UZBEK_UZBEKISTAN_LATIN = PVcCommonLibraryStrRes.Lang_UzbekUzbekistanLatin;

    /// <summary>
    /// UZBEK_UZBEKISTAN_CYRILLIC closes the list. A new language needs three edits: a field here, a
    /// check in ConvertFrom placed where the first-match order gives the wanted result, and a case
    /// in ConvertTo. If a member has no case, ConvertTo throws for it even though parsing works.
    /// </summary>
    public readonly string UZBEK_UZBEKISTAN_CYRILLIC = PVcCommonLibraryStrRes.Lang_UzbekUzbekistanCyrillic;

    #endregion
    /////
    //// Declaration of methods.
    //// ----------------------------------------------------------------------
    ///
    #region Methods

    /// <summary>
    /// Initializes a new instance of the class.
    /// Back:
    ///   Nothing.
    /// </summary>
    public LanguageEnumConverter() : base(typeof(EnumLanguage)) { return; }
    /// <summary>
    /// Converts the specified object to the type of this converter.
    /// Back:
    ///   An System.Object that represents the converted value.
    /// Parameter:
    ///   culture - The System.Globalization.CultureInfo to use as the current culture.
    ///   value - The System.Object to convert.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      //
      // Convert string to enumeration value, if value is a string.
      // -----------------------------------------------
      if (value is string)
      {
        //
        // Build return object.
        // -----------------------------------------------
        string _value = ((string)value).Trim();
        // Trim runs first, so text with leading or trailing white space is compared without it. A
        // string made only of white space becomes empty and is rejected here before any
        // comparison; the exception message then ends right after the colon because the trimmed
        // value is empty.
        if (_value.Length == 0)
        {
          //
          // Register exception.
          // -----------------------------------------------
          throw new ArgumentException(string.Format("Invalid EnumLanguage value: {0}", _value));
        }
        // Each check calls string.Compare without a StringComparison, which is case-sensitive and
        // uses the current culture's comparison rules, not the culture argument; the culture
        // parameter plays no part in this string path. A result of 0 means equal. If a field were
        // null, Compare would order it before any non-empty string, so that check would simply not
        // match.
        if (string.Compare(_value, this.AFRIKAANS_SOUTH_AFRICA) == 0)
          return EnumLanguage.AFRIKAANS_SOUTH_AFRICA;
        // Checks run top to bottom and return on the first equal field, so order decides the
        // result whenever two fields hold the same text. The order here follows the field
        // declarations and the switch in ConvertTo.
        if (string.Compare(_value, this.ALBANIAN_ALBANIA) == 0)
          return EnumLanguage.ALBANIAN_ALBANIA;
        // Text that differs only in letter case from a field does not match, so "abc" against a
        // field holding "ABC" falls through every check and ends in the ArgumentException below.
        if (string.Compare(_value, this.ARABIC_SAUDI_ARABIA) == 0)
          return EnumLanguage.ARABIC_SAUDI_ARABIA;
        if (string.Compare(_value, this.ARABIC_IRAQ) == 0)
          return EnumLanguage.ARABIC_IRAQ;
        if (string.Compare(_value, this.ARABIC_EGYPT) == 0)
          return EnumLanguage.ARABIC_EGYPT;
        if (string.Compare(_value, this.ARABIC_LIBYA) == 0)
          return EnumLanguage.ARABIC_LIBYA;
        if (string.Compare(_value, this.ARABIC_ALGERIA) == 0)
          return EnumLanguage.ARABIC_ALGERIA;
        if (string.Compare(_value, this.ARABIC_MOROCCO) == 0)
          return EnumLanguage.ARABIC_MOROCCO;
        if (string.Compare(_value, this.ARABIC_TUNISIA) == 0)
          return EnumLanguage.ARABIC_TUNISIA;
        if (string.Compare(_value, this.ARABIC_OMAN) == 0)
          return EnumLanguage.ARABIC_OMAN;
        if (string.Compare(_value, this.ARABIC_YEMEN) == 0)
          return EnumLanguage.ARABIC_YEMEN;
        if (string.Compare(_value, this.ARABIC_SYRIA) == 0)
          return EnumLanguage.ARABIC_SYRIA;
        if (string.Compare(_value, this.ARABIC_JORDAN) == 0)
          return EnumLanguage.ARABIC_JORDAN;
        if (string.Compare(_value, this.ARABIC_LEBANON) == 0)
          return EnumLanguage.ARABIC_LEBANON;
        if (string.Compare(_value, this.ARABIC_KUWAIT) == 0)
          return EnumLanguage.ARABIC_KUWAIT;
        if (string.Compare(_value, this.ARABIC_UAE) == 0)
          return EnumLanguage.ARABIC_UAE;
        if (string.Compare(_value, this.ARABIC_BAHRAIN) == 0)
          return EnumLanguage.ARABIC_BAHRAIN;
        if (string.Compare(_value, this.ARABIC_QATAR) == 0)
          return EnumLanguage.ARABIC_QATAR;
        // AZERI_LATIN is tested before AZERI_CYRILLIC. If the two resource texts were ever equal,
        // parsing that text would always yield AZERI_LATIN, and AZERI_CYRILLIC would display but
        // no longer parse back to itself.
        if (string.Compare(_value, this.AZERI_LATIN) == 0)
          return EnumLanguage.AZERI_LATIN;
        if (string.Compare(_value, this.AZERI_CYRILLIC) == 0)
          return EnumLanguage.AZERI_CYRILLIC;
        if (string.Compare(_value, this.BASQUE_ES) == 0)
          return EnumLanguage.BASQUE_ES;
        if (string.Compare(_value, this.BELARUSIAN_BELARUS) == 0)
          return EnumLanguage.BELARUSIAN_BELARUS;
        if (string.Compare(_value, this.BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN) == 0)
          return EnumLanguage.BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN;
        if (string.Compare(_value, this.BULGARIAN_BULGARIA) == 0)
          return EnumLanguage.BULGARIAN_BULGARIA;
        if (string.Compare(_value, this.CATALAN_ES) == 0)
          return EnumLanguage.CATALAN_ES;
        // The five Chinese members are checked in the order Taiwan, China, Hong Kong, Macao,
        // Singapore. A text shared by two of them would resolve to whichever comes first in this
        // list.
        if (string.Compare(_value, this.CHINESE_TAIWAN) == 0)
          return EnumLanguage.CHINESE_TAIWAN;
        if (string.Compare(_value, this.CHINESE_CHINA) == 0)
          return EnumLanguage.CHINESE_CHINA;
        if (string.Compare(_value, this.CHINESE_HONG_KONG_SAR_PRC) == 0)
          return EnumLanguage.CHINESE_HONG_KONG_SAR_PRC;
        if (string.Compare(_value, this.CHINESE_MACAO_SAR) == 0)
          return EnumLanguage.CHINESE_MACAO_SAR;
        if (string.Compare(_value, this.CHINESE_SINGAPORE) == 0)
          return EnumLanguage.CHINESE_SINGAPORE;
        if (string.Compare(_value, this.CROATIAN_CROATIA) == 0)
          return EnumLanguage.CROATIAN_CROATIA;
        if (string.Compare(_value, this.CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN) == 0)
          return EnumLanguage.CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN;
        if (string.Compare(_value, this.CZECH_CZECH_REPUBLIC) == 0)
          return EnumLanguage.CZECH_CZECH_REPUBLIC;
        if (string.Compare(_value, this.DANISH_DENMARK) == 0)
          return EnumLanguage.DANISH_DENMARK;
        if (string.Compare(_value, this.DUTCH_NETHERLANDS) == 0)
          return EnumLanguage.DUTCH_NETHERLANDS;
        if (string.Compare(_value, this.DUTCH_BELGIUM) == 0)
          return EnumLanguage.DUTCH_BELGIUM;
        // Worked trace: for the text held by ENGLISH_UNITED_STATES, 37 comparisons run, one per
        // field from AFRIKAANS_SOUTH_AFRICA down to this one, before the member is returned. The
        // cost of a lookup grows linearly with the field's position.
        if (string.Compare(_value, this.ENGLISH_UNITED_STATES) == 0)
          return EnumLanguage.ENGLISH_UNITED_STATES;
        if (string.Compare(_value, this.ENGLISH_UNITED_KINGDOM) == 0)
          return EnumLanguage.ENGLISH_UNITED_KINGDOM;
        if (string.Compare(_value, this.ENGLISH_AUSTRALIA) == 0)
          return EnumLanguage.ENGLISH_AUSTRALIA;
        if (string.Compare(_value, this.ENGLISH_CANADA) == 0)
          return EnumLanguage.ENGLISH_CANADA;
        if (string.Compare(_value, this.ENGLISH_NEW_ZEALAND) == 0)
          return EnumLanguage.ENGLISH_NEW_ZEALAND;
        if (string.Compare(_value, this.ENGLISH_IRELAND) == 0)
          return EnumLanguage.ENGLISH_IRELAND;
        if (string.Compare(_value, this.ENGLISH_SOUTH_AFRICA) == 0)
          return EnumLanguage.ENGLISH_SOUTH_AFRICA;
        if (string.Compare(_value, this.ENGLISH_JAMAICA) == 0)
          return EnumLanguage.ENGLISH_JAMAICA;
        if (string.Compare(_value, this.ENGLISH_CARIBBEAN) == 0)
          return EnumLanguage.ENGLISH_CARIBBEAN;
        if (string.Compare(_value, this.ENGLISH_BELIZE) == 0)
          return EnumLanguage.ENGLISH_BELIZE;
        if (string.Compare(_value, this.ENGLISH_TRINIDAD) == 0)
          return EnumLanguage.ENGLISH_TRINIDAD;
        if (string.Compare(_value, this.ENGLISH_ZIMBABWE) == 0)
          return EnumLanguage.ENGLISH_ZIMBABWE;
        if (string.Compare(_value, this.ENGLISH_PHILIPPINES) == 0)
          return EnumLanguage.ENGLISH_PHILIPPINES;
        if (string.Compare(_value, this.ESTONIAN_ESTONIA) == 0)
          return EnumLanguage.ESTONIAN_ESTONIA;
        if (string.Compare(_value, this.FINNISH_FI) == 0)
          return EnumLanguage.FINNISH_FI;
        // For French, as for every other language, a match needs the exact regional text. Text for
        // FRENCH_CANADA never returns FRENCH_FRANCE unless both resource entries hold the same
        // text, in which case FRENCH_FRANCE wins because it is checked first.
        if (string.Compare(_value, this.FRENCH_FRANCE) == 0)
          return EnumLanguage.FRENCH_FRANCE;
        if (string.Compare(_value, this.FRENCH_BELGIUM) == 0)
          return EnumLanguage.FRENCH_BELGIUM;
        if (string.Compare(_value, this.FRENCH_CANADA) == 0)
          return EnumLanguage.FRENCH_CANADA;
        if (string.Compare(_value, this.FRENCH_SWITZERLAND) == 0)
          return EnumLanguage.FRENCH_SWITZERLAND;
        if (string.Compare(_value, this.FRENCH_LUXEMBOURG) == 0)
          return EnumLanguage.FRENCH_LUXEMBOURG;
        if (string.Compare(_value, this.FRENCH_MONACO) == 0)
          return EnumLanguage.FRENCH_MONACO;
        if (string.Compare(_value, this.GALICIAN_GALICIA) == 0)
          return EnumLanguage.GALICIAN_GALICIA;
        if (string.Compare(_value, this.GERMAN_GERMANY) == 0)
          return EnumLanguage.GERMAN_GERMANY;
        if (string.Compare(_value, this.GERMAN_SWITZERLAND) == 0)
          return EnumLanguage.GERMAN_SWITZERLAND;
        if (string.Compare(_value, this.GERMAN_AUSTRIA) == 0)
          return EnumLanguage.GERMAN_AUSTRIA;
        if (string.Compare(_value, this.GERMAN_LUXEMBOURG) == 0)
          return EnumLanguage.GERMAN_LUXEMBOURG;
        if (string.Compare(_value, this.GERMAN_LIECHTENSTEIN) == 0)
          return EnumLanguage.GERMAN_LIECHTENSTEIN;
        if (string.Compare(_value, this.GREEK_GR) == 0)
          return EnumLanguage.GREEK_GR;
        if (string.Compare(_value, this.HUNGARIAN_HUNGARY) == 0)
          return EnumLanguage.HUNGARIAN_HUNGARY;
        if (string.Compare(_value, this.ICELANDIC_ICELAND) == 0)
          return EnumLanguage.ICELANDIC_ICELAND;
        if (string.Compare(_value, this.INDONESIAN_INDONESIA) == 0)
          return EnumLanguage.INDONESIAN_INDONESIA;
        if (string.Compare(_value, this.ITALIAN_ITALY) == 0)
          return EnumLanguage.ITALIAN_ITALY;
        if (string.Compare(_value, this.ITALIAN_SWITZERLAND) == 0)
          return EnumLanguage.ITALIAN_SWITZERLAND;
        if (string.Compare(_value, this.JAPANESE_JAPAN) == 0)
          return EnumLanguage.JAPANESE_JAPAN;
        if (string.Compare(_value, this.KAZAKH_KAZAKHSTAN) == 0)
          return EnumLanguage.KAZAKH_KAZAKHSTAN;
        if (string.Compare(_value, this.KOREAN_KOREA) == 0)
          return EnumLanguage.KOREAN_KOREA;
        if (string.Compare(_value, this.KYRGYZ_KYRGYZSTAN) == 0)
          return EnumLanguage.KYRGYZ_KYRGYZSTAN;
        if (string.Compare(_value, this.LATVIAN_LATVIA) == 0)
          return EnumLanguage.LATVIAN_LATVIA;
        if (string.Compare(_value, this.LITHUANIAN_LITHUANIA) == 0)
          return EnumLanguage.LITHUANIAN_LITHUANIA;
        if (string.Compare(_value, this.MACEDONIAN_FYROM) == 0)
          return EnumLanguage.MACEDONIAN_FYROM;
        if (string.Compare(_value, this.MALAY_MALAYSIA) == 0)
          return EnumLanguage.MALAY_MALAYSIA;
        if (string.Compare(_value, this.MALAY_BRUNEI_DARUSSALAM) == 0)
          return EnumLanguage.MALAY_BRUNEI_DARUSSALAM;
        if (string.Compare(_value, this.MALTESE_MALTA) == 0)
          return EnumLanguage.MALTESE_MALTA;
        if (string.Compare(_value, this.MONGOLIAN_MONGOLIA) == 0)
          return EnumLanguage.MONGOLIAN_MONGOLIA;
        // Bokmal is checked before Nynorsk, so a text shared by the two would parse as
        // NORWEGIAN_BOKMAL.
        if (string.Compare(_value, this.NORWEGIAN_BOKMAL) == 0)
          return EnumLanguage.NORWEGIAN_BOKMAL;
        if (string.Compare(_value, this.NORWEGIAN_NYNORSK) == 0)
          return EnumLanguage.NORWEGIAN_NYNORSK;
        if (string.Compare(_value, this.POLISH_POLAND) == 0)
          return EnumLanguage.POLISH_POLAND;
        if (string.Compare(_value, this.PORTUGUESE_BRAZIL) == 0)
          return EnumLanguage.PORTUGUESE_BRAZIL;
        if (string.Compare(_value, this.PORTUGUESE_PORTUGAL) == 0)
          return EnumLanguage.PORTUGUESE_PORTUGAL;
        if (string.Compare(_value, this.ROMANIAN_ROMANIA) == 0)
          return EnumLanguage.ROMANIAN_ROMANIA;
        if (string.Compare(_value, this.RUSSIAN_RUSSIA) == 0)
          return EnumLanguage.RUSSIAN_RUSSIA;
        // The four Serbian checks test both Cyrillic entries before both Latin ones, and Serbia
        // and Montenegro before Bosnia and Herzegovina within each script. Any text shared among
        // them resolves to the earliest of the four.
        if (string.Compare(_value, this.SERBIAN_SERBIA_AND_MONTENEGRO_CYRILLIC) == 0)
          return EnumLanguage.SERBIAN_SERBIA_AND_MONTENEGRO_CYRILLIC;
        if (string.Compare(_value, this.SERBIAN_BOSNIA_AND_HERZEGOVINA_CYRILLIC) == 0)
          return EnumLanguage.SERBIAN_BOSNIA_AND_HERZEGOVINA_CYRILLIC;
        if (string.Compare(_value, this.SERBIAN_SERBIA_AND_MONTENEGRO_LATIN) == 0)
          return EnumLanguage.SERBIAN_SERBIA_AND_MONTENEGRO_LATIN;
        if (string.Compare(_value, this.SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN) == 0)
          return EnumLanguage.SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN;
        if (string.Compare(_value, this.SLOVAK_SLOVAKIA) == 0)
          return EnumLanguage.SLOVAK_SLOVAKIA;
        if (string.Compare(_value, this.SLOVENIAN_SLOVENIA) == 0)
          return EnumLanguage.SLOVENIAN_SLOVENIA;
        // SPANISH_TRADITIONAL_SORT is tested before SPANISH_INTERNATIONAL_SORT. If the two
        // resource texts were ever equal, the international member would always parse as the
        // traditional one.
        if (string.Compare(_value, this.SPANISH_TRADITIONAL_SORT) == 0)
          return EnumLanguage.SPANISH_TRADITIONAL_SORT;
        if (string.Compare(_value, this.SPANISH_INTERNATIONAL_SORT) == 0)
          return EnumLanguage.SPANISH_INTERNATIONAL_SORT;
        if (string.Compare(_value, this.SPANISH_MEXICO) == 0)
          return EnumLanguage.SPANISH_MEXICO;
        if (string.Compare(_value, this.SPANISH_GUATEMALA) == 0)
          return EnumLanguage.SPANISH_GUATEMALA;
        if (string.Compare(_value, this.SPANISH_COSTA_RICA) == 0)
          return EnumLanguage.SPANISH_COSTA_RICA;
        if (string.Compare(_value, this.SPANISH_PANAMA) == 0)
          return EnumLanguage.SPANISH_PANAMA;
        if (string.Compare(_value, this.SPANISH_DOMINICAN_REPUBLIC) == 0)
          return EnumLanguage.SPANISH_DOMINICAN_REPUBLIC;
        if (string.Compare(_value, this.SPANISH_VENEZUELA) == 0)
          return EnumLanguage.SPANISH_VENEZUELA;
        if (string.Compare(_value, this.SPANISH_COLOMBIA) == 0)
          return EnumLanguage.SPANISH_COLOMBIA;
        if (string.Compare(_value, this.SPANISH_PERU) == 0)
          return EnumLanguage.SPANISH_PERU;
        if (string.Compare(_value, this.SPANISH_ARGENTINA) == 0)
          return EnumLanguage.SPANISH_ARGENTINA;
        if (string.Compare(_value, this.SPANISH_ECUADOR) == 0)
          return EnumLanguage.SPANISH_ECUADOR;
        if (string.Compare(_value, this.SPANISH_CHILE) == 0)
          return EnumLanguage.SPANISH_CHILE;
        if (string.Compare(_value, this.SPANISH_URUGUAY) == 0)
          return EnumLanguage.SPANISH_URUGUAY;
        if (string.Compare(_value, this.SPANISH_PARAGUAY) == 0)
          return EnumLanguage.SPANISH_PARAGUAY;
        if (string.Compare(_value, this.SPANISH_BOLIVIA) == 0)
          return EnumLanguage.SPANISH_BOLIVIA;
        if (string.Compare(_value, this.SPANISH_EL_SALVADOR) == 0)
          return EnumLanguage.SPANISH_EL_SALVADOR;
        if (string.Compare(_value, this.SPANISH_HONDURAS) == 0)
          return EnumLanguage.SPANISH_HONDURAS;
        if (string.Compare(_value, this.SPANISH_NICARAGUA) == 0)
          return EnumLanguage.SPANISH_NICARAGUA;
        if (string.Compare(_value, this.SPANISH_PUERTO_RICO) == 0)
          return EnumLanguage.SPANISH_PUERTO_RICO;
        // A lookup that gets this far has already failed 113 comparisons, counting from
        // AFRIKAANS_SOUTH_AFRICA as the first.
        if (string.Compare(_value, this.SWAHILI_KENYA) == 0)
          return EnumLanguage.SWAHILI_KENYA;
        if (string.Compare(_value, this.SWEDISH_SWEDEN) == 0)
          return EnumLanguage.SWEDISH_SWEDEN;
        if (string.Compare(_value, this.SWEDISH_FINLAND) == 0)
          return EnumLanguage.SWEDISH_FINLAND;
        if (string.Compare(_value, this.TATAR_RUSSIA) == 0)
          return EnumLanguage.TATAR_RUSSIA;
        if (string.Compare(_value, this.TURKISH_TURKEY) == 0)
          return EnumLanguage.TURKISH_TURKEY;
        if (string.Compare(_value, this.UKRAINIAN_UKRAINE) == 0)
          return EnumLanguage.UKRAINIAN_UKRAINE;
        if (string.Compare(_value, this.UZBEK_UZBEKISTAN_LATIN) == 0)
          return EnumLanguage.UZBEK_UZBEKISTAN_LATIN;
        // This is the 121st and last comparison. Text that reaches the throw below has been tested
        // against every field, and the message reports the trimmed text. Only string input gets
        // here; anything else, including null, went straight to EnumConverter.ConvertFrom.
        if (string.Compare(_value, this.UZBEK_UZBEKISTAN_CYRILLIC) == 0)
          return EnumLanguage.UZBEK_UZBEKISTAN_CYRILLIC;

        //
        // Register exception.
        // -----------------------------------------------
        throw new ArgumentException(string.Format("Invalid EnumLanguage value: {0}", _value));
      }

      //
      // Default return behaviour.
      // -----------------------------------------------
      return (object)base.ConvertFrom(context, culture, value);

    }
    /// <summary>
    /// Converts the specified object to the target type.
    /// Back:
    ///   An System.Object that represents the converted value.
    /// Parameter:
    ///   culture - The System.Globalization.CultureInfo to use as the current culture.
    ///   value - The System.Object to convert.
    ///   destinationType - The System.Type to which to convert the value.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      //
      // Convert value to string, if new value is given and value is not
      // null.
      // -----------------------------------------------
      if (destinationType == typeof(string) && value != null)
      {
        // The switch is reached only for a non-null value converted to string. The cast unboxes
        // value to EnumLanguage, so a string or other unrelated object throws InvalidCastException
        // here rather than the ArgumentException below. The culture argument is not consulted; the
        // text comes from the field captured at construction.
        switch ((EnumLanguage)value)
        {
          // Each case returns the field that ConvertFrom compares against for the same member.
          // Text produced here parses back to that member as long as Trim leaves it unchanged and
          // no field earlier in ConvertFrom's order holds the same text.
          case EnumLanguage.AFRIKAANS_SOUTH_AFRICA:
            return this.AFRIKAANS_SOUTH_AFRICA;
          case EnumLanguage.ALBANIAN_ALBANIA:
            return this.ALBANIAN_ALBANIA;
          case EnumLanguage.ARABIC_SAUDI_ARABIA:
            return this.ARABIC_SAUDI_ARABIA;
          case EnumLanguage.ARABIC_IRAQ:
            return this.ARABIC_IRAQ;
          case EnumLanguage.ARABIC_EGYPT:
            return this.ARABIC_EGYPT;
          case EnumLanguage.ARABIC_LIBYA:
            return this.ARABIC_LIBYA;
          case EnumLanguage.ARABIC_ALGERIA:
            return this.ARABIC_ALGERIA;
          case EnumLanguage.ARABIC_MOROCCO:
            return this.ARABIC_MOROCCO;
          case EnumLanguage.ARABIC_TUNISIA:
            return this.ARABIC_TUNISIA;
          case EnumLanguage.ARABIC_OMAN:
            return this.ARABIC_OMAN;
          case EnumLanguage.ARABIC_YEMEN:
            return this.ARABIC_YEMEN;
          case EnumLanguage.ARABIC_SYRIA:
            return this.ARABIC_SYRIA;
          case EnumLanguage.ARABIC_JORDAN:
            return this.ARABIC_JORDAN;
          case EnumLanguage.ARABIC_LEBANON:
            return this.ARABIC_LEBANON;
          case EnumLanguage.ARABIC_KUWAIT:
            return this.ARABIC_KUWAIT;
          case EnumLanguage.ARABIC_UAE:
            return this.ARABIC_UAE;
          case EnumLanguage.ARABIC_BAHRAIN:
            return this.ARABIC_BAHRAIN;
          case EnumLanguage.ARABIC_QATAR:
            return this.ARABIC_QATAR;
          case EnumLanguage.AZERI_LATIN:
            return this.AZERI_LATIN;
          case EnumLanguage.AZERI_CYRILLIC:
            return this.AZERI_CYRILLIC;
          case EnumLanguage.BASQUE_ES:
            return this.BASQUE_ES;
          case EnumLanguage.BELARUSIAN_BELARUS:
            return this.BELARUSIAN_BELARUS;
          case EnumLanguage.BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN:
            return this.BOSNIAN_BOSNIA_AND_HERZEGOVINA_LATIN;
          case EnumLanguage.BULGARIAN_BULGARIA:
            return this.BULGARIAN_BULGARIA;
          case EnumLanguage.CATALAN_ES:
            return this.CATALAN_ES;
          case EnumLanguage.CHINESE_TAIWAN:
            return this.CHINESE_TAIWAN;
          // CHINESE_CHINA returns the text captured from Lang_ChinesePRC. That is the same text
          // ConvertFrom matches, so the pairing holds in both directions.
          case EnumLanguage.CHINESE_CHINA:
            return this.CHINESE_CHINA;
          case EnumLanguage.CHINESE_HONG_KONG_SAR_PRC:
            return this.CHINESE_HONG_KONG_SAR_PRC;
          case EnumLanguage.CHINESE_MACAO_SAR:
            return this.CHINESE_MACAO_SAR;
          case EnumLanguage.CHINESE_SINGAPORE:
            return this.CHINESE_SINGAPORE;
          case EnumLanguage.CROATIAN_CROATIA:
            return this.CROATIAN_CROATIA;
          case EnumLanguage.CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN:
            return this.CROATIAN_BOSNIA_AND_HERZEGOVINA_LATIN;
          case EnumLanguage.CZECH_CZECH_REPUBLIC:
            return this.CZECH_CZECH_REPUBLIC;
          case EnumLanguage.DANISH_DENMARK:
            return this.DANISH_DENMARK;
          case EnumLanguage.DUTCH_NETHERLANDS:
            return this.DUTCH_NETHERLANDS;
          case EnumLanguage.DUTCH_BELGIUM:
            return this.DUTCH_BELGIUM;
          // Worked example: ENGLISH_UNITED_STATES returns this.ENGLISH_UNITED_STATES, the
          // Lang_EnglishUnitedStates text read when this converter was built, not a fresh read of
          // the resource. Two converters built under different resource results can show different
          // text for the same member.
          case EnumLanguage.ENGLISH_UNITED_STATES:
            return this.ENGLISH_UNITED_STATES;
          case EnumLanguage.ENGLISH_UNITED_KINGDOM:
            return this.ENGLISH_UNITED_KINGDOM;
          case EnumLanguage.ENGLISH_AUSTRALIA:
            return this.ENGLISH_AUSTRALIA;
          case EnumLanguage.ENGLISH_CANADA:
            return this.ENGLISH_CANADA;
          case EnumLanguage.ENGLISH_NEW_ZEALAND:
            return this.ENGLISH_NEW_ZEALAND;
          case EnumLanguage.ENGLISH_IRELAND:
            return this.ENGLISH_IRELAND;
          case EnumLanguage.ENGLISH_SOUTH_AFRICA:
            return this.ENGLISH_SOUTH_AFRICA;
          case EnumLanguage.ENGLISH_JAMAICA:
            return this.ENGLISH_JAMAICA;
          case EnumLanguage.ENGLISH_CARIBBEAN:
            return this.ENGLISH_CARIBBEAN;
          case EnumLanguage.ENGLISH_BELIZE:
            return this.ENGLISH_BELIZE;
          case EnumLanguage.ENGLISH_TRINIDAD:
            return this.ENGLISH_TRINIDAD;
          case EnumLanguage.ENGLISH_ZIMBABWE:
            return this.ENGLISH_ZIMBABWE;
          case EnumLanguage.ENGLISH_PHILIPPINES:
            return this.ENGLISH_PHILIPPINES;
          case EnumLanguage.ESTONIAN_ESTONIA:
            return this.ESTONIAN_ESTONIA;
          case EnumLanguage.FINNISH_FI:
            return this.FINNISH_FI;
          case EnumLanguage.FRENCH_FRANCE:
            return this.FRENCH_FRANCE;
          case EnumLanguage.FRENCH_BELGIUM:
            return this.FRENCH_BELGIUM;
          case EnumLanguage.FRENCH_CANADA:
            return this.FRENCH_CANADA;
          case EnumLanguage.FRENCH_SWITZERLAND:
            return this.FRENCH_SWITZERLAND;
          case EnumLanguage.FRENCH_LUXEMBOURG:
            return this.FRENCH_LUXEMBOURG;
          case EnumLanguage.FRENCH_MONACO:
            return this.FRENCH_MONACO;
          case EnumLanguage.GALICIAN_GALICIA:
            return this.GALICIAN_GALICIA;
          case EnumLanguage.GERMAN_GERMANY:
            return this.GERMAN_GERMANY;
          case EnumLanguage.GERMAN_SWITZERLAND:
            return this.GERMAN_SWITZERLAND;
          case EnumLanguage.GERMAN_AUSTRIA:
            return this.GERMAN_AUSTRIA;
          case EnumLanguage.GERMAN_LUXEMBOURG:
            return this.GERMAN_LUXEMBOURG;
          case EnumLanguage.GERMAN_LIECHTENSTEIN:
            return this.GERMAN_LIECHTENSTEIN;
          case EnumLanguage.GREEK_GR:
            return this.GREEK_GR;
          case EnumLanguage.HUNGARIAN_HUNGARY:
            return this.HUNGARIAN_HUNGARY;
          case EnumLanguage.ICELANDIC_ICELAND:
            return this.ICELANDIC_ICELAND;
          case EnumLanguage.INDONESIAN_INDONESIA:
            return this.INDONESIAN_INDONESIA;
          case EnumLanguage.ITALIAN_ITALY:
            return this.ITALIAN_ITALY;
          case EnumLanguage.ITALIAN_SWITZERLAND:
            return this.ITALIAN_SWITZERLAND;
          case EnumLanguage.JAPANESE_JAPAN:
            return this.JAPANESE_JAPAN;
          case EnumLanguage.KAZAKH_KAZAKHSTAN:
            return this.KAZAKH_KAZAKHSTAN;
          case EnumLanguage.KOREAN_KOREA:
            return this.KOREAN_KOREA;
          case EnumLanguage.KYRGYZ_KYRGYZSTAN:
            return this.KYRGYZ_KYRGYZSTAN;
          case EnumLanguage.LATVIAN_LATVIA:
            return this.LATVIAN_LATVIA;
          case EnumLanguage.LITHUANIAN_LITHUANIA:
            return this.LITHUANIAN_LITHUANIA;
          case EnumLanguage.MACEDONIAN_FYROM:
            return this.MACEDONIAN_FYROM;
          case EnumLanguage.MALAY_MALAYSIA:
            return this.MALAY_MALAYSIA;
          case EnumLanguage.MALAY_BRUNEI_DARUSSALAM:
            return this.MALAY_BRUNEI_DARUSSALAM;
          case EnumLanguage.MALTESE_MALTA:
            return this.MALTESE_MALTA;
          case EnumLanguage.MONGOLIAN_MONGOLIA:
            return this.MONGOLIAN_MONGOLIA;
          case EnumLanguage.NORWEGIAN_BOKMAL:
            return this.NORWEGIAN_BOKMAL;
          case EnumLanguage.NORWEGIAN_NYNORSK:
            return this.NORWEGIAN_NYNORSK;
          case EnumLanguage.POLISH_POLAND:
            return this.POLISH_POLAND;
          case EnumLanguage.PORTUGUESE_BRAZIL:
            return this.PORTUGUESE_BRAZIL;
          case EnumLanguage.PORTUGUESE_PORTUGAL:
            return this.PORTUGUESE_PORTUGAL;
          case EnumLanguage.ROMANIAN_ROMANIA:
            return this.ROMANIAN_ROMANIA;
          case EnumLanguage.RUSSIAN_RUSSIA:
            return this.RUSSIAN_RUSSIA;
          case EnumLanguage.SERBIAN_SERBIA_AND_MONTENEGRO_CYRILLIC:
            return this.SERBIAN_SERBIA_AND_MONTENEGRO_CYRILLIC;
          case EnumLanguage.SERBIAN_BOSNIA_AND_HERZEGOVINA_CYRILLIC:
            return this.SERBIAN_BOSNIA_AND_HERZEGOVINA_CYRILLIC;
          case EnumLanguage.SERBIAN_SERBIA_AND_MONTENEGRO_LATIN:
            return this.SERBIAN_SERBIA_AND_MONTENEGRO_LATIN;
          case EnumLanguage.SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN:
            return this.SERBIAN_BOSNIA_AND_HERZEGOVINA_LATIN;
          case EnumLanguage.SLOVAK_SLOVAKIA:
            return this.SLOVAK_SLOVAKIA;
          case EnumLanguage.SLOVENIAN_SLOVENIA:
            return this.SLOVENIAN_SLOVENIA;
          case EnumLanguage.SPANISH_TRADITIONAL_SORT:
            return this.SPANISH_TRADITIONAL_SORT;
          // SPANISH_INTERNATIONAL_SORT returns the text read from Lang_SpanishSpain, matching the
          // field ConvertFrom uses for this member.
          case EnumLanguage.SPANISH_INTERNATIONAL_SORT:
            return this.SPANISH_INTERNATIONAL_SORT;
          case EnumLanguage.SPANISH_MEXICO:
            return this.SPANISH_MEXICO;
          case EnumLanguage.SPANISH_GUATEMALA:
            return this.SPANISH_GUATEMALA;
          case EnumLanguage.SPANISH_COSTA_RICA:
            return this.SPANISH_COSTA_RICA;
          case EnumLanguage.SPANISH_PANAMA:
            return this.SPANISH_PANAMA;
          case EnumLanguage.SPANISH_DOMINICAN_REPUBLIC:
            return this.SPANISH_DOMINICAN_REPUBLIC;
          case EnumLanguage.SPANISH_VENEZUELA:
            return this.SPANISH_VENEZUELA;
          case EnumLanguage.SPANISH_COLOMBIA:
            return this.SPANISH_COLOMBIA;
          case EnumLanguage.SPANISH_PERU:
            return this.SPANISH_PERU;
          case EnumLanguage.SPANISH_ARGENTINA:
            return this.SPANISH_ARGENTINA;
          case EnumLanguage.SPANISH_ECUADOR:
            return this.SPANISH_ECUADOR;
          case EnumLanguage.SPANISH_CHILE:
            return this.SPANISH_CHILE;
          case EnumLanguage.SPANISH_URUGUAY:
            return this.SPANISH_URUGUAY;
          case EnumLanguage.SPANISH_PARAGUAY:
            return this.SPANISH_PARAGUAY;
          case EnumLanguage.SPANISH_BOLIVIA:
            return this.SPANISH_BOLIVIA;
          case EnumLanguage.SPANISH_EL_SALVADOR:
            return this.SPANISH_EL_SALVADOR;
          case EnumLanguage.SPANISH_HONDURAS:
            return this.SPANISH_HONDURAS;
          case EnumLanguage.SPANISH_NICARAGUA:
            return this.SPANISH_NICARAGUA;
          case EnumLanguage.SPANISH_PUERTO_RICO:
            return this.SPANISH_PUERTO_RICO;
          case EnumLanguage.SWAHILI_KENYA:
            return this.SWAHILI_KENYA;
          case EnumLanguage.SWEDISH_SWEDEN:
            return this.SWEDISH_SWEDEN;
          case EnumLanguage.SWEDISH_FINLAND:
            return this.SWEDISH_FINLAND;
          case EnumLanguage.TATAR_RUSSIA:
            return this.TATAR_RUSSIA;
          case EnumLanguage.TURKISH_TURKEY:
            return this.TURKISH_TURKEY;
          case EnumLanguage.UKRAINIAN_UKRAINE:
            return this.UKRAINIAN_UKRAINE;
          case EnumLanguage.UZBEK_UZBEKISTAN_LATIN:
            return this.UZBEK_UZBEKISTAN_LATIN;
          // This is the last of the 121 cases. A member with no case, or a number cast to
          // EnumLanguage that names none of them, leaves the switch and reaches the
          // ArgumentException below. Its message shows the ToString text of value. A null value or
          // a target type other than string never reaches the switch and goes to
          // EnumConverter.ConvertTo instead.
          case EnumLanguage.UZBEK_UZBEKISTAN_CYRILLIC:
            return this.UZBEK_UZBEKISTAN_CYRILLIC;
        }

        //
        // Register exception.
        // -----------------------------------------------
        throw new ArgumentException(string.Format("Invalid EnumLanguage value: {0}", value));
      }

      //
      // Default return behaviour.
      // -----------------------------------------------
      return base.ConvertTo(context, culture, value, destinationType);

    }
    #endregion
  }
}
