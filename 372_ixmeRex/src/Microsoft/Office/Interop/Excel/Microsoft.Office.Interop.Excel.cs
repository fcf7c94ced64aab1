/*
 * Declares COM interface views of Excel automation objects and two Excel enums. Each interface
 * carries an Excel GUID with TypeIdentifier, so the runtime treats it as the same type as any
 * other copy with that GUID, and each member's DispId fixes which Excel member a call reaches. The
 * interfaces chain together: _Application exposes Workbooks, whose Add and Open return a Workbook,
 * and _Workbook exposes its sheets as Sheets collections and late-bound objects.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Sheets : System.Collections.IEnumerable
    {
        /// <summary>
        /// The indexer get maps to dispatch ID 170. Index is marshalled as a VARIANT, so a 1-based
        /// sheet number or a sheet name can be passed, and the result comes back as an IDispatch
        /// object.
        /// </summary>
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(170)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// Dispatch ID 0 is the COM default member; here it takes the same Index VARIANT as the
        /// indexer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0), SpecialName]
        object get__Default([In][MarshalAs(UnmanagedType.Struct)] object Index);
    }


    /// <summary>
    /// DefaultMember names _Default as the default member, and IEnumerable lets foreach walk the
    /// collection.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000208DB-0000-0000-C000-000000000046")]
    [DefaultMember("_Default")]
    public interface Workbooks : System.Collections.IEnumerable
    {
        /// <summary>
        /// LCIDConversion(1) makes the marshaller add the current locale ID as unmanaged argument
        /// 1, after Template. Leaving Template out sends a missing VARIANT, and Excel then creates
        /// a new blank workbook.
        /// </summary>
        [DispId(181)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Template);

        /// <summary>
        /// Filename is the only required argument and is sent as a BSTR. The other 14 arguments are
        /// optional VARIANTs, and LCIDConversion(15) places the locale ID after the last of them,
        /// CorruptLoad.
        /// </summary>
        [DispId(1923)]
        [LCIDConversion(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open(
                [In][MarshalAs(UnmanagedType.BStr)] string Filename,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object UpdateLinks,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Origin,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Delimiter,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Editable,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Notify,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Converter,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local,
                [In, Optional, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }

    /// <summary>
    /// Worksheet view that exposes the sheet name, the full cell grid and the range in use.
    /// </summary>
    [ComImport]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _Worksheet
    {
        /// <summary>
        /// The get and set for Name share dispatch ID 110, and both pass the value as a BSTR.
        /// </summary>
        string Name
        {
            [DispId(110)][return: MarshalAs(UnmanagedType.BStr)] get;
            [DispId(110)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Cells is the whole sheet as one Range, reached through dispatch ID 238.
        /// </summary>
        Range Cells
        {
            [DispId(238)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// UsedRange covers the cells Excel counts as in use; its size bounds the rows and columns
        /// worth reading.
        /// </summary>
        Range UsedRange
        {
            [DispId(412)]
            [LCIDConversion(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Top-level Excel application view; DefaultMember marks _Default as its default member.
    /// </summary>
    [ComImport]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("_Default")]
    public interface _Application
    {
        Workbooks Workbooks
        {
            [DispId(572)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Quit shuts down the Excel instance through dispatch ID 302.
        /// </summary>
        [DispId(302)]
        void Quit();

        /// <summary>
        /// Visible shows or hides the Excel window. The get and set share dispatch ID 558 and pass
        /// the locale ID at position 0.
        /// </summary>
        bool Visible
        {
            [DispId(558)][LCIDConversion(0)] get;
            [DispId(558)][LCIDConversion(0)][param: In] set;
        }
    }

    /// <summary>
    /// Platform codes from the Excel type library named in the TypeIdentifier. The values do not
    /// follow declaration order, so xlWindows is 2 and xlMSDOS is 3.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlPlatform")]
    public enum XlPlatform
    {
        xlMacintosh=1,
        xlMSDOS=3,
        xlWindows=2
    }




    /// <summary>
    /// Workbook view for reading the active sheet, reaching the sheet collections, saving and
    /// closing.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// ActiveSheet comes back as a plain IDispatch object, which may be a worksheet or another
        /// kind of sheet.
        /// </summary>
        object ActiveSheet
        {
            [DispId(307)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// All three Close arguments are optional VARIANTs. SaveChanges set to false discards
        /// edits; set to true, it saves, to Filename when one is given. LCIDConversion(3) places
        /// the locale ID after RouteWorkbook.
        /// </summary>
        [DispId(277)]
        [LCIDConversion(3)]
        void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename,
        [In, Optional, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);

        /// <summary>
        /// Sheets covers every kind of sheet, while Worksheets covers worksheets only; both return
        /// the same Sheets interface.
        /// </summary>
        Sheets Sheets
        {
            [DispId(485)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Sheets Worksheets
        {
            [DispId(494)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Every argument is an optional VARIANT except AccessMode, a plain enum that defaults to
        /// xlNoChange. There are 12 arguments, so LCIDConversion(12) places the locale ID after the
        /// last one, Local.
        /// </summary>
        [DispId(1925)]
        [LCIDConversion(12)]
        void SaveAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileFormat,
        [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional,
        MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional,
        MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In, Optional,
        MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional,
        DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In, Optional,
        MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In, Optional,
        MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs
        (UnmanagedType.Struct)] object TextCodepage, [In, Optional, MarshalAs
        (UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs
        (UnmanagedType.Struct)] object Local);
    }
    /// <summary>
    /// Access modes for SaveAs; the default, xlNoChange, is 1, not 0.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        xlExclusive=3,
        xlNoChange=1,
        xlShared=2
    }
}
