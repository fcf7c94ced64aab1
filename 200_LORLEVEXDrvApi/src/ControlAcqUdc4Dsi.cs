/*
 * Drives control of one DSI port. Start and stop go through the node's control object. Command and
 * reference go either through the drive network control IO items or through the node's shared
 * command/reference word for this port. Starting and stopping also switch the port's status
 * acquisition in and out of 500 ms polling, and a lost-control error from the node is forwarded as
 * a LostControlEventArgs for this port.
 */
using System;
using System.Linq;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using ZenmeTro;

namespace LORLEVEX.DrvApi {
    internal class ControlAcqUdc4Dsi : ZenmeTro.ControlAcquisition {       
        private AcquisitionUpdateUdc4Dsi m_AcqUpdate;
        private IDsiDeviceInfoClass m_devInfo;
        private IStdDriveControl m_controlInfo;
        private IStdDriveCommandValue m_commandInfo;
        private IStdDriveReferenceItem m_referenceInfo;
        private IStdDriveControlIoClass m_driveNetworkInfo;

        internal ControlAcqUdc4Dsi(AcquisitionUpdateUdc4Dsi acqUpdate, IDsiDeviceInfoClass devInfo, StatusAcquisition statusAcq) :
            base (acqUpdate.DeviceAccess, (int)devInfo.PortNumber, statusAcq) {
                this.m_AcqUpdate = acqUpdate;
                this.m_devInfo = devInfo;
                this.m_controlInfo = this.m_devInfo.Node.Control;
                // Command and reference items come from the owner's drive network control IO data,
                // not from the node, so they are resolved once here and kept in fields.
                this.m_driveNetworkInfo = this.m_devInfo.Owner.Data.GetValue<IStdDriveControlIoClass>();
                this.m_commandInfo = this.m_driveNetworkInfo.Command;
                this.m_referenceInfo = this.m_driveNetworkInfo.Reference;
                m_controlInfo.LostControl += new EventHandler<Utilities.Result>(m_controlInfo_LostControl);
        }

        void m_controlInfo_LostControl(object sender, Utilities.Result e) {
          // Non-error results are ignored, so only a failed control session reaches
          // FireLostControl, tagged with this port and the result message.
          if(e.IsError()) {
            m_AcqUpdate.FireLostControl(new ZenmeTro.LostControlEventArgs(this.PortNumber, e.Message));
          }
        }

        internal void Dispose() { }

        public override int StopControl() {
            // Returns success without touching the drive when control isn't active, so a second
            // stop does nothing.
            if (!m_controlInfo.IsControlling) {
                return 0;
            }
            // Zeroes this port's command and reference first; its -1 result is ignored, so a
            // failed write does not prevent stopping control.
            SetLogicCommandAndReference(0, 0);
            ((m_AcqUpdate.Status[PortNumber] as StatusAcqUdc4Dsi)).StopControlUpdates();
            try {
                using (var task = new TaskToken()) {
                    this.m_controlInfo.StopControl(task);
                }
            } catch {
                return -1;
            }
            return 0;
        }

        public override int StartControl(ref int DriveControlTimeout) {
            ((m_AcqUpdate.Status[PortNumber] as StatusAcqUdc4Dsi)).StartControlUpdates();
            // StartControlUpdates runs before this try, so an exception from the status lookup
            // propagates instead of returning -1.
            try {
                using (var task = new TaskToken()) {
                    // DriveControlTimeout is in milliseconds and becomes whole seconds with a
                    // floor of one: 2500 gives 2 s, while 500 gives 0 and is raised to 1 s.
                    this.m_controlInfo.StartControl(task, new TimeSpan(0,0,Math.Max(1, DriveControlTimeout / 1000)));
                    base.StartControl(ref DriveControlTimeout);
                }
            } catch { 
                return -1;  
            }
            return 0;
        }

        public override int Reference {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return this.m_referenceInfo.InternalValue.Data.Value.Int32;
            }
            set {
                var intSet = this.m_referenceInfo.InternalValue.SynchronousWrite(new Int32Float { Int32 = value });
                if (!intSet.IsSuccess()) { 
                    throw new Exception(intSet.Message); 
                }
            }
        }

        public override string ReferenceText {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return this.m_referenceInfo.ScaledValue.Data.String;
            }
            set {
                Datum<double> converted;
                // Parses the text against the scaled item with a current UTC timestamp; a parse
                // failure and a write failure both throw with their result message.
                var rcConvert = DataExtensions.TryGetData(this.m_referenceInfo.ScaledValue, value, DateTime.UtcNow, out converted);
                if (!rcConvert.IsSuccess()) {
                    throw new Exception(rcConvert.Message);
                }
                var rcSet = this.m_referenceInfo.ScaledValue.SynchronousWrite(converted.Value);
                if(!rcSet.IsSuccess()) { 
                    throw new Exception(rcSet.Message); 
                }
            }
        }

        public override int LogicCommand {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                // The uint command word is cast to int, so in an unchecked context a value above
                // int.MaxValue reads as negative.
                return (int)this.m_commandInfo.Data.Value;
            }
            set {
                // A failed write throws with the write result's message.
                var cmdSet = this.m_commandInfo.SynchronousWrite((uint)value);
                if (!cmdSet.IsSuccess()) {
                    throw new Exception(cmdSet.Message);
                }
            }
        }

        public override int SetLogicCommandAndReference(int nLogicCommand, int nReference) {
            var node = m_devInfo.Node;
            // Starts from the node's current command/reference word and changes only this port's
            // fields, so other ports' fields are written back as they were read.
            var commandReference = node.CommandReference.Data.Value
                                       .SetPortCommand(m_devInfo.PortNumber, (DsiCommonCommands)nLogicCommand);
            // In an unchecked context the cast keeps the low 16 bits: 70000 becomes 4464 and -1
            // becomes 65535.
            commandReference = commandReference.SetPortReference(m_devInfo.PortNumber, (ushort)nReference);
            var rwriteCommand = node.CommandReference.SynchronousWrite(commandReference);
            if (!rwriteCommand.IsSuccess()) {
                return -1;
            }
            return 0;
        }

        public override int SetLogicCommandAndReference(int nLogicCommand, string strReference) {
            Datum<double> converted;
            // Text goes to a scaled double, then to the internal value, and only its low 16 bits
            // become this port's reference; each failed step returns -1 without writing anything.
            var rcConvert = DataExtensions.TryGetData(this.m_referenceInfo.ScaledValue, strReference, DateTime.UtcNow, out converted);
            if (rcConvert.IsError()) {
                return -1;
            }
            Datum<Int32Float> converted2;
            var rc = this.m_referenceInfo.TryConvertScaledToInternal(converted, out converted2);
            if (rc.IsError()) {
                return -1;
            }
            var node = m_devInfo.Node;
            var commandReference = node.CommandReference.Data.Value
                                       .SetPortCommand(m_devInfo.PortNumber, (DsiCommonCommands)nLogicCommand);
            commandReference = commandReference.SetPortReference(m_devInfo.PortNumber, (ushort)converted2.Value.Int32);
            var rwriteCommand = node.CommandReference.SynchronousWrite(commandReference);
            if (!rwriteCommand.IsSuccess()) {
                return -1;
            }
            return 0;
        }

        public override int LogicStatus {
            get {    
                var statusInfo = m_driveNetworkInfo.Status.Data.Value;
                return (int)statusInfo;
            }
        }

        public override string StatusText {
            get {
                return m_devInfo.StatusText.Data.Value;
            }
        }

        public override int Feedback { 
            get {
                return m_driveNetworkInfo.Feedback.InternalValue.Data.Value.Int32;
            }
        }

        public override string FeedbackText {
            get {
                return m_driveNetworkInfo.Feedback.ScaledValue.Data.String;
            }
        }
    }
}
