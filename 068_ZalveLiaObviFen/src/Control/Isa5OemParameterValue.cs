using System;
using System.ComponentModel;
using System.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.Control
{
  /// <summary>
  /// Represents the value of an OEM parameter on a resource IO device.
  /// The value is validated against the format (BOOL, INT..) and the limits of the OEM parameter.
  /// </summary>
  public class Isa5OemParameterValue : AcfServiceProviderElement, IIsa5OemParameterValue, IIsa5DatabaseWrapper,
    IEquatable<Isa5OemParameterValue>
  {
    #region Non Serializable Members
    private AcfElementStatus _status = Isa5Element.DefaultStatus;
    #endregion

    #region Fields
    [NonSerialized]
    private ProjectStructure.Instance_of_Oem_parametersRow _row;
    #endregion

    #region Destroy/Dispose/Finalize
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <b>True</b> to release properties and fields, <b>False</b> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(Boolean disposing)
    {
      _row = null;
      base.Dispose(disposing);
    }
    #endregion

    #region Methods

    /// <summary>
    /// Queries the available status of this element. Derived classes may override this method to extend status information.
    /// </summary>
    /// <returns>
    /// Returns the <see cref="AcfElementStatus"/> of this element.
    /// </returns>
    protected override AcfElementStatus GetStatusCore()
    {
      // Access restrictions on the parent are applied first, and then the status is brought in
      // line with the row state.
      Isa5Element.FollowParentDenyAccesses(this, ref _status);
      return Isa5RowWrapper.UpdateStatus(_row, ref _status);
    }

    /// <summary>
    /// Sets the parent of this element.
    /// </summary>
    /// <remarks>
    /// The new parent <paramref name="newParent"/> may be null to detach from the parent.
    /// </remarks>
    /// <param name="newParent">
    /// The new parent for this element.
    /// </param>
    protected override void SetParentCore(IAcfElement newParent)
    {
      // Setting the same parent again makes no database change.
      if (newParent == Parent)
      {
        return;
      }

      if (newParent == null)
      {
        Detach();
      }
      else
      {
        // Any non-null parent must be a resource IO device, or the cast throws.
        AttachToIODevice((Isa5ResourceIODevice)newParent);
      }

      // Parent still holds the old value here, so this marks the element as deleted only when it
      // is moving from a parent to none.
      if ((Parent != null) && (newParent == null))
      {
        Isa5RowWrapper.UpdateDeletedStatus(ref _status);
      }

      base.SetParentCore(newParent);
    }

    /// <summary>
    /// Detaches this instance from the object model
    /// </summary>
    private void Detach()
    {
      _row.Delete();
    }

    /// <summary>
    ///  Attaches this instance to Resource IO device
    /// </summary>
    /// <param name="res">
    ///   Respurce IO Device
    /// </param>
    private void AttachToIODevice(Isa5ResourceIODevice res)
    {
      // A row that is already in a table is not added again, so attaching twice does not duplicate
      // it.
      // A deleted row is restored and relinked to the new device instead.
      if ((_row.RowState != DataRowState.Detached))
      {
        if (_row.RowState == DataRowState.Deleted)
          _row.RejectChanges();
        _row.Instance_of_deviceRow = res.GetRow();
        return;
      }

      // The OEM parameter reference must be set before the row joins the table, which rejects rows
      // without one.
      ValidateIntegrity();
      ProjectStructure db = ((IIsa5DatabaseWrapper)res).GetDatabase();
      // The device link is set before the row is added, so the row enters the table already tied
      // to its device.
      _row.Instance_of_deviceRow = res.GetRow();
      db.Instance_of_Oem_parameters.AddInstance_of_Oem_parametersRow(_row);
    }

    private void ValidateIntegrity()
    {
      var column = ((ProjectStructure.Instance_of_Oem_parametersDataTable)_row.Table).RefOemParameterColumn;
      if (_row.IsNull(column))
        throw new ConstraintException("Oem parameter must prior be set.");
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetValue(String value)
    {
      // Unchanged values cause no modification check and no change notice.
      if (value == Value)
        return;

      // When the element cannot be made modifiable, the set is dropped without error.
      if (!EditUtils.MakeModifiable(this, true))
        return;

      if (value == null)
        value = String.Empty;

      SetValueCore(value);
      DeferPropertyChanged("Value");
    }

    /// <summary>
    /// Sets the value core.
    /// </summary>
    /// <param name="value">The value.</param>
    protected virtual void SetValueCore(String value)
    {
      // Validation throws before the row is written, so a rejected value leaves the old one in
      // place.
      Isa5OemParameterValidator.ValidateValue(value, OemParameter);

      if (OemParameter.Format == Isa5Format.Float)
      {
        // Real values are stored in a normalized text form. The Value getter then returns that
        // form rather than the text that was passed in.
        _row.Value = Isa5Utility.FormatStringRealValue(value);
        return;
      }

      _row.Value = value;
    }
    #endregion

    #region IsaOemParameterValue Members
    /// <summary>
    /// Gets/sets <see cref="IIsa5OemParameter"/> which will linked with the <see cref="Isa5OemParameterValue"/> element. 
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public IIsa5OemParameter OemParameter
    {
      get { return _row.OEM_parameterRow.GetWrapper(); }
      set { _row.OEM_parameterRow = ((Isa5OemParameter)value).GetRow(); }
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    [ReadOnly(true)]
    public String Name
    {
      get { return OemParameter.Name; }
    }

    /// <summary>
    /// Gets the format
    /// </summary>
    /// <value>
    /// The format.
    /// </value>
    [ReadOnly(true)]
    public String Format
    {
      get { return OemParameter.Format.ToString(); }
    }

    /// <summary>
    /// Gets/sets the Oem Parameter value. The value is validated against the
    /// <see cref="OemParameter"/> when set.
    /// </summary>
    public String Value
    {
      get
      {
        // A database null reads as an empty string. Value never returns null.
        if (_row.IsValueNull())
          return String.Empty;

        return _row.Value;
      }
      set
      {
        lock (this.SyncRoot)
        {
          SetValue(value);
        }
        // Runs outside the lock, so property-changed handlers do not run while SyncRoot is held.
        NotifyPropertiesChanged();
      }
    }

    #endregion

    /// <summary>
    /// Gets/sets the parent element of this element.
    /// </summary>
    [ReadOnly(true)]
    [Browsable(false)]
    public override IAcfElement Parent
    {
      get { return base.Parent; }
      set { base.Parent = value; }
    }

    /// <summary>
    /// Gets a comment that describes this part.
    /// </summary>
    /// <returns>
    ///   <para>
    ///     Returns the description of this part.
    ///   </para>
    /// </returns>
    [ReadOnly(true)]
    public override String Comment
    {
      get { return OemParameter.Comment; }
    }

    /// <summary>
    /// Gets or sets the alternate service proivder object to use for resolving the requested service.
    /// </summary>
    /// <value></value>
    [Browsable(false)]
    [ReadOnly(true)]
    public IServiceProvider AlternateServiceProvider
    {
      get { return base.AlternateServiceProvider; }
      set { base.AlternateServiceProvider = value; }
    }

    /// <summary>
    /// Gets the document manager
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public IAcfDocumentFactory DocumentFactory
    {
      get { return base.DocumentFactory; }
    }

    /// <summary>
    /// Gets the parent symbolic element of this element.
    /// </summary>
    /// <returns>
    /// <Para>Returns the parent symbolic element of this element.</Para>
    /// <Para>The root element defines the global symbol table.</Para>
    /// </returns>
    [Browsable(false)]
    [ReadOnly(true)]
    public IAcfSymbolicElement ParentSymbolicElement
    {
      get { return base.ParentSymbolicElement; }
    }

    /// <summary>
    /// Gets the <see cref="T:ZalveLia.Acf.Core.Authoring.IAcfDocument"/> which owns 
    /// the <see cref="IAcfElement"/>.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public IAcfDocument Document
    {
      get { return base.Document; }
    }

    /// <summary>
    /// Gets a brief description of this part.
    /// </summary>
    /// <returns>
    ///   <para>
    ///     Returns the description of this part.
    ///   </para>
    /// </returns>
    [Browsable(false)]
    [ReadOnly(true)]
    public String Description
    {
      get { return base.Description; }
    }

    /// <summary>
    /// Gets the unique identifier for this element. This value is generated from the name,
    /// when the name is specified.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public IAcfId Id
    {
      get { return base.Id; }
    }

    /// <summary>
    /// Gets a validator object used to control the editing of this component.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public IAcfValidator Validator
    {
      get { return base.Validator; }
    }

    /// <summary>
    /// Gets the syncronization object.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public object SyncRoot
    {
      get { return base.SyncRoot; }
    }

    /// <summary>
    /// Gets the overall status of this element.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public AcfElementStatus Status
    {
      get { return base.Status; }
    }

    /// <summary>
    /// Gets the root library.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public IAcfElement Root
    {
      get { return base.Root; }
    }

    #region Isa5 Database wrapper
    /// <summary>
    /// Gets the firmware database.
    /// </summary>
    /// <returns>The project structure instance.</returns>
    ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
    {
      // The database is taken from the row's table, so the row must belong to a table. Otherwise
      // DataSet is null.
      return (ProjectStructure)_row.Table.DataSet;
    }

    /// <summary>
    /// Gets the row from which the wrapper was created.
    /// </summary>
    /// <returns>Instance_of_Oem_parametersRow.</returns>
    internal ProjectStructure.Instance_of_Oem_parametersRow GetRow()
    {
      return _row;
    }

    /// <summary>
    /// set the row for the wrapper.
    /// </summary>
    /// <param name="row">The Instance_of_Oem_parameters row.</param>
    internal void SetRow(ProjectStructure.Instance_of_Oem_parametersRow row)
    {
      _row = row;
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Returns a hashkey for this instance.
    /// </summary>
    /// <returns>The hash code of the value.</returns>
    public override Int32 GetHashCode()
    {
      // The hash combines the parameter and the value to match Equals. It changes when Value
      // changes, so a value used as a hash key must not be edited.
      if (OemParameter == null)
        return Value.GetHashCode();

      return OemParameter.GetHashCode() ^ Value.GetHashCode();
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
    /// <returns><c>True</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>False</c>.</returns>
    public override Boolean Equals(Object obj)
    {
      if (obj is Isa5OemParameterValue)
        return Equals((Isa5OemParameterValue)obj);

      return base.Equals(obj);
    }

    /// <summary>
    /// Determines whether the specified <see cref="Isa5OemParameterValue"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="Isa5OemParameterValue"/> to compare with this instance.</param>
    /// <returns><c>True</c> if the specified <see cref="Isa5OemParameterValue"/> is equal to this instance; otherwise, <c>False</c>.</returns>
    public Boolean Equals(Isa5OemParameterValue other)
    {
      if (other == null)
        return false;

      if (ReferenceEquals(this, other))
        return true;

      // The hash is compared first as a cheap check, so most unequal pairs are rejected before the
      // string and parameter comparisons.
      if (GetHashCode() != other.GetHashCode())
        return false;

      if (Value != other.Value)
        return false;

      // Here == compares interface references, so the two values must point to the same parameter
      // wrapper object.
      return OemParameter == other.OemParameter;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents this instance.
    /// </returns>
    public override String ToString()
    {
      return Value.ToString();
    }
    #endregion
  }
}
