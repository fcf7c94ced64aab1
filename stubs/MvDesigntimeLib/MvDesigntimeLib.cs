// Stand-in for the panel designer runtime's COM type library (MvDesigntimeLib), which is installed
// with the runtime and not served by any registry: the interfaces and classes that the bridge
// control (TELVEVIO.PVC.PVcBridge.AxDTBridge) uses. AxDesignerClass hands each request to an
// in-process design-time engine (DesignerEngine) instead of the runtime's COM server.
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("1.0.0.0")]

namespace MvDesigntimeLib
{
    /// <summary>Version numbers of the designer runtime.</summary>
    public interface MvVersion
    {
        uint EngineMajorVersion { get; }
        uint EngineMinorVersion { get; }
        uint PlatformMajorVersion { get; }
        uint PlatformMinorVersion { get; }
    }

    /// <summary>One request to the designer runtime: a resource path, a query ("Cmd=...&amp;key=..."),
    /// a JSON body and the HTTP-like method; the answer is JSON text.</summary>
    public interface IAxDesigner
    {
        string AxProcessRequest(string path, string qry, string request, string requestMethod);
    }

    public interface AxDesigner : IAxDesigner
    {
    }

    /// <summary>The version of the engine and of the platform that it designs for: this assembly's
    /// version (major.minor).</summary>
    public class MvVersionClass : MvVersion
    {
        private static readonly System.Version Version = typeof(MvVersionClass).Assembly.GetName().Version;

        public uint EngineMajorVersion { get { return (uint)Version.Major; } }
        public uint EngineMinorVersion { get { return (uint)Version.Minor; } }
        public uint PlatformMajorVersion { get { return (uint)Version.Major; } }
        public uint PlatformMinorVersion { get { return (uint)Version.Minor; } }
    }

    /// <summary>Every instance talks to the one engine of this process, as every client of the
    /// runtime's COM server talks to the one runtime.</summary>
    public class AxDesignerClass : AxDesigner
    {
        public string AxProcessRequest(string path, string qry, string request, string requestMethod)
        {
            return DesignerEngine.Instance.ProcessRequest(path, qry, request, requestMethod);
        }
    }
}
