namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.ObviFen.Control;

    /// <summary>
    /// Defines the IIsa5ResourceTargetParameterValue interface.
    /// The Isa5ResourceTargetParameterValue class represents in the ZalveLia V5 model a resource target parameter value.
    /// </summary>
    /// <remarks>
    /// In ZalveLia, target settings are used :
    /// <list type="bullet">
    /// <item>to fine tune the code generated for specific target devices(type of sources, of memory usage),</item>
    /// <item>to create additional system variables that can be useful for other devices,</item>
    /// <item>to set parameter values the target may read at startup or run</item>
    /// </list>
    /// </remarks>
    /// <seealso cref="IAcfElement"/>
    /// <seealso cref="IAcfVerifiablePart"/>
    /// <seealso cref="IAcfVariable"/>
    /// <seealso cref="IIsa5ResourceTargetParameter"/>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged"/>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanging"/>
    public interface IIsa5ResourceTargetParameterValue : IIsa5OemParameterValue
    {
        /// <summary>
        /// Provides access to the corresponding parameter.
        /// </summary>
        [System.Obsolete("Replaced by OemParameter property.")]
        IIsa5ResourceTargetParameter ResourceTargetParameter { get; set; }
    }
}
