/*
 * Leaf of the package directory tree naming one package part, with its path rebuilt from the
 * parent chain on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LORLEVEX.Model.Core.Iuxml
{
    internal class PackageFile
    {
        public string Name { get; private set; }
        public PackageDir Parent { get; private set; }

        /// <summary>
        /// A relative Uri built from FullName, for example "/a/b/c.xml".
        /// </summary>
        public Uri Uri { get { return new Uri(FullName, UriKind.Relative); } }

        /// <summary>
        /// Built the same way as PackageDir.FullName, so a file directly in the root gives "/name"
        /// and c.xml under a/b gives "/a/b/c.xml".
        /// </summary>
        public string FullName
        {
            get
            {
                Stack<string> stack = new Stack<string>();

                stack.Push(Name);
                for (PackageDir temp = Parent; temp.Parent != null; temp = temp.Parent)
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

        internal PackageFile(string name, PackageDir parent)
        {
            this.Name = name;
            this.Parent = parent;
        }
    }
}
