/*
 * Default converter that adds each CIP object listed in the feature's CIPGuids from the source
 * configuration's CIP list to the destination's. The overloads that take a destination feature or
 * a slot index ignore that extra argument and forward to the three-argument Convert, so an
 * override of it serves them too. Each Convert clears outputMsgs first and returns that same list,
 * so the next call on the same instance empties it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class FeatureConverterBase : IFeatureConverter
    {
        public virtual List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            CopyCipObject(feature, srcConfig, destConfig);

            return outputMsgs;
        }

        /// <summary>
        /// If any argument is null, nothing is copied. GUIDs with no matching source object are
        /// passed over, and only the first match per GUID is added.
        /// </summary>
        protected void CopyCipObject(ControllerFeature feature, ControllerConfiguration srcConfig, ControllerConfiguration destConfig)
        {
            if (feature == null || srcConfig == null || destConfig == null)
            {
                return;
            }
            
            foreach (Guid cipGuid in feature.CIPGuids)
            {
                var cipObj = srcConfig.CIPObjects.FirstOrDefault(obj => obj.GetGuid() == cipGuid);
                if (cipObj != null)
                {
                    destConfig.CIPObjects.Add(cipObj);
                }
            }
        }

        /// <summary>
        /// The destination version of the feature is not needed to copy its objects.
        /// </summary>
        public virtual List<OutputMessage> Convert(
            ControllerFeature srcFeature, ControllerFeature destFeature,
            ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            return Convert(srcFeature, srcConfig, ref destConfig);
        }

        public virtual List<OutputMessage> Convert(
            ControllerFeature feature, int slotIndex,
            ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            return Convert(feature, srcConfig, ref destConfig);
        }

        /// <summary>
        /// Shared by every Convert call on one instance.
        /// </summary>
        protected List<OutputMessage> outputMsgs = new List<OutputMessage>();
    }
}
