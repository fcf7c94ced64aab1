namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// LogicOperator Enumeration
   /// </summary>
   public enum LogicOperatorType
   {
      /// <summary>
      /// AND
      /// </summary>
      AND,

      /// <summary>
      /// OR
      /// </summary>
      OR
   };
}
