using System;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.IXml;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents one included pou in a smart chart (static chart or custom program) that uses another smart chart.
    /// </summary>
    /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
    /// <solution-templates>None</solution-templates>
    public class XPouChild : XmlBase, IXPouRef
    {
        /// <summary>
        /// Gets the name of this element.
        /// </summary>
        /// <value></value>
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        /// <errors>
        /// The following exception types will not be raised, even though they derive from TypeLoadException:
        /// FieldAccessException
        /// MethodAccessException
        /// MissingFieldException
        /// MissingMethodException
        /// </errors>
        public override string ElementName
        {
            get
            {
                return "Child";
            }
        }

        /// <summary>  
        /// Gets or sets the name.  
        /// </summary>  
        /// <value>The name.</value>
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        /// <summary>
        /// Gets or sets the order in which this child is called by its parent when it is executing.
        /// </summary>
        /// <value></value>
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        public int Order
        {
            get { return ReadAttribute(() => Order); }
            set { WriteAttribute(() => Order, value); }
        }

        /// <summary>
        /// Gets or sets a flag indicating if this child element is to be excluded from reference indexing.
        /// </summary>
        /// <value><c>true</c> if this child element is to be excluded; otherwise, <c>false</c>.</value>
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        public bool IsExcluded
        {
            get { return ReadAttribute(() => IsExcluded, false); }
            set { WriteAttribute(() => IsExcluded, value); }
        }

        /// <summary>
        /// This function is not supported!
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns></returns>
        /// <viewpoints-derivation>None</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        public IAcfPou CreateAndAddPou(Isa5Resource resource)
        {
            // Child entries only mirror a pou that already exists under a parent, so an import
            // must never create one from this reference.
            throw new NotSupportedException();
        }

        /// <summary>  
        /// Stores inner pou of the specified <b>pou</b> in the specified file.  
        /// </summary>  
        /// <param name="child">The child.</param>  
        /// <param name="options">The export options.</param> 
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>  
        public void Export(Isa5Pou child, ExportOptions options)
        {
            // Name and Order are written even when the export is not recursive, so the XML entry
            // always describes the child.
            Name = child.Name;
            Order = child.Order;
            if (options.Recursive)
            {
                var filePath = options.FileDirectory;
                var args = new AcfCorePortArguments(filePath, options.InnerOptions);
                // The child is removed from the root elements it passes on, which keeps it from
                // being treated as one of its own roots while it serializes.
                args.RootElements.AddRange(options.RootElements.Where(r => r != child));
                child.Serialize(args);
            }
        }

        /// <summary>  
        /// Laods an inner pou into the specified instance from the specified file.  
        /// </summary>  
        /// <param name="pou">The older instance.</param>  
        /// <param name="options">The import options.</param> 
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>  
        public void Import(Isa5Pou pou, ImportOptions options)
        {
            // A non-recursive import leaves the pou untouched and reads no file.
            if (options.Recursive)
            {
                string filePath = GetFilePath(options.FileDirectory, pou);
                pou.Deserialize(new AcfCorePortArguments(filePath, options.InnerOptions));
            }
        }

        /// <summary>
        /// Gets the file path relative to the <i>filePath</i>.
        /// </summary>
        /// <param name="basePath">The file path.</param>
        /// <param name="pou">The pou.</param>
        /// <returns></returns>
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        protected virtual string GetFilePath(string basePath, Isa5Pou pou)
        {
            // The file name comes from the Name attribute read from XML, not from the pou, so a
            // renamed entry points at a different file.
            return CombineWithinDirectory(basePath, this.Name + pou.FileDefaultExtension);
        }

        private static string CombineWithinDirectory(string directory, string fileName)
        {
            // The combined path is returned as built, but it is accepted only when its full form
            // lies under the directory root; a name holding ".." or a rooted path throws
            // InvalidDataException here.
            string combined = Path.Combine(directory, fileName);
            // An empty directory would make GetFullPath throw, so the current directory stands in
            // as the root for the containment check.
            string root = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            // The trailing separator stops a sibling such as "C:\\data2" from passing as inside
            // "C:\\data" in the prefix test below.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how file system paths are compared on Windows.
            if (!Path.GetFullPath(combined).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException(string.Format("The file name '{0}' does not resolve to a location inside '{1}'.", fileName, root));
            return combined;
        }
    }
}
