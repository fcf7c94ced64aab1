/*
 * Mirrors the 32-bit command word of a drive node's command reference as its own value, shown as a
 * bit string. Changes flow both ways. SetData stores the value and then rebuilds the node's
 * CommandReference with the new command and the existing reference. CommandReferenceUpdated copies
 * the node's command back in through the base SetData, so that value is not pushed out again. The
 * update set passed along each call gates both directions through HasBeenUpdatedLess, and writing
 * needs the node to be controlling the drive before the manager is asked.
 */
using System;
using Data = LORLEVEX.Utilities.Datum<uint>;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
   internal class DpiCommandBitsValue : BasicChangingData<uint, IDpiControlIoClass>, IStdDriveCommandValue
   {
      public const string PathName = "CommandBits";
      private readonly SingleSync m_sync;

      public DpiCommandBitsValue(IDpiControlIoClass owner)
         : base(owner, PathName)
      {
         // Routes each change of the node's command reference into CommandReferenceUpdated for the
         // lifetime of this value.
         m_sync = SingleSync.Create<CommandReference>(this.Manager.Node.CommandReference, CommandReferenceUpdated);

         // WriteSource is set only when the node's command reference has a write source of its
         // own; otherwise it stays null.
         if (owner.Node.CommandReference.WriteSource.IsNotNull())
         {
            WriteSource = new CommandControlAdapter(owner, owner.Node.CommandReference);
         }
      }

      public override Data GetData(uint value, DateTime utcTimeStamp)
      {
         return new Data(value, value.ToBitString(), value, utcTimeStamp);
      }
      public override string Description => Resources.CommandBitsDescription;
      public override Data Default => GetData(0, DateTime.MinValue);

      public DatumVariantType DataUsage => DatumVariantType.UInt_64;
      public Datum Minimum => GetData(uint.MinValue, DateTime.MinValue);
      public Datum Maximum => GetData(uint.MaxValue, DateTime.MinValue);
      public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
      {
         data = GetData((uint)trendValue.UInt_64, utcTimeStamp);
         return Result.GetSuccessResult();
      }

      IStdDriveControlIoClass IStdDriveCommandValue.Manager => Manager;
      public ValidateResponse<uint> TryGetValue(string valueString)
      {
         uint value;
         if (valueString.TryParseBitString(out value))
         {
            return new ValidateResponse<uint>(value, Result.GetSuccessResult());
         }

         // On a parse failure the value is 0 together with a failed result, so callers must check
         // the result and not the value.
         return new ValidateResponse<uint>(0, new Result(@"Unable to parse command as uint", Resources.UnableToParse));
      }

      public IWritable<uint> WriteSource { get; private set; }

      public Result CanWrite
      {
         get
         {
            if (this.Manager.Node.Control.IsControlling == false)
            {
               return new Result("Cannot write unless currently controlling the drive");
            }

            return this.Manager.CanWrite(this);
         }
      }
      public ValidateResponse<uint> Validate(uint value) => this.Manager.Validate(this, value);

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Not the case as checked")]
      public override bool SetData(Datum data, UpdatedDataSet updater)
      {
         lock (SyncRoot)
         {
            var theData = (Data)data;
            var success = base.SetData(data, updater);

            var node = this.Manager.Node.CommandReference;
            lock (node.SyncRoot)
            {
               // Only the command part is replaced and the reference part is copied from the
               // node's current data; for example, a new command of 2 with an existing reference
               // of 500 gives CommandReference(2, 500).
               if (updater.HasBeenUpdatedLess(this.Manager.Node.CommandReference, this))
               {
                  node.SetData(new CommandReference(theData.Value, node.Data.Value.Reference),
                     data.UtcTimeStamp, updater);
               }
            }

            return success;
         }
      }

      private void CommandReferenceUpdated(Datum<CommandReference> data, UpdatedDataSet updater)
      {
         if (updater.HasBeenUpdatedLess(this, this.Manager.Node.CommandReference))
         {
            // This calls base.SetData and not this class's override, so a value that came from the
            // node is not written back to it.
            base.SetData(GetData(data.Value.Command, data.UtcTimeStamp), updater);
         }
      }
   }
}
