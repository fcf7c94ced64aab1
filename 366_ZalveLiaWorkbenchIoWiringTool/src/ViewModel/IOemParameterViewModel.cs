namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    using ZalveLia.Acf.Control;
    
    /// <summary>
    /// View model interface of a device information.
    /// </summary>
    public interface IOemParameterViewModel : ISelectable, IDeviceNodeComponent
    {
        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        /// <value>Name.</value>
        string Name { get; }
        
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        string Comment { get; set; }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>Type.</value>
        IAcfDataType DataType { get; }

	    /// <summary> Gets a value indicating whether this instance is read only. </summary>
        bool IsReadOnly { get; }

	    /// <summary> Return true if the param is bool</summary>
        bool IsBoolType { get; }

	    /// <summary> If it's a boolean set the value from initial value </summary>
        string InitialValueString { get; set; }
    }
}
