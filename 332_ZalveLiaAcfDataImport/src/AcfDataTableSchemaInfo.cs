using System.Collections.Generic;
using System.Data;

namespace ZalveLia.Acf.DataImport {
  /// <summary>
  /// Manage a cache of table information, for better performance.
  /// </summary>
  public class AcfDataTableSchemaInfo {
    /// <summary>
    /// Keyed by table reference; the cache never expires, so tables or constraints added later are
    /// not seen by an existing instance.
    /// </summary>
    readonly Dictionary<DataTable, DataTable[]> _childTables;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public AcfDataTableSchemaInfo() {
      _childTables = new Dictionary<DataTable, DataTable[]>();
    }

    /// <summary>
    /// Retieve the child tables of a specific parent table.
    /// </summary>
    /// <param name="parentTable">Parent table.</param>
    /// <returns>Child tables.</returns>
    public DataTable[] GetChildTables(DataTable parentTable) {
      // A miss computes and stores the result; the cache is not thread-safe.
      if (_childTables.ContainsKey(parentTable)) {
        return _childTables[parentTable];
      } else {
        var ct = AcfDataRelationship.GetChildrenTables(parentTable);
        _childTables.Add(parentTable, ct);
        return ct;
      }
    }
  }
}
