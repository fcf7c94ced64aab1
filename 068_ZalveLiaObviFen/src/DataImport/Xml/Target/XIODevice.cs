/*
 * Maps a target's I/O devices to IODevice XML elements and back, including each device's OEM
 * parameters and, for non-simple devices, the ordered list of child devices. XIODevice writes the
 * device attributes and hands off to XIODeviceParameters and XIODeviceRefs, each owning a child
 * element of IODevice. On import, both lists are made to mirror the XML by name: missing entries
 * are created or linked, existing ones are updated or kept, and a Clean step after each loop
 * removes anything the XML does not name. Child devices are only linked if they already exist on
 * the target, so the devices they name must be imported first.
 */
using System.Linq;
using System.Collections.Generic;

using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;


namespace ZalveLia.ObviFen.DataImport.Xml.Target
    {
    /// <summary>
    /// XIODevice
    /// </summary>
    public class XIODevice : XmlBase
        {
        #region Class members

        /// <summary>
        /// Passed by reference to InitElement from the Parameters and Devices getters.
        /// </summary>
        private XIODeviceParameters _parameters;
        private XIODeviceRefs _child;

        #endregion
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "IODevice"; }
            }
        /// <summary>
        /// DriverName
        /// </summary>
        public string DriverName
            {
            get { return ReadAttribute(() => DriverName); }
            set { WriteAttribute(() => DriverName, value); }
            }
        /// <summary>
        /// PackageName
        /// </summary>
        public string PackageName
            {
            get { return ReadAttribute(() => PackageName); }
            set { WriteAttribute(() => PackageName, value); }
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
        /// DataType
        /// </summary>
        public string DataType
            {
            // A missing DataType attribute reads as an empty string instead of null.
            get { return ReadAttribute(() => DataType, string.Empty); }
            set { WriteAttribute(() => DataType, value); }
            }
        /// <summary>
        /// MinChannel
        /// </summary>
        public int MinChannel
            {
            get { return ReadAttribute(() => MinChannel); }
            set { WriteAttribute(() => MinChannel, value); }
            }
        /// <summary>
        /// MaxChannel
        /// </summary>
        public int MaxChannel
            {
            get { return ReadAttribute(() => MaxChannel); }
            set { WriteAttribute(() => MaxChannel, value); }
            }
        /// <summary>
        /// Direction
        /// </summary>
        public Isa5Direction Direction
            {
            get { return ReadAttribute(() => Direction); }
            set { WriteAttribute(() => Direction, value); }
            }
        /// <summary>
        /// IsSimple
        /// </summary>
        public bool IsSimple
            {
            get { return ReadAttribute(() => IsSimple); }
            set { WriteAttribute(() => IsSimple, value); }
            }
        /// <summary>
        /// Comment
        /// </summary>
        public string Comment
            {
            get { return ReadAttribute(() => Comment); }
            set { WriteAttribute(() => Comment, value); }
            }
        /// <summary>
        /// SingleTextLine
        /// </summary>
        public string SingleTextLine
            {
            get { return ReadAttribute(() => SingleTextLine); }
            set { WriteAttribute(() => SingleTextLine, value); }
            }
        /// <summary>
        /// Parameters
        /// </summary>
        public XIODeviceParameters Parameters
            {
            get { return InitElement(ref _parameters); }
            }
        /// <summary>
        /// Child IO devices
        /// </summary>
        public XIODeviceRefs Devices
            {
            get { return InitElement(ref _child); }
            }
        #endregion
        #region Methods

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="ioDevice">I/O device</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5IODevice ioDevice, ExportOptions options)
            {
            DriverName = ioDevice.DriverName;
            PackageName = ioDevice.PackageName;
            Name = ioDevice.Name;
            // A device without a data type leaves the DataType attribute unwritten.
            if (ioDevice.DataType != null)
                DataType = ioDevice.DataType.Name;
            MinChannel = ioDevice.NbMinChannel;
            MaxChannel = ioDevice.NbMaxChannel;
            Direction = ioDevice.Direction;
            IsSimple = ioDevice.IsSimple;
            // The XML Comment attribute takes the device Description and SingleTextLine takes its
            // Comment; Import writes these two attributes to the row's Comment and SingleTextLine
            // columns.
            Comment = ioDevice.Description;
            SingleTextLine = ioDevice.Comment;
            Parameters.Export(ioDevice, options);
            // Only non-simple devices get a Devices child list, and Import reads that list under
            // the same condition.
            if (!IsSimple)
                Devices.Export(ioDevice, options);
            }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="library">Library</param>
        /// <param name="target">Target</param>
        /// <param name="ioDevice">I/O device to import into</param>
        /// <param name="options">Import options</param>
        public void Import(Isa5Library library, Isa5Target target, Isa5IODevice ioDevice, ImportOptions options)
            {
            // The data type is looked up by name in the library. If none matches, the device falls
            // back to the library type named BOOL, or to null if that is absent too.
            IAcfDataType dataType = library.DataTypes.FirstOrDefault(d => d.Name == DataType);
            if (dataType != null)
                ioDevice.DataType = dataType;
            else
                ioDevice.DataType = library.DataTypes.FirstOrDefault(d => d.Name == "BOOL");

            // The remaining fields go straight to the device row, with Direction stored as its
            // integer value. Name, DriverName and PackageName are not written here and stay as the
            // given device has them.
            ioDevice.GetRow().NbMinChannel = MinChannel;
            ioDevice.GetRow().NbMaxChannel = MaxChannel;
            ioDevice.GetRow().RefDirection = (int)Direction;
            ioDevice.GetRow().IsSimple = IsSimple;
            ioDevice.GetRow().Comment = Comment;
            ioDevice.GetRow().SingleTextLine = SingleTextLine;

            // Parameters are imported before child devices, and each step ends by removing entries
            // that the XML does not name.
            Parameters.Import(ioDevice, options);
            if (!IsSimple)
                Devices.Import(target, ioDevice, options);
            }
        #endregion
        }

    /// <summary>
    /// XIODeviceParameters
    /// </summary>
    public class XIODeviceParameters : XmlBase
        {
        #region Fields

        /// <summary>
        /// Collection of XIODeviceParameter
        /// </summary>
        private XmlCollection<XIODeviceParameter> _collection;

        #endregion
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "Parameters"; }
            }
        /// <summary>
        /// Collection of XIODeviceParameter
        /// </summary>
        public XmlCollection<XIODeviceParameter> Collection
            {
            get
                {
                // Built lazily over Element, so Parameter children are read from and added to this
                // element.
                if (_collection == null)
                    _collection = new XmlCollection<XIODeviceParameter>(Element);
                return _collection;
                }
            }
        #endregion
        #region Methods

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="device">I/O device</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5IODevice device, ExportOptions options)
            {
            // Only parameters whose runtime type is Isa5OemParameter are written, because
            // XIODeviceParameter.Export needs that class to reach the row; any others in
            // OemParameters are skipped.
            foreach (Isa5OemParameter parameter in ((IEnumerable<IIsa5OemParameter>)device.OemParameters).OfType<Isa5OemParameter>())
                {
                XIODeviceParameter xParameter = new XIODeviceParameter();
                xParameter.Export(parameter, options);
                Collection.Add(xParameter);
                }
            }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="ioDevice">I/O device to import into</param>
        /// <param name="options">Import options</param>
        public void Import(Isa5IODevice ioDevice, ImportOptions options)
            {
            foreach (XIODeviceParameter xParam in Collection)
                {
                // An existing parameter is matched by name. For an unknown name, a new part is
                // created on the device, filled from the XML, and only then added to
                // OemParameters.
                Isa5OemParameter param = ((IEnumerable<IIsa5OemParameter>)ioDevice.OemParameters).OfType<Isa5OemParameter>().FirstOrDefault(p => p.Name == xParam.Name);
                if (param == null)
                    {
                    param = (Isa5OemParameter)ioDevice.CreatePart(typeof(IIsa5OemParameter));
                    xParam.Import(param, options);
                    ioDevice.OemParameters.Add(param);
                    }
                else
                    {
                    // An existing parameter is overwritten in place with every imported field.
                    xParam.Import(param, options);
                    }
                }
            // Runs after the loop so that parameters just created are already present and survive
            // the removal.
            Clean(ioDevice, options);
            }
        /// <summary>
        /// Clean
        /// </summary>
        /// <param name="ioDevice">I/O device</param>
        /// <param name="options">Import options</param>
        public void Clean(Isa5IODevice ioDevice, ImportOptions options)
            {
            // Every parameter whose name is not in the XML is collected into an array first, so
            // removing them does not change OemParameters while it is being enumerated. This
            // checks all parameters, not only Isa5OemParameter ones. For example, device
            // parameters A, B and C with XML entries A and C leave only A and C.
            IIsa5OemParameter[] parameters = ioDevice.OemParameters.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
            foreach (IIsa5OemParameter parameter in parameters)
                {
                ioDevice.OemParameters.Remove(parameter);
                }
            }
        #endregion
        }

    /// <summary>
    /// XIODeviceParameter
    /// </summary>
    public class XIODeviceParameter : XmlBase
        {
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "Parameter"; }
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
        /// Number
        /// </summary>
        public int Number
            {
            get { return ReadAttribute(() => Number); }
            set { WriteAttribute(() => Number, value); }
            }
        /// <summary>
        /// Format
        /// </summary>
        public Isa5Format Format
            {
            get { return ReadAttribute(() => Format); }
            set { WriteAttribute(() => Format, value); }
            }
        /// <summary>
        /// Default
        /// </summary>
        public string Default
            {
            // A missing Default reads as an empty string, so Import writes an empty string into
            // the row rather than leaving it null.
            get { return ReadAttribute<string>(() => Default, string.Empty); }
            set { WriteAttribute(() => Default, value); }
            }
        /// <summary>
        /// Access
        /// </summary>
        public Isa5Access Access
            {
            get { return ReadAttribute(() => Access); }
            set { WriteAttribute(() => Access, value); }
            }
        /// <summary>
        /// SingleTextLine
        /// </summary>
        public string SingleTextLine
            {
            get { return ReadAttribute(() => SingleTextLine); }
            set { WriteAttribute(() => SingleTextLine, value); }
            }
        #endregion
        #region Methods

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="parameter">I/O device parameter</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5OemParameter parameter, ExportOptions options)
            {
            ProjectStructure.OEM_parameterRow row = parameter.GetRow();

            Name = parameter.Name;
            Number = parameter.Number;
            Format = parameter.Format;
            // Default and Access are taken from the raw row through GetValue, which is also given
            // the row's null test for that column; Access is then cast to the enum.
            Default = GetValue(() => row.Default, row.IsDefaultNull());
            Access = (Isa5Access)GetValue(() => row.RefAccess, row.IsRefAccessNull());
            SingleTextLine = parameter.Comment;
            }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="parameter">Parameter to import into</param>
        /// <param name="options">Import options</param>
        public void Import(Isa5OemParameter parameter, ImportOptions options)
            {
            ProjectStructure.OEM_parameterRow row = parameter.GetRow();

            parameter.Name = Name;
            // Number, Default and Access are written directly to the row, with Access stored as
            // its integer value; Name, Format and comment go through the parameter's properties.
            row.Number = Number;
            parameter.Format = Format;
            row.Default = Default;
            row.RefAccess = (int)Access;
            parameter.Comment = SingleTextLine;
            }
        #endregion
        }

    /// <summary>
    /// XIODeviceRefs
    /// </summary>
    public class XIODeviceRefs : XmlBase
        {
        #region Fields

        /// <summary>
        /// Collection of XIODeviceRef
        /// </summary>
        private XmlCollection<XIODeviceRef> _collection;

        #endregion
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "Devices"; }
            }
        /// <summary>
        /// Collection of XIODeviceRef
        /// </summary>
        public XmlCollection<XIODeviceRef> Collection
            {
            get
                {
                // Built lazily over Element, so Device children are read from and added to this
                // element.
                if (_collection == null)
                    _collection = new XmlCollection<XIODeviceRef>(Element);
                return _collection;
                }
            }
        #endregion
        #region Methods

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="ioDevice">I/O device</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5IODevice ioDevice, ExportOptions options)
            {
            // Board lists are written in ascending Order, so the sequence of Device elements
            // carries the order that Import renumbers from; each element holds only the linked
            // device's name.
            foreach (IIsa5BoardList boardList in ((IEnumerable<IIsa5BoardList>)ioDevice.BoardLists).OrderBy(b => b.Order))
                {
                XIODeviceRef xBoardList = new XIODeviceRef();
                xBoardList.Name = boardList.SimpleIODevice.Name;
                Collection.Add(xBoardList);
                }
            }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="ioDevice">I/O device to import into</param>
        /// <param name="options">Import options</param>
        public void Import(Isa5Target target, Isa5IODevice ioDevice, ImportOptions options)
            {
            // XML positions are counted from 1, with the increment before use. The third Device
            // therefore gets Order 3 even if the second could not be linked.
            int order = 0;
            foreach (XIODeviceRef xioDevice in Collection)
                {
                order += 1;
                // An existing board list whose device has this name is kept as it is, and its
                // Order is not updated from the XML position.
                IIsa5BoardList boardList = ioDevice.BoardLists.FirstOrDefault(b => b.SimpleIODevice.Name == xioDevice.Name);
                if (boardList == null)
                    {
                    // A new child must be an existing target device with this name and the same
                    // package and driver as the parent device.
                    Isa5IODevice child = ((IEnumerable<IIsa5IODevice>)target.IODevices).OfType<Isa5IODevice>().FirstOrDefault(i => i.Name == xioDevice.Name
                                                                                                                                && i.PackageName == ioDevice.PackageName
                                                                                                                                && i.DriverName == ioDevice.DriverName);
                    if (child != null)
                        {
                        IIsa5BoardList b = ioDevice.CreateBoardList();
                        b.SimpleIODevice = child;
                        b.Order = order;
                        ioDevice.BoardLists.Add(b);
                        }
                    else
                        {
                        // An unresolved name is reported through the import messages and nothing
                        // is added for it; the loop goes on with the next entry.
                        options.Messages.Add("Could not add sub device");
                        }
                    }
                }
            // Example: the device lists B and D and the XML names A, B and C. A and C are linked
            // with Order 1 and 3 if found, B keeps its old Order, and D is removed here.
            Clean(ioDevice, options);
            }
        /// <summary>
        /// Clean
        /// </summary>
        /// <param name="ioDevice">I/O device</param>
        /// <param name="options">Import options</param>
        public void Clean(Isa5IODevice ioDevice, ImportOptions options)
            {
            // Board lists not named in the XML are gathered into an array before removal, so
            // BoardLists is not changed during enumeration.
            IIsa5BoardList[] boardLists = ioDevice.BoardLists.Where(d => !Collection.Any(xd => xd.Name == d.SimpleIODevice.Name)).ToArray();
            foreach (IIsa5BoardList d in boardLists)
                {
                ioDevice.BoardLists.Remove(d);
                }
            }
        #endregion
        }

    /// <summary>
    /// XIODeviceRef
    /// </summary>
    public class XIODeviceRef : XmlBase
        {
        #region Properties

        /// <summary>
        /// XML element name
        /// </summary>
        public override string ElementName
            {
            get { return "Device"; }
            }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
            {
            // Holds only the child device's name; Import takes package and driver from the parent
            // device to resolve it.
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
            }
        #endregion
        }
    }
