/*
 * Keeps one drive port's internal reference value in step with the node-wide command reference. A
 * write through SetData stores the value, copies its Int32 part into this port's slot of the node
 * command reference, and pushes the scaled form to the owner's ScaledValue. Changes to the node
 * command reference come back through CommandReferenceUpdated, which reads this port's slot and
 * calls SetData. Before each propagation, the code asks the shared UpdatedDataSet whether the
 * target was updated less than the source, and skips the step otherwise. Range checks and
 * conversions use the current DsiReferenceFeedback snapshot, and writing needs the node to be
 * controlling the drive.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DSI.Node;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class ReferenceInternalValue : BasicChangingData<Int32Float, IDsiControlIoClass>, IStdDriveReferenceValue<Int32Float>
    {
        /// <summary>
        /// Appended to the caller's prefix to form the path ID, so the prefix "Ref." gives
        /// "Ref.InternalValue".
        /// </summary>
        public const string PathNameSuffix = "InternalValue";

        private IStdDriveReferenceItem m_owner;
        private SingleSync m_sync;

        /// <summary>
        /// The owner must also be an IStdDriveRefFdbkItem whose Manager is an IDsiControlIoClass;
        /// either cast throws InvalidCastException otherwise.
        /// </summary>
        public ReferenceInternalValue(IStdDriveReferenceItem owner, string pathIdPrefix)
            : base((IDsiControlIoClass)((IStdDriveRefFdbkItem)owner).Manager, pathIdPrefix + PathNameSuffix)
        {
            m_owner = owner;
            // CommandReferenceUpdated is registered for changes to the node command reference, and
            // the field keeps the returned subscription object.
            m_sync = SingleSync.Create<NodeCommandReference>(Manager.Node.CommandReference, CommandReferenceUpdated);
            // WriteSource stays null when the node command reference has no write source, so this
            // value then has no writer.
            if (Manager.Node.CommandReference.WriteSource.IsNotNull())
            {
                WriteSource = new InternalReferenceControlAdapter(Manager, Manager.Node.CommandReference);
            }
        }

        public override Datum<Int32Float> GetData(Int32Float value, DateTime utcTimeStamp)
        {
            return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
        }

        public override String Description
        {
            get { return Properties.Resources.Desc_ReferenceInternalVal; }
        }

        public override Datum<Int32Float> Default
        {
            get
            {
                // The drive's reference preload is placed in the Int32 part and then converted
                // like any reference value.
                Int32Float preload = new Int32Float() { Int32 = Manager.ReferenceFeedback.Data.Value.ReferencePreload };
                return GetData(preload, DateTime.MinValue);
            }
        }

        public ValidateResponse<Int32Float> TryGetValue(string valueString)
        {
            Datum<Int32Float> data;
            DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
            // When parsing yields no datum, the response carries default(Int32Float) together with
            // the result that reports the failure.
            Result result = fdbk.TryGetReferenceData(valueString, DateTime.MinValue, out data);
            return new ValidateResponse<Int32Float>(data != null ? data.Value : default(Int32Float), result);
        }

        #region IStdDriveReferenceValue<Int32Float>

        public Result CanWrite
        {
            get
            {
                // Control is checked before the manager's own write rules, so a node that is not
                // controlling gets this message whatever the manager would return.
                if (!Manager.Node.Control.IsControlling)
                {
                    return new Result("Cannot write unless currently controlling the drive");
                }
                return ((IDataManager)Manager).CanWrite(this);
            }
        }

        public ValidateResponse<Int32Float> Validate(Int32Float value)
        {
            DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
            // The limits are inclusive. With ReferenceMinimum 0 and ReferenceMaximum 32767, an
            // Int32 of -5 fails as beyond min and 40000 fails as beyond max. Each message shows
            // the limit converted to display text, and values inside the range go on to the
            // manager's validation.
            if (value.Int32 < fdbk.ReferenceMinimum)
            {
                Int32Float limit = new Int32Float() { Int32 = fdbk.ReferenceMinimum };
                return new ValidateResponse<Int32Float>(value, new Result("value is beyond min", DescriptionHelper.InvalidValueHeader(this), string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value, GetData(limit, DateTime.MinValue).String)));
            }
            else if(value.Int32 > fdbk.ReferenceMaximum)
            {
                Int32Float limit = new Int32Float() { Int32 = fdbk.ReferenceMaximum };
                return new ValidateResponse<Int32Float>(value, new Result("value is beyond max", DescriptionHelper.InvalidValueHeader(this), string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value, GetData(limit, DateTime.MinValue).String)));
            }
            else
            {
                return ((IDataManager)Manager).Validate<Int32Float>(this, value);
            }
        }

        public IWritable<Int32Float> WriteSource
        {
            get; private set;
        }

        #endregion IStdDriveReferenceValue<Int32Float>

        #region IStdDriveRefFdbkDataValue<Int32Float>

        public IStdDriveRefFdbkItem Item { get { return m_owner; } }

        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Int32Float>.Manager { get { return Manager; } }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.Double; }
        }

        /// <summary>
        /// These bounds use the validation limits, placed in the Int32 part of the value.
        /// </summary>
        public Datum Minimum
        {
            get
            {
                DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
                return GetData(new Int32Float() { Int32 = fdbk.ReferenceMinimum }, DateTime.MinValue);
            }
        }

        public Datum Maximum
        {
            get
            {
                DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
                return GetData(new Int32Float() { Int32 = fdbk.ReferenceMaximum }, DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
            data = fdbk.GetReferenceData(trendValue, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion IStdDriveRefFdbkDataValue<Int32Float>

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The lock spans the base update and both propagations, so this value's SyncRoot is
            // still held when the command reference lock is taken.
            lock (SyncRoot)
            {
                // The cast throws if the datum is not a Datum<Int32Float>.
                Datum<Int32Float> reference = (Datum<Int32Float>)data;
                bool changed = base.SetData(data, updater);
                IDsiCommandReferenceValue commandReference = Manager.Node.CommandReference;
                lock (((IChangingData)commandReference).SyncRoot)
                {
                    if (updater.HasBeenUpdatedLess(commandReference, this))
                    {
                        // Only this port's entry is replaced: the Int32 part is narrowed to
                        // ushort, and the datum's time stamp is kept. The same updater is passed
                        // along so later guards can see this step.
                        commandReference.SetData(commandReference.Data.Value.SetPortReference(Manager.PortNumber, (ushort)reference.Value.Int32), data.UtcTimeStamp, updater);
                    }
                }
                // The scaled value receives the reference converted through GetReferenceScaled,
                // under the same updater check as the command reference.
                if (updater.HasBeenUpdatedLess(m_owner.ScaledValue, this))
                {
                    ((IChangingData)m_owner.ScaledValue).SetData(Manager.ReferenceFeedback.Data.Value.GetReferenceScaled(reference), updater);
                }
                return changed;
            }
        }

        private void CommandReferenceUpdated(Datum<NodeCommandReference> data, UpdatedDataSet updater)
        {
            if (updater.HasBeenUpdatedLess(this, Manager.Node.CommandReference))
            {
                CommandReference portReference;
                // If the command reference holds no entry for this port, the reference stays 0.
                ushort reference = 0;
                if (data.Value.TryGetAtReadOnly<CommandReference>((int)Manager.PortNumber, out portReference))
                {
                    reference = portReference.Reference;
                }
                // For example, a port entry of 1500 becomes an Int32Float with UInt32 set to 1500.
                // It is converted with the command reference's time stamp and stored through
                // SetData, which may in turn propagate to the scaled value.
                SetData((Datum)GetData(new Int32Float() { UInt32 = reference }, data.UtcTimeStamp), updater);
            }
        }
    }
}
