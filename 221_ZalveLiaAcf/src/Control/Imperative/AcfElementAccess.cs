/*
 * Holds the reference text of an element access as a change-notifying property. The public
 * Reference property routes through protected get and set methods. The setter checks the edit
 * feature and stops silently if it is refused, then stores the text through a virtual hook that
 * derived classes can override.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;
using System;
using System.Windows.Forms;

namespace ZalveLia.Acf.Control.Imperative
{
    public class AcfElementAccess : AcfExpression, IAcfElementAccess
    {
        // Private Data
        string _reference;

        protected string GetReference()
        {
            return _reference;
        }

        protected void SetReference(string reference)
        {
            if (!DemandFeature("SetReference", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
                return;

            // Null is stored as an empty string. Both notifications fire when the text differs or
            // nothing was stored yet, so setting "" on a new instance still raises them.
            string newValue = reference ?? string.Empty;

            if (_reference == null || !_reference.Equals(newValue))
            {
                NotifyPropertyChanging("Reference");
                SetReferenceCore(newValue);
                NotifyPropertyChanged("Reference");
            }
        }

        protected virtual void SetReferenceCore(string expressionText)
        {
            _reference = expressionText;
        }

        public string Reference
        {
            get
            {
                return GetReference();
            }
            set
            {
                SetReference(value);
            }
        }

        public AcfElementAccess() { }
    }
}
