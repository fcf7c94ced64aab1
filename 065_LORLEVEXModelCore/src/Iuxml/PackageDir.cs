/*
 * Node of the in-memory directory tree that mirrors a package's part names. Each node has a parent
 * link and name-sorted maps of child directories and files. PackageManager2 builds and prunes the
 * tree as parts are added or removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    internal class PackageDir
    {
        public string Name { get; private set; }
        public PackageDir Parent { get; private set; }
        public SortedList<string, PackageDir> SubDirectories { get; private set; }
        public SortedList<string, PackageFile> Files { get; private set; }

        /// <summary>
        /// Joins the names from just below the root down to this directory, each prefixed with '/';
        /// the root's own name is left out. Example: directory b under a under the root gives
        /// "/a/b".
        /// </summary>
        public string FullName
        {
            get
            {
                Stack<string> stack = new Stack<string>();

                stack.Push(Name);
                for (PackageDir temp = Parent; temp.Parent.IsNotNull(); temp = temp.Parent)
                {
                    stack.Push(temp.Name);
                }

                StringBuilder builder = new StringBuilder();

                while (stack.Count > 0)
                {
                    builder.Append("/");
                    builder.Append(stack.Pop());
                }

                return builder.ToString();
            }
        }

        internal PackageDir(string name, PackageDir parent)
        {
            this.Name = name;
            this.Parent = parent;
            SubDirectories = new System.Collections.Generic.SortedList<string, PackageDir>();
            Files = new System.Collections.Generic.SortedList<string, PackageFile>();
        }
    }
}
