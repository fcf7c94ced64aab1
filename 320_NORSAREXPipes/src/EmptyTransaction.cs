using System;
using SELDALOR.PipeBase;

namespace NORSAREX.Pipes
{
  /// <summary>
  /// A transaction that does nothing on the server: sent to wake the pipe loop so that it sees the
  /// stop request.
  /// </summary>
  [Serializable]
  public class EmptyTransaction : PipeTransaction
  {
  }
}
