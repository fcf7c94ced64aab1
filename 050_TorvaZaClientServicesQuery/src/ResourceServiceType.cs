namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// ResourceServiceType Enumeration
   /// </summary>
   public enum ResourceServiceType : int
   {
      /// <summary>
      /// Use the Real Resource Service and consume FactoryTalk Services Platfrom services.
      /// </summary>
      REAL = 0,

      /// <summary>
      /// Use the Mock Resource Service and do not consume FactoryTalk Services Platform services.
      /// </summary>
      MOCK_ROA = 1        
   };
}
