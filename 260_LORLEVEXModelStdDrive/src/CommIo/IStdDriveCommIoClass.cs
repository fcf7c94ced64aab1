using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.CommIo
{
    /// <summary>
    /// Defines the methods and properties that are unique to the standard drive io parameter manager.
    /// </summary>
    [Guid("27B38B2A-1C2A-4B61-8AFE-F0BF69E2A876")]
    public interface IStdDriveCommIoClass : IStdDriveModuleData
    {
        /// <summary>
        /// Gets the device datalinks.
        /// </summary>
        /// <value>The device datalinks.</value>
        IList<IStdDriveDatalinkValue> ToDeviceDatalinks { get; }

        /// <summary>
        /// Gets the network datalinks.
        /// </summary>
        /// <value>The network datalinks.</value>
        IList<IStdDriveDatalinkValue> ToNetworkDatalinks { get; }

        /// <summary>
        /// Generates the io tag data.
        /// </summary>
        /// <returns>The list of io tag data for the network device.</returns>
        IList<IStdDriveCommIoTag> GenerateToControllerCommIoTagData();

        /// <summary>
        /// Generates the io tag data.
        /// </summary>
        /// <returns>The list of io tag data for the network device.</returns>
        IList<IStdDriveCommIoTag> GenerateFromControllerCommIoTagData();

        /// <summary>
        /// Gets the byte sizeof datalinks.
        /// </summary>
        /// <value>The byte sizeof datalinks.</value>
        uint ByteSizeofDatalinks { get; }

        /// <summary>
        /// Gets the type of the current block.
        /// </summary>
        /// <value>The type of the current block.</value>
        IoParameterSetType CurrentBlockType { get; }

        /// <summary>
        /// Blocks the parameters.
        /// </summary>
        /// <param name="blockType">Type of the block.</param>
        /// <param name="blockResult">The block result.</param>
        void BlockParameters(IoParameterSetType blockType, Result blockResult);

        /// <summary>
        /// Gets or sets the type of the comparison parameters.
        /// </summary>
        /// <value>The type of the comparison parameters.</value>
        IoParameterSetType CompareClassNotParameters { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has shared io parameters.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has shared io parameters; otherwise, <c>false</c>.
        /// </value>
        bool HasSharedIoParameters { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has valid datalinks.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has valid datalinks; otherwise, <c>false</c>.
        /// </value>
        bool IsValidDatalinks { get; }

        /// <summary>
        /// Generates the English to controller comm io tag data.
        /// </summary>
        /// <returns>The generated english to controller comm io tag data .</returns>
        Response<IList<IStdDriveCommIoTag>> GenerateEnglishToControllerCommIoTagData();

        /// <summary>
        /// Generates the English from controller comm io tag data.
        /// </summary>
        /// <returns>The English translation of the generated comm io tag data.</returns>
        Response<IList<IStdDriveCommIoTag>> GenerateEnglishFromControllerCommIoTagData();
    }
}
