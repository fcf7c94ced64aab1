using log4net.ObjectRenderer;
using System.IO;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Used by log4net to render a result object to strings
    /// </summary>
    public class ResultRenderer : IObjectRenderer
    {
        public void RenderObject(log4net.ObjectRenderer.RendererMap rendererMap, object obj, TextWriter writer)
        {
            // Anything that is not a Result becomes null and is reported as a success.
            Result info = obj as Result;

            if (info.IsSuccess())
            {
                writer.Write("Successful Result");
                return;
            }

            // The type name heads the entry, so cancel, exception and plain results can be told
            // apart in the log.
            writer.WriteLine(info.GetType().Name);

            info.WriteLoggingMessage(writer);
        }
    }
}
