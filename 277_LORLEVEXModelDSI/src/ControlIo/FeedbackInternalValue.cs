/*
 * Holds the raw feedback reading of one port, taken from the node's status feedback list. A
 * SingleSync calls StatusFeedbackUpdated on each status update, and that method picks the entry at
 * the manager's port number and stores it as an Int32Float. Storing a value also pushes a rescaled
 * copy into the owner's scaled value. As ITrendData, it supplies limits from the configuration and
 * turns trend samples into data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.ControlIo
{
  internal class FeedbackInternalValue : BasicChangingData<Int32Float, IDsiControlIoClass>,
                                         IStdDriveRefFdbkDataValue<Int32Float>,
                                         ITrendData
  {
    public const string PathNameSuffix = "InternalValue";

    private IStdDriveRefFdbkItem m_owner;
    /// <summary>
    /// Created once in the constructor and held for the object's lifetime.
    /// </summary>
    private SingleSync m_sync;

    public FeedbackInternalValue(IStdDriveRefFdbkItem owner, string pathIdPrefix) :
      base((IDsiControlIoClass)owner.Manager, pathIdPrefix + PathNameSuffix)
    {
      m_owner = owner;

      // Manager is already set by the base constructor here, so the node's StatusFeedback is
      // reachable.
      m_sync = SingleSync.Create(Manager.Node.StatusFeedback, StatusFeedbackUpdated);
    }


    /// <summary>
    /// The read source is fixed to the node's status feedback, and the setter always throws.
    /// </summary>
    public override IReadable ReadSource
    {
      get { return Manager.Node.StatusFeedback.ReadSource; }
      set { throw new NotSupportedException("read source is from this.Manager.Node.StatusFeedback"); }
    }

    public override Datum<Int32Float> GetData(Int32Float value, DateTime utcTimeStamp)
    {
      return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
    }

    public override string Description { get { return Properties.Resources.Desc_FeedbackInternalVal; } }

    /// <summary>
    /// A zero value stamped DateTime.MinValue, built through GetData like any other sample.
    /// </summary>
    public override Datum<Int32Float> Default { get { return GetData(default(Int32Float), DateTime.MinValue); } }

    public IStdDriveRefFdbkItem Item { get { return m_owner; } }
    IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Int32Float>.Manager { get { return base.Manager; } }

    public DatumVariantType DataUsage { get { return DatumVariantType.UInt_64; } }

    /// <summary>
    /// Casts the integer minimum to double, so the double overload of GetFeedbackData is used;
    /// DateTime.MinValue marks it as a fixed bound rather than a sample.
    /// </summary>
    public Datum Minimum 
    { 
      get 
      {
        var refFdbk = Manager.ReferenceFeedback.Data.Value;

        return refFdbk.GetFeedbackData( (double)refFdbk.FeedbackMinimum, DateTime.MinValue );
      }
    }

    public Datum Maximum 
    { 
      get 
      {
         var refFdbk = Manager.ReferenceFeedback.Data.Value;

         return refFdbk.GetFeedbackData( (double)refFdbk.FeedbackMaximum, DateTime.MinValue );
      } 
    }

    /// <summary>
    /// Always returns success; the variant is passed to GetFeedbackData without a type check.
    /// </summary>
    public Result TryGetData( DatumVariant trendValue, DateTime utcTimeStamp, out Datum data )
    {
      var refFdbk = Manager.ReferenceFeedback.Data.Value;
       data = refFdbk.GetFeedbackData( trendValue, utcTimeStamp );

       return Result.GetSuccessResult();
    }

    /// <summary>
    /// The cast runs before base.SetData, so a datum that is not Datum&lt;Int32Float&gt; throws
    /// before anything is stored.
    /// </summary>
    public override bool SetData(Datum data, UpdatedDataSet updater)
    {
      var typed = (Datum<Int32Float>)data;
      var result = base.SetData(data, updater);

      // Only pushes to the scaled value when that value is behind this one, which avoids a second
      // set in the same pass.
      if (updater.HasBeenUpdatedLess(m_owner.ScaledValue, this))
      {
        m_owner.ScaledValue.SetData(Manager.ReferenceFeedback.Data.Value.GetFeedbackScaled(typed), updater);
      }

      return result;
    }

    void StatusFeedbackUpdated(Datum<IReadOnlyList<Tuple<DsiCommonStatuses, ushort>>> data, UpdatedDataSet updater)
    {
      if (updater.HasBeenUpdatedLess(this, Manager.Node.StatusFeedback))
      {
        Tuple<DsiCommonStatuses, ushort> portTuple;
        var feedBackValue = (ushort)0;
        // When the list has no entry at PortNumber, feedBackValue stays 0 and zero is stored with
        // the update's timestamp.
        if (data.Value.TryGetAtReadOnly((int)Manager.PortNumber, out portTuple))              
        {
          feedBackValue = portTuple.Item2;
        }

        // The ushort reading is placed in the UInt32 view of Int32Float.
        SetData(GetData(new Int32Float { UInt32 = feedBackValue }, data.UtcTimeStamp), updater);
      }
    }
  }
}
