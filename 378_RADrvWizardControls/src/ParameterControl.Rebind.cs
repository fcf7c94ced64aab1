using System;

namespace RADrvWizardControls
{
    // A text box or list whose parameter the page changes while it is shown: it shows the new
    // parameter's value at once, and follows the value while the page changes it in the cache.
    public partial class ParameterTextBox
    {
        private CachedParameter bound;

        private void Rebind()
        {
            if (bound != null) bound.ParameterValueChangeEvent -= BoundValueChanged;
            bound = SDKForm == null ? null : CachedParameter;
            if (bound == null) return;
            bound.ParameterValueChangeEvent += BoundValueChanged;
            LoadFromCache();
        }

        private void BoundValueChanged(object sender, ParameterValueEventArgs e)
        {
            if (!Focused && bound == sender) Text = e.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && bound != null) bound.ParameterValueChangeEvent -= BoundValueChanged;
            base.Dispose(disposing);
        }
    }

    public partial class ParameterComboBox
    {
        private CachedParameter bound;

        private void Rebind()
        {
            if (bound != null) bound.ParameterValueChangeEvent -= BoundValueChanged;
            bound = SDKForm == null ? null : CachedParameter;
            if (bound == null) return;
            bound.ParameterValueChangeEvent += BoundValueChanged;
            Initialize();
        }

        private void BoundValueChanged(object sender, ParameterValueEventArgs e)
        {
            if (bound == sender && SelectedEnum != e.InternalValue)
            {
                filling = true;
                SelectedEnum = e.InternalValue;
                filling = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && bound != null) bound.ParameterValueChangeEvent -= BoundValueChanged;
            base.Dispose(disposing);
        }
    }
}
