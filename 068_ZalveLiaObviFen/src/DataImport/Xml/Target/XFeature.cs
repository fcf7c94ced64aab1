/*
 * Moves a target's feature support flags between the target model and a Features XML element with
 * one Feature child per feature. Export writes the name and flag of every feature the target has.
 * Import walks every live feature definition in the library's project structure and adds a feature
 * to the target for any definition it lacks. It then takes the flag from the XML Feature with the
 * same name. Definitions with no matching XML entry keep their current flag, or false if just
 * created.
 */
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Control.Iec61131;


namespace ZalveLia.ObviFen.DataImport.Xml.Target
    {
    /// <summary>
    /// XML for target features
    /// </summary>
    public class XFeatures : XmlBase
        {
        #region Class members

        /// <summary>
        /// Collection of XFeature
        /// </summary>
        private XmlCollection<XFeature> _collection;
        #endregion
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "Features"; }
            }
        /// <summary>
        /// Collection of XFeature
        /// </summary>
        public XmlCollection<XFeature> Collection
            {
            get
                {
                // Built lazily over Element, so Feature children are read from and added to this
                // element.
                if (_collection == null)
                    _collection = new XmlCollection<XFeature>(Element);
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
            foreach (IIsa5TargetFeature feature in target.TargetFeatures)
                {
                XFeature xe = new XFeature();
                xe.Export(feature, options);
                Collection.Add(xe);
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

            foreach (ProjectStructure.TargetFeatureDefinitionRow defRow in ps.TargetFeatureDefinition.Rows)
                {
                // Deleted definition rows are skipped, since ADO.NET will not read their current
                // column values.
                if (defRow.RowState == System.Data.DataRowState.Deleted)
                    continue;
                // Existing features are matched by the definition's name; the as-cast yields null
                // for a feature of another implementing type, which leads to a new feature being
                // created.
                Isa5TargetFeature af = target.TargetFeatures.FirstOrDefault(f => f.Name == defRow.Name) as Isa5TargetFeature;
                if (af == null)
                    {
                    // The new feature is tied to its definition through the row reference and
                    // starts unsupported before it is added to the target.
                    af = (Isa5TargetFeature)target.CreatePart(typeof(IIsa5TargetFeature));
                    af.GetRow().RefTargetFeatureDefinition = defRow.RefTargetFeatureDefinition;
                    af.IsSupported = false;
                    target.TargetFeatures.Add(af);
                    }
                // The XML lookup uses the feature's own Name, not the definition row's name.
                XFeature xe = Collection.FirstOrDefault(xe1 => xe1.Name == af.Name);
                if (xe != null)
                    {
                    af.IsSupported = xe.IsSupported;
                    }
                }
            }
        }

    /// <summary>
    /// XFeature
    /// </summary>
    public class XFeature : XmlBase
        {
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "Feature"; }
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
        /// <param name="feature">Isa5TargetFeature to export</param>
        /// <param name="options">Export options</param>
        internal void Export(IIsa5TargetFeature feature, ExportOptions options)
            {
            // Import reads back both values and uses Name to pair the XML entry with a target
            // feature.
            Name = feature.Name;
            IsSupported = feature.IsSupported;
            }
        }
    }
