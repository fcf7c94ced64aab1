/*
 * Chooses how a workflow is shown and which dialog follows it. A framework presenter is used only
 * when a framework exists and the blocking region is not Unblock; otherwise a background presenter
 * shows no dialogs. InitializeWorkflow releases any dialog still waiting from before, then gives
 * the presenter the workflow, the token and the process dialog. FinishedWorkflow maps the result
 * to the requested action and picks the success, cancel, retry or failure content.
 * UnblockPresentation clears the presenter and falls back to a background presenter.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using static LORLEVEX.Utilities.ThreadingExtensions;


namespace LORLEVEX.OperationComponents
{
	public class WorkflowPresentation : NotifyPropertyChanged, IWorkflowPresentation
	{
		private GenericPresentationBuilder m_presentation;
		private UDCFramework m_framework;

		public WorkflowPresentation(IWorkflowManager manager, UDCFramework framework)
		{
			Manager = manager;
			m_framework = framework;
		}

		private IFrameworkPresenter GetFrameworkPresenter(GenericPresentationBuilder presentation)
		{
			if (m_framework.IsNull() || presentation.BlockingRegion == BlockingType.Unblock)
			{
				return new BackgroundPresenter();
			}

			return new FrameworkPresenter(m_framework);
		}


		public void InitializeWorkflow(TaskToken token, GenericPresentationBuilder presentation)
		{
			m_presentation = presentation;
			// Setting the old dialog's event releases code still waiting on it; that dialog's
			// decision stays as it was, Cancel by default.
			FrameworkPresenter?.BlockingContent?.CurrentUserInputContent?.Finished?.Set();
			FrameworkPresenter = GetFrameworkPresenter(presentation);
			FrameworkPresenter.BlockingOperation = m_presentation.BlockingRegion;
			FrameworkPresenter.SetWorkflow(Manager.Workflow, token);
			FrameworkPresenter.BlockingContent = m_presentation.GetProcessDialog(token);

			
		}

		public IWorkflowManager Manager { get; }
		public IFrameworkPresenter FrameworkPresenter { get; private set; }
		public Result WorkflowRequestedAction { get; private set; }

		public ITaskUserInput FinishedWorkflow(Result result)
		{
			// The requested action is computed first, so it is set even when the background
			// presenter returns no dialog.
			WorkflowRequestedAction = m_presentation.GetWorkflowRequestedAction(result);

			
			if (FrameworkPresenter is BackgroundPresenter)
			{
				return null;
			}
			
			if (result.IsSuccess())
			{
				FrameworkPresenter.BlockingContent = m_presentation.OnSuccessWorkflow();
			}
			else if (result.IsCancel())
			{
				FrameworkPresenter.BlockingContent = m_presentation.OnCancelWorkflow(result);
			}
			else if (result.IsError())
			{
				// A retry result is only checked inside the error branch, so it gets the retry
				// dialog only when it also counts as an error.
				if (result is RetryResult)
				{
					FrameworkPresenter.BlockingContent = m_presentation.OnRetryWorkflow(result);
				}
				else
				{
					FrameworkPresenter.BlockingContent = m_presentation.OnFailureWorkflow(result);
				}
			}
			if (FrameworkPresenter.BlockingContent.IsNotNull())
			{
				return FrameworkPresenter.BlockingContent.CurrentUserInputContent;
			}

			return null;
		}

		public void UnblockPresentation()
		{
			// These calls use the current presenter, so InitializeWorkflow must have set one;
			// afterwards a fresh background presenter takes its place.
			FrameworkPresenter.BlockingContent = null;
			FrameworkPresenter.SetWorkflow(null, null);
			FrameworkPresenter = new BackgroundPresenter();
		}
	}
}
