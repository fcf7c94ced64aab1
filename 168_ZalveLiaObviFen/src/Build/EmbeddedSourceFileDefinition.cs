/*
 * Holds one deferred generation job: a resource, a zip path and a delegate. GenerateFile invokes
 * the delegate with those two values. A null delegate makes GenerateFile do nothing, and
 * exceptions from the delegate pass to the caller.
 */
namespace ZalveLia.ObviFen.Build
{
    using ZalveLia.ObviFen.Control.Iec61131;

    public class EmbeddedSourceFileDefinition
    {
        private readonly IIsa5Resource _resource;

        private readonly string _zipPath;

        private readonly EmbeddedSourceFileGenerateMethod _generateMethod;

        public EmbeddedSourceFileDefinition(IIsa5Resource resource, string zipPath, EmbeddedSourceFileGenerateMethod generateMethod)
        {
            this._resource = resource;
            this._zipPath = zipPath;
            this._generateMethod = generateMethod;
        }

        public void GenerateFile()
        {
            if (this._generateMethod != null)
            {
                this._generateMethod(this._resource, this._zipPath);
            }
        }
    }
}
