/*
 * Holds the scaled feedback value of a channel. It has no subscription of its own:
 * FeedbackInternalValue.SetData and the owner's ReferenceFeedbackUpdated both set it from the
 * internal value. The read source is the node's status feedback, like the internal value. For
 * trending, its limits are the configuration's internal limits converted to scaled form.
 */
using System;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.ControlIo
{
  internal class FeedbackScaledValue : BasicChangingData<double, IDsiControlIoClass>,
                                         IStdDriveRefFdbkDataValue<double>,
                                         ITrendData
  {
    public const string PathNameSuffix = "ScaledValue";

    /// <summary>
    /// The owning item, returned by Item.
    /// </summary>
    private IStdDriveRefFdbkItem m_owner;

    public FeedbackScaledValue(IStdDriveRefFdbkItem owner, string pathIdPrefix) :
      base((IDsiControlIoClass)owner.Manager, pathIdPrefix + PathNameSuffix)
    {
      m_owner = owner;
    }


    public override IReadable ReadSource
    {
      get { return Manager.Node.StatusFeedback.ReadSource; }
      // Always throws, because the read source is fixed to the node's status feedback.
      set { throw new NotSupportedException("read source is from this.Manager.Node.StatusFeedback"); }
    }

    public override Datum<double> GetData(double value, DateTime utcTimeStamp)
    {
      return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
    }

    public override string Description { get { return Properties.Resources.Desc_FdbkScaledVal; } }

    /// <summary>
    /// A scaled value of 0.0 stamped DateTime.MinValue.
    /// </summary>
    public override Datum<double> Default { get { return GetData(default(double), DateTime.MinValue); } }

    public IStdDriveRefFdbkItem Item { get { return m_owner; } }
    IStdDriveControlIoClass IStdDriveRefFdbkDataValue<double>.Manager { get { return base.Manager; } }

    
    /// <summary>
    /// Trend samples are stored as doubles, matching the DatumVariant.Double read in TryGetData.
    /// </summary>
    public DatumVariantType DataUsage { get { return DatumVariantType.Double; } }

    /// <summary>
    /// Builds an internal datum from the raw minimum and scales it, so the limit matches how live
    /// values are converted.
    /// </summary>
    public Datum  Minimum 
    { 
      get
      {
        var refFdbk = Manager.ReferenceFeedback.Data.Value;
        var internalMinF = new Int32Float { Int32 = refFdbk.FeedbackMinimum };
        var value = refFdbk.GetFeedbackData( internalMinF, DateTime.MinValue );

        return refFdbk.GetFeedbackScaled( value);
      } 
    }

    public Datum Maximum 
    { 
      get
      {
        var refFdbk = Manager.ReferenceFeedback.Data.Value;
        var internalMaxF = new Int32Float { Int32 = refFdbk.FeedbackMaximum };
        var value = refFdbk.GetFeedbackData( internalMaxF, DateTime.MinValue );

        return refFdbk.GetFeedbackScaled( value);
      } 
    }

    /// <summary>
    /// Always reports success and reads only the Double part of the trend variant.
    /// </summary>
    public Result TryGetData( DatumVariant trendValue, DateTime utcTimeStamp, out Datum data )
    {
      var refFdbk = Manager.ReferenceFeedback.Data.Value;
      data = refFdbk.GetFeedbackData( trendValue.Double, utcTimeStamp );
       
      return Result.GetSuccessResult();
    }
  }
}
