// Stand-in for the WPF framework assembly (PresentationFramework), which Mono does not have: only
// what the shell SDK's thread check reads when a program runs without WPF. There is no WPF
// application in such a process, so Application.Current is null; the SDK then uses the UI
// thread that the shell marked.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]

namespace System.Windows
{
    public class Application : System.Windows.Threading.DispatcherObject
    {
        public static Application Current { get { return null; } }
    }

    public enum ResourceDictionaryLocation
    {
        None = 0,
        SourceAssembly = 1,
        ExternalAssembly = 2
    }

    /// <summary>The attribute by which an assembly names where its theme dictionaries are.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
            ThemeDictionaryLocation = themeDictionaryLocation;
            GenericDictionaryLocation = genericDictionaryLocation;
        }

        public ResourceDictionaryLocation ThemeDictionaryLocation { get; private set; }
        public ResourceDictionaryLocation GenericDictionaryLocation { get; private set; }
    }
}
