/*
 * Exception for a check-out the user canceled; it adds no members of its own and forwards the
 * usual exception constructors to the base user-cancel exception, including the protected one that
 * the runtime calls when a serialized instance is read back.
 */
using System;
using System.Runtime.Serialization;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Core.Authoring
{
   [Serializable]
   public class Isa5CheckOutCanceledByUserException : AcfOperationCanceledByUserException
   {
      public Isa5CheckOutCanceledByUserException()
      {
      }

      public Isa5CheckOutCanceledByUserException(string message) : base(message)
      {
      }

      public Isa5CheckOutCanceledByUserException(string message, Exception innerException) : base(message, innerException)
      {
      }

      protected Isa5CheckOutCanceledByUserException(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
   }
}
