/*
 * Builds the cross-reference rows for variables listed in the controller's data protection
 * configuration. The MEF export lets the workbench find it as an IWbCrossReferenceProducer.
 * CollectCrossReferences checks the project and fetches the configuration from DeviceInfo. It then
 * creates one Micro800DataProtectionVariableCrossReference per listed variable that resolves to a
 * project variable.
 */
#region Namespaces

using System.ComponentModel.Composition;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using ZalveLia.Acf.Core.Authoring;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    [Export( typeof( IWbCrossReferenceProducer ) )]
    [ExportMetadata( "Name", "ProducerDataProtection" )]
    public class DataProtectionCrossReferenceProducer:Micro800CrossReferenceProducerBase
    {


        public override IEnumerable<IWbCrossReference> CollectCrossReferences( IAcfProject project )
        {
            var result = new List<IWbCrossReference>();

            if (!IsMicro800Project(project))
            {
                return result;
            }

            IAcfResource resourceEngine = AcfUtil.GetResource( project );

            DataProtectionConfig dataProtectionConfigObject =
                DeviceInfo.Instance.FindObject( SuperTDBConstants.GUID_DataProtectionConfig, ushort.MaxValue ) as DataProtectionConfig;

            // With no data protection configuration the result stays empty instead of failing.
            if ( dataProtectionConfigObject != null )
            {
                // Counts only the variables that are kept, starting at 1, so the first resolved
                // variable gets row 1 even if a null or unresolved entry came before it. The
                // number becomes both the Location text and the rename index.
                var itemNumber = 0;
                foreach ( var variable in dataProtectionConfigObject.VarList )
                {
                    // Entries that are null, or whose name does not resolve to a root variable of
                    // the resource, are skipped without adding a row.
                    if (variable != null && VariableUtility.GetRootIAcfVariable(resourceEngine, variable.Name, string.Empty) != null)
                    {
                        itemNumber++;
                        var crossRef = new Micro800DataProtectionVariableCrossReference( resourceEngine, variable.Name, itemNumber);
                        result.Add( crossRef );
                    }
                    
                }

            }
            
            return result;
        }
    }
}
