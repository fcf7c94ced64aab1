/*
 * A validation rule that pairs a property name with a validate delegate for values of type T and
 * an IsValidOn kind that says when it applies. A null delegate is refused. GetIsValidOnRules
 * selects these rules by name, by T and by kind.
 */
using System;

namespace LORLEVEX.Utilities.WPF
{
    public class IsValidOnRule<T> : AbstractValidationRule
    {
        readonly IsValidOn m_type;
        readonly Validate<T> m_isValid;

        public IsValidOnRule(string propertyName, IsValidOn type, Validate<T> isValid, 
            ValidationSource sourceLayer = ValidationSource.DataLayer) :
            base(propertyName, sourceLayer)
        {
            Guard.ArgumentNotNull(isValid, "isValid");

            m_type = type;
            m_isValid = isValid;
        }

        public IsValidOn Type
        {
            get
            {
                return this.m_type;
            }
        }

        public Validate<T> GetValidationDelegate
        {
            get
            {
                return this.m_isValid;
            }
        }
    }
}
