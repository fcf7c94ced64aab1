namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Custom Parameters allow for customization of
    /// Parameter List without customizing the UserControl
    /// itself.
    /// </summary>
    public interface ICustomParameters : IParameters, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when the custom control should be closed.
        /// </summary>
        event EventHandler CloseModel;

        /// <summary>
        /// Gets or sets a value indicating the object containing the custom controls to be displayed.
        /// </summary>
        object CustomGroupEditControl { get; set; }
    }
}
