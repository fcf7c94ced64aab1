/*
 * Exposes one port's share of the node's command reference as a changing value with a text form
 * and a numeric form. Values written through SetData are stored here and then merged into the
 * node's CommandReference at Manager.PortNumber. CommandReferenceUpdated copies that port's
 * command back from the node. Both directions check the same UpdatedDataSet before touching the
 * other side, and CanWrite also requires that the drive is currently being controlled.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class DsiCommonCommandsValue : BasicChangingData<DsiCommonCommands, IDsiControlIoClass>,
        IDsiCommonCommandsValue
    {
        public const string PathName = "CommonCommands";

        public DsiCommonCommandsValue(IDsiControlIoClass owner) : base(owner, PathName)
        {
            // Registers CommandReferenceUpdated to run when the node's command reference changes;
            // the returned handle is kept in m_sync.
            m_sync = SingleSync.Create(Manager.Node.CommandReference, CommandReferenceUpdated);

            // A write source is created only when the node's reference has one, so WriteSource
            // stays null otherwise.
            if (owner.Node.CommandReference.WriteSource.IsNotNull())
                WriteSource = new CommandControlAdapter(owner, owner.Node.CommandReference);
        }
        
        #region BasicChangingData Overrides

        /// <summary>
        /// The numeric part is the enum cast to ulong, which matches the UInt_64 data usage
        /// reported below.
        /// </summary>
        public override Datum<DsiCommonCommands> GetData(DsiCommonCommands value, DateTime utcTimeStamp)
        {
            return new Datum<DsiCommonCommands>(value, value.ToString(), (ulong)value, utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Properties.Resources.Desc_CommonCommands; }
        }

        public override Datum<DsiCommonCommands> Default
        {
            [DebuggerStepThrough]
            get { return GetData(DsiCommonCommands.None, DateTime.MinValue); }
        }

        #endregion
        #region IDsiCommonCommandsValue

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            [DebuggerStepThrough]
            get { return GetData(DsiCommonCommands.None, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            // Casting -1 gives a value with every bit set, so any combination of command flags
            // falls inside the range.
            [DebuggerStepThrough]
            get { return GetData((DsiCommonCommands)(-1), DateTime.MinValue); }
        }

        /// <summary>
        /// Every trend value is accepted, with no check that its bits name defined commands.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((DsiCommonCommands)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        public ValidateResponse<DsiCommonCommands> TryGetValue(string valueString)
        {
            uint value;
            // A value that parses as a uint bit string or as the displayed command text is accepted;
            // anything else yields None with a failure result.
            if (valueString.TryParseBitString(out value))
                return new ValidateResponse<DsiCommonCommands>((DsiCommonCommands)value, Result.GetSuccessResult());

            // Enum.TryParse, called this way, is case-sensitive and also accepts comma-separated
            // flag names and numeric text.
            DsiCommonCommands named;
            if (Enum.TryParse(valueString, out named))
                return new ValidateResponse<DsiCommonCommands>(named, Result.GetSuccessResult());

            var result = new Result("Unable to parse command as uint", Properties.Resources.UnableToParse);
            return new ValidateResponse<DsiCommonCommands>(DsiCommonCommands.None, result);
        }

        public IWritable<DsiCommonCommands> WriteSource { get; private set; }

        public Result CanWrite
        {
            get
            {
                // Control of the drive is checked before the manager's own write rules are
                // consulted.
                if (!Manager.Node.Control.IsControlling)
                    return new Result("Cannot write unless currently controlling the drive");

                return Manager.CanWrite(this);
            }
        }

        public ValidateResponse<DsiCommonCommands> Validate(DsiCommonCommands value)
        {
            return Manager.Validate(this, value);
        }
        #endregion
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // This value's lock is taken first and the node reference's lock second; keep that
            // order wherever both are held.
            lock(SyncRoot)
            {
                var logicalDsiCommand = (Datum<DsiCommonCommands>)data;

                var result = base.SetData(data, updater);

                var commandRef = Manager.Node.CommandReference;

                lock (commandRef.SyncRoot)
                {
                    // The node reference is rewritten only when the updater reports it has been
                    // updated less than this value. SetPortCommand changes only this port's slot.
                    if (updater.HasBeenUpdatedLess(Manager.Node.CommandReference, this))
                        commandRef.SetData(commandRef.Data.Value.SetPortCommand(Manager.PortNumber, logicalDsiCommand.Value), data.UtcTimeStamp, updater);
                }

                return result;
            }
        }

        private SingleSync m_sync;

        private void CommandReferenceUpdated(Datum<NodeCommandReference> data, UpdatedDataSet updater)
        {
            // This handler mirrors SetData: the port's command is taken from the node only if this
            // value has been updated less than the reference. It calls the base SetData rather
            // than this class's override, which is the code that writes back to the node.
            if (updater.HasBeenUpdatedLess(this, Manager.Node.CommandReference))
            {
                CommandReference portRef;
                // A port number that the reference does not contain leaves this value unchanged.
                if (data.Value.TryGetAtReadOnly(Manager.PortNumber, out portRef))
                    base.SetData(GetData(portRef.Command, data.UtcTimeStamp), updater);
            }
        }
    }
}
