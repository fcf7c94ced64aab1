/*
 * Represents a configured user interrupt as a cross-reference row that points at the POU the
 * interrupt runs. The row has no name, shows the interrupt type as location under the interrupt
 * caption, and navigates to the interrupts page for the assigned POU.
 */
#region Namespaces

using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.Framework.Types;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using static TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.Micro800InterruptData;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    public class Micro800InterruptCrossReference:Micro800CrossReferenceBase
    {

        #region Variables

        private readonly InterruptEntry interruptEntry;
        private readonly IAcfSymbolicElement referred;
        private readonly IAcfElement referringElement;
        private readonly string deviceName;

        #endregion

        #region Constructor

        public Micro800InterruptCrossReference(IAcfResource resource,InterruptEntry item )
        {
            interruptEntry = item;
            referringElement = resource;
            deviceName = resource.Name;
            // The first resource POU whose name equals AssignedPou exactly (case-sensitive)
            // becomes Referred; with no match it stays null.
            referred = AcfUtil.GetResourcePous( resource ).FirstOrDefault( x => x.Name.Equals( interruptEntry.AssignedPou ) );
        }

        #endregion

        #region Implementation of IWbCrossReference

        public override string Name
        {
            // Always empty; the interrupt's target is carried by Referred, the assigned POU.
            get { return string.Empty; }
        }


        public override string Location
        {
            get { return interruptEntry.InterruptType; }
        }


        public override string Container
        {
            get { return CrossReferenceBrowser.InterruptCaption; }
        }

        public override string Device
        {
            get { return deviceName; }
        }


        public override INavigationContext GetNavigateContext()
        {
            // The empty third argument selects no variable, unlike the interrupt variable row,
            // which passes the input name.
            return new Micro800FeaturePageControlNavigationContext("Interrupts", interruptEntry.AssignedPou, "" );
        }

        public override WbCrossReferenceKind Kind
        {
            get { return WbCrossReferenceKind.Read; }
        }

        public override IAcfSymbolicElement Referred
        {
            get { return referred; }
        }

        public override IAcfElement Referring
        {
            get { return referringElement; }
        }

        #endregion
    }
}
