using System;
using System.Runtime.Serialization;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// QueryConditionException.
   /// </summary>
   [Serializable]
   public class QueryConditionException : Exception
   {
      #region constructors
      /// <summary>
      /// QueryConditionException constructor.
      /// </summary>
      public QueryConditionException() 
         : base()
      {
      }
      
      /// <summary>
      /// QueryConditionException constructor
      /// </summary>
      /// <param name="info">serialization info</param>
      /// <param name="context">streaming context</param>
      protected QueryConditionException(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      } 
      
      /// <summary>
      /// QueryConditionException constructor
      /// </summary> 
      /// <param name="message">message</param>
      public QueryConditionException(string message) 
         : base(message)
      {      
      }
      
      /// <summary>
      /// QueryConditionException constructor
      /// </summary>
      /// <param name="message">message</param>
      /// <param name="innerException">inner exception</param>
      public QueryConditionException(string message, Exception innerException)
         : base(message, innerException)
      {      
      }
   } 
   #endregion
}
