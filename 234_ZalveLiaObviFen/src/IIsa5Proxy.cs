namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Defines the requirements for an object that acts as a proxy for a remote object.
   /// </summary>
   public interface IIsa5Proxy
   {
      /// <summary>
      /// Gets an object representing the remote object that is accessed through the proxy.
      /// </summary>
      /// <returns>
      /// A object representing the remote object that is accessed through the proxy.
      /// </returns>
      object Remote
      {
         // Read only; the proxy gives access to the remote object but never replaces it.
         get;
      }
   }
}
