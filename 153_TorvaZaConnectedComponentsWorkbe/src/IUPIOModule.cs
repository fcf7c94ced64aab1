using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Describes a Universal Plug I/O module that may serve as an extension of the controller.
    /// </summary>
    public interface IUPIOModule : IUPModule
    {
        #region Data Source variables
        /// <summary>
        /// Gets the number of input channels.
        /// </summary>
        int NumInputChan
        {
            get;
        }

        /// <summary>
        /// Gets the number of output channels.
        /// </summary>
        int NumOutputChan
        {
            get;
        }

        /// <summary>
        /// Gets the number of input channels available for configuration.
        /// </summary>
        int NumInputConfigChan
        {
            // This can be smaller than NumInputChan when only some of the channels can be
            // configured.
            get;
        }

        /// <summary>
        /// Gets the number of output channels available for configuration.
        /// </summary>
        int NumOutputConfigChan
        {
            get;
        }

        /// <summary>
        /// Gets the number of bytes containing module specific settings.
        /// </summary>
        int NumOfConfigByte
        {
            // This is the byte count of the module-specific settings, which are the settings held
            // in DefConfData.
            get;
        }

        /// <summary>
        /// Indiciates whether the development environment should allow module settings 
        /// to be configured. Iff the number is non-zero should the number of input and
        /// output channel be used. 
        /// </summary>
        int UISupport
        {
            // When this is zero, the channel counts should be ignored and the module settings
            // should not be offered in the UI.
            get;
        }

        /// <summary>
        /// Gets the module type (Analog or Digital)
        /// </summary>
        UPModuleProductType Type
        {
            // Specialty has the value -1, so Analog is 0, Digital is 1 and Communication is 2;
            // note these do not line up with eExpansionIOAnalogDigital's numbering.
            get;
        }

        /// <summary>
        /// Gets the module type default configuration
        /// </summary>
        List<byte> DefConfData
        {
            // This is a list of bytes, while IExpansionIOModule.ConfData is a byte array, so
            // converting between the two needs a copy.
            get;
        }
        #endregion
    }

    /// <summary>
    /// Describes whether a Universal Plug based product is operating as either an analog, digital or communication device.
    /// A specialty type is meant to denote either an error condition or a plug-in that is yet unknown.
    /// </summary>
    public enum UPModuleProductType
    {
        /// <summary>
        /// A trim pot like type
        /// </summary>
        Specialty = -1,

        /// <summary>
        /// Analog module
        /// </summary>
        Analog,

        /// <summary>
        /// Digital module
        /// </summary>
        Digital,

        /// <summary>
        /// Communication module
        /// </summary>
        Communication,

        /// <summary>
        /// Motion module (170's plug-in configuration names it; no file gives its value, so the
        /// next one is taken)
        /// </summary>
        Motion
    }
}
