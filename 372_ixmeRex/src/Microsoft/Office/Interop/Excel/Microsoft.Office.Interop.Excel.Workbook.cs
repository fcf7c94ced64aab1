using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Embedded interop types that the declarations beside this file name: the workbook (by its
    /// _Workbook interface) and a range of cells. No members are reached through them here.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Workbook : _Workbook
    {
    }

    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Range : System.Collections.IEnumerable
    {
    }
}
