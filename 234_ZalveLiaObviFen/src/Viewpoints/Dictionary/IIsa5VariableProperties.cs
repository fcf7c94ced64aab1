namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;

	/// <summary>
	/// Defines the IEC61131 variable viewpoint.
	/// </summary>
	public interface IIsa5VariableProperties
	{
		/// <summary>
		/// Gets or sets the variables name.
		/// </summary>
		string Name
		{
			// Renaming through this property changes the name that other elements refer to.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the alias.
		/// </summary>
		/// <permission cref="System.Security.PermissionSet">
		/// Read access is demanded when the property is read from AM and write access is demanded
		/// when the property is written from AM.
		/// </permission>
		string Alias
		{
			// The alias is a second name for display and does not take the place of Name.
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
		/// Gets or sets the text containing the initialized value.
		/// </summary>
		/// <permission cref="System.Security.PermissionSet">
		/// Read access is demanded when the property is read from AM and write access is demanded
		/// when the property is written from AM.
		/// </permission>
		string TextInitialValue
		{
			// The initial value is raw text and is interpreted using DataType, so changing the
			// type can make an existing value invalid.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the variable data type.
		/// </summary>
		IAcfDataType DataType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the variables comment.
		/// </summary>
		string Comment
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the scope (POU, interface or application) in which this variable is defined.
		/// </summary>
		IAcfElement Scope
		{
			// The scope is one of a POU, an interface or the application, and it sets where the
			// name must be unique.
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the logical value.
        /// </summary>
        /// <permission cref="System.Security.PermissionSet">
        /// Read access is demanded when the property is read from AM and write access is demanded
        /// when the property is written from AM.
        /// </permission>
        string LogicalValue
        {
            // Logical and physical values are separate strings, and each is read and written
            // independently.
            get;
            set;
        }
		
        /// <summary>
        /// Gets or sets the physical value.
        /// </summary>
        /// <permission cref="System.Security.PermissionSet">
        /// Read access is demanded when the property is read from AM and write access is demanded
        /// when the property is written from AM.
        /// </permission>
        string PhysicalValue
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets a value T or F to indicate the online change variable lock.
		/// </summary>
		/// <permission cref="System.Security.PermissionSet">
		/// Read access is demanded when the property is read from AM and write access is demanded
		/// when the property is written from AM.
		/// </permission>
		bool Lock
		{
			// When true, the variable is locked against online change, shown as T or F.
			get;
			set;
		}
	}
}
