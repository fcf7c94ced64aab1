using System;
using ZalveLia.Acf.Core.Authoring;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Iec61131
{
  /// <summary>
  /// Represents a persistable reference to an IO device.
  /// </summary>
  [Serializable]
  public class Isa5IODevicePersistId : Isa5RowPersistId
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Isa5IODevicePersistId"/> class.
    /// </summary>
    /// <param name="refId">The IO device reference number.</param>
    public Isa5IODevicePersistId(Int32 refId)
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
      // Gives, for example, "IODEV[5]", with the device-specific prefix added in front of the base
      // text.
      return String.Format("IODEV[{0}]", base.ToString());
    }

    #endregion

    #region Private methods

    private ProjectStructure._I_O_deviceRow FindRow(ProjectStructure database, Int32 refId)
    {
      // Deleted rows stay in the table until changes are accepted. Reading a field of such a row
      // throws, so they are filtered out before the reference number is compared.
      var query = from ioDevice in database._I_O_device
                  where
                    ioDevice.RowState != System.Data.DataRowState.Deleted &&
                    ioDevice.RefDevice == refId
                  select ioDevice;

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
      // Binding yields null whenever the library does not expose a project database or the row no
      // longer exists, so callers must handle null.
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
