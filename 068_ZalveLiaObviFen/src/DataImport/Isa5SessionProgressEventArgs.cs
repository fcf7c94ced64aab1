/*
 * Progress data for sessions: the current step, total steps and message go to the base type, along
 * with an optional exception. With the three-argument constructor, Exception stays null.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.DataImport
{
  public class Isa5SessionProgressEventArgs : AcfSessioinProgressEventArgs
  {
    #region Constructors

    public Isa5SessionProgressEventArgs(int currentStep, int totalStep, string message)
      : base(currentStep, totalStep, message)
    {
    }

    public Isa5SessionProgressEventArgs(int currentStep, int totalStep, string message, Exception exception)
      : base(currentStep, totalStep, message)
    {
      Exception = exception;
    }

    #endregion
    
    public Exception Exception { get; private set; }
  }
}
