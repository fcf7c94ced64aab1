/*
 * Holds the two values every validation rule shares: the name of the property it applies to and
 * the validation source layer, which defaults to the data layer.
 */
namespace LORLEVEX.Utilities.WPF
{
    public abstract class AbstractValidationRule : IValidationRule
    {
        // the property name
        readonly string m_propertyName;
        // the validation source when IsValid is applied
        readonly ValidationSource m_validationSource;

        public AbstractValidationRule(string propertyName, ValidationSource sourceLayer = ValidationSource.DataLayer)
        {
            // A null property name is refused here, so the name matching in the rule lookups never
            // meets a null rule name.
            Guard.ArgumentNotNull(propertyName, "propertyName");

            this.m_propertyName = propertyName;
            this.m_validationSource = sourceLayer;
        }

        public string PropertyName
        {
            get
            {
                return this.m_propertyName;
            }
        }

        public ValidationSource Source
        {
            get
            {
                return this.m_validationSource;
            }
        }
    }
}
