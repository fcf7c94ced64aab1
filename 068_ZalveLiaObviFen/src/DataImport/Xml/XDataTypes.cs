/*
 * Maps the library's own structure and derived data types to and from a "DataTypes" XML element.
 * Export walks the export's root elements (configurations, their targets and resources, POUs,
 * nested POUs, interrupts and structure fields) to collect the types in use. It then writes every
 * named library type, or only the types it found when the project is partial. Import matches XML
 * entries to library types by name and replaces a type whose kind disagrees. It fills in each
 * type's contents only in a second pass, after every listed type exists. Clean removes library
 * types the XML no longer lists, and all three share the lazily built Collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Fieldbus;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XDataTypes : XmlBase
    {
        /// <summary>
        /// Cached wrapper over this element's children, created on the first read of Collection and
        /// reused afterwards.
        /// </summary>
        private XmlCollection<XDataType> _dataTypes;

        #region XmlBase

        public override string ElementName
        {
            get { return "DataTypes"; }
        }

        #endregion

        #region Collection

        public virtual IEnumerable<XDataType> Collection
        {
            get
            {
                if (_dataTypes == null)
                {
                    _dataTypes = new XmlCollection<XDataType>(Element);
                }
                return _dataTypes;
            }
        }

        #endregion

        public void Export(Isa5Library library, ExportOptions options)
        {
            // Without a data type collection there is nothing to export, and the XML element is
            // left unchanged.
            if (library.DataTypes == null)
            {
                return;
            }

            // Do not export standard data types.
            var usedDataTypes = new HashSet<IAcfDataType>();
            // The set is built for every export, but it is consulted only when the project is
            // partial.
            foreach (IAcfSymbolicElement element in options.RootElements)
            {
                FillUsedDataTypes(element, usedDataTypes);
            }

            foreach (var datatype in GetLibraryDataTypes(library))
            {
                // For example, a partial export rooted at a POU whose variable has structure type
                // A writes only A, plus any library type reached through A's fields; a full export
                // writes every library type.
                if (!options.IsPartialProject || usedDataTypes.Contains(datatype))
                {
                    // Types with an empty or whitespace name are skipped, just as Import rejects
                    // nameless entries.
                    if (!String.IsNullOrWhiteSpace(datatype.Name))
                    {
                        var xdatatype = new XDataType();
                        xdatatype.Export(datatype, options);
                        ((XmlCollection<XDataType>)Collection).Add(xdatatype);
                    }
                }
            }
        }

        /// <summary>
        /// Element kinds other than configuration, resource or POU contribute no types.
        /// </summary>
        private void FillUsedDataTypes(IAcfSymbolicElement element, HashSet<IAcfDataType> usedDataTypes)
        {
            var config = element as IIsa5Configuration;
            if (config != null)
            {
                FillConfigDataTypes(config, usedDataTypes);
                return;
            }

            var resource = element as IIsa5Resource;
            if (resource != null)
            {
                FillResourceDataTypes(resource, usedDataTypes);
                return;
            }

            var pou = element as IIsa5Pou;
            if (pou != null)
            {
                FillPouDataTypes(pou, usedDataTypes);
                return;
            }
        }

        private void FillConfigDataTypes(IIsa5Configuration config, HashSet<IAcfDataType> usedDataTypes)
        {
            // The target comes from the configuration's Info; when Info is not a target,
            // FillTargetDataTypes returns at once.
            FillTargetDataTypes(config.Info as IIsa5Target, usedDataTypes);
            foreach (IIsa5Resource resource in config.Resources.OfType<IIsa5Resource>())
            {
                FillResourceDataTypes(resource, usedDataTypes);
            }
        }

        private void FillTargetDataTypes(IIsa5Target target, HashSet<IAcfDataType> usedDataTypes)
        {
            if (target == null) return;

            foreach (IIsa5Pou pou in target.Pous.OfType<IIsa5Pou>())
            {
                FillPouDataTypes(pou, usedDataTypes);
            }

            // Interrupt data types count as used even though they are not variables of any POU.
            foreach (var interrupt in target.Interrupts)
            {
                FillUsedDataTypeCore(interrupt.DataType, usedDataTypes);
            }
        }

        private void FillResourceDataTypes(IIsa5Resource resource, HashSet<IAcfDataType> usedDataTypes)
        {
            FillUsedDataTypesCore(resource, usedDataTypes);

            foreach (IIsa5Pou pou in resource.Pous.OfType<IIsa5Pou>())
            {
                FillPouDataTypes(pou, usedDataTypes);
            }
        }

        /// <summary>
        /// Recursion follows POUs nested inside POUs, to any depth.
        /// </summary>
        private void FillPouDataTypes(IIsa5Pou pou, HashSet<IAcfDataType> usedDataTypes)
        {
            FillUsedDataTypesCore(pou, usedDataTypes);

            var provider = pou as IAcfPouCollectionProvider;
            if (provider != null)
            {
                foreach (IIsa5Pou innerPou in provider.Pous.OfType<IIsa5Pou>())
                {
                    FillPouDataTypes(innerPou, usedDataTypes);
                }
            }
        }

        private void FillUsedDataTypesCore(IAcfVariableCollectionProvider provider, HashSet<IAcfDataType> usedDataTypes)
        {
            foreach (IAcfVariable variable in provider.Variables)
            {
                FillUsedDataTypeCore(variable.DataType, usedDataTypes);
            }
        }

        /// <summary>
        /// The set doubles as a visited marker, so each type is added once, and a structure reached
        /// again through its own fields stops the recursion instead of looping.
        /// </summary>
        private void FillUsedDataTypeCore(IAcfDataType datatype, HashSet<IAcfDataType> usedDataTypes)
        {
            if (usedDataTypes.Contains(datatype))
            {
                return;
            }
            usedDataTypes.Add(datatype);

            // Only types that expose fields are descended into; other types end the walk at
            // themselves.
            var provider = datatype as IAcfFieldCollectionProvider;
            if (provider != null)
            {
                foreach (var field in provider.Fields)
                {
                    FillUsedDataTypeCore(field.DataType, usedDataTypes);
                }
            }
        }

        public virtual void Import(Isa5Library library, ImportOptions options)
        {
            // import the data types:
            var datatypes = new List<KeyValuePair<XDataType, Isa5DefinitionType>>();

            // The snapshot is taken before the loop because mismatched types are removed from
            // library.DataTypes while the XML is being read.
            Isa5DefinitionType[] libraryDataTypes = GetLibraryDataTypes(library).ToArray();

            // printing to the output window:
            VsOutput.PrintToOutputWindow(library.FullName + ": " + ImportExport.XMLImportDefinitionTypes, false, ImportExport.OutputImportExport);
            foreach (var xDataType in Collection)
            {
                if (String.IsNullOrWhiteSpace(xDataType.Name))
                {
                    options.Messages.Add(ImportExport.ErrorDataTypeWithNoName);
                    continue;
                }
                // Names are compared with ordinal, case-sensitive equality, and the first match
                // wins.
                Isa5DefinitionType existingType = libraryDataTypes.FirstOrDefault(d => d.Name == xDataType.Name);
                if (existingType != null)
                {
                    bool isTypeMatch = false;
                    // GetLibraryDataTypes yields only Structure or AnyDerived types, so any
                    // existing type that is not a structure must match an XArray entry. For
                    // example, a library structure "Motor" that the XML describes as an array is
                    // removed and recreated.
                    if (existingType.StandardDataType == AcfStandardDataType.Structure)
                    {
                        isTypeMatch = xDataType.Data is XStruct;
                    }
                    else
                    {
                        isTypeMatch = xDataType.Data is XArray;
                    }

                    if (!isTypeMatch)
                    {
                        library.DataTypes.Remove(existingType);
                        // CreateDataType may return null, and then the entry is dropped without a
                        // message.
                        existingType = (Isa5DefinitionType)xDataType.CreateDataType(library, options);
                    }

                    if (existingType != null)
                    {
                        datatypes.Add(new KeyValuePair<XDataType, Isa5DefinitionType>(xDataType, existingType));
                    }
                }
                else
                {
                    Isa5DefinitionType newdef = (Isa5DefinitionType)xDataType.CreateDataType(library, options);
                    if (newdef != null)
                    {
                        datatypes.Add(new KeyValuePair<XDataType, Isa5DefinitionType>(xDataType, newdef));
                    }
                }
            }
            // The second pass fills in contents only after every entry's type has been created or
            // found.
            foreach (var kvp in datatypes)
            {
                kvp.Key.Import(library, kvp.Value, options);
            }
        }

        public virtual void Clean(Isa5Library library)
        {
            // The types are snapshotted because the removal loop below changes library.DataTypes.
            Isa5DefinitionType[] libraryDataTypes = GetLibraryDataTypes(library).ToArray();

            List<IAcfDataType> datatypesToDelete = new List<IAcfDataType>();

            foreach (var datatype in libraryDataTypes)
            {
                if (!Collection.Any(d => d.Name == datatype.Name))
                {
                    datatypesToDelete.Add(datatype);
                }
            }

            foreach (var datatype in datatypesToDelete)
            {
                var idatatype = datatype as Isa5DefinitionType;
                if (idatatype != null)
                {
                    // Before removal, the type's row has its access field set to 1.
                    idatatype.GetRow().RefTypeAccess = 1;
                }
                library.DataTypes.Remove(datatype);
            }
        }

        /// <summary>
        /// Iteration is lazy. Types rooted outside this library, and standard types, are never
        /// exported, matched or cleaned.
        /// </summary>
        public IEnumerable<Isa5DefinitionType> GetLibraryDataTypes(Isa5Library library)
        {
            foreach (var datatype in library.DataTypes.OfType<Isa5DefinitionType>())
            {
                if (datatype.Root == library)
                {
                    if (datatype.StandardDataType == AcfStandardDataType.Structure ||
                        datatype.StandardDataType == AcfStandardDataType.AnyDerived)
                    {
                        yield return datatype;
                    }
                }
            }
        }
    }
}
