/*
 * Exception for a password prompt the user canceled; it forwards the usual exception constructors
 * to the base user-cancel exception, and its parameterless form passes a localized warning text as
 * the message instead of leaving it empty.
 */
using System;
using System.Runtime.Serialization;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Core.Authoring
{
   [Serializable]
   public class Isa5PasswordPromptCanceledByUserException : AcfOperationCanceledByUserException
   {
      public Isa5PasswordPromptCanceledByUserException(): base(ZalveLia.ObviFen.Globalization.Authoring.WarningPromptPasswordCanceled)
      {}

      public Isa5PasswordPromptCanceledByUserException(string message) : base(message)
      {
      }

      public Isa5PasswordPromptCanceledByUserException(string message, Exception innerException) : base(message, innerException)
      {
      }

      protected Isa5PasswordPromptCanceledByUserException(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
   }
}
