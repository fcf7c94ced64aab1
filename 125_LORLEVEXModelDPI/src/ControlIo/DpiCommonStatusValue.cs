/*
 * Keeps the DPI common status bits in step with diagnostic item 4 of the connected module, and
 * copies each value into the standard-drive common status. On every port arrangement change,
 * PortsUpdated drops the old read source and diagnostic subscription, then looks up the module and
 * item 4. If both are found, it binds this value's read source and the standard status's read
 * source to the diagnostic, subscribes to it and pushes its current value. Each diagnostic update
 * is cast to DpiCommonStatuses and stored through SetData, which also maps five flags onto
 * StdDriveCommonStatuses.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
  /**<summary>Represents the common status bits from the drive at the time of the last read or broadcast.</summary>*/
  internal class DpiCommonStatusValue : BasicChangingData<DpiCommonStatuses, IDpiControlIoClass>, IDpiCommonStatus
  {
    /**<summary>This item's name in a path.</summary>*/
    internal const string PathName = "DpiCommonStatus";
    /// <summary>
    /// Subscription to port arrangement changes, kept for the object's lifetime, unlike
    /// m_valueSync, which is replaced on each port change.
    /// </summary>
    private SingleSync m_portSync;

    /** The diagnostic value sync. */
    private SingleSync m_valueSync;

    /**<summary>Initializes a new instance of the DpiCommonStatusValue class.</summary>*/
    public DpiCommonStatusValue(IDpiControlIoClass manager)
      : base(manager, PathName)
    {
      this.m_portSync = SingleSync.Create(((IDpiModuleData)this.Manager).Node.PortManagement, this.PortsUpdated);

      // A single updater scoped to the node collects the changes made by the initial bind.
      using (var updater = new UpdatedDataSet(((IDpiModuleData)this.Manager).Node))
      {
        // Null data is passed because PortsUpdated never reads its data argument; it looks at the
        // node's current connected module instead.
        this.PortsUpdated(null, updater);
      }
    }

    private void PortsUpdated(Datum<FullPortArrangement> data, UpdatedDataSet updater)
    {
      // Cleared first so that, when no module or no item 4 is found, no read source is left over
      // from the previous arrangement.
      this.ReadSource = null;
      if (this.m_valueSync.IsNotNull())
      {
        // Stops updates from the previously bound diagnostic from reaching DiagnosticValueUpdated.
        this.m_valueSync.Close();
      }

      var module = ((IDpiModuleData)this.Manager).Node.ConnectedModule;
      if (module.IsNull())
      {
        return;
      }

      IDpiDiagnosticItem diagnostic;
      if (!module.Diagnostics.Items.TryGetValue(4, out diagnostic))
      {
        return;
      }

      // The standard-drive common status is given the same read source, so reading either one
      // reads this diagnostic.
      this.ReadSource = diagnostic.InternalValue.ReadSource;
      ((ISetReadSource)((IStdDriveControlIoClass)this.Manager).CommonStatus).ReadSource = this.ReadSource;
      this.m_valueSync = SingleSync.Create(diagnostic.InternalValue, this.DiagnosticValueUpdated);
      // Seeds this value from the diagnostic's present data rather than waiting for its next
      // change.
      this.DiagnosticValueUpdated(diagnostic.InternalValue.Data, updater);
    }

    private void DiagnosticValueUpdated(Datum<DpiParameterData> data, UpdatedDataSet updater)
    {
      // The raw parameter word is cast straight to the flags enum, and the diagnostic's timestamp
      // is kept.
      this.SetData((DpiCommonStatuses)data.Value.GetUIntToWrite(), data.UtcTimeStamp, updater);
    }

    /**<inheritdoc/>*/
    public override Datum<DpiCommonStatuses> GetData(DpiCommonStatuses value, DateTime utcTimeStamp)
    {
      // The numeric form is the flags widened to ulong, matching DataUsage UInt_64; the text is
      // the enum's ToString.
      return new Datum<DpiCommonStatuses>(value, value.ToString(), (ulong)value, utcTimeStamp);
    }

    /**<inheritdoc/>*/
    public override string Description
    {
      get { return Resources.Desc_CommonStatusBits; }
    }

    /**<inheritdoc/>*/
    public override Datum<DpiCommonStatuses> Default
    {
      get { return this.GetData((DpiCommonStatuses)0, DateTime.MinValue); }
    }

    /**<inheritdoc/>*/
    public DatumVariantType DataUsage
    {
      get { return DatumVariantType.UInt_64; }
    }

    /**<inheritdoc/>*/
    public Datum Minimum
    {
      get { return this.GetData((DpiCommonStatuses)0, DateTime.MinValue); }
    }

    /**<inheritdoc/>*/
    public Datum Maximum
    {
      // The upper bound has all 16 low bits set, which is 65535.
      get { return this.GetData((DpiCommonStatuses)ushort.MaxValue, DateTime.MinValue); }
    }

    /**<inheritdoc/>*/
    public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
    {
      data = this.GetData((DpiCommonStatuses)trendValue.UInt_64, utcTimeStamp);
      return Result.GetSuccessResult();
    }

    /**<inheritdoc/>*/
    public override bool SetData(Datum data, UpdatedDataSet updater)
    {
      // The DPI value is stored first. The translated standard status is then written in the same
      // updater even when no change is reported, and the returned flag describes only this value.
      var hasChange = base.SetData(data, updater);
      var stdDriveCommonStatus = this.GetStdDriveStatus(((Datum<DpiCommonStatuses>)data).Value);
      ((IStdDriveControlIoClass)this.Manager).CommonStatus.SetData(stdDriveCommonStatus, data.UtcTimeStamp, updater);
      return hasChange;
    }

    private StdDriveCommonStatuses GetStdDriveStatus(DpiCommonStatuses dpiCommonStatus)
    {
      // Only the five flags checked below carry over and any other DPI bits are dropped; for
      // example, Active plus Fault plus an unmapped bit gives Active plus Fault.
      var stdDriveStatus = (StdDriveCommonStatuses)0;

      if (dpiCommonStatus.HasFlag(DpiCommonStatuses.Active))
      {
        stdDriveStatus |= StdDriveCommonStatuses.Active;
      }

      if (dpiCommonStatus.HasFlag(DpiCommonStatuses.Ready))
      {
        stdDriveStatus |= StdDriveCommonStatuses.Ready;
      }

      if (dpiCommonStatus.HasFlag(DpiCommonStatuses.Fault))
      {
        stdDriveStatus |= StdDriveCommonStatuses.Fault;
      }

      if (dpiCommonStatus.HasFlag(DpiCommonStatuses.CommandForward))
      {
        stdDriveStatus |= StdDriveCommonStatuses.CommandForward;
      }

      if (dpiCommonStatus.HasFlag(DpiCommonStatuses.RotatingForward))
      {
        stdDriveStatus |= StdDriveCommonStatuses.RotatingForward;
      }

      return stdDriveStatus;
    }
  }
}
