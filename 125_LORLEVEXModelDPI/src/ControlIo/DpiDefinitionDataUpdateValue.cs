/*
 * Counts how many times the reference-feedback value has changed, and exposes that count as an int
 * whose read source is borrowed from the reference feedback. ReferenceFeedbackUpdated is the hook
 * that drives it: it raises the counter only when the feedback actually changed, and publishes the
 * count either way.
 */
using System.Threading;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
  internal class DpiDefinitionDataUpdateValue : BasicChangingData<int, IDpiControlIoClass>
  {
    #region Constants

    /// <summary>
    /// Gets the name of this item.
    /// </summary>
    public const string PathName = "DefinitionDataUpdate";

    #endregion

    #region Fields

    /// <summary>
    /// Count of updates to DPI definition.
    /// </summary>
    private int m_updateCount = 0;
    #endregion

    public DpiDefinitionDataUpdateValue(IDpiControlIoClass owner)
      : base(owner, PathName)
    {
    }

    // This value reads from the reference feedback value to detect updates
    public override IReadable ReadSource
    {
      get { return this.Manager.ReferenceFeedback.ReadSource; }
      // Setting is refused because the read source always follows the reference feedback.
      set { throw new System.NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
    }

    public override Datum<int> GetData(int value, System.DateTime utcTimeStamp)
    {
      return new Datum<int>(value, Math2.ToLocalString(value), value, utcTimeStamp);
    }

    public override string Description
    {
      get { return Properties.Resources.Desc_RefFdbkDefinitionCount; }
    }

    public override Datum<int> Default
    {
      get { return this.GetData(0, System.DateTime.MinValue); }
    }

    public void ReferenceFeedbackUpdated(Datum<IReferenceFeedbackInfo> data, UpdatedDataSet updater)
    {
      // Acts only when this value is behind the reference feedback in the updater. For example,
      // with the counter at 3, a changed feedback publishes 4, while an unchanged one publishes 3
      // again with the new timestamp.
      if (updater.HasBeenUpdatedLess(this, this.Manager.ReferenceFeedback))
      {
        var versionCount = this.m_updateCount;
        if (updater.DidValueChange(this.Manager.ReferenceFeedback))
        {
          // Interlocked keeps the increment atomic if updates overlap.
          versionCount = Interlocked.Increment(ref this.m_updateCount);
        }

        this.SetData(this.GetData(versionCount, data.UtcTimeStamp), updater);
      }
    }
  }
}
