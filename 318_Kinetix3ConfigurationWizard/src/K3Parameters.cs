/*
 * Declares shared enumerations for parameter access, write outcomes, units and text-box kinds,
 * numbered codes for drive functions, and a callback delegate that receives one K3Parameter.
 */
#region

using System.Windows.Forms;

#endregion namespace

namespace Kinetix3_Configuration_Wizard
{
    # region enum
    /// <summary>
    /// Values are explicit and skip 5 and 6, so casting an integer from that gap gives an unnamed
    /// value.
    /// </summary>
    public enum TATNumber
    {
        AutoTuning = 1,
        MoveToMarker = 2,
        AutoAdjustVelCmdOffset = 3,
        AutoAdjustCurCmdOffset = 4,
        AutoAdjustCurFedOffset = 7
    };

    /// <summary>
    /// Values 9 to 15 don't overlap TATNumber's 1 to 7.
    /// </summary>
    public enum OtherFunctionNumber
    {
        ClearFaultHistory = 9,
        ResetAbsoluteEncoder = 10,
        Store2GroupGain = 11,
        ResettoFactorySettings = 12,
        TestRun = 13,
        UpgradeFirmware = 14,
        ErasesManufacturingInf = 15
    };

    public enum ParamAccessType
    {
        ReadOnly,
        Write
    }

    /// <summary>
    /// Success is the first member, so it is 0 and is also the default value.
    /// </summary>
    public enum ParamWriteResult
    {
        Success,
        Failure,
        ErrorIntFormat,
        ErrorDecimalFormat,
        ErrorStringFormat,
        ErrorRatioFormat,
        ErrorFloatStrFormat,
        MoreThanMax,
        LessThanMin
    }

    public enum ParamUnitType
    {
        NoUnit,
        FixUnit,
        PositionUnit,
        VelocityUnit,
        VelocityExtendUnit,
        AccelerationUnit
    }

    public enum K3TextBoxType
    {
        FloatType,
        StringType,
        RatioType,
        IntType
    }
    # endregion

    public delegate void OperationHandler(K3Parameter K3Param);

}//End of Namespace
