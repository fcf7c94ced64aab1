using System;
using System.Runtime.Serialization;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// QueryException.
   /// </summary>
   [Serializable]
   public class QueryException : Exception
   {
       # region ErrorInfoType
       /// <summary>
       /// Carried on ErrorInfoCode so callers can tell validation failures from service or
       /// lifecycle failures without parsing the message.
       /// </summary>
       public enum ErrorInfoType
       {
           InternalQSPError,
           ResourceServiceCommunicationError,
           ResourceServiceTimeout,
           ResourceServiceResponseError,
           QueryRequestValidationError,
           QueryInitializeValidationError,
           QueryInitializationError,
           QueryShutdownError
       };
       #endregion

       /// <summary>
       /// Public mutable field; it stays at InternalQSPError, the first member, when the
       /// parameterless or serialization constructor is used.
       /// </summary>
       public ErrorInfoType ErrorInfoCode;

       #region constructors
       /// <summary>
       /// QueryException constructor.
       /// </summary>
       public QueryException() 
          : base()
       {
       }
      
       /// <summary>
       /// QueryException constructor
       /// </summary>
       /// <param name="info">serialization info</param>
       /// <param name="context">streaming context</param>
       protected QueryException(SerializationInfo info, StreamingContext context)
          : base(info, context)
       {
       } 
      
       /// <summary>
       /// QueryException constructor
       /// </summary> 
       /// <param name="message">message</param>
       /// <param name="errorCode">error code</param>
       public QueryException(string message, ErrorInfoType errorCode) 
          : base(message)
       {
           ErrorInfoCode = errorCode;
       }
      
       /// <summary>
       /// QueryException constructor
       /// </summary>
       /// <param name="message">message</param>
       /// <param name="innerException">inner exception</param>
       /// <param name="errorCode">error code</param>
       public QueryException(string message, Exception innerException, ErrorInfoType errorCode)
          : base(message, innerException)
       {
           ErrorInfoCode = errorCode;
       }
   } 
   #endregion
}
