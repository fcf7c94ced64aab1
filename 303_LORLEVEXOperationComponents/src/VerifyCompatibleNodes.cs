/*
 * Stops the workflow when the base and configured nodes have incompatible primary modules.
 * Compatibility is decided by the base node's AreModulesCompatible. On a mismatch, the message
 * names the configured device's description first and the base device's second.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class VerifyCompatibleNodes : Workflow
    {
        public override uint GetProgressRatio()
        {
            return 1;
        }


        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Subroutine_VerifyCompatibleNodes);

            // Both nodes are needed before the modules can be compared.
            if (WorkflowConfiguration.ConfiguredNode.IsNull() || WorkflowConfiguration.BaseNode.IsNull())
            {
                throw new Exception("Cannot verify compatible nodes - need both configured and base nodes");
            }

            if (!WorkflowConfiguration.BaseNode.AreModulesCompatible(WorkflowConfiguration.BaseNode.PrimaryModule,
                WorkflowConfiguration.ConfiguredNode.PrimaryModule))
            {
                string message = string.Format(CultureInfo.CurrentCulture,
                    Resources.Subroutine_VerifyCompatibleNodes_Incompatible,
                    ((IModuleNode)WorkflowConfiguration.ConfiguredNode.PrimaryModule).Data.GetValue<IStdDriveDeviceInfoClass>()
                        .DeviceDescription,
                    ((IModuleNode)WorkflowConfiguration.BaseNode.PrimaryModule).Data.GetValue<IStdDriveDeviceInfoClass>()
                        .DeviceDescription);
                // The formatted text is used both as the result text and as its Message.
                token.ThrowIfEnding(new Result(message) { Message = message });
            }

            token.Progress.Report(100);
        }
    }
}
