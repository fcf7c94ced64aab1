/*
 * Defines the enums the service returns to clients, each a WCF data contract serialized by member
 * name. Every enum has an Exception member, which CommandsManager returns when the matching
 * handler is unassigned.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Simulator.Service.DataContract
{
    /// <summary>
    /// Values count up from 0, so SuccessPowerOn is 1 and Exception is 3; inserting a member shifts
    /// every later number.
    /// </summary>
    [DataContract]
    public enum PowerOnFeedback
    {
        [EnumMember]
        AlreadyPowerOn = 0,
        [EnumMember]
        SuccessPowerOn,
        [EnumMember]
        FailPowerOn,
        [EnumMember]
        Exception,
        [EnumMember]
        MessageBlocked
    }

    [DataContract]
    public enum PowerOffFeedback
    {
        [EnumMember]
        AlreadyPowerOff = 0,
        [EnumMember]
        SuccessPowerOff,
        [EnumMember]
        FailPowerOff,
        [EnumMember]
        Exception,
        [EnumMember]
        MessageBlocked
    }

    [DataContract]
    public enum ResetFeedback
    {
        [EnumMember]
        SuccessReset = 0,
        [EnumMember]
        FailReset,
        [EnumMember]
        Exception,
        [EnumMember]
        MessageBlocked
    }

    [DataContract]
    public enum SetModeFeedback
    {
        [EnumMember]
        AlreadySet = 0,
        [EnumMember]
        SuccessSetMode,
        [EnumMember]
        FailSetMode,
        [EnumMember]
        Exception,
        [EnumMember]
        MessageBlocked
    }

    /// <summary>
    /// Serves both as the SetControllerMode argument and as the GetControllerMode result, so
    /// Exception can come back as a mode.
    /// </summary>
    [DataContract]
    public enum Mode
    {
        [EnumMember()]
        Run = 0,
        [EnumMember()]
        Remote,
        [EnumMember()]
        Program,
        [EnumMember()]
        Unknown,
        [EnumMember()]
        Exception
    }

    /// <summary>
    /// Unlike Mode, Exception (2) comes before Unknown (3) here.
    /// </summary>
    [DataContract]
    public enum PowerStatus
    {
        [EnumMember]
        PowerOn = 0,
        [EnumMember]
        PowerOff,
        [EnumMember]
        Exception,
        [EnumMember]
        Unknown
    }
}
