namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the Isa5ResourceMonitoringManager interface.
    /// The Isa5ResourceMonitoringManager class represents in the ZalveLia V5 model an online runtime data set.
    /// <para></para>
    /// The IIsa5ResourceMonitoringManager interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    /// <seealso cref="IAcfElement"/>
    /// <seealso cref="IIsa5Resource"/>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged"/>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanging"/>
    public interface IIsa5ResourceMonitoringManager : IAcfElement
    {
        /// <summary>
        /// Provides access to the value that indicates the resource whose data are monitored.
        /// </summary>
        IIsa5Resource Resource { get; }

        /// <summary>
        /// Provides access to the value that indicates the pous .
        /// </summary>
        IEnumerable<IAcfPou> Pous { get; }

        /// <summary>
        /// Provides access to the value that indicates the function block instances.
        /// </summary>
        IEnumerable<IAcfVariable> FunctionBlockInstances { get; }

        /// <summary>
        /// Provides access to the value that indicates the variables.
        /// </summary>
        IEnumerable<IAcfVariable> Variables { get; }

        /// <summary>
        /// Starts monitoring.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops monitoring.
        /// </summary>
        void Stop();
    }
}
