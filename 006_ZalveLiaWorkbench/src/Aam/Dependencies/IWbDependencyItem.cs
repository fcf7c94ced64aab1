/*
 * A node of a dependency tree. It links to its tree and parent, holds child items in Dependencies
 * and cross reference infos in Locations, and carries a settable type, full name, name and scope
 * name.
 */
namespace ZalveLia.Workbench.Aam.Dependencies {
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Aam.CrossReference;


    public interface IWbDependencyItem : IAcfPart {
        IWbDependencyTree Tree { get; }

        IWbDependencyItem Parent { get; }

        IAcfSymbolicElement SymbolicElement { get; set; }

        IAcfVariable Variable { get; }

        IList<IWbDependencyItem> Dependencies { get; }

        IList<IWbCrossReferenceInfo> Locations { get; }

        WbDependencyItemType Type { get; set; }

        string FullName { get; set; }

        string Name { get; set; }

        string ScopeName { get; set; }

    }
}
