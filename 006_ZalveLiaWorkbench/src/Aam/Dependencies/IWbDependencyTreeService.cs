namespace ZalveLia.Workbench.Aam.Dependencies {
    using System.Runtime.InteropServices;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;


    [GuidAttribute("6f7ef21f-2e81-4b1a-a9f1-89feb9275d39")]
    public interface IWbDependencyTreeService : IAcfService, IAcfPart {

        /// <summary>
        /// Shows the dependency tree of the given variable.
        /// </summary>
        /// <param name="variable">variable whose dependencies will be built and displayed.</param>
        bool ShowDependencyTree(IAcfVariable variable);
    }
}
