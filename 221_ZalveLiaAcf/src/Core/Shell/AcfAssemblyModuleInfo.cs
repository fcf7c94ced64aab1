using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Represents an ACF plug-in.
    /// </summary>
    public class AcfAssemblyModuleInfo : AcfModuleInfo
    {
        /// <summary>
        /// Delegate of attribute assignment
        /// </summary>
        private delegate void AssignAssemblyAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin);

        #region attribute assignment

        /// <summary>
        /// Equivalence hashtable for attribute type and attribute assignment
        /// </summary>
        private static Hashtable _attributeTypeAssigns;

        /// <summary>
        /// Function that handles <see cref="AssemblyTrademarkAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyTrademarkAttribute = new AssignAssemblyAttribute(AssignAssemblyTrademarkAttribute);

        /// <summary>
        /// Function that handles <see cref="AssemblyTitleAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyTitleAttribute = new AssignAssemblyAttribute(AssignAssemblyTitleAttribute);

        /// <summary>
        /// Function that handles <see cref="AssemblyProductAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyProductAttribute = new AssignAssemblyAttribute(AssignAssemblyProductAttribute);

        /// <summary>
        /// Function that handles <see cref="AssemblyCompanyAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyCompanyAttribute = new AssignAssemblyAttribute(AssignAssemblyCompanyAttribute);

        /// <summary>
        /// Function that handles <see cref="AssemblyDescriptionAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyDescriptionAttribute = new AssignAssemblyAttribute(AssignAssemblyDescriptionAttribute);

        /// <summary>
        /// Function that handles <see cref="AssemblyCopyrightAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyCopyrightAttribute = new AssignAssemblyAttribute(AssignAssemblyCopyrightAttribute);

        /// <summary>
        /// Function that handles <see cref="AssemblyFileVersionAttribute"/> type
        /// </summary>
        private static AssignAssemblyAttribute _assignAssemblyFileVersionAttribute = new AssignAssemblyAttribute(AssignAssemblyFileVersionAttribute);

        #endregion attribute assignment

        /// <summary>
        /// 	Initializes a new instance of <see cref="AcfAssemblyModuleInfo"/>
        /// </summary>
        /// <param name="assembly"> Assembly where informations are to read from </param>
        /// <exception cref="ArgumentNullException"> <paramref name="assembly"/> == <see langword="null"/> </exception>
        public AcfAssemblyModuleInfo(Assembly assembly)
        {
            // Rejected up front because Initialize dereferences the assembly for its location and
            // attributes.
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            // All properties are filled in before the constructor returns, so the object is
            // complete once built.
            Initialize(assembly);
        }

        /// <summary>
        /// 	Static constructor
        /// </summary>
        static AcfAssemblyModuleInfo()
        {
            // collection as a single array
            object[][] assignCollections =
            {
                new object[]{typeof(AssemblyTrademarkAttribute), _assignAssemblyTrademarkAttribute  },
                new object[]{typeof(AssemblyTitleAttribute), _assignAssemblyTitleAttribute},
                new object[]{typeof(AssemblyProductAttribute), _assignAssemblyProductAttribute},
                new object[]{typeof(AssemblyCompanyAttribute),_assignAssemblyCompanyAttribute},
                new object[]{typeof(AssemblyDescriptionAttribute), _assignAssemblyDescriptionAttribute},
                new object[]{typeof(AssemblyCopyrightAttribute), _assignAssemblyCopyrightAttribute},
                new object[]{typeof(AssemblyFileVersionAttribute),_assignAssemblyFileVersionAttribute},
            };

            // allocates a little more space as needed
            _attributeTypeAssigns = new Hashtable(checked((int)(assignCollections.Length * 1.75f)));

            // loads data
            foreach (object[] pair in assignCollections)
            {
                // Keyed by exact attribute type; Add throws on a duplicate type, so each attribute
                // type may appear only once in the table above.
                _attributeTypeAssigns.Add(pair[0], pair[1]);
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyTrademarkAttribute.Trademark"/>
        /// </summary>
        /// <param name="attribute">  </param>
        /// <param name="plugin">     </param>
        private static void AssignAssemblyTrademarkAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            // The as-cast and null checks make each handler a no-op when it receives the wrong
            // attribute type or no target.
            AssemblyTrademarkAttribute trademark = attribute as AssemblyTrademarkAttribute;

            if (trademark != null && plugin != null)
            {
                plugin.Trademark = trademark.Trademark;
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyTitleAttribute.Title"/>
        /// </summary>
        /// <param name="attribute">  </param>
        /// <param name="plugin">     </param>
        private static void AssignAssemblyTitleAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            AssemblyTitleAttribute title = attribute as AssemblyTitleAttribute;

            if (title != null && plugin != null)
            {
                plugin.Title = title.Title;
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyProductAttribute.Product"/>
        /// </summary>
        /// <param name="attribute">  </param>
        /// <param name="plugin">     </param>
        private static void AssignAssemblyProductAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            AssemblyProductAttribute product = attribute as AssemblyProductAttribute;

            if (product != null && plugin != null)
            {
                plugin.Product = product.Product;
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyCompanyAttribute.Company"/>
        /// </summary>
        /// <param name="attribute">  </param>
        /// <param name="plugin">     </param>
        private static void AssignAssemblyCompanyAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            AssemblyCompanyAttribute company = attribute as AssemblyCompanyAttribute;

            if (company != null && plugin != null)
            {
                plugin.Company = company.Company;
            }
        }

        /// <summary>
        /// Assigns the assembly description attribute.
        /// </summary>
        /// <param name="attribute">
        /// The attribute.
        /// </param>
        /// <param name="plugin">
        /// The plugin.
        /// </param>
        private static void AssignAssemblyDescriptionAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            AssemblyDescriptionAttribute description = attribute as AssemblyDescriptionAttribute;

            if (description != null && plugin != null)
            {
                plugin.Description = description.Description;
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyCopyrightAttribute.Copyright"/>
        /// </summary>
        /// <param name="attribute">  </param>
        /// <param name="plugin">     </param>
        private static void AssignAssemblyCopyrightAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            AssemblyCopyrightAttribute copyright = attribute as AssemblyCopyrightAttribute;

            if (copyright != null && plugin != null)
            {
                plugin.Copyright = copyright.Copyright;
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyFileVersionAttribute.Version"/>
        /// </summary>
        /// <param name="attribute">  </param>
        /// <param name="plugin">     </param>
        private static void AssignAssemblyFileVersionAttribute(Attribute attribute, AcfAssemblyModuleInfo plugin)
        {
            AssemblyFileVersionAttribute version = attribute as AssemblyFileVersionAttribute;
            if (version != null && plugin != null)
            {
                plugin.Version = version.Version;
            }
        }

        /// <summary>
        /// 	Assigns <see cref="AssemblyName.Version"/>
        /// </summary>
        /// <param name="assembly">  </param>
        /// <param name="plugin">    </param>
        private static void AssignAssemblyVersionAttribute(Assembly assembly, AcfAssemblyModuleInfo plugin)
        {
            var version = assembly.GetName().Version.ToString();
            plugin.AssemblyVersion = version;
        }

        /// <summary>
        /// Initializes the specified assembly.
        /// </summary>
        /// <param name="assembly">
        /// The assembly.
        /// </param>
        private void Initialize(Assembly assembly)
        {
            // Location is an empty string for assemblies loaded from bytes, and FileInfo throws
            // ArgumentException on an empty path.
            File = new FileInfo(assembly.Location);

            // Attributes whose type has no entry in the table are skipped; derived attribute types
            // do not match because lookup uses the exact runtime type.
            foreach (Attribute attribute in assembly.GetCustomAttributes(true))
            {
                // The Hashtable indexer returns null for a missing key instead of throwing, which
                // lets the null check below filter unknown attributes.
                AssignAssemblyAttribute assign = _attributeTypeAssigns[attribute.GetType()] as AssignAssemblyAttribute;
                if (assign != null)
                {
                    assign(attribute, this);
                }
            }
            // Runs after the attribute loop; it writes AssemblyVersion, a field no attribute
            // handler touches, so the order does not matter.
            AssignAssemblyVersionAttribute(assembly, this);
        }
    }
}
