/*
 * Translates embedded I/O settings from the source controller into the destination's working I/O
 * configuration. The source I/O config is wrapped in a Micro820 or Micro830 embedded I/O model,
 * chosen by the source catalog ID. That model's ToMicro820 or ToMicro830 method is then called
 * according to the destination catalog ID, and the messages it returns are passed back to the
 * caller.
 */
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// EmbeddedIOConverter
    /// </summary>
    public class EmbeddedIOConverter : FeatureConverterBase
    {
        /// <summary>
        /// Convert Embedded I/O
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="srcConfig"></param>
        /// <param name="destConfig"></param>
        /// <returns></returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            var srcConfigObject = srcConfig.GetConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
            var destConfigObject = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;

            // If either I/O configuration is missing, the cleared empty list is returned and
            // nothing is converted.
            if (srcConfigObject == null || destConfigObject == null)
            {
                return outputMsgs;
            }

            string srcCatalogId = srcConfig.TDBInfo.CustomFields.CatalogID;
            string destCatalogId = destConfig.TDBInfo.CustomFields.CatalogID;
            Micro800EmbeddedIOConfig MSourceEmbeddedIOConfig;
            // Any catalog ID not recognized as Micro820 is handled by the Micro830 model, so the
            // choice has only two outcomes.
            if (!SuperTDB.IsMicro820Controller(srcCatalogId))
            {
                MSourceEmbeddedIOConfig = new M830EmbeddedIOConfig(srcConfigObject, srcConfig.TDBInfo);
            }
            else
            {
                MSourceEmbeddedIOConfig = new M820EmbeddedIOConfig(srcConfigObject, srcConfig.TDBInfo);
            }

            // The same two-way test applies to the destination. For example, a Micro820 source
            // going to a non-820 destination calls ToMicro830 on the 820 model.
            if (!SuperTDB.IsMicro820Controller(destCatalogId))
            {
                outputMsgs.AddRange(MSourceEmbeddedIOConfig.ToMicro830(destConfigObject, destConfig.TDBInfo));
            }
            else
            {
                outputMsgs.AddRange(MSourceEmbeddedIOConfig.ToMicro820(destConfigObject, destConfig.TDBInfo));
            }

            return outputMsgs;
        }
    }
}
