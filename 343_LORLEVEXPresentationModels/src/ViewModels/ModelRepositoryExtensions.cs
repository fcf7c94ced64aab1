using System.Collections.Generic;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public static class ModelRepositoryExtensions
    {
        /// <summary>
        /// Helper method to return a valid component view model.
        /// If the model is not valid, a blank view model is returned.
        /// </summary>
        public static IComponentViewModel CreateNewComponentViewModel<TModel>(this ModelRepository repository, System.Func<TModel, IComponentViewModel> createViewModel)
        {
            // Only a null model falls back to a placeholder; any other model is passed to the
            // factory unchecked.
            var model = repository.Get<TModel>();

            if (model != null)
            {
                return createViewModel(model);
            }
            else
            {
                return new BlankViewModel();
            }
        }

        /// <summary>
        /// Helper method to return a list of valid component view models.
        /// If the model is not valid, a list with a single blank view model is returned.
        /// </summary>
        public static List<IComponentViewModel> CreateNewComponentViewModels<TModel>(this ModelRepository repository, System.Func<TModel, List<IComponentViewModel>> createViewModel)
        {
            var model = repository.Get<TModel>();

            if (model != null)
            {
                return createViewModel(model);
            }
            else
            {
                // A missing model still yields one entry, so screens always get at least one
                // component to show.
                return new List<IComponentViewModel>()
                {
                    new BlankViewModel()
                };
            }
        }
    }
}
