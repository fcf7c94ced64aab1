namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using System;

    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the IEC 61131-3 structure field viewpoint.
    /// </summary>
    [Obsolete("Properties are driven by the type descriptor.")]
    public interface IIsa5FieldProperties
    {
        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        string Name
        {
            // Like IIsa5DataTypeProperties, this interface is obsolete, and properties come from
            // the type descriptor.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the element type.
        /// </summary>
        IAcfDataType ElementType 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the dimension.
        /// </summary>
        string Dimension
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the field comment.
        /// </summary>
        string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the standard data type.
        /// </summary>
        /// <remarks>
        /// Standard data type describes whether the user data type is AMOUNT, BOOL, BINTIME,
        /// DATE, TIME, INSTANCE, INTEGER, POINTER, REAL, STRING and BINARY. <para>
        /// The presence of sharing is denoted by <c>AcfStandardDataTypeKind.Isa5SharedReal</c> in terms
        /// of REAL and by <c>AcfStandardDataTypeKind.Isa5SharedInteger</c> in terms of INTEGER like
        /// <code>
        /// uint32  array(1..10)[shared]  // MemberStandardDataType = {INTEGER | Isa5SharedInteger}.
        /// real    sa1[shared]           // MemberStandardDataType = {REAL    | Isa5SharedReal}.
        /// </code>
        /// </para>
        /// </remarks>
        /// <permission cref="System.Security.PermissionSet">
        /// Read access is demanded.
        /// </permission>
        AcfStandardDataType StandardDataType
        {
            // The shared flag is combined with the base kind; a shared integer array reports
            // INTEGER together with Isa5SharedInteger, so test single flags instead of comparing
            // the whole value.
            get;
        }

        /// <summary>
        /// Gets or sets the string size.
        /// </summary>
        /// <permission cref="System.Security.PermissionSet">
        /// Read access is demanded when the property is read from AM and write access is demanded
        /// when the property is written from AM.
        /// </permission>
        string StringSize
        {
            // The value is kept as text, so an empty or non-numeric size has to be handled by the
            // caller.
            get;
            set;
        }
    }
}
