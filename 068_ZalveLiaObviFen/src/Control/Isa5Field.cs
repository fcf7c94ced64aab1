/*
 * A named, typed and commented field whose Index is its position among its parent's fields. Name,
 * comment and data type live in private fields behind base-class hooks. Setting the data type
 * locks SyncRoot, stores only a changed reference and defers a DataType notice, and
 * NotifyPropertiesChanged is then called outside the lock.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;


namespace ZalveLia.ObviFen.Control
{
  public class Isa5Field : AcfSymbolicElement, IAcfField
  {
    private string _name;
    private IAcfDataType _dataType;
    private string _comment;

    #region Implementation of IAcfField

    public int Index
    {
      get { lock (SyncRoot) return GetIndex(); }
    }

    private int GetIndex()
    {
      var structure = Parent as IAcfFieldCollectionProvider;
      // A parent that is not an IAcfFieldCollectionProvider also gives 0, so an index of 0 cannot
      // be told apart from the first field.
      return structure != null ? structure.Fields.IndexOf(this) : 0;
    }

    #endregion

    #region Implementation of IAcfTypedElement

    public IAcfDataType DataType
    {
      get { return _dataType; }
      set { lock (SyncRoot) SetDataType(value); NotifyPropertiesChanged(); }
    }

    private void SetDataType(IAcfDataType dataType)
    {
      if (ReferenceEquals(_dataType, dataType))
        return;
      _dataType = dataType;
      DeferPropertyChanged("DataType");
    }

    #endregion

    #region Overrides of AcfCommentedElement

    protected override string GetCommentCore()
    {
      return _comment;
    }

    protected override void SetCommentCore(string comment)
    {
      _comment = comment;
    }

    #endregion

    #region Overrides of AcfSymbolicElement

    protected override string GetNameCore()
    {
      return _name;
    }

    protected override void SetNameCore(string newName)
    {
      _name = newName;
    }

    /// <summary>
    /// Each call builds a new table around this field.
    /// </summary>
    public override IAcfSymbolicElementTable CreateSymbolicElementTable() { return new Isa5SymbolicElementTable(this); }

    #endregion
  }
}
