using System;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;

namespace JALROTIX.PVcBridgePackage.Services
{
    /// <summary>
    /// The state that every part of the bridge services shares: the local service that carries the
    /// requests to the designer runtime, the current application, the event publishers, and the
    /// names of the runtime's commands.
    /// </summary>
    public partial class PVcBridgeServices
    {
        #region Runtime commands

        public const string REQ_POST = "POST";
        public const string REQ_GET = "GET";

        private const string CMD_ENUM = "Cmd=Enum";
        private const string CMD_ADD = "Cmd=Add";
        private const string CMD_INSERT = "Cmd=Insert";
        private const string CMD_REMOVE = "Cmd=Remove";
        private const string CMD_GETPROPERTY = "Cmd=GetProperty";
        private const string CMD_SETPROPERTY = "Cmd=SetProperty";
        private const string CMD_GETPROPERTYBLOCK = "Cmd=GetPropertyBlock";
        private const string CMD_BLOCK_ADD = "Cmd=BlockAdd";
        private const string CMD_BLOCK_SETPROPERTY = "Cmd=BlockSetProperty";
        private const string CMD_BLOCK_REMOVE = "Cmd=BlockRemove";
        private const string CMD_GETOBJECT = "Cmd=GetObject";
        private const string CMD_SETOBJECT = "Cmd=SetObject";
        private const string CMD_MOVESUBELEMENT = "Cmd=MoveSubElement";
        private const string CMD_AUTHENTICATE = "Cmd=Authenticate";
        private const string CMD_GETTHUMBNAIL = "Cmd=GetThumbnail";
        private const string CMD_GETIMAGE = "Cmd=GetImage";

        #endregion

        #region System tags of the e-mail settings

        private const string SYSEMAILSMTPPORT = "$SysEmailSMTPPort";
        private const string SYSEMAILSERVERADDRESS = "$SysEmailServerAddress";
        private const string SYSEMAILTLS = "$SysEmailTLS";
        private const string SYSEMAILSTARTTLS = "$SysEmailSTARTTLS";
        private const string SYSEMAILACCOUNT = "$SysEmailAccount";
        private const string SYSEMAILPASSWORD = "$SysEmailPassword";
        private const string SYSEMAILADDRESS = "$SysEmailAddress";
        private const string SYSEMAILALARMTO = "$SysEmailAlarmTo";
        private const string SYSEMAILALARMCC = "$SysEmailAlarmCc";
        private const string SYSEMAILALARMBCC = "$SysEmailAlarmBcc";

        #endregion

        /// <summary>
        /// The runtime's id of the validation finding "alarm message blank", whose arguments hold a
        /// language. The tree holds no table of the runtime's findings, so no id is known to be it:
        /// 0, which no finding carries.
        /// </summary>
        private const int ID_ALARMMESSAGEBLANK = 0;

        private IServiceProvider m_ServiceProvider;
        private IPVcLocalServices m_LocalSvc;

        /// <summary>The application that the managers work on: created, opened or named last.</summary>
        private int m_AppId;

        /// <summary>
        /// The validity last read from the runtime; the first change after it raises
        /// ApplicationInvalid.
        /// </summary>
        private bool m_bIsValid = true;

        private readonly PVcSecurityManagerEventPublisher m_PVcSecurityManagerEventPublisher;
        private readonly PVcTagManagerEventPublisher m_PVcTagManagerEventPublisher;
        private readonly PVcScreenManagerEventPublisher m_PVcScreenManagerEventPublisher;
        private readonly PVcLocaleManagerEventPublisher m_PVcLocaleManagerEventPublisher;
        private readonly PVcApplicationManagerEventPublisher m_PVcApplicationManagerEventPublisher;
        private readonly PVcPanelDevicesEventPublisher m_PVcPanelDevicesEventPublisher;
    }
}
