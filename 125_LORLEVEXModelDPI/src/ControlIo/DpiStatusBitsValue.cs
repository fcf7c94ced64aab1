/*
 * Mirrors the status word of a drive node's StatusFeedback as a read-only 32-bit value, shown as a
 * bit string. StatusFeedbackUpdated is registered through SingleSync in the constructor and copies
 * each accepted status change in with the feedback's timestamp. Unlike the command bits value,
 * nothing is written back to the node and there is no write source.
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
   internal class DpiStatusBitsValue : BasicChangingData<uint, IDpiControlIoClass>, IStdDriveStatusValue
   {
      public const string PathName = "StatusBits";
      private readonly SingleSync m_sync;

      public DpiStatusBitsValue(IDpiControlIoClass owner)
         : base(owner, PathName)
      {
         m_sync = SingleSync.Create<StatusFeedback>(this.Manager.Node.StatusFeedback, StatusFeedbackUpdated);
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
         // Trend data is held as a 64-bit variant (see DataUsage) and narrowed to uint here, and
         // the result is always success.
         data = GetData((uint)trendValue.UInt_64, utcTimeStamp);
         return Result.GetSuccessResult();
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Not the case as checked")]
      private void StatusFeedbackUpdated(Datum<StatusFeedback> data, UpdatedDataSet updater)
      {
         // The status is copied in only when the update set reports this value as updated less
         // than the node's status feedback within the same update.
         if (updater.HasBeenUpdatedLess(this, this.Manager.Node.StatusFeedback))
         {
            SetData(GetData(data.Value.Status, data.UtcTimeStamp), updater);
         }
      }

      IStdDriveControlIoClass IStdDriveStatusValue.Manager => Manager;
   }
}
