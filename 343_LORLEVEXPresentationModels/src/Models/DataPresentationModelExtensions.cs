/*
 * Null-check helpers for presentation models, written as extension methods so they read naturally
 * even when called on a null reference.
 */
namespace LORLEVEX.PresentationModels.Models
{
    public static class DataPresentationModelExtensions
    {
        public static bool Exists(this IDataPresentationModel item)
        {
            return item != null;
        }

        public static bool IsNull(this IDataPresentationModel item)
        {
            return item == null;
        }
    }
}
