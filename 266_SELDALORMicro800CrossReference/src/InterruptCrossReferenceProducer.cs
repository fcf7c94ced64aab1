/*
 * Builds cross-references for the controller's user interrupts, read through UserInterruptObjects.
 * For each InterruptEntry it adds a Micro800InterruptCrossReference pointing at the assigned POU.
 * For EII-type entries it also adds a Micro800InterruptVariableCrossReference for the embedded
 * digital input, placed right after the entry's own row.
 */
#region Namespaces

using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using ZalveLia.Acf.Core.Authoring;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using static TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.Micro800InterruptData;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    [Export(typeof(IWbCrossReferenceProducer))]
    [ExportMetadata( "Name", "ProducerInterrupt" )]
    public class InterruptCrossReferenceProducer:Micro800CrossReferenceProducerBase
    {

        #region Functions

        /// <summary>
        /// Composite format for embedded input names; the argument passed in is already padded to
        /// two digits by ToString("00").
        /// </summary>
        private const string EmbeddedInputPrefix = "IO_EM_DI_{0:D2}";

        public override IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project)
        {
            var result = new List<IWbCrossReference>();

            if (!IsMicro800Project(project))
            {
                return result;
            }

            IAcfResource resourceEngine = AcfUtil.GetResource(project);
            UserInterruptObjects interruptObject = new UserInterruptObjects( resourceEngine );
            // Set for an entry when an EII input name was built and cleared once its row is added,
            // so a following non-EII entry gets no variable row.
            bool isEmbededInputUsed = false;

            List<InterruptEntry> interruptData = interruptObject.InterruptList;

            if (interruptData != null)
            {
                foreach (InterruptEntry item in interruptData)
                {
                    String embededInputName = string.Empty;

                    // Matching is a case-sensitive substring test on the interrupt type text.
                    if (item.InterruptType.Contains("EII") == true)
                    {
                        // The sixth comma-separated field of Value holds the input number; e.g. a
                        // field "3" gives "IO_EM_DI_03". A Value with fewer than six fields makes
                        // the index throw, and a non-numeric field makes Convert throw.
                        int embeddedInput = Convert.ToInt16(item.Value.Split(',')[5]);
                        embededInputName = string.Format(EmbeddedInputPrefix, embeddedInput.ToString("00"));
                        isEmbededInputUsed = true;
                    }

                   var crossRef= new Micro800InterruptCrossReference(resourceEngine, item );
                   result.Add(crossRef);

                   if (isEmbededInputUsed == true)
                   {
                       var embededInputRef = new Micro800InterruptVariableCrossReference(resourceEngine, embededInputName, item);
                       result.Add(embededInputRef);
                       isEmbededInputUsed = false;
                   }

                }
            }

            return result;
        }

        #endregion
    }
}
