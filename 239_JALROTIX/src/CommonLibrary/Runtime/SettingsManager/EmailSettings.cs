/*
 * Holds mail sending settings: server address and SMTP port, sender account, password and name,
 * alarm recipients for To, Cc and Bcc, and two TLS flags, each tagged with a runtime name.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.SettingsManager
{
    [RuntimeProperty(Name = "EmailSettings")]
    public class EmailSettings
    {
        [RuntimeProperty(Name = "EmailServerAddress")]
        public string EmailServerAddress { get; set; }

        [RuntimeProperty(Name = "EmailSMTPPort")]
        public int EmailSMTPPort { get; set; }

        /// <summary>
        /// This flag and EmailIsStartTLSEnabled are independent booleans, and the class lets both
        /// be true at once.
        /// </summary>
        [RuntimeProperty(Name = "EmailIsTLS12Enabled")]
        public bool EmailIsTLS12Enabled { get; set; }

        [RuntimeProperty(Name = "EmailSenderAccount")]
        public string EmailSenderAccount { get; set; }

        [RuntimeProperty(Name = "EmailSenderPassword")]
        public string EmailSenderPassword { get; set; }

        [RuntimeProperty(Name = "EmailSenderName")]
        public string EmailSenderName { get; set; }

        /// <summary>
        /// Each recipient field is a single string; this class neither splits nor checks it.
        /// </summary>
        [RuntimeProperty(Name = "EmailAlarmTo")]
        public string EmailAlarmTo { get; set; }

        [RuntimeProperty(Name = "EmailAlarmCc")]
        public string EmailAlarmCc { get; set; }

        [RuntimeProperty(Name = "EmailAlarmBcc")]
        public string EmailAlarmBcc { get; set; }

        [RuntimeProperty(Name = "EmailIsStartTLSEnabled")]
        public bool EmailIsStartTLSEnabled { get; set; }
    }
}
