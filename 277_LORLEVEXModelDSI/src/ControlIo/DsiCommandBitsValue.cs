/*
 * Exposes this port's command as a UInt32 bit word and keeps it in step with the node's shared
 * NodeCommandReference in both directions. The constructor subscribes CommandReferenceUpdated to
 * the node reference through a SingleSync. When the node reference has a write source, the
 * constructor also installs CommandBitsControlAdapter as this value's writer. SetData pushes local
 * changes into this port's slot of the reference, and CommandReferenceUpdated pulls the port's
 * command back out. Both directions check HasBeenUpdatedLess on the shared updater, so one change
 * does not bounce back and forth within a single update pass.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class DsiCommandBitsValue : BasicChangingData<UInt32, IDsiControlIoClass>, IStdDriveCommandValue, IWritableData<UInt32>
    {
        public const String PathName = "CommandBits";

        #region Constructor
        /// <summary>
        /// Holds the subscription that routes node command-reference updates to
        /// CommandReferenceUpdated.
        /// </summary>
        private SingleSync m_sync;

        public DsiCommandBitsValue(IDsiControlIoClass owner)
            : base(owner, PathName)
        {

            m_sync = SingleSync.Create(((IDsiModuleData)base.Manager).Node.CommandReference, this.CommandReferenceUpdated);

            // If the node reference has no write source, WriteSource stays null and no write
            // adapter is installed.
            if (((IDsiModuleData)owner).Node.CommandReference.WriteSource.IsNotNull())
            {
                this.WriteSource = new CommandBitsControlAdapter(owner, ((IDsiModuleData)owner).Node.CommandReference);
            }
        }
        #endregion

        #region Overrides
        public override Datum<UInt32> GetData(UInt32 value, DateTime utcTimeStamp)
        {
            // The raw value and the numeric value are the same number, and the display text is its
            // bit string.
            return new Datum<UInt32>(value, value.ToBitString(), value, utcTimeStamp);
        }

        public override String Description
        {
            get { return LORLEVEX.Model.DSI.Properties.Resources.Desc_CommandBits; }
        }

        public override Datum<UInt32> Default
        {
            get { return GetData(0, DateTime.MinValue); }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }
        /// <summary>
        /// Minimum and Maximum together span the full UInt32 range, 0 to 4294967295.
        /// </summary>
        public Datum Minimum
        {
            get { return GetData(UInt32.MinValue, DateTime.MinValue); }
        }
        public Datum Maximum
        {
            get { return GetData(UInt32.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The trend's 64-bit field is narrowed to UInt32 to build the datum, and the result is
            // always success.
            data = GetData((UInt32)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion

        IStdDriveControlIoClass IStdDriveCommandValue.Manager
        {
            get { return base.Manager; }
        }

        public ValidateResponse<UInt32> TryGetValue(String valueString)
        {
            UInt32 value;
            // On a parse failure the response carries 0 together with the error. Callers must
            // check the result, not the value, because 0 is also a valid command word.
            if (valueString.TryParseBitString(out value))
            {
                return new ValidateResponse<uint>(value, Result.GetSuccessResult());
            }
            else
            {
                Result response = new Utilities.Result("Unable to parse command as uint",
                                                       LORLEVEX.Model.DSI.Properties.Resources.UnableToParse);
                return new ValidateResponse<uint>(0, response);
            }
        }

        public IWritable<uint> WriteSource { get; private set; }

        public Result CanWrite
        {
            get
            {
                // The drive must be under control first, and only then is the manager's general
                // CanWrite rule consulted.
                if (((IDsiModuleData)base.Manager).Node.Control.IsControlling == false)
                {
                    return new Result("Cannot write unless currently controlling the drive");
                }
                return ((IDataManager)base.Manager).CanWrite(this);
            }
        }
        public ValidateResponse<UInt32> Validate(UInt32 value)
        {
            return ((IDataManager)base.Manager).Validate(this, value);
        }

        /// <summary>
        /// Takes this value's lock and then the node reference's lock. It stores the new bits and,
        /// when allowed, writes them into this port's slot of the reference, stamped with the
        /// incoming datum's time.
        /// </summary>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            lock (base.SyncRoot)
            {
                Datum<UInt32> trueData = (Datum<UInt32>)data;

                Boolean didChange = base.SetData(data, updater);

                var commandRef = ((IDsiModuleData)base.Manager).Node.CommandReference;
                lock (commandRef.SyncRoot)
                {
                    // The reference is rewritten only when the updater reports it as updated less
                    // than this value. This stops a change that arrived from the reference through
                    // CommandReferenceUpdated from being written back into it.
                    if (updater.HasBeenUpdatedLess(((IDsiModuleData)base.Manager).Node.CommandReference, this))
                    {
                        commandRef.SetData(commandRef.Data.Value.SetPortCommand(((IStdDriveModuleData)base.Manager).PortNumber, (DsiCommonCommands)trueData.Value), data.UtcTimeStamp, updater);
                    }
                }
                // This reports only whether this value changed, not whether the node reference was
                // written.
                return didChange;
            }
        }

        #region Events
        /// <summary>
        /// Runs when the node reference changes and copies this port's Command entry into the bit
        /// word. If the reference has no entry at this port number, the value is left unchanged.
        /// </summary>
        private void CommandReferenceUpdated(Datum<NodeCommandReference> data, UpdatedDataSet updater)
        {
            if (updater.HasBeenUpdatedLess(this, ((IDsiModuleData)base.Manager).Node.CommandReference))
            {
                CommandReference v;
                if (data.Value.TryGetAtReadOnly((Int32)((IStdDriveModuleData)base.Manager).PortNumber, out v))
                {
                    // Calls base.SetData rather than this.SetData, so the update is not pushed
                    // back into the node reference.
                    base.SetData(GetData((UInt32)v.Command, data.UtcTimeStamp), updater);
                }
            }
        }
        #endregion
    }
}
