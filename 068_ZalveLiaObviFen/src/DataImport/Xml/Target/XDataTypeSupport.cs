/*
 * Moves a target's per-data-type support flags between the project structure tables and a
 * DataTypes XML element that holds one DataType child per type. Export writes each of the target's
 * TargetDataTypeSupport rows as a name and a flag. Import walks the live elementary type
 * definitions in the library's project structure. It makes sure the target has a support row for
 * each one, then copies the flag from the XML entry with the same definition name.
 */
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;


namespace ZalveLia.ObviFen.DataImport.Xml.Target
    {
    /// <summary>
    /// XML for target data types
    /// </summary>
    public class XDataTypeSupports : XmlBase
        {
        #region Class members

        /// <summary>
        /// Collection of XDataTypeSupport
        /// </summary>
        private XmlCollection<XDataTypeSupport> _collection;
        #endregion
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "DataTypes"; }
            }
        /// <summary>
        /// Collection of XDataTypeSupport
        /// </summary>
        public XmlCollection<XDataTypeSupport> Collection
            {
            get
                {
                // Created on first use over this object's Element, so items added through
                // Collection become children of the DataTypes element and items read come from it.
                if (_collection == null)
                    _collection = new XmlCollection<XDataTypeSupport>(Element);
                return _collection;
                }
            }
        #endregion
        /// <summary>
        /// Export
        /// </summary>
        /// <param name="target">Target to export</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5Target target, ExportOptions options)
            {
            ProjectStructure.TargetRow tRow = target.GetRow();

            // Only types that already have a support row for this target are written; an
            // elementary type without a row produces no DataType element.
            foreach (ProjectStructure.TargetDataTypeSupportRow dataRow in tRow.GetTargetDataTypeSupportRows())
                {
                XDataTypeSupport xD = new XDataTypeSupport();
                xD.Export(dataRow, options);
                Collection.Add(xD);
                }
            }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="library">Library</param>
        /// <param name="target">Target where to import</param>
        /// <param name="options">Import options</param>
        public void Import(Isa5Library library, Isa5Target target, ImportOptions options)
            {
            ProjectStructure ps = GetProjectStructure(library);
            ProjectStructure.TargetRow tRow = target.GetRow();

            foreach (ProjectStructure.Definition_typeRow defRow in ps.Definition_type.Rows)
                {
                // Deleted rows are skipped because ADO.NET refuses to read their current values;
                // the category check then limits support rows to elementary types.
                if (defRow.RowState != System.Data.DataRowState.Deleted
                 && defRow.RefDataType == (int)Isa5DataTypeCategory.Elementary)
                    {
                    // An existing support row is found by RefDefType; if several match, only the
                    // first is updated.
                    ProjectStructure.TargetDataTypeSupportRow supRow =
                     tRow.GetTargetDataTypeSupportRows().FirstOrDefault(r => r.RefDefType == defRow.RefDefType);
                    if (supRow == null)
                        {
                        // A missing row starts unsupported, so an elementary type absent from the
                        // XML ends up false, while a type that already had a row keeps its current
                        // flag.
                        supRow = ps.TargetDataTypeSupport.NewTargetDataTypeSupportRow();
                        supRow.RefTarget = tRow.RefTarget;
                        supRow.RefDefType = defRow.RefDefType;
                        supRow.IsSupported = false;
                        ps.TargetDataTypeSupport.AddTargetDataTypeSupportRow(supRow);
                        }
                    XDataTypeSupport xD = Collection.FirstOrDefault(xe1 => xe1.Name == defRow.Name);
                    if (xD != null)
                        {
                        // For example, an XML entry with IsSupported true for a type that had no
                        // row makes the row false at creation and then true here.
                        supRow.IsSupported = xD.IsSupported;
                        }
                    }
                }
            }
        }

    /// <summary>
    /// XDataTypeSupport
    /// </summary>
    public class XDataTypeSupport : XmlBase
        {
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "DataType"; }
            }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
            {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
            }
        /// <summary>
        /// IsSupported
        /// </summary>
        public bool IsSupported
            {
            get { return ReadAttribute(() => IsSupported); }
            set { WriteAttribute(() => IsSupported, value); }
            }
        #endregion
        /// <summary>
        /// Export
        /// </summary>
        /// <param name="dataRow">Data row to export</param>
        /// <param name="options">Export options</param>
        internal void Export(ProjectStructure.TargetDataTypeSupportRow dataRow, ExportOptions options)
            {
            // Name comes from the linked type definition row, which is the same name Import
            // compares against.
            Name = dataRow.Definition_typeRow.Name;
            IsSupported = dataRow.IsSupported;
            }
        }
    }
