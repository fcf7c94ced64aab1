/*
 * Runs a workflow and pairs it with a presentation that blocks or frees the UI around it.
 * StartWorkflow stores the workflow, has the presentation set up a dialog for a task token, runs
 * Run as a long task, then awaits any finished dialog. The first overload repeats this with a
 * fresh token while the requested action is a retry. Both overloads end by clearing the workflow
 * and throwing unless the result is a success.
 */
using System.Threading.Tasks;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using static LORLEVEX.Utilities.ThreadingExtensions;

namespace LORLEVEX.OperationComponents
{
	public class WorkflowManager: IWorkflowManager
	{
		public IWorkflow Workflow { get; protected set; }
		public IWorkflowPresentation Presentation { get; protected set; }
		public IWorkflowConfiguration Configuration { get; protected set; }



		public WorkflowManager(UDCFramework framework, INode baseNode, INode configuredNode = null)
        {
			Configuration = new WorkflowConfiguration(baseNode, configuredNode);
			Presentation = new WorkflowPresentation(this, framework);
		}

		public void CancelWorkflow()
		{
			Presentation.UnblockPresentation();
			// Either null check skips the cancel when there is no workflow or no token.
			Workflow?.TaskToken?.Cancel();
		}

		public virtual async Task StartWorkflow(IWorkflow operation)
		{
			Workflow = operation;

			Result tempResult;
			do
			{
				using (var token = new TaskToken())
				{
					Presentation.InitializeWorkflow(token, operation.Presentation);
					
					tempResult = await RunWorkflow(token);

					// Configuration is closed after every run, including each retry pass.
					Configuration.Close();

					Workflow.WorkflowCompleted(tempResult);
				}
			} while (tempResult is RetryResult);


			Workflow = null;

			tempResult.ThrowIfNotSuccess();
		}

		public virtual async Task StartWorkflow(IWorkflow operation, TaskToken taskToken)
		{
			Workflow = operation;

			Result tempResult;
			// The caller's token is disposed when this overload ends.
			using (taskToken)
			{
				Presentation.InitializeWorkflow(taskToken, operation.Presentation);

				tempResult = await RunWorkflow(taskToken);

				Configuration.Close();

				Workflow?.WorkflowCompleted(tempResult);
			}
			Workflow = null;

			tempResult.ThrowIfNotSuccess();
		}

		private async Task<Result> RunWorkflow(TaskToken token)
		{
			// The value returned is the action the presentation maps from this result, not the raw
			// result.
			var result = await LongTask.StartAction(Workflow.Run, token).AsResult(true);

			return await FinishedPresentation(result);
		}


		private async Task<Result> FinishedPresentation(Result result)
		{
			var userFinishedTask = Presentation.FinishedWorkflow(result);
			if (userFinishedTask.IsNotNull())
			{
				await userFinishedTask.Finished.WaitAsync();
			}
			Presentation.UnblockPresentation();

			return Presentation.WorkflowRequestedAction;
		}
	}
}
