using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
  /// <summary>
  /// Supports long read for basic reference feedback.
  /// </summary>
  public class ReferenceFeedbackAdapter : ILongReadable
  {
    public ReferenceFeedbackAdapter(IChangingData refFdbkChanging)
    {
      this.m_refFdbkChanging = refFdbkChanging;
    }

    /**<inheritdoc/>*/
    public uint MessageRatio
    {
      // Reports two messages per read, matching the two partial reads below.
      get { return 2; }
    }

    /**<inheritdoc/>*/
    public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
    {
      Guard.ArgumentNotNull(callback, "callback");
      Result result;
      using (var token = new TaskToken())
      {
        // The token is disposed only after the read task finishes, because the await sits inside
        // the using block.
        result = await LongTask.StartAction(this.Read, token, updater).AsResult(false);
      }

      //// Note that a successful result does not mean that the read actually succeeded in reading data,
      //// since custom reads only happen on change.
      callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
    }

    /**<inheritdoc/>*/
    public void Read(TaskToken token, UpdatedDataSet updater)
    {
      // One sub-token per partial read: index 0 for the feedback source, index 1 for the
      // diagnostic.
      List<TaskToken> tokens = token.Split(2);

      //// Perform all custom read object reports before doing normal sync report so that the custom reads will happen
      if (this.m_refFdbkChanging.ReadSource.IsNotNull())
      {
        this.m_refFdbkChanging.ReadSource.PartialSyncReadReport(tokens[0], updater);
      }

      IDpiDiagnosticItem diagnostic = null;
      ((IDpiNode)((INodeCacheable)this.m_refFdbkChanging.Manager).Node).ConnectedModule?.Diagnostics.Items.TryGetValue(3, out diagnostic);
      if (diagnostic.IsNotNull() && diagnostic.InternalValue.ReadSource.IsNotNull())
      {
        diagnostic.InternalValue.ReadSource.PartialSyncReadReport(tokens[1], updater);
      }

      // Progress is reported as complete even when one or both sources were missing.
      token.Progress.Report(1);
    }

    private IChangingData m_refFdbkChanging;
  }
}
