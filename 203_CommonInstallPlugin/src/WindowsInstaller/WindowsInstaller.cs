namespace WindowsInstaller {
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Entry points into Windows Installer.
    /// </summary>
    [ComImport()]
    [InterfaceType(((short)(2)))]
    [Guid("000C1090-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface Installer {
        
        /// <summary>
        /// Provides information about a product.
        /// </summary>
        [IndexerName("ProductInfo")]
        [DispId(18)]
        string this[[In()] [MarshalAs(UnmanagedType.BStr)] string Product, [In()] [MarshalAs(UnmanagedType.BStr)] string Attribute] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(18)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Returns an enumeration of products matched by a given upgrade code.
        /// </summary>
        /// <param name="UpgradeCode">The valid upgrade code as a GUID string.</param>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(40)]
        StringList get_RelatedProducts([In()] [MarshalAs(UnmanagedType.BStr)] string UpgradeCode);
    }
    
    /// <summary>
    /// String list returned by Windows Installer enumerations.
    /// </summary>
    [ComImport()]
    [InterfaceType(((short)(2)))]
    [Guid("000C1095-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    [TypeIdentifier()]
    public interface StringList : IEnumerable {
        
        /// <summary>
        /// Dispatch ID -4 is the standard COM new-enum member. The custom marshaler turns the
        /// returned IEnumVARIANT into an IEnumerator, so foreach can walk the list.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
