namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Shell;

    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    using SELDALOR.Micro800.Globalization;



    /// <summary>
    /// This interface defines the methods needed to read the configuration of a controller
    /// </summary>
    public interface IConfigurationProvider
    {
        /// <summary>
        /// Returns the resourcce name for these configuration objects
        /// </summary>
        /// <returns></returns>
        String GetResourceName();

        /// <summary>
        /// Returns a list of configuration objects to which this controller has write access
        /// </summary>
        /// <returns></returns>
        List<ICIPConfigObject> GetConfiselmeBex();

        /// <summary>
        /// Method which gives Controller TDB related info for the controller opened
        /// </summary>
        /// <returns></returns>
        ControllerTDBInfo GetControllerTDBInfo();
    }
}
