/*
 * Fills a given dependency tree in place and returns nothing.
 */
namespace ZalveLia.Workbench.Aam.Dependencies {
    public interface IWbDependencyTreeBuilder {
        void FillDependencyTree(IWbDependencyTree dependencyTree);
    }
}
