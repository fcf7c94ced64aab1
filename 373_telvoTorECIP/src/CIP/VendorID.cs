/*
 * Maps 16-bit codes to named enum members, each pairing a numeric value with a display text held
 * in a DescriptionAttribute from System.ComponentModel, which is why that namespace is imported. A
 * member's numeric value is the code itself, so a raw ushort converts to VendorID and back with a
 * plain cast and no lookup table. The member name serves code, ToString and Enum.Parse, while the
 * attribute text serves display and has to be read through reflection. The codes are sparse, so a
 * cast can produce a value that matches no member, and every consumer has to allow for that.
 */
using System.ComponentModel;

namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// The ushort base type limits values to 0 through 65535 and makes each value exactly two bytes
    /// wide, matching a 16-bit code. Casting a ushort to VendorID never fails and never checks
    /// membership: (VendorID)0x0002 is a legal value even though no member has it, so
    /// Enum.IsDefined returns false for it and ToString returns "2". Casting a larger int such as
    /// 70000 wraps to 4464 in an unchecked context and throws OverflowException in a checked one.
    /// </summary>
    public enum VendorID : ushort
    {
        /// <summary>
        /// None is the zero value, so default(VendorID), a new array element or an unassigned field
        /// all read as None. It is the only member without a Description, so code that reads the
        /// attribute gets null from GetCustomAttribute here and has to handle that. It is written
        /// as 0x00 rather than 0x0000, but the width of a hex literal does not change its value.
        /// </summary>
        None                            = 0x00,
        /// <summary>
        /// The attribute text is what a display routine shows, while the identifier below it is
        /// what ToString and Enum.Parse use, and the two differ in punctuation: the slash in this
        /// text becomes an underscore in the name. A typical read calls
        /// typeof(VendorID).GetField(value.ToString()) and then
        /// GetCustomAttribute&lt;DescriptionAttribute&gt;() on the field it finds. For 0x0001 that
        /// finds this field and returns the text with its slash intact.
        /// </summary>
        [Description("TorvaZa/Allen-Bradley")]
        TorvaZa_Allen_Bradley = 0x0001,
        /// <summary>
        /// The values jump from 0x0001 to 0x0003, so code 0x0002 has no member, and gaps like this
        /// run through the whole list. Code that casts a received code should expect unnamed values
        /// and fall back, for example to the number itself, instead of assuming each code has a
        /// field. The reflection lookup above fails at its first step for 0x0002: ToString gives
        /// "2", and GetField("2") finds no field and returns null.
        /// </summary>
        [Description("Honeywell, Inc.")]
        Honeywell_Inc = 0x0003,
        [Description("Parker Hannifin Corporation")]
        Parker_Hannifin_Corporation = 0x0004,
        /// <summary>
        /// The enum has no [Flags] attribute, so combining members with | gives no meaningful set:
        /// 0x0001 | 0x0004 is 0x0005, which is simply this member. Enum.Parse still accepts a
        /// comma-separated list of names and ORs their values whether or not [Flags] is present, so
        /// parsing the names of 0x0001 and 0x0004 joined by a comma also yields this entry instead
        /// of reporting an error.
        /// </summary>
        [Description("TorvaZa/Reliance Electric")]
        TorvaZa_Reliance_Electric = 0x0005,
        [Description("SMC Corporation")]
        SMC_Corporation = 0x0007,
        [Description("Molex Incorporated")]
        Molex_Incorporated = 0x0008,
        [Description("Western Reserve Controls Inc.")]
        Western_Reserve_Controls_Inc = 0x0009,
        /// <summary>
        /// Parenthesised parts of the text, such as the abbreviation here, are folded into the
        /// identifier as a trailing underscore segment with the brackets removed. Because of
        /// rewriting like this, the member name cannot be turned back into the display text
        /// mechanically; the Description attribute is the only copy of the exact wording.
        /// </summary>
        [Description("Advanced Micro Controls Inc. (AMCI)")]
        Advanced_Micro_Controls_Inc_AMCI = 0x000A,
        [Description("Banner Engineering Corporation")]
        Banner_Engineering_Corporation = 0x000C,
        [Description("Daniel Woodhead Co.")]
        Daniel_Woodhead_Co = 0x0010,
        [Description("Dearborn Group Inc.")]
        Dearborn_Group_Inc = 0x0011,
        [Description("Huron Net Works")]
        Huron_Net_Works = 0x0014,
        [Description("Lumberg, a Belden brand")]
        Lumberg_a_Belden_brand = 0x0015,
        [Description("Online Development, Inc. (OLDI)")]
        Online_Development_Inc_OLDI = 0x0016,
        /// <summary>
        /// The text for 0x0018 marks it as a reserve rather than an ordinary entry, yet it is
        /// declared like any other member: Enum.IsDefined returns true for it, and it has both a
        /// name and a Description. Code that needs to treat this code differently has to test for
        /// this value explicitly, because nothing in the type sets it apart.
        /// </summary>
        [Description("ODVA Special Reserve")]
        ODVA_Special_Reserve = 0x0018,
        [Description("Festo")]
        Festo = 0x001A,
        [Description("Hohner Corporation")]
        Hohner_Corporation = 0x0022,
        [Description("Micro Mo Electronics, Inc.")]
        Micro_Mo_Electronics_Inc = 0x0023,
        [Description("MKS Instruments, Inc.")]
        MKS_Instruments_Inc = 0x0024,
        /// <summary>
        /// Texts that mention a former name keep that history in full, and the identifier copies
        /// all of it, which is why some member names run to many words. Renaming such a member
        /// changes what ToString returns and what Enum.Parse accepts, so any stored or compared
        /// name string would stop matching. The numeric value and the attribute text stay the same
        /// after a rename.
        /// </summary>
        [Description("Yaskawa Electric America (formerly Magnetek Drives)")]
        Yaskawa_Electric_America_formerly_Magnetek_Drives = 0x0025,
        [Description("AVG Automation (Uticor)")]
        AVG_Automation_Uticor = 0x0027,
        [Description("WAGO Corporation")]
        WAGO_Corporation = 0x0028,
        [Description("Celerity, Inc.")]
        Celerity_Inc = 0x0029,
        [Description("IMI Norgren Limited")]
        IMI_Norgren_Limited = 0x002A,
        /// <summary>
        /// The identifiers follow the capitalisation of their text, so some names are all capitals
        /// and others are mixed or lower case. Enum.Parse and Enum.TryParse compare names
        /// case-sensitively unless the overload taking ignoreCase is used. By default, parsing this
        /// name in mixed case fails.
        /// </summary>
        [Description("BALLUFF")]
        BALLUFF = 0x002B,
        [Description("Yaskawa America, Inc.")]
        Yaskawa_America_Inc = 0x002C,
        [Description("Eurotherm")]
        Eurotherm = 0x002D,
        [Description("ABB, Inc.")]
        ABB_Inc = 0x002E,
        [Description("Omron Corporation")]
        Omron_Corporation = 0x002F,
        [Description("TURCK")]
        TURCK = 0x0030,
        [Description("Real Time Automation")]
        Real_Time_Automation = 0x0032,
        [Description("Numatics, Inc.")]
        Numatics_Inc = 0x0034,
        [Description("Softing")]
        Softing = 0x0038,
        /// <summary>
        /// The spaced plus sign in this text collapses with its spaces into one underscore, while
        /// the unspaced plus at 0x0285 is dropped and the two words are joined. Punctuation in the
        /// text is handled differently from entry to entry, so no simple string rule reliably
        /// converts display text into a member name or back.
        /// </summary>
        [Description("Pepperl + Fuchs")]
        Pepperl_Fuchs = 0x0039,
        [Description("Spectrum Controls, Inc.")]
        Spectrum_Controls_Inc = 0x003A,
        [Description("MKS Instruments, CIT Group (formerly - D.I.P.)")]
        MKS_Instruments_CIT_Group_formerly_DIP = 0x003B,
        [Description("Applied Motion Products, Inc.")]
        Applied_Motion_Products_Inc = 0x003C,
        [Description("Sencon")]
        Sencon = 0x003D,
        [Description("SWAC Automation Consult GmbH")]
        SWAC_Automation_Consult_GmbH = 0x003F,
        /// <summary>
        /// Format strings give the number in different forms. For this member ToString("D") returns
        /// "68" and ToString("X") returns "0044", padded to four hex digits because the base type
        /// is two bytes wide. ToString() or "G" returns the member name instead and falls back to
        /// the decimal number only for values with no member.
        /// </summary>
        [Description("Eaton Electrical")]
        Eaton_Electrical = 0x0044,
        [Description("Toshiba Corporation")]
        Toshiba_Corporation = 0x0047,
        [Description("Control Technology Incorporated")]
        Control_Technology_Incorporated = 0x0048,
        [Description("TCS (NZ) Ltd")]
        TCS_NZ_Ltd = 0x0049,
        [Description("Hitachi, Ltd.")]
        Hitachi_Ltd = 0x004A,
        [Description("ABB Automation Technology Products AB/Robotics")]
        ABB_Automation_Technology_Products_AB_Robotics = 0x004B,
        [Description("NKE Corporation")]
        NKE_Corporation = 0x004C,
        [Description("Escort Memory Systems")]
        Escort_Memory_Systems = 0x004E,
        [Description("Industrial Devices Corporation")]
        Industrial_Devices_Corporation = 0x0050,
        [Description("IXXAT Automation GmbH")]
        IXXAT_Automation_GmbH = 0x0051,
        [Description("Mitsubishi Electric Automation, Inc.")]
        Mitsubishi_Electric_Automation_Inc = 0x0052,
        [Description("OPTO 22")]
        OPTO_22 = 0x0053,
        [Description("Horner Electric")]
        Horner_Electric = 0x0056,
        /// <summary>
        /// The ampersand and its surrounding spaces become a single underscore in this identifier,
        /// while the unspaced ampersand at 0x00BC is dropped entirely. Searching the member names
        /// for a fragment that contains '&amp;' therefore finds nothing; a search over display text
        /// has to go through the Description values.
        /// </summary>
        [Description("Buerkert Werke GmbH & Co. KG")]
        Buerkert_Werke_GmbH_Co_KG = 0x0057,
        [Description("Industrial Indexing Systems, Inc.")]
        Industrial_Indexing_Systems_Inc = 0x0059,
        [Description("HMS Industrial Networks AB")]
        HMS_Industrial_Networks_AB = 0x005A,
        [Description("Helix Technology Corp (Granville-Phillips)")]
        Helix_Technology_Corp_Granville_Phillips = 0x005C,
        [Description("Arlington Laboratory")]
        Arlington_Laboratory = 0x005D,
        [Description("Advantech Corporation")]
        Advantech_Corporation = 0x005E,
        [Description("Square D Company")]
        Square_D_Company = 0x005F,
        [Description("Digital Electronics Corp.")]
        Digital_Electronics_Corp = 0x0060,
        /// <summary>
        /// For a single-word text like this one, the identifier and the Description are the same
        /// string, so output built from ToString looks correct here and differs only for entries
        /// whose text has spaces or punctuation. Display code tested only against entries like this
        /// would not reveal that it shows names where it should show descriptions.
        /// </summary>
        [Description("Danfoss")]
        Danfoss = 0x0061,
        [Description("AVENTICS")]
        AVENTICS = 0x0064,
        [Description("Applied Materials, Inc.")]
        Applied_Materials_Inc = 0x0065,
        [Description("SWCC Showa Cable Systems Co., Ltd.")]
        SWCC_Showa_Cable_Systems_Co_Ltd = 0x0066,
        [Description("Pacific Scientific")]
        Pacific_Scientific = 0x0067,
        [Description("Sharp Manufacturing Systems Corporation")]
        Sharp_Manufacturing_Systems_Corporation = 0x0068,
        [Description("Lapp USA, Inc. (Olflex Wire & Cable)")]
        Lapp_USA_Inc_Olflex_Wire_Cable = 0x0069,
        [Description("Unitrode")]
        Unitrode = 0x006B,
        [Description("Beckhoff Automation")]
        Beckhoff_Automation = 0x006C,
        [Description("National Instruments")]
        National_Instruments = 0x006D,
        [Description("Mykrolis Corporation (Millipore)")]
        Mykrolis_Corporation_Millipore = 0x006E,
        [Description("International Motion Controls Corp.")]
        International_Motion_Controls_Corp = 0x006F,
        [Description("SEG Kempen GmbH")]
        SEG_Kempen_GmbH = 0x0071,
        [Description("MTS Systems Corporation")]
        MTS_Systems_Corporation = 0x0074,
        [Description("EXOR Electronic R & D")]
        EXOR_Electronic_R_D = 0x0077,
        [Description("KUKA Roboter GmbH")]
        KUKA_Roboter_GmbH = 0x0079,
        [Description("Binary Electronics Ltd")]
        Binary_Electronics_Ltd = 0x007C,
        [Description("Auma Actuators Inc.")]
        Auma_Actuators_Inc = 0x0081,
        [Description("JTEKT Corporation (Toyoda Machine Works, Ltd.)")]
        JTEKT_Corporation_Toyoda_Machine_Works_Ltd = 0x0082,
        [Description("Balogh T.A.G., Corporation")]
        Balogh_TAG_Corporation = 0x0085,
        [Description("TR Electronic Inc.")]
        TR_Electronic_Inc = 0x0086,
        [Description("UNIPULSE Corporation")]
        UNIPULSE_Corporation = 0x0087,
        [Description("Conxall Corporation Inc.")]
        Conxall_Corporation_Inc = 0x008A,
        [Description("Kuramo Electric Co., Ltd.")]
        Kuramo_Electric_Co_Ltd = 0x008D,
        [Description("Oerlikon Leybold Vacuum GmbH")]
        Oerlikon_Leybold_Vacuum_GmbH = 0x0090,
        [Description("Honda Engineering Co., Ltd")]
        Honda_Engineering_Co_Ltd = 0x0094,
        [Description("Melec Inc.")]
        Melec_Inc = 0x0096,
        [Description("WATLOW")]
        WATLOW = 0x0099,
        [Description("NADEX Co., Ltd")]
        NADEX_Co_Ltd = 0x009B,
        [Description("Ametek Automation & Process Technologies")]
        Ametek_Automation_Process_Technologies = 0x009C,
        [Description("FACTS, Inc.")]
        FACTS_Inc = 0x009D,
        [Description("Kvaser-AB")]
        Kvaser_AB = 0x009E,
        [Description("IDEC IZUMI Corporation")]
        IDEC_IZUMI_Corporation = 0x009F,
        [Description("Mitsubishi Electric Corporation")]
        Mitsubishi_Electric_Corporation = 0x00A1,
        [Description("Horiba-STEC Inc.")]
        Horiba_STEC_Inc = 0x00A2,
        /// <summary>
        /// The identifier starts with a lower-case letter because the text does, and several later
        /// entries do the same. C# accepts this; nameof(VendorID.member) and ToString reproduce the
        /// lower-case spelling exactly, so any comparison against these names has to keep that
        /// case.
        /// </summary>
        [Description("esd electronic system design gmbh")]
        esd_electronic_system_design_gmbh = 0x00A3,
        [Description("DAIHEN Corporation")]
        DAIHEN_Corporation = 0x00A4,
        [Description("Hokuyo Automatic Co., Ltd.")]
        Hokuyo_Automatic_Co_Ltd = 0x00A9,
        [Description("Pyramid Solutions, Inc.")]
        Pyramid_Solutions_Inc = 0x00AA,
        [Description("Denso Wave Incorporated")]
        Denso_Wave_Incorporated = 0x00AB,
        [Description("Caterpillar, Inc.")]
        Caterpillar_Inc = 0x00AD,
        [Description("Red Lion Controls")]
        Red_Lion_Controls = 0x00B0,
        [Description("CANON ANELVA Corporation")]
        CANON_ANELVA_Corporation = 0x00B1,
        [Description("Toyo Denki Seizo KK")]
        Toyo_Denki_Seizo_KK = 0x00B2,
        [Description("Sanyo Denki Co., Ltd.")]
        Sanyo_Denki_Co_Ltd = 0x00B3,
        [Description("Hitachi Metals, Ltd.")]
        Hitachi_Metals_Ltd = 0x00B4,
        [Description("Pilz GmbH & Co")]
        Pilz_GmbH_Co = 0x00B5,
        [Description("Marsh Bellofram-Bellofram PCD Division")]
        Marsh_Bellofram_Bellofram_PCD_Division = 0x00B6,
        [Description("M-SYSTEM Co., Ltd.")]
        M_SYSTEM_Co_Ltd = 0x00B8,
        [Description("Nissin Electric Co., Ltd.")]
        Nissin_Electric_Co_Ltd = 0x00B9,
        /// <summary>
        /// This text is identical to the one at 0x00B4, and the identifier differs only by its
        /// trailing 2, because member names must be unique while Description strings need not be. A
        /// reverse map from text to value is therefore ambiguous: building a dictionary keyed by
        /// Description throws ArgumentException on the second of these two keys, and a lookup that
        /// takes the first match always returns 0x00B4 for this text.
        /// </summary>
        [Description("Hitachi Metals, Ltd.")]
        Hitachi_Metals_Ltd2 = 0x00BA,
        [Description("Oriental Motor Company")]
        Oriental_Motor_Company = 0x00BB,
        /// <summary>
        /// Here the ampersand has no spaces around it, so the identifier drops it and joins the
        /// letters into one segment. Compare 0x0057, where a spaced ampersand becomes an
        /// underscore; both spellings are fixed in source, and Enum.Parse accepts only the
        /// identifier as written.
        /// </summary>
        [Description("A&D Co., Ltd")]
        AD_Co_Ltd = 0x00BC,
        [Description("Phasetronics, Inc.")]
        Phasetronics_Inc = 0x00BD,
        [Description("Deltron Inc.")]
        Deltron_Inc = 0x00BF,
        [Description("Geneer Corporation")]
        Geneer_Corporation = 0x00C0,
        [Description("Anatol Automation, Inc.")]
        Anatol_Automation_Inc = 0x00C1,
        [Description("Comdel Inc.")]
        Comdel_Inc = 0x00C5,
        [Description("Advanced Energy Industries, Inc.")]
        Advanced_Energy_Industries_Inc = 0x00C6,
        [Description("DAIDEN Co., Ltd")]
        DAIDEN_Co_Ltd = 0x00C8,
        [Description("CKD Corporation")]
        CKD_Corporation = 0x00C9,
        [Description("Toyo Electric Corporation")]
        Toyo_Electric_Corporation = 0x00CA,
        [Description("AuCom Electronics Ltd")]
        AuCom_Electronics_Ltd = 0x00CC,
        [Description("Sinfonia Technology Co Ltd.")]
        Sinfonia_Technology_Co_Ltd = 0x00CD,
        [Description("Schenck Process")]
        Schenck_Process = 0x00D3,
        [Description("ASM Japan K.K.")]
        ASM_Japan_KK = 0x00D6,
        [Description("Panasonic Industrial Devices SUNX Co., Ltd.")]
        Panasonic_Industrial_Devices_SUNX_Co_Ltd = 0x00D8,
        [Description("Meidensha Corporation")]
        Meidensha_Corporation = 0x00D9,
        [Description("Nippon System Development Co., Ltd")]
        Nippon_System_Development_Co_Ltd = 0x00DC,
        [Description("NSD Corporation")]
        NSD_Corporation = 0x00E6,
        [Description("Ampere Inc.")]
        Ampere_Inc = 0x00EC,
        [Description("Simplatroll Ltd")]
        Simplatroll_Ltd = 0x00EE,
        [Description("Leading Edge Design")]
        Leading_Edge_Design = 0x00F1,
        [Description("Schneider Electric")]
        Schneider_Electric = 0x00F3,
        [Description("Westlock Controls Corp.")]
        Westlock_Controls_Corp = 0x00F4,
        [Description("Nihon Weidmuller Co., Ltd")]
        Nihon_Weidmuller_Co_Ltd = 0x00F5,
        [Description("Brooks Instrument")]
        Brooks_Instrument = 0x00F6,
        [Description("Eaton Industries GmbH (formerly Moeller GmbH)")]
        Eaton_Industries_GmbH_formerly_Moeller_GmbH = 0x00F8,
        [Description("Varian Vacuum Products")]
        Varian_Vacuum_Products = 0x00F9,
        [Description("Yokogawa Electric Corporation")]
        Yokogawa_Electric_Corporation = 0x00FA,
        [Description("Omron Software Co., Ltd.")]
        Omron_Software_Co_Ltd = 0x00FC,
        [Description("Edwards")]
        Edwards = 0x00FD,
        [Description("Control Technology Corporation")]
        Control_Technology_Corporation = 0x00FE,
        /// <summary>
        /// 0x00FF is 255, the largest code that fits in a single byte; every entry from here down
        /// to the top of the list has a nonzero low byte or none, and all later ones need a nonzero
        /// high byte.
        /// </summary>
        [Description("Bosch Rexroth (Bosch)")]
        Bosch_Rexroth_Bosch = 0x00FF,
        /// <summary>
        /// 0x0100 is 256, the first value whose high byte is nonzero. Code that narrows a VendorID
        /// to a byte keeps only the low byte: in an unchecked context (byte)0x0100 is 0, so this
        /// entry would turn into None, and in a checked context the cast throws OverflowException.
        /// Any storage or transfer of these values needs the full 16 bits.
        /// </summary>
        [Description("TURCK (formerly InterlinkBT)")]
        TURCK_formerly_InterlinkBT = 0x0100,
        [Description("Control Techniques PLC")]
        Control_Techniques_PLC = 0x0101,
        [Description("Hardy Process Solutions")]
        Hardy_Process_Solutions = 0x0102,
        [Description("LS Industrial System Co., Ltd.")]
        LS_Industrial_System_Co_Ltd = 0x0103,
        [Description("E.O.A. Systems Inc.")]
        EOA_Systems_Inc = 0x0104,
        [Description("New Cosmos Electric Co., Ltd.")]
        New_Cosmos_Electric_Co_Ltd = 0x0106,
        [Description("Sense Eletronica LTDA.")]
        Sense_Eletronica_LTDA = 0x0107,
        [Description("Xycom, Inc.")]
        Xycom_Inc = 0x0108,
        [Description("Baldor Electric")]
        Baldor_Electric = 0x0109,
        [Description("Patlite Corporation")]
        Patlite_Corporation = 0x010B,
        [Description("Mogami Wire & Cable Corporation")]
        Mogami_Wire_Cable_Corporation = 0x010D,
        [Description("Welding Technology Corporation")]
        Welding_Technology_Corporation = 0x010E,
        [Description("Deutschmann Automation GmbH")]
        Deutschmann_Automation_GmbH = 0x0110,
        [Description("Bray Controls USA")]
        Bray_Controls_USA = 0x0112,
        [Description("Trio Motion Technology, Ltd.")]
        Trio_Motion_Technology_Ltd = 0x0115,
        [Description("Sherrex Systems Ltd")]
        Sherrex_Systems_Ltd = 0x0116,
        [Description("Adept Technology, Inc.")]
        Adept_Technology_Inc = 0x0117,
        [Description("Spang Power Electronics")]
        Spang_Power_Electronics = 0x0118,
        [Description("Hilscher GmbH")]
        Hilscher_GmbH = 0x011B,
        [Description("Imax Corporation")]
        Imax_Corporation = 0x011C,
        [Description("Electronic Innovation, Inc. (Falter Engineering)")]
        Electronic_Innovation_Inc_Falter_Engineering = 0x011D,
        [Description("Netlogic Inc.")]
        Netlogic_Inc = 0x011E,
        [Description("Bosch Rexroth AG")]
        Bosch_Rexroth_AG = 0x011F,
        [Description("MTT Corporation")]
        MTT_Corporation = 0x0123,
        [Description("Kanematsu Semiconductor Corp.")]
        Kanematsu_Semiconductor_Corp = 0x0124,
        [Description("PFU Limited")]
        PFU_Limited = 0x0127,
        [Description("Advanet Inc.")]
        Advanet_Inc = 0x0129,
        [Description("Binar Elektronik AB")]
        Binar_Elektronik_AB = 0x012F,
        [Description("The Furukawa Electric Co.")]
        The_Furukawa_Electric_Co = 0x0130,
        [Description("Western Servo Design Inc.")]
        Western_Servo_Design_Inc = 0x0134,
        [Description("ProSoft Technology, Inc.")]
        ProSoft_Technology_Inc = 0x0135,
        [Description("Towa Shoko Co., Ltd")]
        Towa_Shoko_Co_Ltd = 0x0137,
        [Description("Kyopal Co., Ltd")]
        Kyopal_Co_Ltd = 0x0138,
        [Description("Wieland Electric GmbH")]
        Wieland_Electric_GmbH = 0x013A,
        [Description("SEW Eurodrive GmbH")]
        SEW_Eurodrive_GmbH = 0x013B,
        [Description("Fuji Electric Group")]
        Fuji_Electric_Group = 0x013F,
        [Description("ifm electronic gmbh")]
        ifm_electronic_gmbh = 0x0142,
        [Description("IDEACOD-Hohner AUTOMATION S.A.")]
        IDEACOD_Hohner_AUTOMATION_SA = 0x0144,
        [Description("GE Intelligent Platforms, Inc.")]
        GE_Intelligent_Platforms_Inc = 0x0146,
        [Description("Matsushita Electric Industrial Co., Ltd.")]
        Matsushita_Electric_Industrial_Co_Ltd = 0x0147,
        [Description("Okaya Electronics Corporation")]
        Okaya_Electronics_Corporation = 0x0148,
        [Description("JVC")]
        JVC = 0x014A,
        [Description("Interface Corporation")]
        Interface_Corporation = 0x014B,
        [Description("Grape Systems Inc.")]
        Grape_Systems_Inc = 0x014C,
        [Description("Toshiba IT & Control Systems Corporation")]
        Toshiba_IT_Control_Systems_Corporation = 0x014F,
        [Description("Livingston & Co., Inc.")]
        Livingston_Co_Inc = 0x0153,
        [Description("Alfa Laval LKM as")]
        Alfa_Laval_LKM_as = 0x0154,
        /// <summary>
        /// The text contains a cross-reference phrase in parentheses, and the identifier carries it
        /// word for word, punctuation removed. Display code that wants only the bare name has to
        /// trim such text itself; the attribute provides a single string with no separate parts.
        /// </summary>
        [Description("BF ENTRON Ltd. (See also British Federal)")]
        BF_ENTRON_Ltd_See_also_British_Federal = 0x0155,
        [Description("Bekaert Engineering NV")]
        Bekaert_Engineering_NV = 0x0156,
        [Description("Ferran Scientific Inc.")]
        Ferran_Scientific_Inc = 0x0157,
        [Description("KEBA")]
        KEBA = 0x0158,
        [Description("ABB ALSTOM Power UK Ltd. (EGT)")]
        ABB_ALSTOM_Power_UK_Ltd_EGT = 0x015B,
        [Description("Schneider Electric Automation")]
        Schneider_Electric_Automation = 0x015C,
        [Description("Federal Signal Corporation")]
        Federal_Signal_Corporation = 0x015E,
        [Description("Kawasaki Robotics (USA), Inc.")]
        Kawasaki_Robotics_USA_Inc = 0x015F,
        [Description("Bently Nevada Corporation")]
        Bently_Nevada_Corporation = 0x0160,
        [Description("FRABA Posital")]
        FRABA_Posital = 0x0162,
        [Description("Elsag Bailey, Inc.")]
        Elsag_Bailey_Inc = 0x0163,
        [Description("Fanuc Robotics America")]
        Fanuc_Robotics_America = 0x0164,
        [Description("Surface Combustion, Inc.")]
        Surface_Combustion_Inc = 0x0166,
        [Description("Wonderware Corporation")]
        Wonderware_Corporation = 0x0169,
        [Description("BITS Co., Ltd")]
        BITS_Co_Ltd = 0x016D,
        [Description("Keyence Corporation")]
        Keyence_Corporation = 0x016F,
        [Description("Kuroda Pneumatics Ltd.")]
        Kuroda_Pneumatics_Ltd = 0x0170,
        [Description("Seiko Seiki Co., Ltd.")]
        Seiko_Seiki_Co_Ltd = 0x0174,
        [Description("Tango Computer Service Corporation")]
        Tango_Computer_Service_Corporation = 0x0176,
        [Description("Toshiba Information Systems (Japan) Corporation")]
        Toshiba_Information_Systems_Japan_Corporation = 0x0178,
        [Description("TOSHIBA Schneider Inverter Corporation")]
        TOSHIBA_Schneider_Inverter_Corporation = 0x0179,
        [Description("XEBEC")]
        XEBEC = 0x017B,
        [Description("Madison Cable Corporation")]
        Madison_Cable_Corporation = 0x017C,
        [Description("Hitachi Engineering & Services Co., Ltd")]
        Hitachi_Engineering_Services_Co_Ltd = 0x017D,
        [Description("TEM-TECH Lab Co., Ltd")]
        TEM_TECH_Lab_Co_Ltd = 0x017E,
        [Description("Dyadic Systems Co., Ltd.")]
        Dyadic_Systems_Co_Ltd = 0x0180,
        [Description("Paradigm Controls Ltd.")]
        Paradigm_Controls_Ltd = 0x0187,
        [Description("RKC Instrument Inc.")]
        RKC_Instrument_Inc = 0x018A,
        [Description("PACE Control Systems")]
        PACE_Control_Systems = 0x018D,
        [Description("Selectron Systems AG")]
        Selectron_Systems_AG = 0x018E,
        [Description("LINTEC Co., Ltd.")]
        LINTEC_Co_Ltd = 0x0190,
        [Description("Hitachi Cable Ltd.")]
        Hitachi_Cable_Ltd = 0x0191,
        [Description("BUSWARE Direct")]
        BUSWARE_Direct = 0x0192,
        [Description("Eaton Electric B.V. (former Holec Holland N.V.)")]
        Eaton_Electric_BV_former_Holec_Holland_NV = 0x0193,
        [Description("VAT Vacuum Valves AG")]
        VAT_Vacuum_Valves_AG = 0x0194,
        /// <summary>
        /// This identifier is long because it copies the whole text. nameof(VendorID.member) gives
        /// the name as a compile-checked string, and a rename through the IDE updates those uses,
        /// whereas a name typed as a string literal elsewhere would silently stop matching after a
        /// rename.
        /// </summary>
        [Description("Omron Scientific Technologies, Inc. (previously known as Scientific Technologies, Inc.)")]
        Omron_Scientific_Technologies_Inc_previously_known_as_Scientific_Technologies_Inc = 0x0195,
        [Description("Alfa Instrumentos Eletronicos Ltda")]
        Alfa_Instrumentos_Eletronicos_Ltda = 0x0196,
        [Description("TWK Elektronik GmbH")]
        TWK_Elektronik_GmbH = 0x0197,
        [Description("ABB Welding Systems AB")]
        ABB_Welding_Systems_AB = 0x0198,
        [Description("Bystronic Maschinen AG")]
        Bystronic_Maschinen_AG = 0x0199,
        [Description("Kimura Electric Co., Ltd")]
        Kimura_Electric_Co_Ltd = 0x019A,
        [Description("Nissei Plastic Industrial Co., Ltd")]
        Nissei_Plastic_Industrial_Co_Ltd = 0x019B,
        [Description("Kistler-Morse")]
        Kistler_Morse = 0x019D,
        [Description("Proteus Industries Inc.")]
        Proteus_Industries_Inc = 0x019E,
        [Description("IDC Corporation")]
        IDC_Corporation = 0x019F,
        [Description("Nordson Corporation")]
        Nordson_Corporation = 0x01A0,
        [Description("Rapistan Systems")]
        Rapistan_Systems = 0x01A1,
        [Description("LP-Elektronik GmbH")]
        LP_Elektronik_GmbH = 0x01A2,
        [Description("GERBI & FASE S.p.A (Fase Saldatura)")]
        GERBI_FASE_SpA_Fase_Saldatura = 0x01A3,
        [Description("Phoenix Digital Corporation")]
        Phoenix_Digital_Corporation = 0x01A4,
        [Description("Z-World Engineering")]
        Z_World_Engineering = 0x01A5,
        [Description("Honda R&D Co., Ltd.")]
        Honda_RD_Co_Ltd = 0x01A6,
        [Description("Bionics Instrument Co., Ltd.")]
        Bionics_Instrument_Co_Ltd = 0x01A7,
        [Description("Teknic, Inc.")]
        Teknic_Inc = 0x01A8,
        [Description("Ryco Graphic Manufacturing Inc.")]
        Ryco_Graphic_Manufacturing_Inc = 0x01AB,
        [Description("Giddings & Lewis, Inc.")]
        Giddings_Lewis_Inc = 0x01AC,
        [Description("Koganei Corporation")]
        Koganei_Corporation = 0x01AD,
        [Description("Nichigoh Communication Electric Wire Co., Ltd.")]
        Nichigoh_Communication_Electric_Wire_Co_Ltd = 0x01AF,
        [Description("Fujikura Ltd.")]
        Fujikura_Ltd = 0x01B1,
        [Description("ADLINK Technology Inc.")]
        ADLINK_Technology_Inc = 0x01B2,
        [Description("StoneL Corp.")]
        StoneL_Corp = 0x01B3,
        [Description("Computer Optical Products, Inc.")]
        Computer_Optical_Products_Inc = 0x01B4,
        [Description("CONOS Inc.")]
        CONOS_Inc = 0x01B5,
        [Description("UNIQUE Co. Ltd.")]
        UNIQUE_Co_Ltd = 0x01B7,
        [Description("Roboticsware, Inc.")]
        Roboticsware_Inc = 0x01B8,
        [Description("Nachi Fujikoshi Corporation")]
        Nachi_Fujikoshi_Corporation = 0x01B9,
        [Description("Hengstler GmbH")]
        Hengstler_GmbH = 0x01BA,
        [Description("Vacon Plc")]
        Vacon_Plc = 0x01BB,
        [Description("SUNNY GIKEN Inc.")]
        SUNNY_GIKEN_Inc = 0x01BC,
        [Description("CD Systems B.V.")]
        CD_Systems_BV = 0x01BE,
        [Description("FMT/Aircraft Gate Support Systems AB")]
        FMT_Aircraft_Gate_Support_Systems_AB = 0x01BF,
        [Description("Axiomatic Technologies Corporation")]
        Axiomatic_Technologies_Corporation = 0x01C0,
        [Description("Embedded System Products, Inc.")]
        Embedded_System_Products_Inc = 0x01C1,
        [Description("Mencom Corporation")]
        Mencom_Corporation = 0x01C3,
        [Description("Kollmorgen")]
        Kollmorgen = 0x01C4,
        [Description("Panasonic Welding Systems Co., Ltd.")]
        Panasonic_Welding_Systems_Co_Ltd = 0x01C5,
        [Description("Dengensha Mfg. Co. Ltd.")]
        Dengensha_Mfg_Co_Ltd = 0x01C6,
        [Description("Quin Systems Ltd")]
        Quin_Systems_Ltd = 0x01C7,
        [Description("Tellima Technology Ltd")]
        Tellima_Technology_Ltd = 0x01C8,
        [Description("MDT, Software")]
        MDT_Software = 0x01C9,
        [Description("Taiwan Keiso Co., Ltd")]
        Taiwan_Keiso_Co_Ltd = 0x01CA,
        [Description("Ascom Hasler Mailing Sys")]
        Ascom_Hasler_Mailing_Sys = 0x01CC,
        [Description("INSTRUMAR Limited")]
        INSTRUMAR_Limited = 0x01CD,
        [Description("Navistar International Transportation")]
        Navistar_International_Transportation = 0x01CF,
        [Description("Huettinger Elektronik GmbH + Co. KG")]
        Huettinger_Elektronik_GmbH_Co_KG = 0x01D0,
        [Description("OCM Technology Inc.")]
        OCM_Technology_Inc = 0x01D1,
        [Description("Professional Supply Inc.")]
        Professional_Supply_Inc = 0x01D2,
        [Description("Control Solutions")]
        Control_Solutions = 0x01D3,
        [Description("Baumer IVO GmbH & Co. KG")]
        Baumer_IVO_GmbH_Co_KG = 0x01D4,
        [Description("Worcester Controls Corporation")]
        Worcester_Controls_Corporation = 0x01D5,
        [Description("Pyramid Technical Consultants, Inc.")]
        Pyramid_Technical_Consultants_Inc = 0x01D6,
        [Description("Eilersen Electric A/S")]
        Eilersen_Electric_A_S = 0x01D7,
        [Description("Apollo Fire Detectors Limited")]
        Apollo_Fire_Detectors_Limited = 0x01D8,
        [Description("Avtron Manufacturing, Inc.")]
        Avtron_Manufacturing_Inc = 0x01D9,
        [Description("Tokyo Keiso Co., Ltd.")]
        Tokyo_Keiso_Co_Ltd = 0x01DB,
        [Description("Daishowa Swiki Co., Ltd.")]
        Daishowa_Swiki_Co_Ltd = 0x01DC,
        [Description("Kojima Instruments Inc.")]
        Kojima_Instruments_Inc = 0x01DD,
        [Description("Shimadzu Corporation")]
        Shimadzu_Corporation = 0x01DE,
        [Description("MECS Corporation")]
        MECS_Corporation = 0x01E0,
        [Description("Tahara Electric")]
        Tahara_Electric = 0x01E1,
        [Description("Koyo Electronics Industries Co., Ltd.")]
        Koyo_Electronics_Industries_Co_Ltd = 0x01E2,
        [Description("Clever Devices")]
        Clever_Devices = 0x01E3,
        [Description("GCD Hardware & Software GmbH")]
        GCD_Hardware_Software_GmbH = 0x01E4,
        [Description("Miller Electric Mfg Co.")]
        Miller_Electric_Mfg_Co = 0x01E6,
        [Description("GEA Tuchenhagen GmbH")]
        GEA_Tuchenhagen_GmbH = 0x01E7,
        [Description("Riken Keiki Co., Ltd.")]
        Riken_Keiki_Co_Ltd = 0x01E8,
        [Description("Keisokugiken Corporation")]
        Keisokugiken_Corporation = 0x01E9,
        [Description("Fuji Machine Mfg. Co., Ltd")]
        Fuji_Machine_Mfg_Co_Ltd = 0x01EA,
        [Description("Nidec-Shimpo Corp.")]
        Nidec_Shimpo_Corp = 0x01EC,
        [Description("UTEC Corporation")]
        UTEC_Corporation = 0x01ED,
        [Description("SANYO Electric Co. Ltd.")]
        SANYO_Electric_Co_Ltd = 0x01EE,
        [Description("Okano Electric Wire Co. Ltd")]
        Okano_Electric_Wire_Co_Ltd = 0x01F1,
        [Description("Shimaden Co. Ltd.")]
        Shimaden_Co_Ltd = 0x01F2,
        [Description("Teddington Controls Ltd")]
        Teddington_Controls_Ltd = 0x01F3,
        [Description("VIPA GmbH")]
        VIPA_GmbH = 0x01F5,
        [Description("Warwick Manufacturing Group")]
        Warwick_Manufacturing_Group = 0x01F6,
        [Description("Danaher Controls")]
        Danaher_Controls = 0x01F7,
        [Description("American Science & Engineering")]
        American_Science_Engineering = 0x01FA,
        [Description("Accutron Controls International Inc.")]
        Accutron_Controls_International_Inc = 0x01FB,
        [Description("Norcott Technologies Ltd")]
        Norcott_Technologies_Ltd = 0x01FC,
        [Description("Proportion-Air, Inc.")]
        Proportion_Air_Inc = 0x01FE,
        [Description("SICK Stegmann GmbH")]
        SICK_Stegmann_GmbH = 0x01FF,
        /// <summary>
        /// 0x0201 is decimal 513. Splitting it into bytes gives a high byte of (v &gt;&gt; 8) =
        /// 0x02 and a low byte of (v &amp; 0xFF) = 0x01; written in little-endian order, the bytes
        /// are 0x01 then 0x02. The value is rebuilt as (ushort)(low | high &lt;&lt; 8), and
        /// reversing the byte order by mistake would give 0x0102, a different code.
        /// </summary>
        [Description("Edwards Signaling")]
        Edwards_Signaling = 0x0201,
        [Description("Sumitomo Metal Industries, Ltd")]
        Sumitomo_Metal_Industries_Ltd = 0x0202,
        [Description("Cosmo Instruments Co., Ltd.")]
        Cosmo_Instruments_Co_Ltd = 0x0203,
        [Description("Denshosha Co., Ltd.")]
        Denshosha_Co_Ltd = 0x0204,
        [Description("Michiproducts Co., Ltd.")]
        Michiproducts_Co_Ltd = 0x0206,
        [Description("TG Information Network Co., Ltd.")]
        TG_Information_Network_Co_Ltd = 0x0208,
        [Description("Fujikin, Inc.")]
        Fujikin_Inc = 0x0209,
        [Description("Estic Corp.")]
        Estic_Corp = 0x020A,
        [Description("GS Hydraulic Sales")]
        GS_Hydraulic_Sales = 0x020B,
        [Description("Leuze Electronic GmbH & Co. KG")]
        Leuze_Electronic_GmbH_Co_KG = 0x020C,
        [Description("MTE Limited")]
        MTE_Limited = 0x020D,
        [Description("Hyde Park Electronics, Inc.")]
        Hyde_Park_Electronics_Inc = 0x020E,
        [Description("Pfeiffer Vacuum GmbH")]
        Pfeiffer_Vacuum_GmbH = 0x020F,
        [Description("Cyberlogic Technologies")]
        Cyberlogic_Technologies = 0x0210,
        [Description("OKUMA Corporation FA System Division")]
        OKUMA_Corporation_FA_System_Division = 0x0211,
        [Description("Hitachi Kokusai Electric Co., Ltd.")]
        Hitachi_Kokusai_Electric_Co_Ltd = 0x0213,
        [Description("Itoh Denki Co., Ltd.")]
        Itoh_Denki_Co_Ltd = 0x0215,
        [Description("Colorado Flow Tech Inc.")]
        Colorado_Flow_Tech_Inc = 0x0216,
        [Description("Love Controls Division/Dwyer Instruments")]
        Love_Controls_Division_Dwyer_Instruments = 0x0217,
        [Description("Alstom Drives and Controls")]
        Alstom_Drives_and_Controls = 0x0218,
        [Description("Tescom Corporation")]
        Tescom_Corporation = 0x021A,
        [Description("Autojet Technologies")]
        Autojet_Technologies = 0x021E,
        [Description("Prima Electro S.p.A.")]
        Prima_Electro_SpA = 0x021F,
        [Description("PMA GmbH")]
        PMA_GmbH = 0x0220,
        [Description("Shimafuji Electric Co., Ltd")]
        Shimafuji_Electric_Co_Ltd = 0x0221,
        [Description("Oki Electric Industry Co., Ltd")]
        Oki_Electric_Industry_Co_Ltd = 0x0222,
        [Description("Kyushu Matsushita Electric Co., Ltd")]
        Kyushu_Matsushita_Electric_Co_Ltd = 0x0223,
        [Description("Nihon Electric Wire & Cable Co., Ltd")]
        Nihon_Electric_Wire_Cable_Co_Ltd = 0x0224,
        [Description("Tsuken Electric Ind Co., Ltd")]
        Tsuken_Electric_Ind_Co_Ltd = 0x0225,
        [Description("Tamadic Co.")]
        Tamadic_Co = 0x0226,
        [Description("MAATEL SA")]
        MAATEL_SA = 0x0227,
        [Description("OKUMA America")]
        OKUMA_America = 0x0228,
        [Description("Control Techniques PLC-NA")]
        Control_Techniques_PLC_NA = 0x0229,
        [Description("TPC Wire & Cable")]
        TPC_Wire_Cable = 0x022A,
        [Description("ATI Industrial Automation")]
        ATI_Industrial_Automation = 0x022B,
        [Description("Microcontrol (Australia) Pty Ltd")]
        Microcontrol_Australia_Pty_Ltd = 0x022C,
        [Description("Southwest Research Institute")]
        Southwest_Research_Institute = 0x022E,
        [Description("Cabinplant International")]
        Cabinplant_International = 0x022F,
        [Description("Sartorius Mechatronics T&H GmbH")]
        Sartorius_Mechatronics_TH_GmbH = 0x0230,
        [Description("Phoenix Contact")]
        Phoenix_Contact = 0x0232,
        [Description("Yokogawa MAT Corporation")]
        Yokogawa_MAT_Corporation = 0x0233,
        [Description("asahi sangyo co., ltd.")]
        asahi_sangyo_co_ltd = 0x0234,
        [Description("Akita Myotoku Ltd.")]
        Akita_Myotoku_Ltd = 0x0236,
        [Description("Suetron Electronic GmbH")]
        Suetron_Electronic_GmbH = 0x0238,
        [Description("Serck Controls Limited")]
        Serck_Controls_Limited = 0x023A,
        [Description("Fairchild Industrial Products Company")]
        Fairchild_Industrial_Products_Company = 0x023B,
        [Description("ARO Welding Technologies S.A.S")]
        ARO_Welding_Technologies_SAS = 0x023C,
        [Description("M2C GmbH")]
        M2C_GmbH = 0x023D,
        [Description("Shin Caterpillar Mitsubishi Ltd.")]
        Shin_Caterpillar_Mitsubishi_Ltd = 0x023E,
        [Description("Santest Co., Ltd.")]
        Santest_Co_Ltd = 0x023F,
        [Description("Cosmotechs Co., Ltd.")]
        Cosmotechs_Co_Ltd = 0x0240,
        [Description("Hitachi Electric Systems")]
        Hitachi_Electric_Systems = 0x0241,
        [Description("Smartscan Ltd")]
        Smartscan_Ltd = 0x0242,
        [Description("Woodhead Software & Electronics France")]
        Woodhead_Software_Electronics_France = 0x0243,
        [Description("Athena Controls Incorporated")]
        Athena_Controls_Incorporated = 0x0244,
        [Description("Norgren Automation Solutions, LLC (previously Syron Engineering & Manufacturing, Inc.)")]
        Norgren_Automation_Solutions_LLC_previously_Syron_Engineering_Manufacturing_Inc = 0x0245,
        [Description("Asahi Optical Co., Ltd.")]
        Asahi_Optical_Co_Ltd = 0x0246,
        [Description("Sansha Electric Mfg. Co.,Ltd.")]
        Sansha_Electric_Mfg_Co_Ltd = 0x0247,
        [Description("Nikki Denso Co., Ltd.")]
        Nikki_Denso_Co_Ltd = 0x0248,
        [Description("Star Micronics, Co., Ltd.")]
        Star_Micronics_Co_Ltd = 0x0249,
        [Description("Ecotecnia Socirtat Corp.")]
        Ecotecnia_Socirtat_Corp = 0x024A,
        [Description("Lenze")]
        Lenze = 0x024B,
        [Description("West Instruments Limited")]
        West_Instruments_Limited = 0x024C,
        [Description("NTI AG")]
        NTI_AG = 0x024D,
        [Description("Delta Computer Systems Inc.")]
        Delta_Computer_Systems_Inc = 0x024E,
        [Description("FANUC CORPORATION")]
        FANUC_CORPORATION = 0x024F,
        [Description("HEARN-GU LEE")]
        HEARN_GU_LEE = 0x0250,
        [Description("ABB Automation Products")]
        ABB_Automation_Products = 0x0251,
        [Description("Orion Machinery Co., Ltd.")]
        Orion_Machinery_Co_Ltd = 0x0252,
        [Description("Wire-Pro, Inc.")]
        Wire_Pro_Inc = 0x0254,
        [Description("Beijing Huakong Technology Co. Ltd.")]
        Beijing_Huakong_Technology_Co_Ltd = 0x0255,
        [Description("Yokoyama Shokai Co., Ltd.")]
        Yokoyama_Shokai_Co_Ltd = 0x0256,
        [Description("Toyogiken Co., Ltd.")]
        Toyogiken_Co_Ltd = 0x0257,
        [Description("Coester Equipamentos Eletronicos Ltda.")]
        Coester_Equipamentos_Eletronicos_Ltda = 0x0258,
        [Description("Kawasaki Heavy Industries, Ltd.")]
        Kawasaki_Heavy_Industries_Ltd = 0x0259,
        [Description("Electroplating Engineers of Japan Ltd.")]
        Electroplating_Engineers_of_Japan_Ltd = 0x025A,
        [Description("Robox S.p.a.")]
        Robox_Spa = 0x025B,
        [Description("Spraying Systems Company")]
        Spraying_Systems_Company = 0x025C,
        [Description("Benshaw Inc.")]
        Benshaw_Inc = 0x025D,
        [Description("ZPA-DP A.S.")]
        ZPA_DP_AS = 0x025E,
        [Description("Wired Rite Systems")]
        Wired_Rite_Systems = 0x025F,
        [Description("Tandis Research, Inc.")]
        Tandis_Research_Inc = 0x0260,
        [Description("DYNAX Corporation")]
        DYNAX_Corporation = 0x0263,
        [Description("Nor-Cal Products, Inc.")]
        Nor_Cal_Products_Inc = 0x0264,
        [Description("Aros Electronics AB")]
        Aros_Electronics_AB = 0x0265,
        [Description("Jun-Tech Co., Ltd.")]
        Jun_Tech_Co_Ltd = 0x0266,
        [Description("HAN-MI Co. Ltd.")]
        HAN_MI_Co_Ltd = 0x0267,
        [Description("uniNtech (formerly SungGi Internet)")]
        uniNtech_formerly_SungGi_Internet = 0x0268,
        [Description("Hae Pyung Electronics Research Institute")]
        Hae_Pyung_Electronics_Research_Institute = 0x0269,
        [Description("Milwaukee Electronics")]
        Milwaukee_Electronics = 0x026A,
        [Description("OBERG Industries")]
        OBERG_Industries = 0x026B,
        [Description("TECHNO DIGITAL CORPORATION")]
        TECHNO_DIGITAL_CORPORATION = 0x026D,
        [Description("network supply Co., Ltd.")]
        network_supply_Co_Ltd = 0x026E,
        [Description("Union Electronics Co., Ltd.")]
        Union_Electronics_Co_Ltd = 0x026F,
        [Description("Tritronics Services PM Ltd.")]
        Tritronics_Services_PM_Ltd = 0x0270,
        [Description("TorvaZa/Sprecher+Schuh")]
        TorvaZa_SprecherSchuh = 0x0271,
        [Description("Panasonic Corporation/Motor Company")]
        Panasonic_Corporation_Motor_Company = 0x0272,
        [Description("Rolls-Royce Energy Systems, Inc.")]
        Rolls_Royce_Energy_Systems_Inc = 0x0273,
        [Description("JEONGIL INTERCOM CO., LTD")]
        JEONGIL_INTERCOM_CO_LTD = 0x0274,
        [Description("Interroll Holding GmbH")]
        Interroll_Holding_GmbH = 0x0275,
        [Description("Hubbell Wiring Device-Kellems (Delaware)")]
        Hubbell_Wiring_Device_Kellems_Delaware = 0x0276,
        [Description("INFICON AG")]
        INFICON_AG = 0x0279,
        [Description("Hirschmann, a Belden brand")]
        Hirschmann_a_Belden_brand = 0x027A,
        [Description("The Siemon Company")]
        The_Siemon_Company = 0x027B,
        [Description("YAMAHA Motor Co. Ltd.")]
        YAMAHA_Motor_Co_Ltd = 0x027C,
        [Description("aska corporation")]
        aska_corporation = 0x027D,
        [Description("Woodhead Connectivity")]
        Woodhead_Connectivity = 0x027E,
        [Description("Trimble AB")]
        Trimble_AB = 0x027F,
        [Description("Murrelektronik GmbH")]
        Murrelektronik_GmbH = 0x0280,
        [Description("Creatrix Labs, Inc.")]
        Creatrix_Labs_Inc = 0x0281,
        [Description("TopWorx")]
        TopWorx = 0x0282,
        [Description("Kumho Industrial Co., Ltd.")]
        Kumho_Industrial_Co_Ltd = 0x0283,
        [Description("Wind River Systems, Inc.")]
        Wind_River_Systems_Inc = 0x0284,
        [Description("Bihl+Wiedemann GmbH")]
        BihlWiedemann_GmbH = 0x0285,
        [Description("Harmonic Drive Systems Inc.")]
        Harmonic_Drive_Systems_Inc = 0x0286,
        [Description("Rikei Corporation")]
        Rikei_Corporation = 0x0287,
        [Description("BL Autotec, Ltd.")]
        BL_Autotec_Ltd = 0x0288,
        [Description("HANA Information Technology Co., Ltd.")]
        HANA_Information_Technology_Co_Ltd = 0x0289,
        [Description("Fife Corporation")]
        Fife_Corporation = 0x028B,
        [Description("Parasense Development Centre")]
        Parasense_Development_Centre = 0x028E,
        [Description("Six Tau SpA")]
        Six_Tau_SpA = 0x0291,
        [Description("Aucos GmbH")]
        Aucos_GmbH = 0x0292,
        [Description("Rotork Controls Ltd.")]
        Rotork_Controls_Ltd = 0x0293,
        /// <summary>
        /// The dot in this text is removed and the surrounding parts are joined without an
        /// underscore, so the identifier contains no trace of the dot. The entry at 0x0498 is
        /// treated the same way.
        /// </summary>
        [Description("Automationdirect.com")]
        Automationdirectcom = 0x0294,
        [Description("Thermo BLH")]
        Thermo_BLH = 0x0295,
        [Description("System Controls, Limited")]
        System_Controls_Limited = 0x0296,
        [Description("Univer S.p.A.")]
        Univer_SpA = 0x0297,
        [Description("MKS - Tenta Technology")]
        MKS_Tenta_Technology = 0x0298,
        [Description("Lika Electronic SNC")]
        Lika_Electronic_SNC = 0x0299,
        [Description("Mettler-Toledo")]
        Mettler_Toledo = 0x029A,
        [Description("DXL USA, Inc.")]
        DXL_USA_Inc = 0x029B,
        [Description("TorvaZa/Entek IRD Intl.")]
        TorvaZa_Entek_IRD_Intl = 0x029C,
        [Description("Nippon Otis Elevator Company")]
        Nippon_Otis_Elevator_Company = 0x029D,
        [Description("Sinano Electric, Co., Ltd.")]
        Sinano_Electric_Co_Ltd = 0x029E,
        [Description("Sony Manufacturing Systems Corp.")]
        Sony_Manufacturing_Systems_Corp = 0x029F,
        [Description("CONTEC CO., LTD.")]
        CONTEC_CO_LTD = 0x02A1,
        [Description("Automated Solutions")]
        Automated_Solutions = 0x02A2,
        [Description("Controlweigh")]
        Controlweigh = 0x02A3,
        [Description("Cognex Corporation")]
        Cognex_Corporation = 0x02A6,
        [Description("Qualiflow")]
        Qualiflow = 0x02A7,
        [Description("Weidmuller Inc.")]
        Weidmuller_Inc = 0x02A8,
        [Description("Morinaga Milk Industry Co., Ltd.")]
        Morinaga_Milk_Industry_Co_Ltd = 0x02A9,
        [Description("Wittenstein AG")]
        Wittenstein_AG = 0x02AB,
        [Description("Sena Technologies, Inc.")]
        Sena_Technologies_Inc = 0x02AC,
        [Description("APV Products Unna")]
        APV_Products_Unna = 0x02AE,
        [Description("Creator Teknisk Utvedkling AB")]
        Creator_Teknisk_Utvedkling_AB = 0x02AF,
        [Description("Mibu Denki Industrial Co., Ltd.")]
        Mibu_Denki_Industrial_Co_Ltd = 0x02B1,
        [Description("Takamatsu Machineer Section")]
        Takamatsu_Machineer_Section = 0x02B2,
        [Description("Littelfuse Startco")]
        Littelfuse_Startco = 0x02B3,
        [Description("Holjeron")]
        Holjeron = 0x02B5,
        [Description("Taesan LCD Co., Ltd.")]
        Taesan_LCD_Co_Ltd = 0x02B7,
        [Description("VMIC")]
        VMIC = 0x02B9,
        [Description("Matsushita Electric Works, Ltd.")]
        Matsushita_Electric_Works_Ltd = 0x02BA,
        [Description("IAI Corporation")]
        IAI_Corporation = 0x02BB,
        [Description("Horst GmbH")]
        Horst_GmbH = 0x02BC,
        [Description("MicroControl GmbH & Co.")]
        MicroControl_GmbH_Co = 0x02BD,
        [Description("Leine & Linde AB")]
        Leine_Linde_AB = 0x02BE,
        [Description("EC Elettronica Srl")]
        EC_Elettronica_Srl = 0x02C0,
        [Description("VIT Software HB")]
        VIT_Software_HB = 0x02C1,
        [Description("Bronkhorst High-Tech B.V.")]
        Bronkhorst_High_Tech_BV = 0x02C2,
        [Description("Optex Co.,Ltd.")]
        Optex_Co_Ltd = 0x02C3,
        [Description("Yosio Electronic Co.")]
        Yosio_Electronic_Co = 0x02C4,
        [Description("Terasaki Electric Co., Ltd.")]
        Terasaki_Electric_Co_Ltd = 0x02C5,
        [Description("Sodick Co., Ltd.")]
        Sodick_Co_Ltd = 0x02C6,
        [Description("MTS Systems Corporation-Automation Division")]
        MTS_Systems_Corporation_Automation_Division = 0x02C7,
        [Description("Mesa Systemtechnik")]
        Mesa_Systemtechnik = 0x02C8,
        [Description("Goyo Electronics Co, Ltd.")]
        Goyo_Electronics_Co_Ltd = 0x02CA,
        [Description("Loreme")]
        Loreme = 0x02CB,
        [Description("SAB Brockskes GmbH & Co. KG")]
        SAB_Brockskes_GmbH_Co_KG = 0x02CC,
        [Description("Trumpf Laser GmbH + Co. KG")]
        Trumpf_Laser_GmbH_Co_KG = 0x02CD,
        [Description("Niigata Electronic Instruments Co., Ltd.")]
        Niigata_Electronic_Instruments_Co_Ltd = 0x02CE,
        [Description("Yokogawa Digital Computer Corporation")]
        Yokogawa_Digital_Computer_Corporation = 0x02CF,
        [Description("O.N. Electronic Co., Ltd.")]
        ON_Electronic_Co_Ltd = 0x02D0,
        [Description("Industrial Control Communication, Inc.")]
        Industrial_Control_Communication_Inc = 0x02D1,
        [Description("Electrowave USA, Inc.")]
        Electrowave_USA_Inc = 0x02D3,
        [Description("Industrial Network Controls, LLC")]
        Industrial_Network_Controls_LLC = 0x02D4,
        [Description("KDT Systems Co., Ltd.")]
        KDT_Systems_Co_Ltd = 0x02D5,
        [Description("SEFA Technology Inc.")]
        SEFA_Technology_Inc = 0x02D6,
        [Description("Nippon POP Rivets and Fasteners Ltd.")]
        Nippon_POP_Rivets_and_Fasteners_Ltd = 0x02D7,
        [Description("Yamato Scale Co., Ltd.")]
        Yamato_Scale_Co_Ltd = 0x02D8,
        [Description("Zener Electric")]
        Zener_Electric = 0x02D9,
        [Description("GSE Scale Systems")]
        GSE_Scale_Systems = 0x02DA,
        [Description("Beta LaserMike Limited")]
        Beta_LaserMike_Limited = 0x02DC,
        /// <summary>
        /// Enum values hash and compare by their number, so a dictionary keyed by VendorID works
        /// for unnamed codes too: (VendorID)0x0002 is a valid key and is distinct from every
        /// member. Since no two members share a value, a cache from value to Description text has
        /// no collisions.
        /// </summary>
        [Description("TOEI Electric Co., Ltd.")]
        TOEI_Electric_Co_Ltd = 0x02DD,
        [Description("Hakko Electronics Co., Ltd")]
        Hakko_Electronics_Co_Ltd = 0x02DE,
        [Description("RFID, Inc.")]
        RFID_Inc = 0x02E0,
        [Description("Adwin Corporation")]
        Adwin_Corporation = 0x02E1,
        [Description("Osaka Vacuum, Ltd.")]
        Osaka_Vacuum_Ltd = 0x02E2,
        [Description("A-Kyung Motion, Inc.")]
        A_Kyung_Motion_Inc = 0x02E3,
        [Description("Camozzi SpA")]
        Camozzi_SpA = 0x02E4,
        [Description("Crevis Co., LTD")]
        Crevis_Co_LTD = 0x02E5,
        [Description("Rice Lake Weighing Systems")]
        Rice_Lake_Weighing_Systems = 0x02E6,
        [Description("Linux Network Services")]
        Linux_Network_Services = 0x02E7,
        [Description("KEB Antriebstechnik GmbH")]
        KEB_Antriebstechnik_GmbH = 0x02E8,
        [Description("Hagiwara Electric Co., Ltd.")]
        Hagiwara_Electric_Co_Ltd = 0x02E9,
        [Description("Glass Inc. International")]
        Glass_Inc_International = 0x02EA,
        [Description("Woodward Governor")]
        Woodward_Governor = 0x02ED,
        [Description("Mosaic Systems, Inc.")]
        Mosaic_Systems_Inc = 0x02EE,
        [Description("Laserline GmbH")]
        Laserline_GmbH = 0x02EF,
        [Description("COM-TEC, Inc.")]
        COM_TEC_Inc = 0x02F0,
        [Description("Prof-face European Technology Center")]
        Prof_face_European_Technology_Center = 0x02F2,
        [Description("Fuji Automation Co.,Ltd.")]
        Fuji_Automation_Co_Ltd = 0x02F3,
        [Description("Hitachi Via Mechanics, Ltd.")]
        Hitachi_Via_Mechanics_Ltd = 0x02F5,
        [Description("Dainippon Screen Mfg. Co. Ltd.")]
        Dainippon_Screen_Mfg_Co_Ltd = 0x02F6,
        [Description("FLS Automation A/S")]
        FLS_Automation_A_S = 0x02F7,
        [Description("ABB Stotz Kontakt GmbH")]
        ABB_Stotz_Kontakt_GmbH = 0x02F8,
        [Description("Technical Marine Service")]
        Technical_Marine_Service = 0x02F9,
        [Description("Advanced Automation Associates, Inc.")]
        Advanced_Automation_Associates_Inc = 0x02FA,
        [Description("Baumer Ident GmbH")]
        Baumer_Ident_GmbH = 0x02FB,
        [Description("Tsubakimoto Chain Co.")]
        Tsubakimoto_Chain_Co = 0x02FC,
        [Description("Furukawa Co.,Ltd.")]
        Furukawa_Co_Ltd = 0x02FE,
        [Description("Active Power")]
        Active_Power = 0x02FF,
        [Description("CSIRO Mining Automation")]
        CSIRO_Mining_Automation = 0x0300,
        [Description("Matrix Integrated Systems")]
        Matrix_Integrated_Systems = 0x0301,
        [Description("Digitronic Automationsanlagen GmbH")]
        Digitronic_Automationsanlagen_GmbH = 0x0302,
        [Description("TAE-Antriebstechnik GmbH")]
        TAE_Antriebstechnik_GmbH = 0x0304,
        [Description("Electronic Solutions")]
        Electronic_Solutions = 0x0305,
        [Description("Rocon L.L.C.")]
        Rocon_LLC = 0x0306,
        [Description("Dijitized Communications Inc.")]
        Dijitized_Communications_Inc = 0x0307,
        [Description("Asahi Organic Chemicals Industry Co.,Ltd.")]
        Asahi_Organic_Chemicals_Industry_Co_Ltd = 0x0308,
        [Description("Hodensha")]
        Hodensha = 0x0309,
        [Description("Harting, Inc. NA")]
        Harting_Inc_NA = 0x030A,
        [Description("Kuebler GmbH")]
        Kuebler_GmbH = 0x030B,
        [Description("JEOL")]
        JEOL = 0x030D,
        [Description("Yamatake Industrial Systems Co.,Ltd.")]
        Yamatake_Industrial_Systems_Co_Ltd = 0x030E,
        [Description("HAEHNE Elektronische Messgerate GmbH")]
        HAEHNE_Elektronische_Messgerate_GmbH = 0x030F,
        [Description("Ci Technologies Pty Ltd (for Pelamos Industries)")]
        Ci_Technologies_Pty_Ltd_for_Pelamos_Industries = 0x0310,
        [Description("Teijin Seiki Co., Ltd.")]
        Teijin_Seiki_Co_Ltd = 0x0312,
        [Description("DAIKIN Industries, Ltd")]
        DAIKIN_Industries_Ltd = 0x0313,
        [Description("RyuSyo Industrial Co., Ltd.")]
        RyuSyo_Industrial_Co_Ltd = 0x0314,
        [Description("SAGINOMIYA SEISAKUSHO, INC.")]
        SAGINOMIYA_SEISAKUSHO_INC = 0x0315,
        [Description("Seishin Engineering Co., Ltd.")]
        Seishin_Engineering_Co_Ltd = 0x0316,
        [Description("Japan Support System Ltd.")]
        Japan_Support_System_Ltd = 0x0317,
        [Description("Decsys")]
        Decsys = 0x0318,
        [Description("Metronix Messgerate u. Elektronik GmbH")]
        Metronix_Messgerate_u_Elektronik_GmbH = 0x0319,
        [Description("ROPEX Industrie - Elektronik GmbH")]
        ROPEX_Industrie_Elektronik_GmbH = 0x031A,
        [Description("Siemens Industry, Inc.")]
        Siemens_Industry_Inc = 0x031C,
        [Description("Tyco Electronics")]
        Tyco_Electronics = 0x031E,
        [Description("Delta Electronics, Inc.")]
        Delta_Electronics_Inc = 0x031F,
        [Description("Denker")]
        Denker = 0x0320,
        [Description("Autonics Corporation")]
        Autonics_Corporation = 0x0321,
        [Description("JFE Electronic Engineering Pty. Ltd.")]
        JFE_Electronic_Engineering_Pty_Ltd = 0x0322,
        [Description("Electro-Sensors, Inc.")]
        Electro_Sensors_Inc = 0x0324,
        [Description("Digi International, Inc.")]
        Digi_International_Inc = 0x0325,
        [Description("Texas Instruments")]
        Texas_Instruments = 0x0326,
        [Description("ADTEC Plasma Technology Co., Ltd")]
        ADTEC_Plasma_Technology_Co_Ltd = 0x0327,
        /// <summary>
        /// A switch statement over VendorID compiles without listing every member, and a value that
        /// matches no case, including an unnamed code, silently skips the whole statement. A switch
        /// expression without a discard arm produces a compiler warning and throws at run time for
        /// such a value, so handling code needs an explicit fallback for unnamed codes.
        /// </summary>
        [Description("SICK AG")]
        SICK_AG = 0x0328,
        [Description("Ethernet Peripherals, Inc.")]
        Ethernet_Peripherals_Inc = 0x0329,
        [Description("Animatics Corporation")]
        Animatics_Corporation = 0x032A,
        [Description("Process Control Corporation")]
        Process_Control_Corporation = 0x032C,
        [Description("Danaher Motion SRL")]
        Danaher_Motion_SRL = 0x032E,
        [Description("SHINKAWA Sensor Technology, Inc.")]
        SHINKAWA_Sensor_Technology_Inc = 0x032F,
        [Description("Tesch GmbH & Co. KG")]
        Tesch_GmbH_Co_KG = 0x0330,
        [Description("Trend Controls Systems Ltd.")]
        Trend_Controls_Systems_Ltd = 0x0332,
        [Description("Guangzhou ZHIYUAN Electronic Co., Ltd.")]
        Guangzhou_ZHIYUAN_Electronic_Co_Ltd = 0x0333,
        [Description("Bethlehem Steel Corporation")]
        Bethlehem_Steel_Corporation = 0x0335,
        [Description("KK ICP")]
        KK_ICP = 0x0336,
        [Description("Takemoto Denki Corporation")]
        Takemoto_Denki_Corporation = 0x0337,
        [Description("The Montalvo Corporation")]
        The_Montalvo_Corporation = 0x0338,
        [Description("LEONI Special Cables GmbH")]
        LEONI_Special_Cables_GmbH = 0x033A,
        [Description("ONO SOKKI CO.,LTD.")]
        ONO_SOKKI_CO_LTD = 0x033C,
        [Description("RS Automation Co., Ltd.")]
        RS_Automation_Co_Ltd = 0x033D,
        [Description("Shindengen Electric Mfg. Co. Ltd.")]
        Shindengen_Electric_Mfg_Co_Ltd = 0x033E,
        [Description("Quest Technical Solutions, Inc.")]
        Quest_Technical_Solutions_Inc = 0x0340,
        [Description("LS Cable")]
        LS_Cable = 0x0341,
        [Description("NORD Electronic DRIVESYSTEMS GmbH")]
        NORD_Electronic_DRIVESYSTEMS_GmbH = 0x0342,
        [Description("Northwire Inc.")]
        Northwire_Inc = 0x0343,
        /// <summary>
        /// The &lt;, &gt;, &lt;= and &gt;= operators compare underlying numbers, so they order
        /// members by code, not by name or text. Because the members are declared in ascending
        /// order of value, source order and numeric order agree; sorting by Description produces a
        /// different, alphabetical order.
        /// </summary>
        [Description("Engel Elektroantriebe GmbH")]
        Engel_Elektroantriebe_GmbH = 0x0344,
        [Description("Celesco Transducer Products, Inc.")]
        Celesco_Transducer_Products_Inc = 0x0346,
        [Description("Chugoku Electric Wire and Cable Co.")]
        Chugoku_Electric_Wire_and_Cable_Co = 0x0347,
        [Description("Panduit Corporation")]
        Panduit_Corporation = 0x0349,
        [Description("Spellman High Voltage Electronics Corporation")]
        Spellman_High_Voltage_Electronics_Corporation = 0x034A,
        [Description("Brooks Automation, Inc.")]
        Brooks_Automation_Inc = 0x034C,
        [Description("ANYWIRE CORPORATION")]
        ANYWIRE_CORPORATION = 0x034D,
        [Description("Heraeus Noblelight Fusion UV Inc.")]
        Heraeus_Noblelight_Fusion_UV_Inc = 0x0350,
        [Description("Datalogic, Inc.")]
        Datalogic_Inc = 0x0352,
        [Description("SoftPLC Corporation")]
        SoftPLC_Corporation = 0x0353,
        [Description("WEG")]
        WEG = 0x0355,
        [Description("Frontline Test Equipment")]
        Frontline_Test_Equipment = 0x0356,
        [Description("Tamagawa Seiki Co Ltd")]
        Tamagawa_Seiki_Co_Ltd = 0x0357,
        [Description("Multi Computing Co., Ltd.")]
        Multi_Computing_Co_Ltd = 0x0358,
        [Description("Commercial Timesharing Inc.")]
        Commercial_Timesharing_Inc = 0x035A,
        [Description("Tennessee Rand Automation LLC")]
        Tennessee_Rand_Automation_LLC = 0x035B,
        /// <summary>
        /// Enum.GetName returns null for a value with no member, and Enum.IsDefined returns false
        /// for it; both are ways to tell a named code from an unnamed one before choosing how to
        /// display it. For this entry, GetName((VendorID)0x035C) returns the identifier below.
        /// </summary>
        [Description("Wacogiken Co., Ltd")]
        Wacogiken_Co_Ltd = 0x035C,
        [Description("Reflex Integration Inc.")]
        Reflex_Integration_Inc = 0x035D,
        [Description("G. Bachmann Electronik GmbH")]
        G_Bachmann_Electronik_GmbH = 0x035F,
        [Description("Schweitzer Engineering Laboratories")]
        Schweitzer_Engineering_Laboratories = 0x0361,
        [Description("ATR Industrie-Elektronik GmbH Co.")]
        ATR_Industrie_Elektronik_GmbH_Co = 0x0362,
        [Description("GEMU GmbH & Co. KG")]
        GEMU_GmbH_Co_KG = 0x0365,
        [Description("Alcorn McBride Inc.")]
        Alcorn_McBride_Inc = 0x0366,
        [Description("MORI SEIKI CO., LTD")]
        MORI_SEIKI_CO_LTD = 0x0367,
        [Description("NodeTech Systems Ltd.")]
        NodeTech_Systems_Ltd = 0x0368,
        [Description("FieldServer Technologies (Div Sierra Monitor Corp)")]
        FieldServer_Technologies_Div_Sierra_Monitor_Corp = 0x036B,
        [Description("NEDAP Power Supplies")]
        NEDAP_Power_Supplies = 0x036C,
        [Description("Nippon Sanso Corporation")]
        Nippon_Sanso_Corporation = 0x036D,
        [Description("Mitomi Giken Co. Ltd.")]
        Mitomi_Giken_Co_Ltd = 0x036E,
        [Description("PULS GmbH")]
        PULS_GmbH = 0x036F,
        [Description("Zues Emtek Co Ltd")]
        Zues_Emtek_Co_Ltd = 0x0372,
        [Description("Automa SRL")]
        Automa_SRL = 0x0373,
        [Description("Harms+Wende GmbH & Co KG")]
        HarmsWende_GmbH_Co_KG = 0x0374,
        [Description("R. Stahl")]
        R_Stahl = 0x0375,
        [Description("Microwave Data Systems")]
        Microwave_Data_Systems = 0x0376,
        [Description("Bernecker + Rainer Industrie-Elektronik GmbH")]
        Bernecker_Rainer_Industrie_Elektronik_GmbH = 0x0377,
        [Description("Hiprom Technologies")]
        Hiprom_Technologies = 0x0378,
        [Description("Nitta Corporation")]
        Nitta_Corporation = 0x037A,
        [Description("Elcis Encoder s.r.l.")]
        Elcis_Encoder_srl = 0x037D,
        [Description("Acromag, Inc.")]
        Acromag_Inc = 0x037E,
        [Description("Avery Weigh-Tronix")]
        Avery_Weigh_Tronix = 0x037F,
        [Description("Practicon Ltd")]
        Practicon_Ltd = 0x0383,
        [Description("MYNAH Technologies")]
        MYNAH_Technologies = 0x0385,
        [Description("Defontaine Groupe")]
        Defontaine_Groupe = 0x0386,
        [Description("Hottinger Baldwin Messtechnik GmbH")]
        Hottinger_Baldwin_Messtechnik_GmbH = 0x0389,
        [Description("Teledyne DALSA")]
        Teledyne_DALSA = 0x038A,
        [Description("London Electronics Ltd")]
        London_Electronics_Ltd = 0x038B,
        [Description("HSD SpA")]
        HSD_SpA = 0x038C,
        [Description("Comtrol Corporation")]
        Comtrol_Corporation = 0x038D,
        [Description("Regulateurs Europa Ltd")]
        Regulateurs_Europa_Ltd = 0x038F,
        [Description("Micro Motion")]
        Micro_Motion = 0x0392,
        [Description("Ransburg Industrial Finishing KK")]
        Ransburg_Industrial_Finishing_KK = 0x0395,
        [Description("Nitto Seiki Co., Ltd.")]
        Nitto_Seiki_Co_Ltd = 0x0398,
        [Description("PPT Vision, Inc.")]
        PPT_Vision_Inc = 0x0399,
        [Description("Schmidt Technology GmbH")]
        Schmidt_Technology_GmbH = 0x039B,
        [Description("HIMA Paul Hildebrandt GmbH & Co KG")]
        HIMA_Paul_Hildebrandt_GmbH_Co_KG = 0x039D,
        [Description("Misumi Corporation")]
        Misumi_Corporation = 0x039F,
        [Description("GE Multilin")]
        GE_Multilin = 0x03A0,
        [Description("Measurement Computing Corporation")]
        Measurement_Computing_Corporation = 0x03A1,
        [Description("Togami Electric Mfg. Co., Ltd.")]
        Togami_Electric_Mfg_Co_Ltd = 0x03A4,
        [Description("HK Systems")]
        HK_Systems = 0x03A5,
        [Description("Aerotech")]
        Aerotech = 0x03A7,
        [Description("JVL Industri Elektronik A/S")]
        JVL_Industri_Elektronik_A_S = 0x03A8,
        [Description("NovaTech Process Solutions LLC")]
        NovaTech_Process_Solutions_LLC = 0x03A9,
        [Description("Cisco Systems, Inc.")]
        Cisco_Systems_Inc = 0x03AB,
        [Description("Grid Connect")]
        Grid_Connect = 0x03AC,
        [Description("Finishing Brands Holdings, Inc.")]
        Finishing_Brands_Holdings_Inc = 0x03AD,
        [Description("Taiyo Cable (Dongguan) Co., Ltd.")]
        Taiyo_Cable_Dongguan_Co_Ltd = 0x03B0,
        [Description("SEREN IPS INC")]
        SEREN_IPS_INC = 0x03B2,
        [Description("Belden")]
        Belden = 0x03B3,
        [Description("Gefran S.P.A.")]
        Gefran_SPA = 0x03B5,
        [Description("ABB (Jokab Safety)")]
        ABB_Jokab_Safety = 0x03B6,
        [Description("SUMITA OPTICAL GLASS, INC.")]
        SUMITA_OPTICAL_GLASS_INC = 0x03B7,
        [Description("Biffi Italia S.r.L.")]
        Biffi_Italia_SrL = 0x03B8,
        [Description("Beck IPC GmbH")]
        Beck_IPC_GmbH = 0x03B9,
        [Description("Darcom")]
        Darcom = 0x03BC,
        [Description("Frick Controls (Div. of York International)")]
        Frick_Controls_Div_of_York_International = 0x03BD,
        [Description("SymCom, Inc.")]
        SymCom_Inc = 0x03BE,
        [Description("Kyosan Electric Mfg")]
        Kyosan_Electric_Mfg = 0x03C0,
        [Description("Varian Vacuum Technologies")]
        Varian_Vacuum_Technologies = 0x03C1,
        [Description("Xantrex Technology, Inc.")]
        Xantrex_Technology_Inc = 0x03C3,
        [Description("StarThis Inc.")]
        StarThis_Inc = 0x03C4,
        [Description("Chiyoda Electronics Co., Ltd.")]
        Chiyoda_Electronics_Co_Ltd = 0x03C5,
        [Description("Flowserve Corporation")]
        Flowserve_Corporation = 0x03C6,
        [Description("SHIMOHIRA ELECTRIC MFG.CO., LTD.")]
        SHIMOHIRA_ELECTRIC_MFGCO_LTD = 0x03C9,
        [Description("Eaton Automation AG")]
        Eaton_Automation_AG = 0x03CC,
        [Description("Pre-Tech Co., Ltd.")]
        Pre_Tech_Co_Ltd = 0x03CE,
        [Description("Invensys Operations Management")]
        Invensys_Operations_Management = 0x03D0,
        [Description("Ametek HDR Power Systems")]
        Ametek_HDR_Power_Systems = 0x03D1,
        [Description("TETRA-K Corporation")]
        TETRA_K_Corporation = 0x03D3,
        [Description("C&M Corporation")]
        CM_Corporation = 0x03D4,
        [Description("Siempelkamp Maschinen")]
        Siempelkamp_Maschinen = 0x03D5,
        [Description("Daifuku Co., Ltd")]
        Daifuku_Co_Ltd = 0x03D7,
        [Description("ELAU AG")]
        ELAU_AG = 0x03DA,
        [Description("NIIGATA POWER SYSTEMS Co., Ltd.")]
        NIIGATA_POWER_SYSTEMS_Co_Ltd = 0x03DC,
        [Description("Software Horizons Inc.")]
        Software_Horizons_Inc = 0x03DD,
        [Description("B3 Systems, Inc.")]
        B3_Systems_Inc = 0x03DE,
        [Description("Moxa, Inc.")]
        Moxa_Inc = 0x03DF,
        [Description("S4 Integration")]
        S4_Integration = 0x03E1,
        [Description("Thermo Scientific AquaSensors")]
        Thermo_Scientific_AquaSensors = 0x03E3,
        [Description("Sankei Manufacturing Co., Ltd.")]
        Sankei_Manufacturing_Co_Ltd = 0x03E5,
        [Description("Emerson Network Power Co., Ltd.")]
        Emerson_Network_Power_Co_Ltd = 0x03E6,
        [Description("Fairmount Automation, Inc.")]
        Fairmount_Automation_Inc = 0x03E7,
        /// <summary>
        /// 0x03E8 is decimal 1000. Enum.TryParse accepts numeric strings as well as names, so
        /// parsing "1000" succeeds and yields this member. Parsing "2" also succeeds and yields the
        /// unnamed value 0x0002, which means a successful parse does not prove the result is a
        /// declared member; Enum.IsDefined has to be checked separately.
        /// </summary>
        [Description("Bird Electronic Corporation")]
        Bird_Electronic_Corporation = 0x03E8,
        [Description("Nabtesco Corporation")]
        Nabtesco_Corporation = 0x03E9,
        [Description("ARCX Inc.")]
        ARCX_Inc = 0x03EB,
        /// <summary>
        /// The slash in the text becomes an underscore, which splits two letters into separate
        /// segments of the identifier. As with the other punctuation rules, recovering the text
        /// from the name would need the attribute, not string manipulation.
        /// </summary>
        [Description("DELTA I/O Co.")]
        DELTA_I_O_Co = 0x03EC,
        [Description("Chun IL Electric Ind. Co.")]
        Chun_IL_Electric_Ind_Co = 0x03ED,
        [Description("N-Tron Corporation")]
        N_Tron_Corporation = 0x03EE,
        [Description("Nippon Pneumatics/Fludics System CO.,LTD")]
        Nippon_Pneumatics_Fludics_System_CO_LTD = 0x03EF,
        [Description("DDK Ltd.")]
        DDK_Ltd = 0x03F0,
        [Description("Seiko Epson Corporation")]
        Seiko_Epson_Corporation = 0x03F1,
        [Description("Halstrup-Walcher GmbH")]
        Halstrup_Walcher_GmbH = 0x03F2,
        [Description("ITT")]
        ITT = 0x03F3,
        [Description("Ground Fault Systems bv")]
        Ground_Fault_Systems_bv = 0x03F4,
        [Description("Scolari Engineering S.p.A.")]
        Scolari_Engineering_SpA = 0x03F5,
        [Description("Weidmueller Interface GmbH & Co. KG")]
        Weidmueller_Interface_GmbH_Co_KG = 0x03F7,
        [Description("AEG Power Solutions GmbH")]
        AEG_Power_Solutions_GmbH = 0x03F9,
        [Description("KELK")]
        KELK = 0x03FA,
        [Description("J. Schmalz GmbH")]
        J_Schmalz_GmbH = 0x03FD,
        /// <summary>
        /// The values jump from 0x03FD to 0x0402, leaving 0x03FE through 0x0401 unnamed. A value in
        /// such a gap cast from a ushort prints as its decimal number from ToString, for example
        /// 1024 for 0x0400, and has no Description.
        /// </summary>
        [Description("Shinho System")]
        Shinho_System = 0x0402,
        [Description("Sanyu Seiki Co., Ltd.")]
        Sanyu_Seiki_Co_Ltd = 0x0405,
        [Description("General Electric Power Conversion")]
        General_Electric_Power_Conversion = 0x0408,
        [Description("Mitsubishi Heavy Ind. Ltd, Kobe Shipyard & Machine")]
        Mitsubishi_Heavy_Ind_Ltd_Kobe_Shipyard_Machine = 0x040D,
        [Description("Hurletron Inc.")]
        Hurletron_Inc = 0x040E,
        [Description("Chunichi Denshi Co., Ltd")]
        Chunichi_Denshi_Co_Ltd = 0x040F,
        [Description("Cardinal Scale Mfg. Co.")]
        Cardinal_Scale_Mfg_Co = 0x0410,
        [Description("METZ CONNECT USA Inc.")]
        METZ_CONNECT_USA_Inc = 0x0411,
        [Description("Beijing Stone Automation")]
        Beijing_Stone_Automation = 0x0414,
        [Description("Changshu Switchgear Manufacture Ltd.")]
        Changshu_Switchgear_Manufacture_Ltd = 0x0415,
        [Description("ORMEC Systems Corp.")]
        ORMEC_Systems_Corp = 0x0418,
        [Description("MHPS Control Systems Co., Ltd.")]
        MHPS_Control_Systems_Co_Ltd = 0x041B,
        [Description("Scancon A/S")]
        Scancon_A_S = 0x0420,
        /// <summary>
        /// The text here repeats the one at 0x031F, and the identifier is made unique with a
        /// trailing 2, just as at 0x00BA. Grouping entries by Description would put these two codes
        /// in one group; grouping by value or by name keeps them apart.
        /// </summary>
        [Description("Delta Electronics, Inc.")]
        Delta_Electronics_Inc2 = 0x0423,
        [Description("Innovasic")]
        Innovasic = 0x0424,
        [Description("FiberFin, Inc.")]
        FiberFin_Inc = 0x0426,
        [Description("Nicollet Technologies Co.")]
        Nicollet_Technologies_Co = 0x0427,
        [Description("ENDO KOGYO CO., LTD")]
        ENDO_KOGYO_CO_LTD = 0x042A,
        [Description("Elmo Motion Control LTD")]
        Elmo_Motion_Control_LTD = 0x042B,
        [Description("Kanetsu Co.")]
        Kanetsu_Co = 0x042C,
        [Description("Asahi Keiki Co., Ltd.")]
        Asahi_Keiki_Co_Ltd = 0x042D,
        [Description("Joy Mining Machinery")]
        Joy_Mining_Machinery = 0x042E,
        [Description("MPM Engineering Ltd.")]
        MPM_Engineering_Ltd = 0x042F,
        [Description("Mitsubishi Electric Engineering Co., Ltd.")]
        Mitsubishi_Electric_Engineering_Co_Ltd = 0x0431,
        [Description("Real Time Objects & Systems, LLC")]
        Real_Time_Objects_Systems_LLC = 0x0433,
        [Description("Niobrara R&D Corp.")]
        Niobrara_RD_Corp = 0x0437,
        [Description("Garmin Ltd.")]
        Garmin_Ltd = 0x0438,
        [Description("Japan Mobile Platform Co., Ltd")]
        Japan_Mobile_Platform_Co_Ltd = 0x0439,
        [Description("ABB Global Industries and Services Ltd.")]
        ABB_Global_Industries_and_Services_Ltd = 0x043B,
        [Description("Sciemetric Instruments Inc.")]
        Sciemetric_Instruments_Inc = 0x043C,
        /// <summary>
        /// The identifier contains an accented letter, which C# allows because identifiers may use
        /// Unicode letters. The source file must be saved in an encoding that preserves that
        /// character; if it were converted to a narrower encoding, the name would change or stop
        /// compiling, and Enum.Parse with an unaccented spelling fails.
        /// </summary>
        [Description("Trinité Automatisering B.V.")]
        Trinité_Automatisering_BV = 0x0440,
        [Description("Peek Traffic B.V.")]
        Peek_Traffic_BV = 0x0441,
        [Description("Acrison, Inc.")]
        Acrison_Inc = 0x0442,
        [Description("Applied Robotics, Inc.")]
        Applied_Robotics_Inc = 0x0443,
        [Description("FireBus Systems, Inc.")]
        FireBus_Systems_Inc = 0x0444,
        [Description("Beijing Sevenstar Electronics Co., Ltd.")]
        Beijing_Sevenstar_Electronics_Co_Ltd = 0x0445,
        [Description("Microscan Systems Inc.")]
        Microscan_Systems_Inc = 0x0447,
        [Description("Sensopart Industriesensorik GmbH")]
        Sensopart_Industriesensorik_GmbH = 0x0449,
        [Description("Tiefenbach Control Systems GmbH")]
        Tiefenbach_Control_Systems_GmbH = 0x044A,
        [Description("Zurich University of Applied Sciences")]
        Zurich_University_of_Applied_Sciences = 0x044C,
        [Description("Ethernet Direct")]
        Ethernet_Direct = 0x044D,
        [Description("Power Electronics S.L.")]
        Power_Electronics_SL = 0x0450,
        [Description("Renesas Electronics")]
        Renesas_Electronics = 0x0451,
        [Description("NSWCCD-SSES")]
        NSWCCD_SSES = 0x0452,
        [Description("Porter Engineering Ltd")]
        Porter_Engineering_Ltd = 0x0453,
        [Description("Meggitt Control Systems")]
        Meggitt_Control_Systems = 0x0454,
        [Description("Inductive Automation")]
        Inductive_Automation = 0x0455,
        [Description("Hitachi Industrial Equipment Systems Co. Ltd.")]
        Hitachi_Industrial_Equipment_Systems_Co_Ltd = 0x0458,
        [Description("port GmbH")]
        port_GmbH = 0x045A,
        [Description("B & PLUS")]
        B_PLUS = 0x045B,
        [Description("Graco Inc.")]
        Graco_Inc = 0x045C,
        [Description("Altera Corporation")]
        Altera_Corporation = 0x045D,
        [Description("CSE Servelec")]
        CSE_Servelec = 0x0461,
        [Description("Tetra Pak Packaging Solutions SPA")]
        Tetra_Pak_Packaging_Solutions_SPA = 0x0465,
        [Description("Racine Federated, Inc.")]
        Racine_Federated_Inc = 0x0466,
        [Description("Pureron Japan Co., Ltd.")]
        Pureron_Japan_Co_Ltd = 0x0467,
        [Description("Brother Industries, Ltd.")]
        Brother_Industries_Ltd = 0x046A,
        [Description("Leroy Automation")]
        Leroy_Automation = 0x046C,
        [Description("THK Co., Ltd.")]
        THK_Co_Ltd = 0x046E,
        [Description("TR-Electronic GmbH")]
        TR_Electronic_GmbH = 0x0471,
        [Description("ASCON TECNOLOGIC")]
        ASCON_TECNOLOGIC = 0x0472,
        /// <summary>
        /// Both the text and the identifier here contain non-ASCII letters. Writing the Description
        /// or the name to an output limited to ASCII replaces or loses those characters, so the
        /// text that comes back would no longer match the attribute or parse to this member.
        /// </summary>
        [Description("Toledo do Brasil Indústria de Balanças Ltda.")]
        Toledo_do_Brasil_Indústria_de_Balanças_Ltda = 0x0473,
        [Description("Caterpillar Global Mining Europe GmbH")]
        Caterpillar_Global_Mining_Europe_GmbH = 0x0474,
        [Description("Emerson Process Management Valve Automation")]
        Emerson_Process_Management_Valve_Automation = 0x0475,
        [Description("Matrox Electronic Systems")]
        Matrox_Electronic_Systems = 0x0478,
        [Description("AMADA MIYACHI CO., LTD.")]
        AMADA_MIYACHI_CO_LTD = 0x047B,
        [Description("Promess Incorporated")]
        Promess_Incorporated = 0x047E,
        [Description("COPA-DATA GmbH")]
        COPA_DATA_GmbH = 0x047F,
        [Description("Precision Engine Controls Corporation")]
        Precision_Engine_Controls_Corporation = 0x0480,
        [Description("Alga Automacao e Controle LTDA")]
        Alga_Automacao_e_Controle_LTDA = 0x0481,
        [Description("U.I.Lapp GmbH")]
        UILapp_GmbH = 0x0482,
        [Description("Aseptomag AG")]
        Aseptomag_AG = 0x0485,
        [Description("ARC Informatique")]
        ARC_Informatique = 0x0486,
        [Description("Kobe Steel, Ltd.")]
        Kobe_Steel_Ltd = 0x0488,
        [Description("FLIR Systems")]
        FLIR_Systems = 0x0489,
        [Description("Xcelgo A/S")]
        Xcelgo_A_S = 0x048A,
        [Description("Copalp")]
        Copalp = 0x048B,
        [Description("Zypcom, Inc.")]
        Zypcom_Inc = 0x048C,
        [Description("Swagelok Manufacturing Company, LLC")]
        Swagelok_Manufacturing_Company_LLC = 0x048D,
        [Description("Elspec")]
        Elspec = 0x048E,
        [Description("Kunbus GmbH Industrial Communication")]
        Kunbus_GmbH_Industrial_Communication = 0x0490,
        [Description("ACS Motion Control Ltd.")]
        ACS_Motion_Control_Ltd = 0x0493,
        [Description("Honda Tsushin Kogyo Co., Ltd.")]
        Honda_Tsushin_Kogyo_Co_Ltd = 0x0497,
        [Description("ADFweb.com")]
        ADFwebcom = 0x0498,
        [Description("CXR Ltd.")]
        CXR_Ltd = 0x049A,
        [Description("Vishay Nobel AB")]
        Vishay_Nobel_AB = 0x049B,
        [Description("SolaHD")]
        SolaHD = 0x049D,
        /// <summary>
        /// TypeDescriptor.GetConverter(typeof(VendorID)) returns an EnumConverter, which converts
        /// to and from member names, not Description text. Property editors or bindings that rely
        /// on that converter therefore show the identifier unless they read the attribute
        /// separately.
        /// </summary>
        [Description("Endress+Hauser")]
        EndressHauser = 0x049E,
        [Description("Bartec GmbH")]
        Bartec_GmbH = 0x049F,
        [Description("AccuSentry, Inc.")]
        AccuSentry_Inc = 0x04A1,
        [Description("Exlar Corporation")]
        Exlar_Corporation = 0x04A2,
        [Description("ILS Technology")]
        ILS_Technology = 0x04A3,
        [Description("Hermary Opto Electronics Inc.")]
        Hermary_Opto_Electronics_Inc = 0x04A7,
        [Description("Q-Lambda")]
        Q_Lambda = 0x04A8,
        [Description("VAMP Ltd")]
        VAMP_Ltd = 0x04AA,
        [Description("Anton Paar GmbH")]
        Anton_Paar_GmbH = 0x04AE,
        [Description("Zhuzhou CSR Times Electric Co., Ltd.")]
        Zhuzhou_CSR_Times_Electric_Co_Ltd = 0x04AF,
        [Description("Bonfiglioli Vectron GmbH")]
        Bonfiglioli_Vectron_GmbH = 0x04B2,
        [Description("Pivotal Systems")]
        Pivotal_Systems = 0x04B3,
        [Description("Tengen Group")]
        Tengen_Group = 0x04B7,
        [Description("OES, Inc.")]
        OES_Inc = 0x04B8,
        [Description("wenglor sensoric gmbh")]
        wenglor_sensoric_gmbh = 0x04BB,
        [Description("MK Precision Co., Ltd.")]
        MK_Precision_Co_Ltd = 0x04BD,
        [Description("Heinzmann GmbH & Co. KG")]
        Heinzmann_GmbH_Co_KG = 0x04BF,
        [Description("SMA Railway Technology GmbH")]
        SMA_Railway_Technology_GmbH = 0x04C2,
        [Description("FMS Force Measuring Systems AG")]
        FMS_Force_Measuring_Systems_AG = 0x04C3,
        [Description("MERAK SIC, SA")]
        MERAK_SIC_SA = 0x04C7,
        [Description("Rosemount Inc.")]
        Rosemount_Inc = 0x04C9,
        [Description("GEA FES, Inc.")]
        GEA_FES_Inc = 0x04CA,
        [Description("TMG Technologie und Engineering GmbH")]
        TMG_Technologie_und_Engineering_GmbH = 0x04CB,
        [Description("Tolomatic")]
        Tolomatic = 0x04CE,
        [Description("Dukane")]
        Dukane = 0x04CF,
        [Description("Elco (Tian Jin) Electronics Co., Ltd.")]
        Elco_Tian_Jin_Electronics_Co_Ltd = 0x04D0,
        [Description("Jacobs Automation")]
        Jacobs_Automation = 0x04D1,
        [Description("Noda Radio Frequency Technologies Co., Ltd.")]
        Noda_Radio_Frequency_Technologies_Co_Ltd = 0x04D2,
        [Description("MSC Tuttlingen GmbH")]
        MSC_Tuttlingen_GmbH = 0x04D3,
        [Description("Penko Engineering B.V.")]
        Penko_Engineering_BV = 0x04D8,
        [Description("Z-Tec Automation Systems Inc.")]
        Z_Tec_Automation_Systems_Inc = 0x04D9,
        [Description("ENTRON Controls LLC")]
        ENTRON_Controls_LLC = 0x04DA,
        [Description("Johannes Huebner Fabrik Elektrischer Maschinen GmbH")]
        Johannes_Huebner_Fabrik_Elektrischer_Maschinen_GmbH = 0x04DB,
        [Description("RF IDeas, Inc.")]
        RF_IDeas_Inc = 0x04DC,
        [Description("Pentronic AB")]
        Pentronic_AB = 0x04DD,
        [Description("SCA Schucker GmbH & Co. KG")]
        SCA_Schucker_GmbH_Co_KG = 0x04DE,
        [Description("TDK-Lambda")]
        TDK_Lambda = 0x04DF,
        [Description("Altronic LLC")]
        Altronic_LLC = 0x04E2,
        /// <summary>
        /// Enum.GetValues returns the values sorted by unsigned magnitude, so here it lists None
        /// first and the last-declared member last, which matches the source order. Enum.GetNames
        /// returns the same members, including None, so a list built from either needs to filter
        /// out None if only real codes are wanted.
        /// </summary>
        [Description("Siemens AG")]
        Siemens_AG = 0x04E3,
        [Description("Liebherr Transportation Systems GmbH & Co KG")]
        Liebherr_Transportation_Systems_GmbH_Co_KG = 0x04E4,
        [Description("EPDM Pty. Ltd. (Electronic Product Design & Manufacture)")]
        EPDM_Pty_Ltd_Electronic_Product_Design_Manufacture = 0x04E5,
        [Description("SKF USA Inc.")]
        SKF_USA_Inc = 0x04E6,
        [Description("LMI Technologies Inc.")]
        LMI_Technologies_Inc = 0x04E8,
        [Description("Ampcontrol Pty Ltd")]
        Ampcontrol_Pty_Ltd = 0x04E9,
        [Description("EN Technologies Inc.")]
        EN_Technologies_Inc = 0x04EB,
        [Description("CEPHALOS Automatisierung mbH")]
        CEPHALOS_Automatisierung_mbH = 0x04ED,
        [Description("Atronix Engineering, Inc.")]
        Atronix_Engineering_Inc = 0x04EE,
        [Description("Monode Pryor Traceability LLC")]
        Monode_Pryor_Traceability_LLC = 0x04EF,
        [Description("Chi Mei Electronics Co., Ltd.")]
        Chi_Mei_Electronics_Co_Ltd = 0x04F0,
        [Description("Quabbin Wire & Cable Co., Inc.")]
        Quabbin_Wire_Cable_Co_Inc = 0x04F1,
        [Description("GPSat Systems Australia")]
        GPSat_Systems_Australia = 0x04F2,
        [Description("Technologies Tru-Do inc.")]
        Technologies_Tru_Do_inc = 0x04F3,
        [Description("Beijing HORIBA METRON Instruments Co., Ltd.")]
        Beijing_HORIBA_METRON_Instruments_Co_Ltd = 0x04F4,
        [Description("Tri-Tronics Co., Inc.")]
        Tri_Tronics_Co_Inc = 0x04F5,
        [Description("Rovema GmbH")]
        Rovema_GmbH = 0x04F6,
        [Description("IEP GmbH")]
        IEP_GmbH = 0x04F8,
        [Description("Ecava")]
        Ecava = 0x04F9,
        [Description("Snap-on Specialty Tools")]
        Snap_on_Specialty_Tools = 0x04FB,
        [Description("Control Chief Corporation")]
        Control_Chief_Corporation = 0x04FD,
        [Description("OBARA (Nanjing) Machinery & Electric Co., Ltd.")]
        OBARA_Nanjing_Machinery_Electric_Co_Ltd = 0x04FF,
        [Description("Jacktek Systems Inc.")]
        Jacktek_Systems_Inc = 0x0500,
        [Description("PRIMES GmbH")]
        PRIMES_GmbH = 0x0502,
        [Description("Branson Ultrasonics")]
        Branson_Ultrasonics = 0x0503,
        [Description("DEIF A/S")]
        DEIF_A_S = 0x0504,
        /// <summary>
        /// A C# identifier cannot begin with a digit, so the leading digit of this text is spelled
        /// out as a word in the name. Code that derives a lookup key from the text by stripping
        /// punctuation would produce a string starting with a digit and never match this
        /// identifier.
        /// </summary>
        [Description("3S-Smart Software Solutions GmbH")]
        ThreeS_Smart_Software_Solutions_GmbH = 0x0505,
        [Description("Broadley-James")]
        Broadley_James = 0x0506,
        [Description("Smarteye Corporation")]
        Smarteye_Corporation = 0x0507,
        [Description("Toshiba Machine")]
        Toshiba_Machine = 0x0508,
        [Description("eWON")]
        eWON = 0x0509,
        [Description("OFS")]
        OFS = 0x050A,
        [Description("KROHNE")]
        KROHNE = 0x050B,
        [Description("General Cable Industries, Inc.")]
        General_Cable_Industries_Inc = 0x050D,
        [Description("Kistler Instrumente AG")]
        Kistler_Instrumente_AG = 0x050F,
        [Description("YJS Co., Ltd.")]
        YJS_Co_Ltd = 0x0510,
        [Description("OTO Ltd.")]
        OTO_Ltd = 0x0511,
        [Description("Suzhou Shihlin Electric & Engineering Corporation")]
        Suzhou_Shihlin_Electric_Engineering_Corporation = 0x0512,
        [Description("OBS Korea")]
        OBS_Korea = 0x0513,
        [Description("Becker Electronics GmbH")]
        Becker_Electronics_GmbH = 0x0514,
        [Description("WTW GmbH")]
        WTW_GmbH = 0x0515,
        [Description("Lenord, Bauer & Co. GmbH")]
        Lenord_Bauer_Co_GmbH = 0x0516,
        [Description("Carlo Gavazzi Controls")]
        Carlo_Gavazzi_Controls = 0x0517,
        /// <summary>
        /// DescriptionAttribute holds one fixed string per member, so the display text is the same
        /// in every culture. ToString and Enum.Parse are also culture-independent, so names,
        /// numbers and texts round-trip the same way regardless of the current culture.
        /// </summary>
        [Description("Faiveley Transport")]
        Faiveley_Transport = 0x0518,
        [Description("Jain Technology Co., Ltd.")]
        Jain_Technology_Co_Ltd = 0x0519,
        [Description("aldeDor, LLC")]
        aldeDor_LLC = 0x051A,
        [Description("Kepware Technologies")]
        Kepware_Technologies = 0x051B,
        [Description("duagon AG")]
        duagon_AG = 0x051C,
        [Description("Hangzhou Wahaha Technology Co., Ltd.")]
        Hangzhou_Wahaha_Technology_Co_Ltd = 0x051D,
        [Description("Xylem Water Solutions")]
        Xylem_Water_Solutions = 0x051E,
        [Description("Automation Professionals, LLC")]
        Automation_Professionals_LLC = 0x051F,
        [Description("Warwick Instruments")]
        Warwick_Instruments = 0x0520,
        [Description("CEIA SpA")]
        CEIA_SpA = 0x0521,
        [Description("Marine Technologies LLC")]
        Marine_Technologies_LLC = 0x0522,
        [Description("Alphagate Automatisierungstechnik GmbH")]
        Alphagate_Automatisierungstechnik_GmbH = 0x0523,
        [Description("Mecco Partners, LLC")]
        Mecco_Partners_LLC = 0x0524,
        [Description("LAP GmbH Laser Applikationen")]
        LAP_GmbH_Laser_Applikationen = 0x0525,
        [Description("ABB S.p.A. - SACE Division")]
        ABB_SpA_SACE_Division = 0x0526,
        [Description("Adullam Tech.")]
        Adullam_Tech = 0x0527,
        [Description("CTH Systems Inc.")]
        CTH_Systems_Inc = 0x0528,
        [Description("C.E. Electronics, Inc.")]
        CE_Electronics_Inc = 0x0529,
        [Description("Thermo Ramsey Inc., a part of Thermo Fisher Scientific")]
        Thermo_Ramsey_Inc_a_part_of_Thermo_Fisher_Scientific = 0x052A,
        [Description("Systeme Helmholz GmbH")]
        Systeme_Helmholz_GmbH = 0x052B,
        [Description("EUCHNER GmbH + Co. KG")]
        EUCHNER_GmbH_Co_KG = 0x052C,
        [Description("AMK GmbH & Co. KG")]
        AMK_GmbH_Co_KG = 0x052D,
        [Description("Badger Meter")]
        Badger_Meter = 0x052E,
        [Description("Canrig Drilling Technologies, Ltd.")]
        Canrig_Drilling_Technologies_Ltd = 0x052F,
        /// <summary>
        /// Many texts contain commas, as this one does, so writing a Description unquoted into
        /// comma-separated output splits one entry across several columns. The identifiers contain
        /// no commas, because underscores replace the text's punctuation.
        /// </summary>
        [Description("Fisher-Rosemount Systems, Inc. doing business as Process Systems & Solutions")]
        Fisher_Rosemount_Systems_Inc_doing_business_as_Process_Systems_Solutions = 0x0530,
        [Description("LJU Automatisierungstechnik GmbH")]
        LJU_Automatisierungstechnik_GmbH = 0x0531,
        [Description("Fairbanks Scales, Inc.")]
        Fairbanks_Scales_Inc = 0x0532,
        [Description("Imperx, Inc.")]
        Imperx_Inc = 0x0533,
        [Description("FRONIUS International GmbH")]
        FRONIUS_International_GmbH = 0x0534,
        [Description("Hoffman Enclosures")]
        Hoffman_Enclosures = 0x0535,
        [Description("Elecsys Corporation")]
        Elecsys_Corporation = 0x0536,
        [Description("New Age Micro")]
        New_Age_Micro = 0x0537,
        [Description("RACO Manufacturing and Engineering")]
        RACO_Manufacturing_and_Engineering = 0x0538,
        [Description("Hein Lanz Industrial Tech.")]
        Hein_Lanz_Industrial_Tech = 0x0539,
        [Description("Codenomicon")]
        Codenomicon = 0x053A,
        [Description("SABO Elektronik GmbH")]
        SABO_Elektronik_GmbH = 0x053B,
        [Description("Acrel Co., Ltd.")]
        Acrel_Co_Ltd = 0x053C,
        [Description("Sensirion AG")]
        Sensirion_AG = 0x053D,
        [Description("SIKO GmbH")]
        SIKO_GmbH = 0x053E,
        [Description("embico GmbH")]
        embico_GmbH = 0x053F,
        [Description("GRUNDFOS")]
        GRUNDFOS = 0x0540,
        [Description("Manufacturing Technology, Inc.")]
        Manufacturing_Technology_Inc = 0x0541,
        [Description("Beijer Electronics Products AB")]
        Beijer_Electronics_Products_AB = 0x0542,
        [Description("Digital Arts Sales Corporation")]
        Digital_Arts_Sales_Corporation = 0x0543,
        [Description("AIMCO")]
        AIMCO = 0x0544,
        [Description("KWANGIL ELECTRIC WIRE CO., LTD.")]
        KWANGIL_ELECTRIC_WIRE_CO_LTD = 0x0545,
        [Description("Coval S.A.S.")]
        Coval_SAS = 0x0546,
        [Description("Powell Industries")]
        Powell_Industries = 0x0547,
        /// <summary>
        /// A new entry belongs at its place in value order, with its own Description. The compiler
        /// rejects a repeated name but accepts a repeated value, creating an alias; with an alias,
        /// ToString returns one of the names for that value and which one is not specified, and
        /// reflection finds two fields with possibly different texts.
        /// </summary>
        [Description("Broadcom Corporation")]
        Broadcom_Corporation = 0x0548,
        [Description("IPDisplays")]
        IPDisplays = 0x0549,
        [Description("SCAIME SAS")]
        SCAIME_SAS = 0x054A,
        [Description("Metal Work SpA")]
        Metal_Work_SpA = 0x054B,
        [Description("Telsonic AG")]
        Telsonic_AG = 0x054C,
        [Description("Shanghai Huajian Electric Power Equipment Co., Ltd.")]
        Shanghai_Huajian_Electric_Power_Equipment_Co_Ltd = 0x054D,
        [Description("Hauch & Bach ApS")]
        Hauch_Bach_ApS = 0x054E,
        [Description("Pago AG")]
        Pago_AG = 0x054F,
        [Description("ULTIMATE Europe Transportation Equipment GmbH")]
        ULTIMATE_Europe_Transportation_Equipment_GmbH = 0x0550,
        [Description("Toyo Electronics Corporation")]
        Toyo_Electronics_Corporation = 0x0551,
        [Description("Enovation Controls")]
        Enovation_Controls = 0x0552,
        [Description("Lake Cable LLC")]
        Lake_Cable_LLC = 0x0553,
        [Description("HB-Softsolution")]
        HB_Softsolution = 0x0554,
        [Description("U-System Co., Ltd.")]
        U_System_Co_Ltd = 0x0555,
        [Description("Doosan Heavy Industrial & Construction Co., Ltd.")]
        Doosan_Heavy_Industrial_Construction_Co_Ltd = 0x0556,
        [Description("Laird")]
        Laird = 0x0557,
        [Description("Nanotec Electronic GmbH & Co. KG")]
        Nanotec_Electronic_GmbH_Co_KG = 0x0558,
        [Description("SAMWON ACT Co., Ltd.")]
        SAMWON_ACT_Co_Ltd = 0x0559,
        [Description("Aparian Inc.")]
        Aparian_Inc = 0x055A,
        [Description("Cosys Inc.")]
        Cosys_Inc = 0x055B,
        [Description("Insight Automation Inc.")]
        Insight_Automation_Inc = 0x055C,
        [Description("Ultra Electronics, 3eTI")]
        Ultra_Electronics_3eTI = 0x055D,
        [Description("FASTECH")]
        FASTECH = 0x055E,
        [Description("K.A. Schmersal GmbH & Co. KG")]
        KA_Schmersal_GmbH_Co_KG = 0x055F,
        [Description("SST Automation")]
        SST_Automation = 0x0560,
        [Description("Chromalox")]
        Chromalox = 0x0561,
        /// <summary>
        /// 0x0562 is 1378, the highest value declared; any larger code cast from a ushort is a
        /// valid VendorID with no name or Description. The trailing comma after this member is
        /// legal in C#, so an entry appended below it needs no change to this line.
        /// </summary>
        [Description("SEIDENSHA ELECTRONICS CO., LTD")]
        SEIDENSHA_ELECTRONICS_CO_LTD = 0x0562,
    }
}
