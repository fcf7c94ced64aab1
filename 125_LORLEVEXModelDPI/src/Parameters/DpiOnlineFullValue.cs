using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.Parameters
{

  /// <summary>
  /// Algorithm Full DPI File Parameter Type.
  /// </summary>
  internal class DpiOnlineFullValue : BasicChangingData<DpiOnlineFull, IDpiParametersClass>, IDpiOnlineReadFull
  {
    #region Protected Members

    /// <summary>
    /// My owning parameter item.
    /// </summary>
    private IDpiParameterItem m_owner;

    #endregion Protected Members

    #region Protected Methods

		/// <summary>
    /// Gets the parameter item.
    /// </summary>
		public IDpiParameterItem ParameterItem
    {
      get
      {
        return m_owner;
      }
    }

    IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem
    {
      get
      {
        return m_owner;
      }
    }
    #endregion Protected Methods

    #region Exposed Methods

    /// <summary>
    /// Initializes a new instance of the DpiOnlineFullValue class.
    /// </summary>
    /// <param name="owner">The owning parameter item object.</param>
    public DpiOnlineFullValue(IDpiParameterItem owner, String pathID)
      : base(owner.Manager, pathID)
    {
      m_owner = owner;
    }

    /// <summary>
    /// Gets the change data with respect to the provided value.
    /// </summary>
    /// <param name="value">The value to generate the change data from.</param>
    /// <param name="utcTimeStamp">The timestamp to apply to the new data.</param>
    /// <returns>The current change data with respect to the provided DS value.</returns>
    public override Datum<DpiOnlineFull> GetData(DpiOnlineFull value, DateTime utcTimeStamp)
    {
      // Wraps the value without conversion, using an empty string and the given timestamp.
      return new Datum<DpiOnlineFull>(value, string.Empty, utcTimeStamp);
    }

    /// <summary>
    /// Gets a short description of this instance.
    /// </summary>
    public override String Description
    {
      get
      {
        // Virtual devices use the host wording; both texts are formatted with the instance number.
        if (this.ParameterItem.Manager.IsVirtualDevice)
          return String.Format(CultureInfo.CurrentCulture, Resources.Desc_ParHostOnlineFull, m_owner.Instance);
        else
          return String.Format(CultureInfo.CurrentCulture, Resources.Desc_ParOnlineFull, m_owner.Instance);
      }
    }

    /// <summary>
    /// Gets the default data value used by this instance.
    /// </summary>
    public override Datum<DpiOnlineFull> Default { get { return s_Default; } }

    /// <summary>
    /// Changing Datum read-only default value.
    /// </summary>
    private static readonly Datum<DpiOnlineFull> s_Default = new Datum<DpiOnlineFull>(new DpiOnlineFull(), string.Empty, DateTime.MinValue);

    /// <summary>
    /// Sets the value of the Datum.
    /// </summary>
    /// <param name="data">A copy of the data this object should be set to.</param>
    /// <param name="updater">Objects that participate in a DeclareChange/PropagateChange transaction set.</param>
    /// <returns>True if the data was changed; otherwise, false.</returns>
    public override Boolean SetData(Datum data, UpdatedDataSet updater)
    {
      Boolean dataChanged;
      // The manager lock covers both the base set and the propagation, so other updates cannot
      // come between them.
      lock (Manager.SyncRoot)    // Just to prevent race condition on the IUpdateable transaction
      {
        dataChanged = base.SetData(data, updater);
        // The update is propagated even when nothing changed; dataChanged tells the manager which
        // case applies.
        Manager.PropagateUpdate(this, dataChanged, updater);
      }
      return dataChanged;
    }

    #endregion Exposed Methods

    #region IDpiBasicParameterItemValue Implementation

    IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
    {
      get { return Manager; }
    }

    #endregion IDpiBasicParameterItemValue Implementation

  }
}
