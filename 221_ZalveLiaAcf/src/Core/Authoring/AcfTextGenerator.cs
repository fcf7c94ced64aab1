using System.IO;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Textual presentation code generator
    /// </summary>
    public abstract class AcfTextGenerator : AcfPart, IAcfTextGenerator
    {
        /// <summary>
        /// Generation is serialized per instance through SyncRoot. Implementations of GenerateCore
        /// run with that lock held.
        /// </summary>
        public void Generate(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            lock (SyncRoot)
                GenerateCore(lastGenerator, element, writer);
        }

        /// <summary>
        /// Generates textual representation
        /// </summary>
        /// <param name="lastGenerator">Last used generator in process of content generation, 
        /// or null if called to make new one </param>
        /// <param name="element">Element to be writen</param>
        /// <param name="writer"></param>
        protected abstract void GenerateCore(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer);
    }
}
