namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using System;

    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the IEC61131 user data type viewpoint.
    /// </summary>
    [Obsolete("Properties are driven by the type descriptor.")]
    public interface IIsa5DataTypeProperties
    {
        /// <summary>
        /// Gets or sets the name of the user data type.
        /// </summary>
        string Name
        {
            // The attribute marks this interface obsolete because properties now come from the
            // type descriptor, so its use produces compiler warnings.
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
            // The dimension is free text and is parsed elsewhere, so a value that is not valid is
            // not rejected by this interface.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        string Comment
        {
            get;
            set;
   		}

        /// <summary>
        /// Gets the standard data type.
        /// </summary>
        /// <permission cref="System.Security.PermissionSet">
        /// Read-only.
        /// </permission>
        AcfStandardDataType StandardDataType
        {
            // This is derived from the element type and has no setter, so change ElementType to
            // change it.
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
            // The size is a string, so it can hold text that is not a number; parse it before
            // doing arithmetic.
            get;
            set;
        }
    }
}
