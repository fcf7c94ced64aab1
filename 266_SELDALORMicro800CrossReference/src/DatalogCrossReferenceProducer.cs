/*
 * Produces cross-references for every variable logged by the controller's datalog sets.
 * CollectCrossReferences returns an empty list for other projects and for devices without datalog
 * support. Otherwise it reads the datalog configuration from DeviceInfo and flattens each set's
 * variables into Micro800DatalogVariableCrossReference rows, one per resolved variable, each
 * keeping its own set.
 */
#region Namespaces

using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using ZalveLia.Acf.Core.Authoring;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    [Export(typeof(IWbCrossReferenceProducer))]
    [ExportMetadata( "Name", "ProducerDatalog" )]
    public class DatalogCrossReferenceProducer : Micro800CrossReferenceProducerBase
    {
        #region Functions

        public override IEnumerable<IWbCrossReference> CollectCrossReferences( IAcfProject project )
        {
            var result = new List<IWbCrossReference>();

            if ( !IsMicro800Project( project ) )
            {
                return result;
            }

            // The support check comes before the configuration lookup, so a device without datalog
            // gets an empty list instead of the exception below.
            if (SuperTDB.Instance.IsDatalogSupported == false)
            {
                return result;
            }


            IAcfResource resourceEngine = AcfUtil.GetResource( project );

            DatalogObject datalogConfigObject =
                DeviceInfo.Instance.FindObject( SuperTDBConstants.GUID_DatalogConfig, ushort.MaxValue ) as DatalogObject;

            // Unlike the data protection producer, a missing datalog configuration on a supporting
            // device throws instead of returning an empty list.
            if ( datalogConfigObject == null )
            {
                throw new ArgumentNullException();
            }

            // Get the list of datalog sets
            ObservableCollection<DLGRCP_Set> dlgSetList = datalogConfigObject.DLG_Manager.DatalogConfig.DLGRCP_Set;

            if ( dlgSetList != null )
            {
                // Nested from clauses yield one row per variable per set; e.g. two sets with three
                // and two resolvable variables give five rows. Null variables and names that don't
                // resolve to a root variable are filtered out.
                result.AddRange( from set in dlgSetList
                                 from variable in set.DLGRCP_VarVA
                                 where variable != null
                                 where VariableUtility.GetRootIAcfVariable( resourceEngine, variable.Name, string.Empty ) != null
                                 select new Micro800DatalogVariableCrossReference( resourceEngine, set, variable ) );
            }
            
            return result;
        }

        #endregion
    }
}
