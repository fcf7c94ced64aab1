/*
 * Holds fixed integer addresses for drive parameters, grouped by the block headings into basic
 * function, servo and motor control, velocity, cam, torque, status, motor, tuning, homing and
 * indexing sections. Every member is a const int, so nothing here runs; callers only read values
 * as K3ModbusAdrTable.name. Many entries sit one apart. Where the next entry is two or more
 * higher, the addresses in between carry no name in this table. The indexing section lays out
 * seven tables of 64 entries, and each entry's address follows from that table's base plus its
 * index times a stride of one or two.
 */
namespace Kinetix3_Configuration_Wizard
{
    /// <summary>
    /// The abstract class has no access modifier, so it is internal to its assembly, and it holds
    /// no instance state. C# substitutes const values into each use when that code is compiled.
    /// Editing a number here therefore changes the address that code uses only once that code is
    /// rebuilt. Every name maps to exactly one number, but the compiler does not stop two names
    /// from sharing a value, so a new entry must be checked against the existing numbers by hand.
    /// </summary>
    abstract class K3ModbusAdrTable
    {

        #region Motion Page
        /***********************************/
        /*  Basic Function   -- 3 ~ 49     */
        /***********************************/

        public const int m_motorBasicModesAdr           = 3;
        /// <summary>
        /// The basic function block starts at 3 and runs with no holes through 10, so each of these
        /// eight names has exactly one address before the next name begins. A value that needed two
        /// addresses could not sit anywhere in 3 to 9 without overlapping the next name.
        /// </summary>
        public const int m_autotuningFuncAdr            = 4;
        public const int m_ratioAdr                     = 5;
        public const int m_auxiliaryFuncSel1Adr         = 6;
        public const int m_auxiliaryFuncSel2Adr         = 7;
        public const int m_driveAddressAdr              = 8;
        public const int m_passwordAdr                  = 9;
        public const int m_baudRateAdr                  = 10;

        /// <summary>
        /// This name lacks the Adr suffix its neighbours carry, but it is used the same way. The
        /// next named address is 23, so 11 through 22 (twelve addresses) lie between this entry and
        /// the digital output entry, and nothing else here claims them.
        /// </summary>
        public const int m_digitalInput                 = 11;

        /// <summary>
        /// The next name is at 33, so 23 through 32 (ten addresses) follow this entry before the
        /// input function control address. This is two fewer than the twelve that follow the
        /// digital input entry at 11.
        /// </summary>
        public const int m_digitalOutput                = 23;

        /// <summary>
        /// These two addresses, 33 and 34, end the basic function block. Nothing else in this table
        /// is numbered from 35 to 99, and the servo block resumes at 100.
        /// </summary>
        public const int m_inFunCtrlAdr                 = 33;
        public const int m_operationModeAdr             = 34;


        /***********************************/
        /* Servo and Motor Control -- 100~199*/
        /***********************************/

        public const int m_VelRegRespLevelAdr           = 100;
        /// <summary>
        /// The servo and motor control block runs from 100 through 142 with every step one apart,
        /// 43 names in all. So every address in that span is taken, and a new entry here would need
        /// a number above 142 or would collide with an existing one.
        /// </summary>
        public const int m_SystemGainAdr                = 101;
        public const int m_MainPAdr                     = 102;
        public const int m_MainIGainAdr                 = 103;
        public const int m_MainDerivativeGainAdr        = 104;
        public const int m_ErrorFiltBandWAdr            = 105;
        public const int m_MainKpAdr                    = 106;
        public const int m_CurLPassFiltBandWAdr         = 107;
        public const int m_VelLPassFiltBandWAdr         = 108;
        public const int m_PosLPassFiltBandWAdr         = 109;
        /// <summary>
        /// The two frequency filter groups are not the same shape. The first has two addresses
        /// (110, 111) and the second has three (112 to 114), so an address in the second group
        /// cannot be found by adding a fixed offset to the first.
        /// </summary>
        public const int m_1stResFrqSupFilterAdr        = 110;
        public const int m_1stResFrqSupFiWdAdr          = 111;
        public const int m_2ndResFrqSupFilterAdr        = 112;
        public const int m_2ndResFrqSupFiWdAdr          = 113;
        public const int m_2ndResFrqSupFiDeAdr          = 114;
        public const int m_MainKffAdr                   = 115;
        public const int m_MainKffLossAdr               = 116;
        public const int m_MainIModeAdr                 = 117;
        public const int m_mainIGainDisThAdr            = 118;
        public const int m_PosHiErOutOffsetAdr          = 119;
        public const int m_PosRegHiErThreAdr            = 120;
        public const int m_mainGainAdr                  = 121;
        public const int m_onlineVibModeAdr             = 122;
        public const int m_velRegConfigAdr              = 123;
        public const int m_delayTimeGainSwAdr           = 124;
        public const int m_levelGainSwAdr               = 125;
        public const int m_hysteresisGainSwAdr          = 126;
        public const int m_posGainSwTimeAdr             = 127;

        public const int m_2ndRegGainPAdr               = 128;
        public const int m_2ndIGainAdr                  = 129;
        public const int m_2ndRegKpAdr                  = 130;
        public const int m_2ndLowPassFBWIRegAdr         = 131;
        public const int m_2ndLowPassFBWVRegAdr         = 132;
        public const int m_3rdRegGainPAdr               = 133;
        public const int m_3rdIGainAdr                  = 134;
        public const int m_3rdRegKpAdr                  = 135;
        public const int m_3rdLowPassFBWIRegAdr         = 136;
        public const int m_3rdLowPassFBWVRegAdr         = 137;
        public const int m_4thRegGainPAdr               = 138;
        public const int m_4thIGainAdr                  = 139;
        public const int m_4thRegKpAdr                  = 140;
        public const int m_4thLowPassFBWIRegAdr         = 141;
        /// <summary>
        /// 142 is the last servo block address. The block heading allows up to 199, but nothing in
        /// this table is numbered from 143 to 199.
        /// </summary>
        public const int m_4thLowPassFBWVRegAdr         = 142;

        /***********************************/
        /*       Velocity Mode -- 200~299  */
        /***********************************/

        public const int m_velocityScaleAdr             = 200;
        /// <summary>
        /// The velocity block starts at 200 on the line above. The scale and command sit one apart
        /// at 200 and 201. The acceleration, deceleration and S-curve entries that follow step by
        /// two.
        /// </summary>
        public const int m_velocityCmdAdr               = 201;
        /// <summary>
        /// Acceleration at 202 and deceleration at 204 leave 203 and 205 unnamed. So each of these
        /// entries can span two addresses without reaching the next name. The S-curve entry at 206
        /// is followed directly by preset velocity 1 at 207, so it has only one address.
        /// </summary>
        public const int m_accelerationAdr              = 202;
        public const int m_decelerationAdr              = 204;
        public const int m_sCurveTimeAdr                = 206;
        /// <summary>
        /// Preset velocities are numbered from 1, not 0. Preset k sits at 206 + k, so preset 1 is
        /// 207, preset 5 is 211 and preset 7 is 213. There are exactly seven, and the manual limit
        /// follows directly at 214.
        /// </summary>
        public const int m_presetVel1Adr                = 207;
        public const int m_presetVel2Adr                = 208;
        public const int m_presetVel3Adr                = 209;
        public const int m_presetVel4Adr                = 210;
        public const int m_presetVel5Adr                = 211;
        public const int m_presetVel6Adr                = 212;
        public const int m_presetVel7Adr                = 213;
        public const int m_manualVelLimitAdr            = 214;
        /// <summary>
        /// 215 is the last velocity block address. Nothing here is numbered from 216 to 299, the
        /// range the block heading reserves.
        /// </summary>
        public const int m_velLimitModeAdr              = 215;


        /***********************************/
        /*          CAM Mode -- 300~399    */
        /***********************************/

        public const int m_followerAdr                  = 300;
        /// <summary>
        /// The cam block starts at 300. The two numerator and denominator pairs sit at 301/302 and
        /// 305/306, four apart, with the two count entries at 303 and 304 between them.
        /// </summary>
        public const int m_1stGearRatioNumeAdr          = 301;
        public const int m_1stGearRatioDenoAdr          = 302;
        public const int m_outputCountsAdr              = 303;
        public const int m_motorCountsAdr               = 304;
        public const int m_2ndGearRatioNumeAdr          = 305;
        public const int m_2ndGearRatioDenoAdr          = 306;
        /// <summary>
        /// 307 has no name, so this filter entry sits two above the second denominator at 306.
        /// Counting cam addresses one by one from 300 therefore goes wrong from 307 on.
        /// </summary>
        public const int m_diFiltCutOffFreqAdr          = 308;


        /***********************************/
        /*      Torque Mode -- 400~499     */
        /***********************************/

        public const int m_currentScaleAdr              = 400;
        /// <summary>
        /// The torque block runs 400 through 406 with no holes. The four limits alternate: each
        /// positive entry is at an odd address (401, 403) and its negative partner is one above it
        /// (402, 404).
        /// </summary>
        public const int m_posInternalAdr               = 401;
        public const int m_negInternalAdr               = 402;
        public const int m_posExternalAdr               = 403;
        public const int m_negExternalAdr               = 404;
        public const int m_maxStoppingCurAdr            = 405;
        /// <summary>
        /// 406 closes the torque block. Nothing in this table is numbered from 407 to 499.
        /// </summary>
        public const int m_initCurBiasdeAdr             = 406;

        /*******************************************/
        /*          Status and Fault  -- 500~599   */
        /*******************************************/

        public const int m_inPosSizeAdr                 = 500;
        /// <summary>
        /// The status block starts at 500, and this entry sits at 502. 501 has no name, so the
        /// entry at 500 can span two addresses before this one begins.
        /// </summary>
        public const int m_nearPosSizeAdr               = 502;
        public const int m_speedWindowAdr               = 503;
        public const int m_upToSpeedAdr                 = 504;
        public const int m_zeroClampAdr                 = 505;
        public const int m_brakInactiveDelayAdr         = 506; 
        /// <summary>
        /// 503 through 510 run one apart, eight names with no holes. Each of them therefore has a
        /// single address before the next name.
        /// </summary>
        public const int m_disableDelayAdr              = 507;
        public const int m_brakActiveDelayAdr           = 508;
        public const int m_brakingAppSpeedAdr           = 509;
        public const int m_followingErrLimitAdr         = 510;
        /// <summary>
        /// The following error entry at 510 is followed by 513, so 511 and 512 are unnamed. The
        /// entry at 510 can span up to three addresses without touching this one.
        /// </summary>
        public const int m_ACLineLossDelayAdr           = 513;
        /// <summary>
        /// The two signal entries are one apart (514, 515), but the two scale entries after them
        /// are two apart (516, 518). So signal n is 513 + n and scale n is 514 + 2n; for example,
        /// scale 2 is 514 + 4 = 518.
        /// </summary>
        public const int m_signal1Adr                   = 514;
        public const int m_signal2Adr                   = 515;
        public const int m_scale1Adr                    = 516;
        public const int m_scale2Adr                    = 518;

        /// <summary>
        /// These two values sit under the status heading but continue the run that ends at 1037
        /// with m_WarningErrorAdr. Together with the tuning block entries at 1033 to 1037, they
        /// form one unbroken stretch from 1033 to 1039.
        /// </summary>
        public const int m_velCmdOffsetAdr              = 1038;
        public const int m_curCmdOffsetAdr              = 1039;

        /*************************************/
        /*      Motor Parameters -- 800~899  */
        /*************************************/

        public const int m_motorFlagAdr                     = 800;
        /// <summary>
        /// The motor block starts at 800. It runs one apart through 810, then leaves single unnamed
        /// addresses after 810, 813, 817 and 820. From 825 it steps by two, so reading it as a
        /// plain one-apart sequence gives the wrong address from 811 onward.
        /// </summary>
        public const int m_motorTypeAdr                     = 801;
        public const int m_resistanceAdr                    = 802;
        public const int m_inductanceAdr                    = 803;
        public const int m_intermittentCurAdr               = 804;
        public const int m_continuousCurAdr                 = 805;
        public const int m_ratedVoltAdr                     = 806;
        public const int m_encoderTypeAdr                   = 807;
        public const int m_hallInOffsetAdr                  = 808; 
        public const int m_torqueConstantAdr                = 809;
        /// <summary>
        /// 811 has no name, so the entry at 810 can span two addresses, and the poles entry lands
        /// at 812 rather than 811.
        /// </summary>
        public const int m_inertiatAdr                      = 810;
        public const int m_polesRevAdr                      = 812;
        /// <summary>
        /// 814 has no name, so this entry at 813 can span two addresses before the speed entry at
        /// 815.
        /// </summary>
        public const int m_linesRevolutionAdr               = 813;
        public const int m_maxRotarySpeedAdr                = 815;
        public const int m_forceConstantAdr                 = 816;
        /// <summary>
        /// 818 has no name, so this entry at 817 can span two addresses, and the next entry starts
        /// at 819.
        /// </summary>
        public const int m_massAdr                          = 817;
        public const int m_elecCycleAdr                     = 819;
        /// <summary>
        /// 821 has no name, so this entry at 820 can span two addresses before the linear speed
        /// entry at 822.
        /// </summary>
        public const int m_linesMeterAdr                    = 820;
        public const int m_maxLinearSpeedAdr                = 822;
        public const int m_swProtectionAdr                  = 823;
        public const int m_integralThermAdr                 = 824;
        /// <summary>
        /// From 825 to 833 the entries step by two: 825, 827, 829 and 831 are each followed by an
        /// unnamed address. Entry k of these four sits at 825 + 2k for k from 0 to 3, so the last
        /// is 831 and commutation type follows at 833.
        /// </summary>
        public const int m_rthWeAdr                         = 825;
        public const int m_cthWeAdr                         = 827;
        public const int m_rthWaAdr                         = 829;
        public const int m_cthWaAdr                         = 831;
        public const int m_commutationTypeAdr               = 833; 
        public const int m_sinusoidStartupAdr               = 834;
        /// <summary>
        /// After 835, the next named address is 858, so 836 through 857 (22 addresses) carry no
        /// name in this table. The motor model entry at 858 and the drive name at 874 are then 16
        /// apart.
        /// </summary>
        public const int m_integralLimitsAdr                = 835;
        public const int m_motorModelAdr                    = 858;
        /// <summary>
        /// The drive name at 874 is followed by the first scaling entry at 890, leaving 875 through
        /// 889 unnamed. So 16 addresses, from 874 to 889, lie between this name and the next.
        /// </summary>
        public const int m_driveNameAdr                     = 874;

        /// <summary>
        /// The three scaling pairs repeat at a stride of twelve: pair k has its data at 890 + 12k
        /// and its label four above that. For k = 2 this gives 914 and 918, the acceleration pair.
        /// These names lack the Adr suffix but are used like the rest.
        /// </summary>
        public const int m_posScalingData                   = 890;
        public const int m_posScalingLabel                  = 894;

        public const int m_velScalingData                   = 902;
        /// <summary>
        /// The velocity label at 906 is eight below the acceleration data at 914, the same spacing
        /// as between the position label at 894 and the velocity data at 902.
        /// </summary>
        public const int m_velScalingLabel                  = 906;

        public const int m_aclScalingData                   = 914;
        public const int m_aclScalingLabel                  = 918;

        /// <summary>
        /// The display unit address sits 40 above the last scaling label at 918. It is the highest
        /// address in the motor block.
        /// </summary>
        public const int m_displayUnitAdr                   = 958;        

        /*************************************/
        /*      Tuning Functions -- 1000~1099*/
        /*************************************/

        public const int m_TATAdr                           = 1000;
        /// <summary>
        /// The tuning block starts at 1000. This status entry at 1001 is followed by 1004, so 1002
        /// and 1003 are unnamed. 1007, between the index function at 1006 and the first monitor
        /// select at 1008, is also unnamed.
        /// </summary>
        public const int m_TATStatusAdr                     = 1001;
        public const int m_otherFunctionsAdr                = 1004;
        public const int m_otherFuncStatusAdr               = 1005;
        public const int m_indexFunctionAdr                 = 1006;
        /// <summary>
        /// The five monitor selects are one apart, but the five values step by two. Select k is
        /// 1007 + k and value k is 1011 + 2k. For k = 3 this gives select 1010 and value 1017, and
        /// for k = 5 it gives 1012 and 1021, matching the constants.
        /// </summary>
        public const int m_monitorVarSelect1Adr             = 1008;
        public const int m_monitorVarSelect2Adr             = 1009;
        public const int m_monitorVarSelect3Adr             = 1010;
        public const int m_monitorVarSelect4Adr             = 1011;
        public const int m_monitorVarSelect5Adr             = 1012;
        public const int m_monitorVarValue1Adr              = 1013; 
        public const int m_monitorVarValue2Adr              = 1015;
        public const int m_monitorVarValue3Adr              = 1017;
        public const int m_monitorVarValue4Adr              = 1019;
        public const int m_monitorVarValue5Adr              = 1021;
        /// <summary>
        /// After monitor value 5 at 1021, nothing is named until this entry at 1031. 1032 is also
        /// unnamed, and the servo on/off entry follows at 1033.
        /// </summary>
        public const int m_nvStorageSaveAdr                 = 1031;

        /// <summary>
        /// 1033 through 1037 run one apart and continue without a break into the two offset entries
        /// at 1038 and 1039 listed under the status heading. That makes seven consecutive addresses
        /// from 1033.
        /// </summary>
        public const int m_ServoOnOffAdr                    = 1033;
        public const int m_CommLogicCommandAdr              = 1034;
        public const int m_JogFlagAdr                       = 1035;
        public const int m_CurOpModeAdr                     = 1036;
        public const int m_WarningErrorAdr                  = 1037;

        #endregion        
              

        #region Home Page

        /**************************************/
        /*         Homing -- 5200~5299        */
        /**************************************/

        public const int m_homeTypeAdr                      = 5200;
        /// <summary>
        /// The homing block starts at 5200. 5200 through 5204 are consecutive, then the entries at
        /// 5204, 5206, 5209 and 5211 are each followed by an unnamed address (5205, 5207, 5210,
        /// 5212). So the spacing is irregular and must be read per entry.
        /// </summary>
        public const int m_autoStartHomingEnAdr             = 5201;
        public const int m_homingVelocityAdr                = 5202;
        public const int m_creepVelocityAdr                 = 5203;
        public const int m_homingAccelDecelAdr              = 5204;
        public const int m_offsetMoveDistAdr                = 5206;
        public const int m_homeSensPolarityAdr              = 5208;
        public const int m_homePositionAdr                  = 5209;
        /// <summary>
        /// This entry at 5211 is followed by an unnamed 5212, so it can span two addresses. The
        /// home current entry follows at 5213.
        /// </summary>
        public const int m_mDisAfterHSensAdr                = 5211;
        public const int m_homeCurrentAdr                   = 5213;
        public const int m_homeCurrentTimeAdr               = 5214;
        public const int m_homingTimeOutAdr                 = 5215;
        /// <summary>
        /// 5216 is the last homing address. Nothing is named from 5217 to 5299, the range the block
        /// heading reserves.
        /// </summary>
        public const int m_stopHomeDecelAdr                 = 5216;

        #endregion

        #region Indexing Page

        /**************************************/
        /*      Indexer -- 5000~5011          */
        /*                 5400 ~ 5463        */
        /*                 5800 ~ 5926        */
        /*                 6400 ~ 6463        */
        /*                 6600 ~ 6663        */
        /*                 7000 ~ 7126        */
        /*                 7200 ~ 7326        */
        /*                 7400 ~ 7463        */
        /**************************************/



        #region Indexing basic parameters

        public const int m_autoStIndexAdr                   = 5000;
        /// <summary>
        /// The indexing basic block starts at 5000. This entry is at 5001, and 5002 is unnamed. The
        /// deceleration distances at 5003 and 5005 step by two, and so do the software limits at
        /// 5008 and 5010, with the enable flag alone at 5007.
        /// </summary>
        public const int m_abortIndexDecAdr                 = 5001;

        public const int m_posDeceDistanceAdr               = 5003;
        public const int m_negDeceDistanceAdr               = 5005;
        public const int m_enableSWLimitsAdr                = 5007;
        public const int m_posSWLimitAdr                    = 5008;
        /// <summary>
        /// 5010 is the last name in the basic indexing block. The heading's range reaches 5011, one
        /// past it, which leaves room for this entry to span two addresses.
        /// </summary>
        public const int m_negSWLimitAdr                    = 5010;

        #endregion

        #region Indexing options
        /// <summary>
        /// Index option n sits at 5400 + n for n from 0 to 63. For example, option 37 is 5437 and
        /// option 63 is 5463, the end of the range in the indexing heading.
        /// </summary>
        public const int m_IndexingOption0Adr               = 5400;
        public const int m_IndexingOption1Adr               = 5401;
        public const int m_IndexingOption2Adr               = 5402;
        public const int m_IndexingOption3Adr               = 5403;
        public const int m_IndexingOption4Adr               = 5404;
        public const int m_IndexingOption5Adr               = 5405;
        public const int m_IndexingOption6Adr               = 5406;
        public const int m_IndexingOption7Adr               = 5407;
        public const int m_IndexingOption8Adr               = 5408;
        public const int m_IndexingOption9Adr               = 5409;
        public const int m_IndexingOption10Adr              = 5410;
        public const int m_IndexingOption11Adr              = 5411;
        public const int m_IndexingOption12Adr              = 5412;
        public const int m_IndexingOption13Adr              = 5413;
        public const int m_IndexingOption14Adr              = 5414;
        public const int m_IndexingOption15Adr              = 5415;
        public const int m_IndexingOption16Adr              = 5416;
        public const int m_IndexingOption17Adr              = 5417;
        public const int m_IndexingOption18Adr              = 5418;
        public const int m_IndexingOption19Adr              = 5419;
        public const int m_IndexingOption20Adr              = 5420;
        public const int m_IndexingOption21Adr              = 5421;
        public const int m_IndexingOption22Adr              = 5422;
        public const int m_IndexingOption23Adr              = 5423;
        public const int m_IndexingOption24Adr              = 5424;
        public const int m_IndexingOption25Adr              = 5425;
        public const int m_IndexingOption26Adr              = 5426;
        public const int m_IndexingOption27Adr              = 5427;
        public const int m_IndexingOption28Adr              = 5428;
        public const int m_IndexingOption29Adr              = 5429;
        public const int m_IndexingOption30Adr              = 5430;
        public const int m_IndexingOption31Adr              = 5431;
        public const int m_IndexingOption32Adr              = 5432;
        public const int m_IndexingOption33Adr              = 5433;
        public const int m_IndexingOption34Adr              = 5434;
        public const int m_IndexingOption35Adr              = 5435;
        public const int m_IndexingOption36Adr              = 5436;
        public const int m_IndexingOption37Adr              = 5437;
        public const int m_IndexingOption38Adr              = 5438;
        public const int m_IndexingOption39Adr              = 5439;
        public const int m_IndexingOption40Adr              = 5440;
        public const int m_IndexingOption41Adr              = 5441;
        public const int m_IndexingOption42Adr              = 5442;
        public const int m_IndexingOption43Adr              = 5443;
        public const int m_IndexingOption44Adr              = 5444;
        public const int m_IndexingOption45Adr              = 5445;
        public const int m_IndexingOption46Adr              = 5446;
        public const int m_IndexingOption47Adr              = 5447;
        public const int m_IndexingOption48Adr              = 5448;
        public const int m_IndexingOption49Adr              = 5449;
        public const int m_IndexingOption50Adr              = 5450;
        public const int m_IndexingOption51Adr              = 5451;
        public const int m_IndexingOption52Adr              = 5452;
        public const int m_IndexingOption53Adr              = 5453;
        public const int m_IndexingOption54Adr              = 5454;
        public const int m_IndexingOption55Adr              = 5455;
        public const int m_IndexingOption56Adr              = 5456;
        public const int m_IndexingOption57Adr              = 5457;
        public const int m_IndexingOption58Adr              = 5458;
        public const int m_IndexingOption59Adr              = 5459;
        public const int m_IndexingOption60Adr              = 5460;
        public const int m_IndexingOption61Adr              = 5461;
        public const int m_IndexingOption62Adr              = 5462;
        /// <summary>
        /// Option 63 is the last entry. Nothing in this table is numbered from 5464 to 5799, where
        /// the distance table begins.
        /// </summary>
        public const int m_IndexingOption63Adr              = 5463;

        #endregion

        #region Indexing distance

        /// <summary>
        /// Index distances step by two: distance n sits at 5800 + 2n. For example, distance 10 is
        /// 5800 + 20 = 5820 and distance 63 is 5926. Computing these as base plus n, as the
        /// one-apart tables allow, would land on the unnamed odd addresses.
        /// </summary>
        public const int m_IndexingDist0Adr                 = 5800;
        public const int m_IndexingDist1Adr                 = 5802;
        public const int m_IndexingDist2Adr                 = 5804;
        public const int m_IndexingDist3Adr                 = 5806;
        public const int m_IndexingDist4Adr                 = 5808;
        public const int m_IndexingDist5Adr                 = 5810;
        public const int m_IndexingDist6Adr                 = 5812;
        public const int m_IndexingDist7Adr                 = 5814;
        public const int m_IndexingDist8Adr                 = 5816;
        public const int m_IndexingDist9Adr                 = 5818;
        public const int m_IndexingDist10Adr                = 5820;
        public const int m_IndexingDist11Adr                = 5822;
        public const int m_IndexingDist12Adr                = 5824;
        public const int m_IndexingDist13Adr                = 5826;
        public const int m_IndexingDist14Adr                = 5828;
        public const int m_IndexingDist15Adr                = 5830;
        public const int m_IndexingDist16Adr                = 5832;
        public const int m_IndexingDist17Adr                = 5834;
        public const int m_IndexingDist18Adr                = 5836;
        public const int m_IndexingDist19Adr                = 5838;
        public const int m_IndexingDist20Adr                = 5840;
        public const int m_IndexingDist21Adr                = 5842;
        public const int m_IndexingDist22Adr                = 5844;
        public const int m_IndexingDist23Adr                = 5846;
        public const int m_IndexingDist24Adr                = 5848;
        public const int m_IndexingDist25Adr                = 5850;
        public const int m_IndexingDist26Adr                = 5852;
        public const int m_IndexingDist27Adr                = 5854;
        public const int m_IndexingDist28Adr                = 5856;
        public const int m_IndexingDist29Adr                = 5858;
        public const int m_IndexingDist30Adr                = 5860;
        public const int m_IndexingDist31Adr                = 5862;
        /// <summary>
        /// Distance 32 sits at 5800 + 64 = 5864, halfway through the table by entry count, although
        /// 5864 lies 64 addresses in from the base.
        /// </summary>
        public const int m_IndexingDist32Adr                = 5864;
        public const int m_IndexingDist33Adr                = 5866;
        public const int m_IndexingDist34Adr                = 5868;
        public const int m_IndexingDist35Adr                = 5870;
        public const int m_IndexingDist36Adr                = 5872;
        public const int m_IndexingDist37Adr                = 5874;
        public const int m_IndexingDist38Adr                = 5876;
        public const int m_IndexingDist39Adr                = 5878;
        public const int m_IndexingDist40Adr                = 5880;
        public const int m_IndexingDist41Adr                = 5882;
        public const int m_IndexingDist42Adr                = 5884;
        public const int m_IndexingDist43Adr                = 5886;
        public const int m_IndexingDist44Adr                = 5888;
        public const int m_IndexingDist45Adr                = 5890;
        public const int m_IndexingDist46Adr                = 5892;
        public const int m_IndexingDist47Adr                = 5894;
        public const int m_IndexingDist48Adr                = 5896;
        public const int m_IndexingDist49Adr                = 5898;
        public const int m_IndexingDist50Adr                = 5900;
        public const int m_IndexingDist51Adr                = 5902;
        public const int m_IndexingDist52Adr                = 5904;
        public const int m_IndexingDist53Adr                = 5906;
        public const int m_IndexingDist54Adr                = 5908;
        public const int m_IndexingDist55Adr                = 5910;
        public const int m_IndexingDist56Adr                = 5912;
        public const int m_IndexingDist57Adr                = 5914;
        public const int m_IndexingDist58Adr                = 5916;
        public const int m_IndexingDist59Adr                = 5918;
        public const int m_IndexingDist60Adr                = 5920;
        public const int m_IndexingDist61Adr                = 5922;
        public const int m_IndexingDist62Adr                = 5924;
        public const int m_IndexingDist63Adr                = 5926;

        #endregion

        #region Indexing dwell time

        /// <summary>
        /// Dwell entries are one apart: dwell n sits at 6400 + n, so dwell 20 is 6420 and dwell 63
        /// is 6463.
        /// </summary>
        public const int m_IndexingDwell0Adr                = 6400;
        public const int m_IndexingDwell1Adr                = 6401;
        public const int m_IndexingDwell2Adr                = 6402;
        public const int m_IndexingDwell3Adr                = 6403;
        public const int m_IndexingDwell4Adr                = 6404;
        public const int m_IndexingDwell5Adr                = 6405;
        public const int m_IndexingDwell6Adr                = 6406;
        public const int m_IndexingDwell7Adr                = 6407;
        public const int m_IndexingDwell8Adr                = 6408;
        public const int m_IndexingDwell9Adr                = 6409;
        public const int m_IndexingDwell10Adr               = 6410;
        public const int m_IndexingDwell11Adr               = 6411;
        public const int m_IndexingDwell12Adr               = 6412;
        public const int m_IndexingDwell13Adr               = 6413;
        public const int m_IndexingDwell14Adr               = 6414;
        public const int m_IndexingDwell15Adr               = 6415;
        public const int m_IndexingDwell16Adr               = 6416;
        public const int m_IndexingDwell17Adr               = 6417;
        public const int m_IndexingDwell18Adr               = 6418;
        public const int m_IndexingDwell19Adr               = 6419;
        public const int m_IndexingDwell20Adr               = 6420;
        public const int m_IndexingDwell21Adr               = 6421;
        public const int m_IndexingDwell22Adr               = 6422;
        public const int m_IndexingDwell23Adr               = 6423;
        public const int m_IndexingDwell24Adr               = 6424;
        public const int m_IndexingDwell25Adr               = 6425;
        public const int m_IndexingDwell26Adr               = 6426;
        public const int m_IndexingDwell27Adr               = 6427;
        public const int m_IndexingDwell28Adr               = 6428;
        public const int m_IndexingDwell29Adr               = 6429;
        public const int m_IndexingDwell30Adr               = 6430;
        public const int m_IndexingDwell31Adr               = 6431;
        public const int m_IndexingDwell32Adr               = 6432;
        public const int m_IndexingDwell33Adr               = 6433;
        public const int m_IndexingDwell34Adr               = 6434;
        public const int m_IndexingDwell35Adr               = 6435;
        public const int m_IndexingDwell36Adr               = 6436;
        public const int m_IndexingDwell37Adr               = 6437;
        public const int m_IndexingDwell38Adr               = 6438;
        public const int m_IndexingDwell39Adr               = 6439;
        public const int m_IndexingDwell40Adr               = 6440;
        public const int m_IndexingDwell41Adr               = 6441;
        public const int m_IndexingDwell42Adr               = 6442;
        public const int m_IndexingDwell43Adr               = 6443;
        public const int m_IndexingDwell44Adr               = 6444;
        public const int m_IndexingDwell45Adr               = 6445;
        public const int m_IndexingDwell46Adr               = 6446;
        public const int m_IndexingDwell47Adr               = 6447;
        public const int m_IndexingDwell48Adr               = 6448;
        public const int m_IndexingDwell49Adr               = 6449;
        public const int m_IndexingDwell50Adr               = 6450;
        public const int m_IndexingDwell51Adr               = 6451;
        public const int m_IndexingDwell52Adr               = 6452;
        public const int m_IndexingDwell53Adr               = 6453;
        public const int m_IndexingDwell54Adr               = 6454;
        public const int m_IndexingDwell55Adr               = 6455;
        public const int m_IndexingDwell56Adr               = 6456;
        public const int m_IndexingDwell57Adr               = 6457;
        public const int m_IndexingDwell58Adr               = 6458;
        public const int m_IndexingDwell59Adr               = 6459;
        public const int m_IndexingDwell60Adr               = 6460;
        public const int m_IndexingDwell61Adr               = 6461;
        public const int m_IndexingDwell62Adr               = 6462;
        public const int m_IndexingDwell63Adr               = 6463;

        #endregion

        #region Indexing velocity

        /// <summary>
        /// Unlike distance, acceleration and deceleration, velocity entries step by one: velocity n
        /// is 6600 + n, so velocity 45 is 6645. Code that steps through indexing tables must use
        /// stride one here even though the neighbouring motion tables use two.
        /// </summary>
        public const int m_IndexingVelocity0Adr             = 6600;
        public const int m_IndexingVelocity1Adr             = 6601;
        public const int m_IndexingVelocity2Adr             = 6602;
        public const int m_IndexingVelocity3Adr             = 6603;
        public const int m_IndexingVelocity4Adr             = 6604;
        public const int m_IndexingVelocity5Adr             = 6605;
        public const int m_IndexingVelocity6Adr             = 6606;
        public const int m_IndexingVelocity7Adr             = 6607;
        public const int m_IndexingVelocity8Adr             = 6608;
        public const int m_IndexingVelocity9Adr             = 6609;
        public const int m_IndexingVelocity10Adr            = 6610;
        public const int m_IndexingVelocity11Adr            = 6611;
        public const int m_IndexingVelocity12Adr            = 6612;
        public const int m_IndexingVelocity13Adr            = 6613;
        public const int m_IndexingVelocity14Adr            = 6614;
        public const int m_IndexingVelocity15Adr            = 6615;
        public const int m_IndexingVelocity16Adr            = 6616;
        public const int m_IndexingVelocity17Adr            = 6617;
        public const int m_IndexingVelocity18Adr            = 6618;
        public const int m_IndexingVelocity19Adr            = 6619;
        public const int m_IndexingVelocity20Adr            = 6620;
        public const int m_IndexingVelocity21Adr            = 6621;
        public const int m_IndexingVelocity22Adr            = 6622;
        public const int m_IndexingVelocity23Adr            = 6623;
        public const int m_IndexingVelocity24Adr            = 6624;
        public const int m_IndexingVelocity25Adr            = 6625;
        public const int m_IndexingVelocity26Adr            = 6626;
        public const int m_IndexingVelocity27Adr            = 6627;
        public const int m_IndexingVelocity28Adr            = 6628;
        public const int m_IndexingVelocity29Adr            = 6629;
        public const int m_IndexingVelocity30Adr            = 6630;
        public const int m_IndexingVelocity31Adr            = 6631;
        public const int m_IndexingVelocity32Adr            = 6632;
        public const int m_IndexingVelocity33Adr            = 6633;
        public const int m_IndexingVelocity34Adr            = 6634;
        public const int m_IndexingVelocity35Adr            = 6635;
        public const int m_IndexingVelocity36Adr            = 6636;
        public const int m_IndexingVelocity37Adr            = 6637;
        public const int m_IndexingVelocity38Adr            = 6638;
        public const int m_IndexingVelocity39Adr            = 6639;
        public const int m_IndexingVelocity40Adr            = 6640;
        public const int m_IndexingVelocity41Adr            = 6641;
        public const int m_IndexingVelocity42Adr            = 6642;
        public const int m_IndexingVelocity43Adr            = 6643;
        public const int m_IndexingVelocity44Adr            = 6644;
        public const int m_IndexingVelocity45Adr            = 6645;
        public const int m_IndexingVelocity46Adr            = 6646;
        public const int m_IndexingVelocity47Adr            = 6647;
        public const int m_IndexingVelocity48Adr            = 6648;
        public const int m_IndexingVelocity49Adr            = 6649;
        public const int m_IndexingVelocity50Adr            = 6650;
        public const int m_IndexingVelocity51Adr            = 6651;
        public const int m_IndexingVelocity52Adr            = 6652;
        public const int m_IndexingVelocity53Adr            = 6653;
        public const int m_IndexingVelocity54Adr            = 6654;
        public const int m_IndexingVelocity55Adr            = 6655;
        public const int m_IndexingVelocity56Adr            = 6656;
        public const int m_IndexingVelocity57Adr            = 6657;
        public const int m_IndexingVelocity58Adr            = 6658;
        public const int m_IndexingVelocity59Adr            = 6659;
        public const int m_IndexingVelocity60Adr            = 6660;
        public const int m_IndexingVelocity61Adr            = 6661;
        public const int m_IndexingVelocity62Adr            = 6662;
        public const int m_IndexingVelocity63Adr            = 6663;

        #endregion

        #region Indexing acceleration

        /// <summary>
        /// Acceleration n sits at 7000 + 2n, so acceleration 25 is 7050 and acceleration 63 is
        /// 7126. Each entry leaves the odd address after it unnamed.
        /// </summary>
        public const int m_IndexAcceleration0Adr            = 7000;
        public const int m_IndexAcceleration1Adr            = 7002;
        public const int m_IndexAcceleration2Adr            = 7004;
        public const int m_IndexAcceleration3Adr            = 7006;
        public const int m_IndexAcceleration4Adr            = 7008;
        public const int m_IndexAcceleration5Adr            = 7010;
        public const int m_IndexAcceleration6Adr            = 7012;
        public const int m_IndexAcceleration7Adr            = 7014;
        public const int m_IndexAcceleration8Adr            = 7016;
        public const int m_IndexAcceleration9Adr            = 7018;
        public const int m_IndexAcceleration10Adr           = 7020;
        public const int m_IndexAcceleration11Adr           = 7022;
        public const int m_IndexAcceleration12Adr           = 7024;
        public const int m_IndexAcceleration13Adr           = 7026;
        public const int m_IndexAcceleration14Adr           = 7028;
        public const int m_IndexAcceleration15Adr           = 7030;
        public const int m_IndexAcceleration16Adr           = 7032;
        public const int m_IndexAcceleration17Adr           = 7034;
        public const int m_IndexAcceleration18Adr           = 7036;
        public const int m_IndexAcceleration19Adr           = 7038;
        public const int m_IndexAcceleration20Adr           = 7040;
        public const int m_IndexAcceleration21Adr           = 7042;
        public const int m_IndexAcceleration22Adr           = 7044;
        public const int m_IndexAcceleration23Adr           = 7046;
        public const int m_IndexAcceleration24Adr           = 7048;
        public const int m_IndexAcceleration25Adr           = 7050;
        public const int m_IndexAcceleration26Adr           = 7052;
        public const int m_IndexAcceleration27Adr           = 7054;
        public const int m_IndexAcceleration28Adr           = 7056;
        public const int m_IndexAcceleration29Adr           = 7058;
        public const int m_IndexAcceleration30Adr           = 7060;
        public const int m_IndexAcceleration31Adr           = 7062;
        public const int m_IndexAcceleration32Adr           = 7064;
        public const int m_IndexAcceleration33Adr           = 7066;
        public const int m_IndexAcceleration34Adr           = 7068;
        public const int m_IndexAcceleration35Adr           = 7070;
        public const int m_IndexAcceleration36Adr           = 7072;
        public const int m_IndexAcceleration37Adr           = 7074;
        public const int m_IndexAcceleration38Adr           = 7076;
        public const int m_IndexAcceleration39Adr           = 7078;
        public const int m_IndexAcceleration40Adr           = 7080;
        public const int m_IndexAcceleration41Adr           = 7082;
        public const int m_IndexAcceleration42Adr           = 7084;
        public const int m_IndexAcceleration43Adr           = 7086;
        public const int m_IndexAcceleration44Adr           = 7088;
        public const int m_IndexAcceleration45Adr           = 7090;
        public const int m_IndexAcceleration46Adr           = 7092;
        public const int m_IndexAcceleration47Adr           = 7094;
        public const int m_IndexAcceleration48Adr           = 7096;
        public const int m_IndexAcceleration49Adr           = 7098;
        public const int m_IndexAcceleration50Adr           = 7100;
        public const int m_IndexAcceleration51Adr           = 7102;
        public const int m_IndexAcceleration52Adr           = 7104;
        public const int m_IndexAcceleration53Adr           = 7106;
        public const int m_IndexAcceleration54Adr           = 7108;
        public const int m_IndexAcceleration55Adr           = 7110;
        public const int m_IndexAcceleration56Adr           = 7112;
        public const int m_IndexAcceleration57Adr           = 7114;
        public const int m_IndexAcceleration58Adr           = 7116;
        public const int m_IndexAcceleration59Adr           = 7118;
        public const int m_IndexAcceleration60Adr           = 7120;
        public const int m_IndexAcceleration61Adr           = 7122;
        public const int m_IndexAcceleration62Adr           = 7124;
        public const int m_IndexAcceleration63Adr           = 7126;

        #endregion

        #region Indexing deceleration

        /// <summary>
        /// Deceleration n sits at 7200 + 2n, exactly 200 above acceleration n. For index 25, the
        /// acceleration is 7050 and the deceleration is 7250.
        /// </summary>
        public const int m_IndexDeceleration0Adr            = 7200;
        public const int m_IndexDeceleration1Adr            = 7202;
        public const int m_IndexDeceleration2Adr            = 7204;
        public const int m_IndexDeceleration3Adr            = 7206;
        public const int m_IndexDeceleration4Adr            = 7208;
        public const int m_IndexDeceleration5Adr            = 7210;
        public const int m_IndexDeceleration6Adr            = 7212;
        public const int m_IndexDeceleration7Adr            = 7214;
        public const int m_IndexDeceleration8Adr            = 7216;
        public const int m_IndexDeceleration9Adr            = 7218;
        public const int m_IndexDeceleration10Adr           = 7220;
        public const int m_IndexDeceleration11Adr           = 7222;
        public const int m_IndexDeceleration12Adr           = 7224;
        public const int m_IndexDeceleration13Adr           = 7226;
        public const int m_IndexDeceleration14Adr           = 7228;
        public const int m_IndexDeceleration15Adr           = 7230;
        public const int m_IndexDeceleration16Adr           = 7232;
        public const int m_IndexDeceleration17Adr           = 7234;
        public const int m_IndexDeceleration18Adr           = 7236;
        public const int m_IndexDeceleration19Adr           = 7238;
        public const int m_IndexDeceleration20Adr           = 7240;
        public const int m_IndexDeceleration21Adr           = 7242;
        public const int m_IndexDeceleration22Adr           = 7244;
        public const int m_IndexDeceleration23Adr           = 7246;
        public const int m_IndexDeceleration24Adr           = 7248;
        public const int m_IndexDeceleration25Adr           = 7250;
        public const int m_IndexDeceleration26Adr           = 7252;
        public const int m_IndexDeceleration27Adr           = 7254;
        public const int m_IndexDeceleration28Adr           = 7256;
        public const int m_IndexDeceleration29Adr           = 7258;
        public const int m_IndexDeceleration30Adr           = 7260;
        /// <summary>
        /// Deceleration 31 is 7200 + 62 = 7262, the same offset from its base as acceleration 31 at
        /// 7062.
        /// </summary>
        public const int m_IndexDeceleration31Adr           = 7262;
        public const int m_IndexDeceleration32Adr           = 7264;
        public const int m_IndexDeceleration33Adr           = 7266;
        public const int m_IndexDeceleration34Adr           = 7268;
        public const int m_IndexDeceleration35Adr           = 7270;
        public const int m_IndexDeceleration36Adr           = 7272;
        public const int m_IndexDeceleration37Adr           = 7274;
        public const int m_IndexDeceleration38Adr           = 7276;
        public const int m_IndexDeceleration39Adr           = 7278;
        public const int m_IndexDeceleration40Adr           = 7280;
        public const int m_IndexDeceleration41Adr           = 7282;
        public const int m_IndexDeceleration42Adr           = 7284;
        public const int m_IndexDeceleration43Adr           = 7286;
        public const int m_IndexDeceleration44Adr           = 7288;
        public const int m_IndexDeceleration45Adr           = 7290;
        public const int m_IndexDeceleration46Adr           = 7292;
        public const int m_IndexDeceleration47Adr           = 7294;
        public const int m_IndexDeceleration48Adr           = 7296;
        public const int m_IndexDeceleration49Adr           = 7298;
        public const int m_IndexDeceleration50Adr           = 7300;
        public const int m_IndexDeceleration51Adr           = 7302;
        public const int m_IndexDeceleration52Adr           = 7304;
        public const int m_IndexDeceleration53Adr           = 7306;
        public const int m_IndexDeceleration54Adr           = 7308;
        public const int m_IndexDeceleration55Adr           = 7310;
        public const int m_IndexDeceleration56Adr           = 7312;
        public const int m_IndexDeceleration57Adr           = 7314;
        public const int m_IndexDeceleration58Adr           = 7316;
        public const int m_IndexDeceleration59Adr           = 7318;
        public const int m_IndexDeceleration60Adr           = 7320;
        public const int m_IndexDeceleration61Adr           = 7322;
        public const int m_IndexDeceleration62Adr           = 7324;
        public const int m_IndexDeceleration63Adr           = 7326;

        #endregion

        #region Indexing next index

        /// <summary>
        /// Next index n sits at 7400 + n. Taken together, index 5 maps to 5405 (option), 5810
        /// (distance), 6405 (dwell), 6605 (velocity), 7010 (acceleration), 7210 (deceleration) and
        /// 7405 (next index). This follows from each table's base and a stride of one or two.
        /// </summary>
        public const int m_NextIndex0Adr                    = 7400;
        public const int m_NextIndex1Adr                    = 7401;
        public const int m_NextIndex2Adr                    = 7402;
        public const int m_NextIndex3Adr                    = 7403;
        public const int m_NextIndex4Adr                    = 7404;
        public const int m_NextIndex5Adr                    = 7405;
        public const int m_NextIndex6Adr                    = 7406;
        public const int m_NextIndex7Adr                    = 7407;
        public const int m_NextIndex8Adr                    = 7408;
        public const int m_NextIndex9Adr                    = 7409;
        public const int m_NextIndex10Adr                   = 7410;
        public const int m_NextIndex11Adr                   = 7411;
        public const int m_NextIndex12Adr                   = 7412;
        public const int m_NextIndex13Adr                   = 7413;
        public const int m_NextIndex14Adr                   = 7414;
        public const int m_NextIndex15Adr                   = 7415;
        public const int m_NextIndex16Adr                   = 7416;
        public const int m_NextIndex17Adr                   = 7417;
        public const int m_NextIndex18Adr                   = 7418;
        public const int m_NextIndex19Adr                   = 7419;
        public const int m_NextIndex20Adr                   = 7420;
        public const int m_NextIndex21Adr                   = 7421;
        public const int m_NextIndex22Adr                   = 7422;
        public const int m_NextIndex23Adr                   = 7423;
        public const int m_NextIndex24Adr                   = 7424;
        public const int m_NextIndex25Adr                   = 7425;
        public const int m_NextIndex26Adr                   = 7426;
        public const int m_NextIndex27Adr                   = 7427;
        public const int m_NextIndex28Adr                   = 7428;
        public const int m_NextIndex29Adr                   = 7429;
        public const int m_NextIndex30Adr                   = 7430;
        public const int m_NextIndex31Adr                   = 7431;
        public const int m_NextIndex32Adr                   = 7432;
        public const int m_NextIndex33Adr                   = 7433;
        public const int m_NextIndex34Adr                   = 7434;
        public const int m_NextIndex35Adr                   = 7435;
        public const int m_NextIndex36Adr                   = 7436;
        public const int m_NextIndex37Adr                   = 7437;
        public const int m_NextIndex38Adr                   = 7438;
        public const int m_NextIndex39Adr                   = 7439;
        public const int m_NextIndex40Adr                   = 7440;
        public const int m_NextIndex41Adr                   = 7441;
        public const int m_NextIndex42Adr                   = 7442;
        public const int m_NextIndex43Adr                   = 7443;
        public const int m_NextIndex44Adr                   = 7444;
        public const int m_NextIndex45Adr                   = 7445;
        public const int m_NextIndex46Adr                   = 7446;
        public const int m_NextIndex47Adr                   = 7447;
        public const int m_NextIndex48Adr                   = 7448;
        public const int m_NextIndex49Adr                   = 7449;
        public const int m_NextIndex50Adr                   = 7450;
        public const int m_NextIndex51Adr                   = 7451;
        public const int m_NextIndex52Adr                   = 7452;
        public const int m_NextIndex53Adr                   = 7453;
        public const int m_NextIndex54Adr                   = 7454;
        public const int m_NextIndex55Adr                   = 7455;
        public const int m_NextIndex56Adr                   = 7456;
        public const int m_NextIndex57Adr                   = 7457;
        public const int m_NextIndex58Adr                   = 7458;
        public const int m_NextIndex59Adr                   = 7459;
        public const int m_NextIndex60Adr                   = 7460;
        public const int m_NextIndex61Adr                   = 7461;
        public const int m_NextIndex62Adr                   = 7462;
        /// <summary>
        /// Next index 63 at 7463 is the highest address in this table, matching the end of the last
        /// range in the indexing heading.
        /// </summary>
        public const int m_NextIndex63Adr                   = 7463;

        #endregion

        #endregion
          

    }
}
