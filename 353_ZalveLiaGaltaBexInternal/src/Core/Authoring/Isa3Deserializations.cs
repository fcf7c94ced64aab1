namespace ZalveLia.GaltaBex.Internal.Core.Authoring
{
   using System.IO;
   using ZalveLia.Acf;

   /// <summary>
   /// Provide object deserialization
   /// </summary>
   public interface IIsa3Deserialization<T>
   {
      /// <summary>
      /// Create default instance
      /// </summary>
      T CreateDefault();
   }

   /// <summary>
   /// Define a text file parser
   /// </summary>
   public interface IIsa3TextParser<T> : IIsa3Deserialization<T>, IAcfPart
   {
      /// <summary>Call this method to parse the specified text file and returns a new or a default instance of Pou definition.</summary>
      /// <param name="reader">Object <see cref="TextReader"/> used to read instance</param>
      /// <returns>Returns a new instance of Pou definition saved in reader.</returns>
      /// <exception cref="System.ArgumentNullException">Thrown when reader is null.</exception>
      /// <remarks>The default instance is created when the text does not provide enough information to create an instance.
      /// For example, an empty text will result to a default instance.</remarks>
      T Parse(TextReader reader);
   }
}
