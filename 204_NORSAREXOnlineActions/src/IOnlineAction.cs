namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using System.Collections.Generic;
    using NORSAREX.Device.Interfaces;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;

    #endregion

    /// <summary>
    /// Online action.
    /// </summary>
    public interface IOnlineAction
    {
        #region Properties

        /// <summary>
        /// Gets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        int DeviceId { get; }

        /// <summary>
        /// Gets the configure object.
        /// </summary>
        /// <value>
        /// The configure object.
        /// </value>
        IConfigObject ConfigObject { get; }

        /// <summary>
        /// Gets the service commands that is going to be executed.
        /// </summary>
        /// <value>
        /// All commands known.
        /// </value>
        IEnumerable<ICIPServiceCommand> ServiceCommands { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        int Execute();

        #endregion
    }
}
