using System.ComponentModel;
using ZenmeTro;

namespace RADrvWizardControls
{
    // The members by which a page handles a selector like its other parameter controls. A selector
    // holds a choice of parameter, not a parameter's value: it has nothing to load from the cache
    // or to write.
    public partial class ParameterSelector
    {
        /// <summary>The ports whose parameters are listed, one bit a port (bit n: port n); 0 lists
        /// the wizard's own port.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ulong PortMask { get; set; }

        /// <summary>The port of the chosen parameter.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PortNumber
        {
            get { return SelectedParameter == null ? 0 : SelectedParameter.Port; }
            set { SelectedParameter = new ParameterID(value, ParameterNumber, ParameterType.RealParameter); }
        }

        /// <summary>The number of the chosen parameter (0: none).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ParameterNumber
        {
            get { return SelectedParameter == null ? 0 : SelectedParameter.Number; }
            set { SelectedParameter = new ParameterID(PortNumber, value, ParameterType.RealParameter); }
        }

        /// <summary>None: the selector edits no parameter of the drive.</summary>
        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get { return null; }
        }

        public void LoadFromCache()
        {
        }

        [Browsable(false)]
        public RADrvAPIForm SDKForm
        {
            get { return ParameterControl.FindWizard(this); }
        }

        [Browsable(false)]
        public WizardPage WizardPage
        {
            get { return ParameterControl.FindPage(this); }
        }
    }
}
