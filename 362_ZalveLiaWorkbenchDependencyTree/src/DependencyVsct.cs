using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Workbench.DependencyTree
{
    [GeneratedCodeAttribute("Company.VSCTCodeGenerator.VSCTCodeGenerator", "1.0.0.0")]
    [DebuggerNonUserCode]
    public class DependencyVsct
    {
        public const string Group_UndefinedString = "83285929-227c-11d3-b870-00c04f79f802";
        public static readonly Guid Group_Undefined = new Guid(Group_UndefinedString);
        public const string guidDependencyTreePkgString = "1edcdde3-4150-4908-bdf4-613b1bdb639c";
        public static readonly Guid guidDependencyTreePkg = new Guid(guidDependencyTreePkgString);
        public const string guidDependencyTreeNodeString = "0558edaf-778b-4ed3-b472-73155453ba37";
        public static readonly Guid guidDependencyTreeNode = new Guid(guidDependencyTreeNodeString);
        public const string guidDependencyTreeFactoryString = "98260959-eebb-49c4-a143-91696f4ce283";
        public static readonly Guid guidDependencyTreeFactory = new Guid(guidDependencyTreeFactoryString);
        public const string guidOfficeIconString = "d309f794-903f-11d0-9efc-00a0c911004f";
        public static readonly Guid guidOfficeIcon = new Guid(guidOfficeIconString);
        public const int msotcidNoIcon = 0x2ea;
        public const string guidDependencyTreeCmdSetString = "4b9ff612-490a-42e2-a0df-f62eb05c269a";
        public static readonly Guid guidDependencyTreeCmdSet = new Guid(guidDependencyTreeCmdSetString);
        public const string Pkg_UndefinedString = "8328592a-227c-11d3-b870-00c04f79f802";
        public static readonly Guid Pkg_Undefined = new Guid(Pkg_UndefinedString);
        public DependencyVsct()
        {

        }
    }
}
