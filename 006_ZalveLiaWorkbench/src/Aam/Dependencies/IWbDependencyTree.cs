/*
 * A factory for dependency items that exposes two root items, BackwardDependency and
 * ForwardDependency, for one variable.
 */
namespace ZalveLia.Workbench.Aam.Dependencies {
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;


    public interface IWbDependencyTree : IAcfPartFactory, IAcfFactory, IAcfPart {
        IAcfVariable Variable { get; }

        IWbDependencyItem BackwardDependency { get; }

        IWbDependencyItem ForwardDependency { get; }

        string ScopeName { get; set; }

        IWbDependencyItem CreateDependencyItem();

    }
}
