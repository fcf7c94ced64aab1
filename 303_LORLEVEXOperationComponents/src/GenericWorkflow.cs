/*
 * Top-level workflow that ties a subroutine, a shared IWorkflowConfiguration and a presentation
 * builder together. Without a builder, the constructor uses a GenericPresentationBuilder, then
 * initializes it with this workflow and the requested blocking region, which the builder may
 * override. Run stores the token, reports progress 0 and hands the token to the subroutine.
 * WorkflowCompleted disposes and clears the configured node after any non-success result.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
   public class GenericWorkflow : IWorkflow
   {
      #region Public Properties

      public TaskToken TaskToken { get; private set; }

      public OperationAttributes OperationName { get; }

      public virtual GenericPresentationBuilder Presentation { get; }

      public IWorkflowSubroutine Subroutine { get; private set; }

      /// <summary>
      /// Holds the region as requested; the presentation's own BlockingRegion may differ, for
      /// example Unblock for background workflows.
      /// </summary>
      public BlockingType BlockingRegion { get; }

      public IWorkflowConfiguration WorkflowConfiguration { get; }

      public Boolean CanRun { get; }

      #endregion Public Properties

      #region Public Constructors

      public GenericWorkflow( OperationAttributes name, bool canRun, IWorkflowSubroutine subroutine, IWorkflowConfiguration workflowManager, BlockingType blockingRegion = BlockingType.FullBlock, GenericPresentationBuilder presentation = null )
      {
         if( presentation.IsNull() ) presentation = new GenericPresentationBuilder();

         OperationName = name;
         CanRun = canRun;
         Subroutine = subroutine;
         WorkflowConfiguration = workflowManager;
         BlockingRegion = blockingRegion;
         Presentation = presentation;
         Presentation.Initialize(this, blockingRegion);
      }

      #endregion Public Constructors

      #region Public Methods

      public virtual void Run( TaskToken taskToken )
      {
         TaskToken = taskToken;
         taskToken.Progress.Report( 0, string.Empty );
         Subroutine.Run( taskToken );
      }

      public virtual void WorkflowCompleted( Result result )
      {
         // On success the configured node stays in the configuration.
         if( !result.IsSuccess() && WorkflowConfiguration.ConfiguredNode.IsNotNull() )
         {
            WorkflowConfiguration.ConfiguredNode.Dispose();
            WorkflowConfiguration.ConfiguredNode = null;
         }
      }

      #endregion Public Methods
   }
}
