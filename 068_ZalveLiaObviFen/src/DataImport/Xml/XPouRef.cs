using System;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.IXml;
using ZalveLia.Acf.Core.DistributedComponents;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents the parent class for the other pou references in the XML.
    /// </summary>
    public abstract class XPouRef : XmlBase, IXPouRef
    {
        /// <summary>
        /// NewName is kept only in memory and is never written to the XML.
        /// </summary>
        private string _newName = String.Empty;
        /// <summary>  
        /// Gets or sets the name.  
        /// </summary>  
        /// <value>The name.</value>  
        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }
        /// <summary>  
        /// Gets or sets the new name.  
        /// </summary>  
        /// <value>The new name.</value>  
        public string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }

        /// <summary>  
        /// Gets or sets the language.  
        /// </summary>  
        /// <value>The language.</value>  
        public Isa5Language Language
        {
            get { return ReadAttribute(() => Language); }
            set { WriteAttribute(() => Language, value); }
        }

        /// <summary>  
        /// Gets or sets a value indicating whether this pou uses fbd customization.  
        /// </summary>  
        /// <value>The custom FBD value.</value>  
        public int CustomFbd
        {
            get { return ReadAttribute(() => CustomFbd); }
            set { WriteAttribute(() => CustomFbd, value); }
        }

        /// <summary>  
        /// Gets or sets a value indicating whether this pou is Iec61499 compliant.  
        /// </summary>  
        /// <value><c>true</c> if this pou is Iec61499 compliant; otherwise, <c>false</c>.</value>  
        public bool Is1499
        {
            get { return ReadAttribute(() => Is1499); }
            set { WriteAttribute(() => Is1499, value); }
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
        #region IPouReference implementation  

        /// <summary>  
        /// Creates the pou refering to this instance.  
        /// </summary>  
        /// <param name="resource">The resource.</param>  
        /// <returns></returns>  
        public abstract IAcfPou CreateAndAddPou(Isa5Resource resource);

        /// <summary>  
        /// Gets the name of the pou that is referenced by this instance.  
        /// </summary>  
        /// <returns></returns> 
        public virtual string GetPouName()
        {
            return Name;
        }

        #endregion

        /// <summary>  
        /// Gets or sets the element guid.  
        /// </summary>  
        /// <value>The element guid.</value>  
        public Guid ElementGuid
        {
            get { return ReadAttribute(() => ElementGuid, Guid.Empty); }
            set { WriteAttribute(() => ElementGuid, value); }
        }

        /// <summary>
        /// Gets the file path relative to the <i>filePath</i>.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="resource">The resource.</param>
        /// <param name="pou">The pou.</param>
        /// <returns></returns>
        public virtual string GetFilePath(string filePath, Isa5Resource resource, Isa5Pou pou)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (pou.Kind == AcfPouKind.Program1499)
            {
                // IEC 61499 programs live in a DATA_IEC61499 folder two levels above the exchange
                // file's directory instead of beside it.
                dir = Path.Combine(dir, @"..\..\DATA_IEC61499");
            }
            // The containment check is against the adjusted directory, so the relative step up to
            // DATA_IEC61499 is allowed while the name itself may not leave that folder.
            return CombineWithinDirectory(dir, this.Name + pou.FileDefaultExtension);
        }

        private static string CombineWithinDirectory(string directory, string fileName)
        {
            // The combined path is returned as built, but it is accepted only when its full form
            // lies under the directory root; a name holding ".." or a rooted path throws
            // InvalidDataException.
            string combined = Path.Combine(directory, fileName);
            string root = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            // The trailing separator stops a sibling folder sharing the same prefix from passing
            // as inside the root.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(combined).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException(string.Format("The file name '{0}' does not resolve to a location inside '{1}'.", fileName, root));
            return combined;
        }

        /// <summary>  
        /// Stores the specified <i>pou</i> in the file at the specified <i>filePath</i>.  
        /// </summary>  
        /// <param name="resource">The resource.</param>  
        /// <param name="pou">The pou.</param>  
        /// <param name="options">The export options.</param> 
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>  
        public virtual void Export(Isa5Resource resource, Isa5Pou pou, ExportOptions options)
        {
            // The attributes are written before any file so the XML entry is complete even when
            // the export is not recursive.
            Name = pou.Name;
            ElementGuid = pou.ElementGuid;
            Language = pou.Language;
            CustomFbd = pou.CustomFBD;
            Is1499 = pou.IsIec61499;
            if (options.Recursive)
            {
                if (pou.Kind == AcfPouKind.Program1499)
                {
                    string filePath = System.IO.Path.Combine(options.FileDirectory, @"..\..\DATA_IEC61499");
                    // Passing the path through a Uri folds the "..\\.." segments, so the same file
                    // always yields the same string for the DependentFiles check.
                    Uri baseUri = new Uri(filePath);
                    filePath = baseUri.LocalPath;
                    // The export file name uses FileDefaultName, while import builds it from the
                    // Name attribute, so both must agree for a round trip.
                    filePath = System.IO.Path.Combine(filePath, pou.FileDefaultName + pou.FileDefaultExtension);
                    // Several resources can refer to one IEC 61499 program; DependentFiles ensures
                    // its shared file is written once per export.
                    if (options.DependentFiles.Contains(filePath))
                        return;
                    AcfCorePortArguments args = new AcfCorePortArguments(filePath, options.InnerOptions);
                    args.RootElements.AddRange(options.RootElements.Where(r => r != pou));
                    pou.Serialize(args);
                    // The path is recorded only after Serialize returns, so a failed write is
                    // attempted again by the next reference.
                    options.DependentFiles.Add(filePath);
                }
                else
                {
                    var filePath = options.FileDirectory;
                    var args = new AcfCorePortArguments(filePath, options.InnerOptions);
                    args.RootElements.AddRange(options.RootElements.Where(r => r != pou));
                    pou.Serialize(args);
                }
            }
        }

        /// <summary>  
        /// Imports the pou into a specified instance from the specified file.  
        /// </summary>  
        /// <param name="resource">The resource.</param>  
        /// <param name="pou">The older pou instance.</param>  
        /// <param name="options">The import options.</param> 
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>  
        public virtual void Import(Isa5Resource resource, Isa5Pou pou, ImportOptions options)
        {
            if (options.Recursive)
            {
                // Import resolves against options.FileName, while export uses FileDirectory;
                // GetFilePath takes its directory from the file name.
                string filePath = GetFilePath(options.FileName, resource, pou);
                var args = new AcfCorePortArguments(filePath, options.InnerOptions);
                // DeclareOnly is carried into the nested import so a declaration-only pass stays
                // declaration-only for the referenced file.
                var popArgs = new ImportOptions(filePath, args) { DeclareOnly = options.DeclareOnly };
                pou.Deserialize(popArgs);
            }
        }
    }
}
