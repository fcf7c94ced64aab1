/*
 * Declares the two-way sync contract every data presentation model follows: reload from its source
 * object, or write back to it.
 */
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    public interface IDataPresentationModel: IValidationRulesSource, IPropertyChangedModel
    {
        void RetrieveFromSourceObject();
        void UpdateToSourceObject();
    }
}
