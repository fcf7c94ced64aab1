using System;
using ZalveLia.Acf.Core.Authoring;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Iec61131
{
  /// <summary>
  /// Represents a persistable reference to a 
  /// <see cref="ZalveLia.ObviFen.Control.Isa5ResourceIODevice"/>.
  /// </summary>
  [Serializable]
  public class Isa5ResourceIODevicePersistId : Isa5RowPersistId
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Isa5ResourceIODevicePersistId"/> class.
    /// </summary>
    /// <param name="refId">The resource IO device reference number.</param>
    public Isa5ResourceIODevicePersistId(Int32 refId)
      : base(refId)
    {
    }

    #region Public methods

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents this instance.
    /// </returns>
    public override String ToString()
    {
      // The prefix keeps these ids apart from IO device ids that share the same number.
      return String.Format("RESIODEV[{0}]", base.ToString());
    }
    #endregion

    #region Private methods

    private ProjectStructure.Instance_of_deviceRow FindRow(ProjectStructure database,
      Int32 refId)
    {
      // Rows marked as deleted are skipped, because reading their fields throws. Matching is on
      // the instance reference number.
      var query = from resourceIODevice in database.Instance_of_device
                  where
                    resourceIODevice.RowState != System.Data.DataRowState.Deleted &&
                    resourceIODevice.RefInstance == refId
                  select resourceIODevice;

      return query.FirstOrDefault();
    }

    #endregion

    #region Persist ID implementation

    /// <summary>
    /// Binds to a specific <see cref="T:ZalveLia.Acf.IAcfLibrary"/> and returns the correct
    /// <see cref="T:ZalveLia.Acf.Core.Authoring.IAcfDocumentGeneratorWrapper"/> component.
    /// </summary>
    /// <param name="root">The root library.</param>
    /// <returns>
    /// The binded <see cref="T:ZalveLia.Acf.IAcfElement"/>; otherwise a null reference (Nothing
    /// in Visual Basic).
    /// </returns>
    public override Acf.IAcfElement BindCore(IAcfLibrary root)
    {
      // Null at any step means the reference cannot be resolved in this library. The result is
      // then null, not an exception.
      if (root == null)
        return null;

      var wrapper = root as IIsa5DatabaseWrapper;
      if (wrapper == null)
        return null;

      var database = wrapper.GetDatabase();
      if (database == null)
        return null;

      var row = FindRow(database, RefId);
      if (row == null)
        return null;

      return row.GetWrapper();
    }

    #endregion
  }
}
