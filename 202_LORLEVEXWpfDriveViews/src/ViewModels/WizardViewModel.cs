/*
 * Builds a list of wizard item view models from the repository's IWizardModel, one for each wizard
 * instance. The list is produced through a NotifyTaskChanged wrapper, which lets bindings observe
 * it as a task.
 */
namespace LORLEVEX.WpfDriveViews.ViewModels
{
	using LORLEVEX.DrivePresentationModels.PresentationModels;
	using LORLEVEX.PresentationModels.Repository;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.WPF;
	using System;
	using System.Collections.Generic;

	public class WizardViewModel : IWizardViewModel
	{
		public NotifyTaskChanged<List<IWizardItemViewModel>> WizardsList
		{
			get
			{
				return this.wizardsList;
			}
		}

		public WizardViewModel(ModelRepository repository, Guid frameworkModalEventScope)
		{
			this.repository = repository;
			this.frameworkModalEventScope = frameworkModalEventScope;
			IWizardModel wizardModel = repository.Get<IWizardModel>();
			this.model = wizardModel;
			this.wizardsList = new NotifyTaskChanged<List<IWizardItemViewModel>>(new Func<TaskToken, List<IWizardItemViewModel>>(this.MakeWizardsList), false);
		}

		/// <summary>
		/// Each item gets its own wizard instance plus the shared wizard model. The list follows
		/// the order of the model's WizardsList.
		/// </summary>
		private List<IWizardItemViewModel> MakeWizardsList(TaskToken token)
		{
			List<IWizardItemViewModel> list = new List<IWizardItemViewModel>();
			foreach (IWizardInstance model in this.model.WizardsList)
			{
				list.Add(new WizardItemViewModel(model, this.model));
			}
			return list;
		}

		private ModelRepository repository;

		private Guid frameworkModalEventScope;

		private IWizardModel model;

		private NotifyTaskChanged<List<IWizardItemViewModel>> wizardsList;
	}
}
