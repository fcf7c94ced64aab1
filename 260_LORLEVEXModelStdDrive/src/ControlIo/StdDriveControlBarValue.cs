/*
 * Holds the control bar layout shown for a drive and turns button presses and releases into writes
 * of the drive's command word. Reads of the layout go through a ControlBarReader created for this
 * instance. A press writes its command and keeps the pending write, so the matching release waits
 * for it before writing its own command.
 */
namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;

    using Core;
    using Core.UseComm;
    using Utilities;

    public class StdDriveControlBarValue : BasicChangingData<IStdDriveControlBarInfo, IStdDriveControlIoClass>, IStdDriveControlBarValue
    {
        /// <summary>
        /// Never null, which the constructor enforces. Default uses it, and the reader falls back
        /// to it when no layout matches the series number.
        /// </summary>
        private IStdDriveControlBarInfo m_defaultValue;

        #region Constructor
        public StdDriveControlBarValue(IStdDriveControlIoClass manager, string pathID, IStdDriveControlBarInfo defaultValue) : base(manager, pathID)
        {
            Guard.ArgumentNotNull(defaultValue, "defaultValue");
            m_defaultValue = defaultValue;
            this.ReadSource = new ControlBarReader(this);
        }
        #endregion

        #region member variables

        /// <summary>
        /// Holds the press write still in progress, or null. CommandReleased takes and clears it.
        /// </summary>
        private Task m_downButtonTask = null;
        #endregion

        #region public methods

        public async Task CommandPressed(IStdDriveControlBarButtonInfo buttonPressed)
        {
            uint currentStatus = this.Manager.Status.Data.Value;
            uint currentCommand = this.Manager.Command.Data.Value;
            // Any status bit under the button's status mask picks the pressed-true command.
            // Example: command 1010b, command mask 0011b and true command 0001b give 1000b | 0001b
            // = 1001b.
            if ((currentStatus & buttonPressed.LogicStatusMask) != 0)
            {
                currentCommand = (uint)((currentCommand & (~buttonPressed.LogicCommandMask)) | buttonPressed.PressedTrueCommand);
            }
            else
            {
                currentCommand = (uint)((currentCommand & (~buttonPressed.LogicCommandMask)) | buttonPressed.PressedFalseCommand);
            }
            // Kept so that a release arriving while this write is pending can wait for it.
            m_downButtonTask = Manager.Command.WriteAsync(currentCommand);
            await m_downButtonTask.ConfigureAwait(continueOnCapturedContext: false);
            m_downButtonTask = null;
        }

        public async Task CommandReleased(IStdDriveControlBarButtonInfo buttonReleased)
        {
            uint currentCommand = this.Manager.Command.Data.Value;

            // Only the bits under the command mask are replaced, others keep their current value.
            currentCommand = (uint)((currentCommand & (~buttonReleased.LogicCommandMask)) | buttonReleased.ReleasedCommand);

            // The pending press is taken and cleared before awaiting, so the release write below
            // is sent only after the press write has completed.
            Task downTask = m_downButtonTask;
            m_downButtonTask = null;
            if (downTask.IsNotNull())
            {
                await downTask.ConfigureAwait(continueOnCapturedContext: false);
            }
            await this.Manager.Command.WriteAsync(currentCommand).ConfigureAwait(continueOnCapturedContext: false);
        }
        #endregion

        #region overridden

        /// <inheritdoc/>
        public override Datum<IStdDriveControlBarInfo> Default
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetData(m_defaultValue, DateTime.MinValue);
            }
        }

        /// <inheritdoc/>
        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                return Properties.Resources.Desc_ControlBar;
            }
        }

        /// <inheritdoc/>
        public override Datum<IStdDriveControlBarInfo> GetData(IStdDriveControlBarInfo value, DateTime utcTimeStamp)
        {
            return new Datum<IStdDriveControlBarInfo>(value, string.Empty, utcTimeStamp);
        }

        #endregion
    }
}
