/*
 * Creates the live adapter that reads reference and feedback values for a given DSI definition
 * value, wrapping that owner in a new ReferenceFeedbackLiveAdapter on each call.
 */
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.ControlIo
{
  internal class ControlIoDpiLiveAdapterFactory : IControlIoLiveAdapterFactory
  {
    #region IControlIoLiveAdapterFactory Members

    public IReadable GetReferenceFeedbackReadSource(IDsiRefFdbkDefinitionValue owner)
    {
      return new ReferenceFeedbackLiveAdapter(owner);
    }
    #endregion
  }
}
