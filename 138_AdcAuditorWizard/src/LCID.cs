namespace AdcAuditorWizard
{
	/// <summary>
	/// Contains constants for the locale ids that we support.
	/// These constants should have the following format:
	/// LanguageName_CountryName
	/// Where LanguageName is a language where the country
	/// is not specified.
	/// </summary>
	public class LCID
	{
		// This class is just a collection of constants defined here
		// for convienence, and each constant should be based off the
		// Msdn name but in the format of:
		// LanguageName[_CultureName]_CountryName

		// Note that this is a class with a private constructor, as
		// this class is not inherited by anything, and _NEVER_ should
		// be instantiated.

		// Constructor, can never be instantiated

		private LCID()
		{
		}

		// Constants

		/// <summary>
		/// English - no country specified (difficult to default)
		/// (LCID 9)
		/// </summary>
		public const int English = 9;
		public const string English_Text = "ENU";


		/// <summary>
		/// English - Australian English
		/// (LCID 3081)
		/// </summary>
		public const int English_Australia = 3081;

		/// <summary>
		/// English - Belize English
		/// (LCID 10249)
		/// </summary>
		public const int English_Belize = 10249;

		/// <summary>
		/// English - Canadian English
		/// (LCID 4105)
		/// </summary>
		public const int English_Canada = 4105;

		/// <summary>
		/// English - Caribbean English
		/// (LCID 9225)
		/// </summary>
		public const int English_Caribbean = 9225;

		/// <summary>
		/// English - Irish English
		/// (LCID 6153)
		/// </summary>
		public const int English_Ireland = 6153;

		/// <summary>
		/// English - Jamaican English
		/// (LCID 8201)
		/// </summary>
		public const int English_Jamaica = 8201;

		/// <summary>
		/// English - New Zealand English
		/// (LCID 5129)
		/// </summary>
		public const int English_New_Zealand = 5129;

		/// <summary>
		/// English - Philippine (?) English (not "official" CountryName in the Msdn)
		/// (LCID 13321)
		/// </summary>
		public const int English_Republic_of_the_Philippines = 13321;

		/// <summary>
		/// English - South African English
		/// (LCID 7177)
		/// </summary>
		public const int English_South_Africa = 7177;

		/// <summary>
		/// English - Trinidad English
		/// (LCID 11273)
		/// </summary>
		public const int English_Trinidad_and_Tobago = 11273;

		/// <summary>
		/// English - United Kingdom English
		/// (LCID 2057)
		/// </summary>
		public const int English_United_Kingdom = 2057;

		/// <summary>
		/// English - US English
		/// (LCID 1033)
		/// </summary>
		public const int English_United_States = 1033;

		/// <summary>
		/// English - Zimbabwe British English
		/// (LCID 12297)
		/// </summary>
		public const int English_Zimbabwe = 12297;



		/// <summary>
		/// French - no country specified (difficult to default)
		/// (LCID 12)
		/// </summary>
		public const int French = 12;
		public const string French_Text = "FRA";

		/// <summary>
		/// French - French Belgian French
		/// (LCID 2060)
		/// </summary>
		public const int French_Belgium = 2060;

		/// <summary>
		/// French - Canadian French
		/// (LCID 3084)
		/// </summary>
		public const int French_Canada = 3084;

		/// <summary>
		/// French - France
		/// (LCID 1036)
		/// </summary>
		public const int French_France = 1036;

		/// <summary>
		/// French - Luxembourger French
		/// (LCID 5132)
		/// </summary>
		public const int French_Luxembourg = 5132;

		/// <summary>
		/// French - Monegasque French
		/// (LCID 6156)
		/// </summary>
		public const int French_Principality_of_Monaco = 6156;

		/// <summary>
		/// French - Swiss French
		/// (LCID 4108)
		/// </summary>
		public const int French_Switzerland = 4108;


		/// <summary>
		/// Spanish - no country specified (difficult to default)
		/// (LCID 10)
		/// </summary>
		public const int Spanish = 10;
		public const string Spanish_Text = "ESP";


		/// <summary>
		/// Spanish - Spanish = Argentina
		/// (LCID 11274)
		/// </summary>
		public const int Spanish_Argentina = 11274;

		/// <summary>
		/// Spanish - Spanish = Bolivia
		/// (LCID 16394)
		/// </summary>
		public const int Spanish_Bolivia = 16394;

		/// <summary>
		/// Spanish - Spanish = Chile
		/// (LCID 13322)
		/// </summary>
		public const int Spanish_Chile = 13322;

		/// <summary>
		/// Spanish - Spanish = Colombia
		/// (LCID 9226)
		/// </summary>
		public const int Spanish_Colombia = 9226;

		/// <summary>
		/// Spanish - Spanish = Costa Rica
		/// (LCID 5130)
		/// </summary>
		public const int Spanish_Costa_Rica = 5130;

		/// <summary>
		/// Spanish - Spanish = Dominican Republic
		/// (LCID 7178)
		/// </summary>
		public const int Spanish_Dominican_Republic = 7178;

		/// <summary>
		/// Spanish - Spanish = Ecuador
		/// (LCID 12298)
		/// </summary>
		public const int Spanish_Ecuador = 12298;

		/// <summary>
		/// Spanish - Spanish = El Salvador
		/// (LCID 17418)
		/// </summary>
		public const int Spanish_El_Salvador = 17418;

		/// <summary>
		/// Spanish - Spanish = Guatemala
		/// (LCID 4106)
		/// </summary>
		public const int Spanish_Guatemala = 4106;

		/// <summary>
		/// Spanish - Spanish = Honduras
		/// (LCID 18442)
		/// </summary>
		public const int Spanish_Honduras = 18442;

		/// <summary>
		/// Spanish - Spanish = Mexico
		/// (LCID 2058)
		/// </summary>
		public const int Spanish_Mexico = 2058;

		/// <summary>
		/// Spanish - Spanish = Nicaragua
		/// (LCID 19466)
		/// </summary>
		public const int Spanish_Nicaragua = 19466;

		/// <summary>
		/// Spanish - Spanish = Panama
		/// (LCID 6154)
		/// </summary>
		public const int Spanish_Panama = 6154;

		/// <summary>
		/// Spanish - Spanish = Paraguay
		/// (LCID 15370)
		/// </summary>
		public const int Spanish_Paraguay = 15370;

		/// <summary>
		/// Spanish - Spanish = Peru
		/// (LCID 10250)
		/// </summary>
		public const int Spanish_Peru = 10250;

		/// <summary>
		/// Spanish - Spanish = Puerto Rico
		/// (LCID 20490)
		/// </summary>
		public const int Spanish_Puerto_Rico = 20490;

		/// <summary>
		/// Spanish - Spanish = Spain
		/// (LCID 3082)
		/// </summary>
		public const int Spanish_Spain = 3082;

		/// <summary>
		/// Spanish - Spanish = Uruguay
		/// (LCID 14346)
		/// </summary>
		public const int Spanish_Uruguay = 14346;

		/// <summary>
		/// Spanish - Spanish = Venezuela
		/// (LCID 8202)
		/// </summary>
		public const int Spanish_Venezuela = 8202;


		/// <summary>
		/// Italian - no country specified (difficult to default)
		/// (LCID 16)
		/// </summary>
		public const int Italian = 16;
		public const string Italian_Text = "ITA";

		/// <summary>
		/// Italian - Italian = Italy
		/// (LCID 1040)
		/// </summary>
		public const int Italian_Italy = 1040;

		/// <summary>
		/// Italian - Italian = Switzerland
		/// (LCID 2064)
		/// </summary>
		public const int Italian_Switzerland = 2064;


		/// <summary>
		/// German - no country specified (difficult to default)
		/// (LCID 7)
		/// </summary>
		public const int German = 7;
		public const string German_Text = "DEU";

		/// <summary>
		/// German - German = Austria
		/// (LCID 3079)
		/// </summary>
		public const int German_Austria = 3079;

		/// <summary>
		/// German - German = Germany
		/// (LCID 1031)
		/// </summary>
		public const int German_Germany = 1031;

		/// <summary>
		/// German - German = Liechtenstein
		/// (LCID 5127)
		/// </summary>
		public const int German_Liechtenstein = 5127;

		/// <summary>
		/// German - German = Luxembourg
		/// (LCID 4103)
		/// </summary>
		public const int German_Luxembourg = 4103;

		/// <summary>
		/// German - German = Switzerland
		/// (LCID 2055)
		/// </summary>
		public const int German_Switzerland = 2055;


		/// <summary>
		/// Japanese - no country specified (Japanese)
		/// (LCID 17)
		/// </summary>
		public const int Japanese = 17;
		public const string Japanese_Text = "JPN";

		/// <summary>
		/// Japanese - Japanese = Japan
		/// (LCID 1041)
		/// </summary>
		public const int Japanese_Japan = 1041;


		/// <summary>
		/// Portuguese - no country specified (Brazilian Portuguese)
		/// (LCID 22)
		/// </summary>
		public const int Portuguese = 22;
		public const string Portuguese_Text = "PTB";

		/// <summary>
		/// Portuguese - Portuguese = Brazil
		/// (LCID 1046)
		/// </summary>
		public const int Portuguese_Brazil = 1046;

		/// <summary>
		/// Portuguese - Portuguese = Portugal
		/// (LCID 2070)
		/// </summary>
		public const int Portuguese_Portugal = 2070;


		/// <summary>
		/// Chinese - no country specified (Simplified Chinese)
		/// (LCID 2052)
		/// </summary>
		public const int Chinese_Peoples_Republic_of_China = 2052;

		/// <summary>
		/// Chinese - Chinese = Hong Kong SAR
		/// (LCID 3076)
		/// </summary>
		public const int Chinese_Hong_Kong_SAR = 3076;

		/// <summary>
		/// Chinese - Chinese = Macao SAR
		/// (LCID 5124)
		/// </summary>
		public const int Chinese_Macao_SAR = 5124;

		/// <summary>
		/// Chinese - Chinese Simplified (default)
		/// (LCID 4)
		/// </summary>
		public const int Chinese_Simplified = 4;

		/// <summary>
		/// Chinese - Chinese = Singapore
		/// (LCID 4100)
		/// </summary>
		public const int Chinese_Singapore = 4100;

		/// <summary>
		/// Chinese - Chinese = Taiwan
		/// (LCID 1028)
		/// </summary>
		public const int Chinese_Taiwan = 1028;

		/// <summary>
		/// Chinese - Chinese Traditional
		/// (LCID 31748)
		/// </summary>
		public const int Chinese_Traditional = 31748;
		public const string Chinese_Text = "CHS";
		


		/// <summary>
		/// Russian - no country specified
		/// (LCID 25)
		/// </summary>
		public const int Russian = 25;
		public const string Russian_Text = "RUS";

		/// <summary>
		/// Russian - Russian = Russia
		/// (LCID 1049)
		/// </summary>
		public const int Russian_Russia = 1049;


		/// <summary>
		/// Dutch - no country specified
		/// (LCID 19)
		/// </summary>
		public const int Dutch = 19;
		public const string Dutch_Text = "NLD";

		/// <summary>
		/// Dutch - Dutch = Belgium
		/// (LCID 2067)
		/// </summary>
		public const int Dutch_Belgium = 2067;

		/// <summary>
		/// Dutch - Dutch = Netherlands
		/// (LCID 1043)
		/// </summary>
		public const int Dutch_Netherlands = 1043;


		/// <summary>
		/// Korean - no country specified (defaults to South Korea)
		/// (LCID 18)
		/// </summary>
		public const int Korean = 18;
		public const string Korean_Text = "KOR";

		/// <summary>
		/// Korean - Korean = Korea
		/// (LCID 1042)
		/// </summary>
		public const int Korean_Korea = 1042;



		// Static methods
		/// <summary>
		/// Checks if a LCID provided is for an English locale
		/// (i.e., is one of the supported English LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for English</returns>
		public static bool IsEnglish( int nLCID )
		{
			// Only the listed LCIDs match; any other English locale is not recognised.
			switch( nLCID )
			{
				case LCID.English:
				case LCID.English_Australia:
				case LCID.English_Belize:
				case LCID.English_Canada:
				case LCID.English_Caribbean:
				case LCID.English_Ireland:
				case LCID.English_Jamaica:
				case LCID.English_New_Zealand:
				case LCID.English_Republic_of_the_Philippines:
				case LCID.English_South_Africa:
				case LCID.English_Trinidad_and_Tobago:
				case LCID.English_United_Kingdom:
				case LCID.English_United_States:
				case LCID.English_Zimbabwe:
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Checks if a LCID provided is for a French locale
		/// (i.e., is one of the supported French LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for French</returns>
		public static bool IsFrench( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.French:
				case LCID.French_Belgium:
				case LCID.French_Canada:
				case LCID.French_France:
				case LCID.French_Luxembourg:
				case LCID.French_Principality_of_Monaco:
				case LCID.French_Switzerland:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Spanish locale
		/// (i.e., is one of the supported Spanish LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Spanish</returns>
		public static bool IsSpanish( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Spanish:
				case LCID.Spanish_Argentina:
				case LCID.Spanish_Bolivia:
				case LCID.Spanish_Chile:
				case LCID.Spanish_Colombia:
				case LCID.Spanish_Costa_Rica:
				case LCID.Spanish_Dominican_Republic:
				case LCID.Spanish_Ecuador:
				case LCID.Spanish_El_Salvador:
				case LCID.Spanish_Guatemala:
				case LCID.Spanish_Honduras:
				case LCID.Spanish_Mexico:
				case LCID.Spanish_Nicaragua:
				case LCID.Spanish_Panama:
				case LCID.Spanish_Paraguay:
				case LCID.Spanish_Peru:
				case LCID.Spanish_Puerto_Rico:
				case LCID.Spanish_Spain:
				case LCID.Spanish_Uruguay:
				case LCID.Spanish_Venezuela:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for an Italian locale
		/// (i.e., is one of the supported Italian LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Italian</returns>
		public static bool IsItalian( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Italian:
				case LCID.Italian_Italy:
				case LCID.Italian_Switzerland:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a German locale
		/// (i.e., is one of the supported German LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for German</returns>
		public static bool IsGerman( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.German:
				case LCID.German_Austria:
				case LCID.German_Germany:
				case LCID.German_Liechtenstein:
				case LCID.German_Luxembourg:
				case LCID.German_Switzerland:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Japanese locale
		/// (i.e., is one of the supported Japanese LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Japanese</returns>
		public static bool IsJapanese( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Japanese:
				case LCID.Japanese_Japan:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Portuguese locale
		/// (i.e., is one of the supported Portuguese LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Portuguese</returns>
		public static bool IsPortuguese( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Portuguese:
				case LCID.Portuguese_Brazil:
				case LCID.Portuguese_Portugal:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Chinese locale
		/// (i.e., is one of the supported Chinese LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Chinese</returns>
		public static bool IsChinese( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Chinese_Hong_Kong_SAR:
				case LCID.Chinese_Macao_SAR:
				case LCID.Chinese_Peoples_Republic_of_China:
				case LCID.Chinese_Simplified:
				case LCID.Chinese_Singapore:
				case LCID.Chinese_Taiwan:
				case LCID.Chinese_Traditional:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Russian locale
		/// (i.e., is one of the supported Russian LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Russian</returns>
		public static bool IsRussian( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Russian:
				case LCID.Russian_Russia:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Dutch locale
		/// (i.e., is one of the supported Dutch LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Dutch</returns>
		public static bool IsDutch( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Dutch:
				case LCID.Dutch_Belgium:
				case LCID.Dutch_Netherlands:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if a LCID provided is for a Korean locale
		/// (i.e., is one of the supported Korean LCIDs)
		/// </summary>
		/// <param name="nLCID">LCID to check</param>
		/// <returns>Whether the LCID provided is for Korean</returns>
		public static bool IsKorean( int nLCID )
		{
			switch( nLCID )
			{
				case LCID.Korean:
				case LCID.Korean_Korea:
					return true;
			}
			return false;
		}

        /// <summary>
        /// Returns the three-letter suffix used in help file names, or empty for an unlisted
        /// locale. Example: 3082 returns ESP.
        /// </summary>
        public static string GetLanguageText(int nLCID)
        {
            // Each LCID belongs to one list only, so the order of these checks does not change the
            // result.
            if (IsEnglish(nLCID))
                return English_Text;

            if (IsFrench(nLCID))
                return French_Text;

            if (IsSpanish(nLCID))
                return Spanish_Text;

            if (IsItalian(nLCID))
                return Italian_Text;

            if (IsGerman(nLCID))
                return German_Text;

            if (IsJapanese(nLCID))
                return Japanese_Text;

            if (IsPortuguese(nLCID))
                return Portuguese_Text;

            if (IsChinese(nLCID))
                return Chinese_Text;

            if (IsRussian(nLCID))
                return Russian_Text;

            if (IsDutch(nLCID))
                return Dutch_Text;

            if (IsKorean(nLCID))
                return Korean_Text;

            // Empty makes GetFile try the plain file name first.
            return "";
        }
        /// <summary>
        /// Converts a locale into the base language.  For ex,
        /// if English_UnitedKingdom is passed in, English is returned.
        /// </summary>
        /// <param name="nLCID">Language to convert</param>
        /// <returns>Base language for the given LCID or the original locale
        /// if a match is not found or if the passed in locale is being used
        /// for differentiating locales within a language.</returns>
        public static int GetBaseLCID(int nLCID)
        {
            if (IsEnglish(nLCID))
                return LCID.English;

            if (IsFrench(nLCID))
                return LCID.French;

            if (IsSpanish(nLCID))
                return LCID.Spanish;

            if (IsItalian(nLCID))
                return LCID.Italian;

            if (IsGerman(nLCID))
                return LCID.German;

            if (IsJapanese(nLCID))
                return LCID.Japanese;

            if (IsPortuguese(nLCID))
                return LCID.Portuguese;

            // Chinese has no neutral constant here, so the PRC locale serves as the base.
            if (IsChinese(nLCID))
                return LCID.Chinese_Peoples_Republic_of_China;

            if (IsRussian(nLCID))
                return LCID.Russian;

            if (IsDutch(nLCID))
                return LCID.Dutch;

            if (IsKorean(nLCID))
                return LCID.Korean;
            //if the LCID is not recognized, return the actual lcid
            return nLCID;
        }
	}
}
