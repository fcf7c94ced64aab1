using System;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml.Target {
    /// <summary>
    /// Intermediate class for serialization support of an IODevices collection.
    /// </summary>
    public class XIODevices : XmlBase {
        private XmlCollection<XIODevice> _collection;
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "IODevices"; }
        }
        /// <summary>
        /// The collection implementing the requirements of IODevice.
        /// </summary>
        public XmlCollection<XIODevice> Collection {
            get {
                if (_collection == null) {
                    // The collection is created once, on first access, and bound to this element,
                    // so every later Add writes into the same XML node.
                    _collection = new XmlCollection<XIODevice>(this.Element);
                }
                return _collection;
            }
        }
        #region Methods
        /// <summary>
        /// Main export routine for IODevice.
        /// </summary>
        /// <param name="target">The target from which to export information.</param>
        /// <param name="options">Options to apply to export process.</param>
        public void Export(Isa5Target target, ExportOptions options) {
            // Only devices of the concrete type Isa5IODevice are exported; other implementations
            // in the collection are skipped.
            var que = from i in target.IODevices.OfType<Isa5IODevice>() select i;
            XIODevice q;
            foreach (Isa5IODevice device in que) {
                q = new XIODevice();
                q.Export(device, options);
                this.Collection.Add(q);
            }
        }
        /// <summary>
        /// Main import routine for IODevice.
        /// </summary>
        /// <param name="library">The library in which to import.</param>
        /// <param name="target">The target into which to import.</param>
        /// <param name="options">Options to apply to import process.</param>
        public void Import(Isa5Library library, Isa5Target target, ImportOptions options) {
            // Simple devices sort first because OrderBy on false places them ahead of true, and
            // the sort is stable, so file order is kept within each group. Composite devices can
            // then find the simple ones they depend on already in the target.
            foreach (var i in this.Collection.OrderBy(x => !x.IsSimple)) {     // At first do simple device, after do composite ones.
                // A device matches only when Name, PackageName and DriverName all agree. A device
                // with the same name but another package or driver gets a new device rather than
                // being updated.
                Isa5IODevice device = target.IODevices.OfType<Isa5IODevice>().FirstOrDefault(d => d.Name == i.Name && d.PackageName == i.PackageName && d.DriverName == i.DriverName);

                if (device == null) {
                    device = (Isa5IODevice)target.CreateIODevice();
                    device.GetRow().PackageName = i.PackageName;
                    device.GetRow().DriverName = i.DriverName;
                    // Name is set after PackageName and DriverName because naming registration
                    // depends on them. Moving this assignment earlier breaks that setup.
                    device.Name = i.Name;       // Need to be after PackageName and DriverName initialization due to a naming registration setup.
                    target.IODevices.Add(device);
                    // Import runs after the device is added to the target, so the device's content
                    // is filled in while it is already part of the collection.
                    i.Import(library, target, device, options);
                }
                else {
                    i.Import(library, target, device, options);
                }
            }
        }
        /// <summary>
        /// Clean the data contained in the target according with native data of xml one.
        /// </summary>
        public void Clean(Isa5Library library, Isa5Target target, ImportOptions options) {
            // Matching here uses Name only, unlike Import, which also compares package and driver.
            // The array is built before any removal so the collection is not changed while the
            // query is still enumerating it.
            IIsa5IODevice[] targetDevices = (from d in target.IODevices where !this.Collection.Any(xd => xd.Name == d.Name) select d).ToArray();
            foreach (IIsa5IODevice device in targetDevices) {
                target.IODevices.Remove(device);
            }
        }
        #endregion Methods
    }
    /// <summary>
    /// Intermediate class for serialization support of a ZalveLia device language support model.
    /// </summary>
    public class XLanguageSupports : XmlBase {
        private XmlCollection<XLanguage> _collection;
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "Languages"; }
        }
        /// <summary>
        /// The collection implementing the requirements of Language.
        /// </summary>
        public XmlCollection<XLanguage> Collection {
            get {
                if (_collection == null) {
                    _collection = new XmlCollection<XLanguage>(this.Element);
                }
                return _collection;
            }
        }
        #region Methods
        /// <summary>
        /// Main export routine for TargetLanguages.
        /// </summary>
        /// <param name="target">The target from which to export information.</param>
        /// <param name="options">Options to apply to export process.</param>
        public void Export(Isa5Target target, ExportOptions options) {
            XLanguage t;
            foreach (IIsa5TargetLanguage targetLanguage in target.Languages) {
                t = new XLanguage();
                t.Export(targetLanguage, options);
                this.Collection.Add(t);
            }
        }

        /// <summary>
        /// Main import routine for TargetLanguages
        /// </summary>
        /// <param name="library">The library in which to import.</param>
        /// <param name="target">The target into which to import.</param>
        /// <param name="options">Options to apply to import process.</param>
        public void Import(Isa5Library library, Isa5Target target, ImportOptions options) {
            var prjStruct = this.GetProjectStructure(library);

            // The loop runs over every language defined in the project structure, not over the
            // XML. Each definition therefore ends up with a target language entry, even when the
            // file does not list it.
            foreach (ProjectStructure.TargetLanguageDefinitionRow defRow in prjStruct.TargetLanguageDefinition.Rows) {
                XLanguage t;
                Isa5TargetLanguage tl = target.Languages.FirstOrDefault(f => f.Name == defRow.Name) as Isa5TargetLanguage;
                if (tl == null) {
                    tl = (Isa5TargetLanguage)target.CreatePart(typeof(IIsa5TargetLanguage));
                    tl.GetRow().RefTargetLanguageDefinition = defRow.RefTargetLanguageDefinition;
                    // A language that the XML does not mention stays unsupported. An empty
                    // Languages element therefore marks every newly created entry as not
                    // supported.
                    tl.IsSupported = false;     // If the target specific import not occur on it the target will be configured as not supported.
                    target.Languages.Add(tl);
                }

                // When the XML has no entry for this language, IsSupported is left unchanged on an
                // existing language, so import never clears support for languages the file omits.
                t = Collection.FirstOrDefault(xe => xe.Name == tl.Name);
                if (t != null) tl.IsSupported = t.IsSupported;
            }
        }

        #endregion Methods
    }
    /// <summary>
    /// Intermediate class for serialization support ZalveLia device language support.
    /// </summary>
    public class XLanguage : XmlBase {
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "Language"; }
        }
        /// <summary>
        /// Language name accessor.
        /// </summary>
        public String Name {
            get { return this.ReadAttribute<String>(() => Name); }
            set { this.WriteAttribute(() => Name, value); }
        }
        /// <summary>
        /// IsSupported flag accessor.
        /// </summary>
        public bool IsSupported {
            get { return this.ReadAttribute<bool>(() => IsSupported); }
            set { this.WriteAttribute(() => IsSupported, value); }
        }

        #region Methods

        /// <summary>
        /// Main export routine for TargetLanguage.
        /// </summary>
        /// <param name="targetLanguage">The language from which to export information.</param>
        /// <param name="options">Options to apply to export process.</param>
        public void Export(IIsa5TargetLanguage targetLanguage, ExportOptions options) {
            this.Name = targetLanguage.Name;
            this.IsSupported = targetLanguage.IsSupported;
        }
        #endregion Methods
    }
    /// <summary>
    /// Intermediate class for serialization support of a ZalveLia standard Pous support model.
    /// </summary>
    public class XStdPous : XmlBase {
        private XmlCollection<XStdPou> _collection;
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "StdPous"; }
        }
        /// <summary>
        /// The collection implementing the requirements of StdPou.
        /// </summary>
        public XmlCollection<XStdPou> Collection {
            get {
                if (_collection == null) {
                    _collection = new XmlCollection<XStdPou>(this.Element);
                }
                return _collection;
            }
        }

        #region Methods
        /// <summary>
        /// Main export routine for StdPous.
        /// </summary>
        /// <param name="target">The target from which to export information.</param>
        /// <param name="options">Options to apply to export process.</param>
        public void Export(Isa5Target target, ExportOptions options) {
            ProjectStructure.TargetRow targetRow = target.GetRow();
            XStdPou t;
            foreach (ProjectStructure.TargetStdPOUSupportRow supportRow in targetRow.GetTargetStdPOUSupportRows()) {
                t = new XStdPou();
                t.Export(supportRow, options);
                this.Collection.Add(t);
            }
        }
        /// <summary>
        /// Main import routine for StdPous.
        /// </summary>
        /// <param name="library">The library in which to import.</param>
        /// <param name="target">The target into which to import.</param>
        /// <param name="options">Options to apply to import process.</param>
        public void Import(Isa5Library library, Isa5Target target, ImportOptions options) {
            var prjStruct = this.GetProjectStructure(library);
            var targetRow = target.GetRow();

            foreach (ProjectStructure.TargetStdPOUsRow defRow in prjStruct.TargetStdPOUs.Rows) {
                XStdPou t;
                // Support rows are matched to definitions by the RefTargetStdPOU reference, not by
                // name.
                ProjectStructure.TargetStdPOUSupportRow sr = targetRow.GetTargetStdPOUSupportRows().FirstOrDefault(f => f.RefTargetStdPOU == defRow.RefTargetStdPOU);
                if (sr == null) {
                    sr = prjStruct.TargetStdPOUSupport.NewTargetStdPOUSupportRow();
                    sr.RefTargetStdPOU = defRow.RefTargetStdPOU;
                    sr.RefTarget = targetRow.RefTarget;
                    // A newly created support row defaults to unsupported unless the XML lists
                    // this standard POU.
                    sr.IsSupported = false;     // If the target specific import not occur on it the target will be configured as not supported.
                    prjStruct.TargetStdPOUSupport.AddTargetStdPOUSupportRow(sr);
                }

                // The XML may name the entry either by definition name or by the reference's
                // ToString form, because export falls back to that form when the definition row is
                // missing. Both forms are accepted here.
                t = this.Collection.FirstOrDefault(xe => xe.Name == defRow.Name || xe.Name == defRow.RefTargetStdPOU.ToString());
                if (t != null) sr.IsSupported = t.IsSupported;
            }
        }
        #endregion Methods
    }
    /// <summary>
    /// Intermediate class for serialization support ZalveLia device std pou support.
    /// </summary>
    public class XStdPou : XmlBase {
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "StdPou"; }
        }
        /// <summary>
        /// Std pou name accessor.
        /// </summary>
        public String Name {
            get { return this.ReadAttribute<String>(() => Name); }
            set { this.WriteAttribute(() => Name, value); }
        }
        /// <summary>
        /// IsSupported flag accessor.
        /// </summary>
        public bool IsSupported {
            get { return this.ReadAttribute<bool>(() => IsSupported); }
            set { this.WriteAttribute(() => IsSupported, value); }
        }

        #region Methods
        /// <summary>
        /// Main export routine for StdPou.
        /// </summary>
        /// <param name="dataRow">The data contained into the row is used in the export process.</param>
        /// <param name="options">Options to apply to export process.</param>
        internal void Export(ProjectStructure.TargetStdPOUSupportRow dataRow, ExportOptions options) {
            // When no definition row is linked, the reference's string form is written instead, so
            // the entry can still be matched on import.
            if (dataRow.TargetStdPOUsRow != null) this.Name = dataRow.TargetStdPOUsRow.Name;
            else this.Name = dataRow.RefTargetStdPOU.ToString();     // This is was done by export for giving back some information even on generic guid.

            this.IsSupported = dataRow.IsSupported;
        }
        #endregion Methods
    }
    /// <summary>
    /// Intermediate class for serialization support of a ZalveLia device system variables model.
    /// </summary>
    public class XSystemVariables : XmlBase {
        private XmlCollection<XSystemVariable> _collection;
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "SystemVariables"; }
        }
        /// <summary>
        /// The collection implementing the requirements of SystemVariable.
        /// </summary>
        public XmlCollection<XSystemVariable> Collection {
            get {
                if (_collection == null) {
                    _collection = new XmlCollection<XSystemVariable>(this.Element);
                }
                return _collection;
            }
        }
        #region Methods
        /// <summary>
        /// Main export routine for System Variables.
        /// </summary>
        /// <param name="target">The target from which to export information.</param>
        /// <param name="options">Options to apply to export process.</param>
        public void Export(Isa5Target target, ExportOptions options) {
            XSystemVariable q;
            // Only user system variables of the concrete DeviceManagement type are exported; any
            // other kind is skipped.
            foreach (ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable targetVar in target.UserSystemVariables.OfType<ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable>()) {
                q = new XSystemVariable();
                q.Export(targetVar, options);
                this.Collection.Add(q);
            }
        }

        /// <summary>
        /// Main import routine for System Variable.
        /// </summary>
        /// <param name="library">The library in which to import.</param>
        /// <param name="target">The target into which to import.</param>
        /// <param name="options">Options to apply to import process.</param>
        public void Import(Isa5Library library, Isa5Target target, ImportOptions options) {
            var prjStruct = this.GetProjectStructure(library);

            var user_defined_system_variables = prjStruct.User_defined_system_variables;

            foreach (XSystemVariable xVariable in this.Collection) {
                // Variables are matched by the row name only. If the XML holds duplicate names,
                // the later entry overwrites the earlier one on the same variable.
                ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable variable = target.UserSystemVariables.OfType<ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable>().FirstOrDefault(v => v.GetRow().Name == xVariable.Name);
                if (variable == null) {
                    variable = (ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable)target.CreatePart(typeof(ZalveLia.ObviFen.DeviceManagement.IIsa5TargetUserSystemVariable));
                    variable.GetRow().Name = xVariable.Name;
                    // For a new variable, Import fills it in before it is added to the target. For
                    // an existing one, it is updated in place.
                    xVariable.Import(library, variable, options);
                    target.UserSystemVariables.Add(variable);
                }
                else {
                    xVariable.Import(library, variable, options);
                }
            }
        }

        /// <summary>
        /// Clean the data contained in the target according with native data of xml one.
        /// </summary>
        public void Clean(Isa5Library library, Isa5Target target, ImportOptions options) {
            var targetVars = target.UserSystemVariables.OfType<ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable>();
            // The array is materialised first so that removing variables does not alter the
            // sequence still being enumerated.
            ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable[] targetOnlyVars = (from d in targetVars where !this.Collection.Any(xd => xd.Name == d.GetRow().Name) select d).ToArray();
            foreach (ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable variable in targetOnlyVars) {
                target.UserSystemVariables.Remove(variable);
            }
        }

        #endregion Methods
 
    }

    /// <summary>
    /// Intermediate class for serialization support of a ZalveLia device system variable.
    /// </summary>
    public class XSystemVariable : XmlBase {
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "Variable"; }
        }
        /// <summary>
        /// Variable name accessor.
        /// </summary>
        public String Name {
            get { return this.ReadAttribute<String>(() => Name); }
            set { this.WriteAttribute(() => Name, value); }
        }
        public String DataType {
            get { return this.ReadAttribute<String>(() => DataType); }
            set { this.WriteAttribute(() => DataType, value); }
        }
        public String InitialValue {
            get { return this.ReadAttribute<String>(() => InitialValue); }
            set { this.WriteAttribute(() => InitialValue, value); }
        }
        public bool ReadOnly {
            get { return this.ReadAttribute<bool>(() => ReadOnly); }
            set { this.WriteAttribute(() => ReadOnly, value); }
        }
        public String SingleTextLine {
            get { return this.ReadAttribute<String>(() => SingleTextLine); }
            set { this.WriteAttribute(() => SingleTextLine, value); }
        }
        public Int32 StringSize {
            get { return this.ReadAttribute<Int32>(() => StringSize); }
            set { this.WriteAttribute(() => StringSize, value); }
        }
        public Int32 VA {
            get { return this.ReadAttribute<Int32>(() => VA); }
            set { this.WriteAttribute(() => VA, value); }
        }

        #region Methods
        /// <summary>
        /// Main export routine for System variable.
        /// </summary>
        /// <param name="variable">The variable from which to export information.</param>
        /// <param name="options">Options to apply to export process.</param>
        public void Export(ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable variable, ExportOptions options) {
            this.Name = variable.GetRow().Name;
            this.DataType = variable.DataType.Name;
            this.InitialValue = variable.InitialValue.ToString();
            this.ReadOnly = variable.ReadOnly;
            this.SingleTextLine = variable.Comment;
            this.StringSize = variable.StringSize;
            this.VA = variable.VA;
        }

        /// <summary>
        /// Main import routine for System variable.
        /// </summary>
        /// <param name="library">The library in which to import.</param>
        /// <param name="variable">The variable into which to import.</param>
        /// <param name="options">Options to apply to import process.</param>
        public void Import(Isa5Library library, ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable variable, ImportOptions options) {
            // The data type is resolved by name in the library.
            var dataType = library.DataTypes.FirstOrDefault(d => d.Name == this.DataType);
            if (dataType != null) {
                variable.DataType = dataType;
            } else {
                // An unknown or missing data type name falls back to the library's "BOOL" type. If
                // that type is absent too, DataType is set to null.
                variable.DataType = library.DataTypes.FirstOrDefault(d => d.Name == "BOOL");
            }
            // The raw init string is written to the row first, and then ResetInitialValue is
            // called. The call comes after the string so the initial value is rebuilt from the
            // imported text and not from the previous value.
            variable.GetRow().InitValue = this.InitialValue;
            variable.ResetInitialValue();
            variable.ReadOnly = this.ReadOnly;
            variable.Comment = this.SingleTextLine;
            variable.StringSize = this.StringSize;
            variable.VA = this.VA;
        }
        #endregion Methods
    }
}
