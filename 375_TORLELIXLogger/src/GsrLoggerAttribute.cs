using System;

namespace TORLELIX.Logger
{
    /// <summary>
    /// The module of the program a logged class belongs to. The safety editor's view models
    /// (113) mark themselves with <see cref="ViewModel"/>; no other value is named by a caller.
    /// </summary>
    public enum GsrModuleEnum
    {
        ViewModel
    }

    /// <summary>
    /// Marks a class with the module whose log it belongs to, as
    /// <c>[GsrLogger(GsrModuleEnum.ViewModel)]</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class GsrLoggerAttribute : Attribute
    {
        public GsrLoggerAttribute(GsrModuleEnum module)
        {
            Module = module;
        }

        public GsrModuleEnum Module { get; private set; }
    }
}
