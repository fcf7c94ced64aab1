/*
 * Represents a resource reference as a "Resource" XML element that holds its name, GUID and
 * exclusion flag. When the options ask for recursion, it also moves the resource's own content to
 * or from a separate file. Export records the name and GUID and, if recursive, serializes the
 * resource under the export directory. Import, also only when recursive, deserializes the resource
 * from the path that GetFilePath builds from this element's Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Core;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XResourceRef : XmlBase
    {
        public override string ElementName { get { return "Resource"; } }

        public virtual String Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        public Guid ElementGuid
        {
            get { return ReadAttribute(() => ElementGuid, Guid.Empty); }
            set { WriteAttribute(() => ElementGuid, value); }
        }

        public Boolean IsExcluded
        {
            get { return ReadAttribute(() => IsExcluded, false); }
            set { WriteAttribute(() => IsExcluded, value); }
        }

        #region methods
        public void Export(Isa5Resource resource, ExportOptions options)
        {
            Name = resource.Name;
            ElementGuid = resource.ElementGuid;

            if (options.Recursive)
            {
                // The export target is the directory joined with the resource name. Import instead
                // reads from GetFilePath, which adds a folder named after the resource and the
                // default extension.
                String resourcePath = System.IO.Path.Combine(options.FileDirectory, resource.Name);
                AcfCorePortArguments serializeArgs = new AcfCorePortArguments(resourcePath, options.InnerOptions);
                // Root elements that are resources are left out of the arguments given to the
                // resource's own serialization.
                serializeArgs.RootElements.AddRange(
                    options.RootElements.Where(r => !(r is IIsa5Resource)));

                resource.Serialize(serializeArgs);
            }
        }

        public virtual void Import(Isa5Resource resource, ImportOptions options)
        {
            if (options.Recursive)
            {
                string path = GetFilePath(options.FileDirectory, resource);
                resource.Deserialize(new AcfCorePortArguments(path, options.InnerOptions));
            }
        }

        public virtual string GetFilePath(string basePath, Isa5Resource resource)
        {
            String normalizedBasePath = basePath;
            // if full core name (including the default file extension is passed as an argument)
            if (normalizedBasePath.EndsWith(resource.FileDefaultExtension))
            {
                normalizedBasePath = System.IO.Path.GetDirectoryName(normalizedBasePath);
            }
            String name = Name;
            // Names that contain invalid file-name characters, directory separators among them, or
            // that equal "." or "..", are rejected. This keeps the resource folder directly under
            // the base directory. A null name skips this check.
            if (name != null &&
                (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || name == "." || name == ".."))
            {
                throw new System.IO.InvalidDataException("Invalid resource name: " + name);
            }
            // For example, a base path of "out/main" plus the extension is cut to "out", and a
            // Name of "R1" then gives "out/R1/R1" plus the extension.
            String resourcePath = System.IO.Path.Combine(normalizedBasePath, name, name + resource.FileDefaultExtension);
            return resourcePath;
        }

        
        #endregion
    }
}
