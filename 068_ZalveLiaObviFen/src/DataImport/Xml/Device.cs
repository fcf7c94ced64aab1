/*
 * Converts I/O device instances, networks and network resource parameters between Isa5 project
 * objects and XML elements, with one wrapper class per element. Each wrapper reads and writes its
 * own attributes, and child sections and collections are created lazily over the wrapper's
 * element. Export copies project state into fresh wrappers. Import goes the other way: it matches
 * each XML entry to an existing project object by its key fields, creates the object when none
 * matches, and then calls a Clean step that removes project objects with no XML counterpart, so
 * the project ends up mirroring the file.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// XML wrapper for the "Devices" element, holding one XIODeviceInstance child per device
    /// instance of a resource.
    /// </summary>
    public class XIODeviceInstances : XmlBase
    {
        public override string ElementName
        {
            get { return "Devices"; }
        }

        private XmlCollection<XIODeviceInstance> _collection;

        /// <summary>
        /// Built on first access over this wrapper's element and reused afterwards. It is typed as
        /// IEnumerable, so the methods below cast it back to XmlCollection when they need to add to
        /// it.
        /// </summary>
        public virtual IEnumerable<XIODeviceInstance> Collection
        {
            get
            {
                if (this._collection == null)
                {
                    this._collection = new XmlCollection<XIODeviceInstance>(this.Element);
                }

                return this._collection;
            }
        }

        public void Export(Isa5Resource resource, ExportOptions options)
        {
            // The filter below keeps every non-simple instance, plus any simple instance whose
            // index is not used by a non-simple one. For example, with a complex device at index 2
            // and simple devices at indexes 2 and 3, the instances kept are the complex one at 2
            // and the simple one at 3.
            List<int> complexIndex = resource
                .IoDeviceInstances
                .Where(d => !d.IODevice.IsSimple)
                .Select(d => d.Index)
                .ToList();

            var simples = resource
                .IoDeviceInstances
                .Where(d => !d.IODevice.IsSimple || !complexIndex.Contains(d.Index));

            foreach (var deviceInstance in simples)
            {
                var xDeviceInstance = new XIODeviceInstance();
                xDeviceInstance.Export(deviceInstance, options);
                ((XmlCollection<XIODeviceInstance>)this.Collection).Add(xDeviceInstance);
            }
        }

        /// <summary>
        /// Matches each XML device to a resource instance by package, driver, name and index,
        /// creating the instance when there is none. It then applies the collected wirings and
        /// removes instances the XML does not list.
        /// </summary>
        public void Import(Isa5Resource resource, ImportOptions options)
        {
            var symbolicTable = resource.CreateSymbolicElementTable();
            var configuration = (Isa5Configuration)resource.GetService(typeof(IAcfConfiguration));
            var target = (IIsa5Target)configuration.Info;
            // Evaluated after Info has already been read from configuration; when configuration is
            // null, the output-window prefix is empty.
            var componentPath = configuration == null ? String.Empty : configuration.FullName + ": ";      
            
            // Kept as a deferred query rather than a list, so every lookup below re-reads
            // resource.IoDeviceInstances as it stands at that moment. An instance added earlier in
            // the loop can therefore be found by a later XML entry with the same key.
            IEnumerable<int> complexIndex = resource
                .IoDeviceInstances
                .Where(d => !d.IODevice.IsSimple)
                .Select(d => d.Index);

            var simples = resource
                .IoDeviceInstances
                .Where(d => !d.IODevice.IsSimple || !complexIndex.Contains(d.Index));

#pragma warning disable 612,618
            VsOutput.PrintToOutputWindow(componentPath + ImportExport.XMLImportIODevice, 
                                         false, ImportExport.OutputImportExport);
#pragma warning restore 612,618

            foreach (var xioDevice in this.Collection)
            {
                //searching or creation IODevice Instance
                var deviceInstance = simples.FirstOrDefault(d => d.IODevice.PackageName == xioDevice.PackageName
                    && d.IODevice.DriverName == xioDevice.DriverName
                    && d.IODevice.Name == xioDevice.Name
                    && d.Index == xioDevice.Index);

                // No instance matches, so the device definition is looked up on the
                // configuration's target by package, driver and name only. The index and channel
                // count come from the XML.
                if (deviceInstance == null)
                {
                    var device = target.IODevices.FirstOrDefault(d => d.PackageName == xioDevice.PackageName
                        && d.DriverName == xioDevice.DriverName
                        && d.Name == xioDevice.Name);
                    if (device != null)
                    {
                        deviceInstance = resource.CreateIoDeviceInstance();
                        deviceInstance.IODevice = device;
                        deviceInstance.Index = xioDevice.Index;
                        deviceInstance.NbOfChannels = xioDevice.NbChannels;
                        // Password checking is suspended while the new instance is added,
                        // populated and imported, and restored afterwards. If any step in between
                        // throws, the flag stays set.
                        resource.IsPasswordSuspended = true;
                        
                        // The instance is added to the resource before its direct variables, OEM
                        // parameters and sub-instances are created, and all three are created
                        // before the XML values are imported onto them.
                        resource.IoDeviceInstances.Add(deviceInstance);
                        deviceInstance.CreateAllDirectVariables();
                        deviceInstance.CreateAllOemParameters();
                        deviceInstance.CreateAllSubIoDeviceInstances();
                        xioDevice.bCreateNewDevice = true;
                        xioDevice.Import(resource, symbolicTable, deviceInstance, options);
                        resource.IsPasswordSuspended = false;
                    }
                    else
                    {
                        // When no definition matches, only a message is recorded and this entry is
                        // skipped. Clean does not remove anything because of it, since it removes
                        // only resource instances that are absent from the XML.
                        options.Messages.Add("Could not create the device");
                    }
                }
                else
                {
                    xioDevice.Import(resource, symbolicTable, deviceInstance, options);
                }
            }

            // Runs after the device loop, so every instance created above already exists when the
            // wiring strings are written from options.Wirings.
            foreach (var wiring in options.Wirings)
            {
                wiring.Key.Wiring = wiring.Value.StringValue;
            }

            this.Clean(resource, options);
        }

        /// <summary>
        /// Removes resource instances from the same kept set as Export when no XML device has the
        /// same package, driver, name and index. A device that exists in the project but not in the
        /// file is therefore deleted.
        /// </summary>
        public virtual void Clean(Isa5Resource resource, ImportOptions options)
        {
            List<int> complexIndex = resource
                .IoDeviceInstances
                .Where(d => !d.IODevice.IsSimple)
                .Select(d => d.Index)
                .ToList();

            var simples = resource
                .IoDeviceInstances
                .Where(d => !d.IODevice.IsSimple || !complexIndex.Contains(d.Index));
            
            //could be faster to iterate with while, but might not be supported to remove while interating with foreach
            var notFoundAtImport = simples
                .Where(e => !Collection.Any(xe => xe.PackageName == e.IODevice.PackageName
                    && xe.DriverName == e.IODevice.DriverName
                    && xe.Name == e.IODevice.Name
                    && xe.Index == e.Index))
                .ToArray();
            foreach (var deviceInstance in notFoundAtImport)
            {
                resource.IoDeviceInstances.Remove(deviceInstance);
            }
        }
    }

    /// <summary>
    /// XML wrapper for one "Network" element. It holds the network's flags and comments as
    /// attributes and four child sections for its parameters.
    /// </summary>
    public class XNetwork : XmlBase
    {
        public override string ElementName
        {
            get { return "Network"; }
        }

        public string Name
        {
            get
            {
                // The lambda names the property whose attribute is read or written. The same
                // pattern is used by every attribute property in this file.
                return this.ReadAttribute(() => Name);
            }
            set
            {
                this.WriteAttribute(() => Name, value);
            }
        }

        public string SingleTextLine
        {
            get
            {
                return this.ReadAttribute(() => SingleTextLine);
            }
            set
            {
                this.WriteAttribute(() => SingleTextLine, value);
            }
        }

        public bool LocalNet
        {
            get
            {
                return this.ReadAttribute(() => LocalNet);
            }
            set
            {
                this.WriteAttribute(() => LocalNet, value);
            }
        }

        public bool DistributedNet
        {
            get
            {
                return this.ReadAttribute(() => DistributedNet);
            }
            set
            {
                this.WriteAttribute(() => DistributedNet, value);
            }
        }

        public string Comment
        {
            get
            {
                return this.ReadAttribute(() => Comment);
            }
            set
            {
                this.WriteAttribute(() => Comment, value);
            }
        }

        public bool UsedForBinding
        {
            get
            {
                return this.ReadAttribute(() => UsedForBinding);
            }
            set
            {
                this.WriteAttribute(() => UsedForBinding, value);
            }
        }

        public bool BindingService
        {
            get
            {
                return this.ReadAttribute(() => BindingService);
            }
            set
            {
                this.WriteAttribute(() => BindingService, value);
            }
        }

        public bool AllowWorkbenchCommunications
        {
            get
            {
                return this.ReadAttribute(() => AllowWorkbenchCommunications);
            }
            set
            {
                this.WriteAttribute(() => AllowWorkbenchCommunications, value);
            }
        }

        private XNetworkParameters _parameters;

        public XNetworkParameters Parameters
        {
            get
            {
                // InitElement fills the backing field on first use, so each child section is
                // created once and shared by Export and Import.
                return this.InitElement(ref this._parameters);
            }
        }

        private XNetworkConnectionParameters _connectionParameters;

        public XNetworkConnectionParameters ConectionParameters
        {
            get
            {
                return this.InitElement(ref this._connectionParameters);
            }
        }

        private XNetworkResourceParameters _resourceParameters;

        public XNetworkResourceParameters ResourceParameters
        {
            get
            {
                return this.InitElement(ref this._resourceParameters);
            }
        }

        private XNetworkVarParameters _varParameters;

        public XNetworkVarParameters VarParameters
        {
            get
            {
                return this.InitElement(ref this._varParameters);
            }
        }

        /// <summary>
        /// The single-line comment is stored as SingleTextLine and the multi-line comment as
        /// Comment, so the two names are swapped between the project object and the XML.
        /// </summary>
        public void Export(Isa5NetworkInfo networkInfo, ExportOptions options)
        {
            this.Name = networkInfo.Name;
            this.SingleTextLine = networkInfo.Comment;
            this.LocalNet = networkInfo.LocalNet;
            this.DistributedNet = networkInfo.DistributedNet;
            this.Comment = networkInfo.MultiLineComment;
            this.UsedForBinding = networkInfo.UsedForBinding;
            this.BindingService = networkInfo.BindingService;
            this.AllowWorkbenchCommunications = networkInfo.AllowWorkbenchCommunications;

            this.Parameters.Export(networkInfo, options);
            this.ConectionParameters.Export(networkInfo, options);
            this.ResourceParameters.Export(networkInfo, options);
            this.VarParameters.Export(networkInfo, options);
        }
        
        /// <summary>
        /// Name is not copied back, so networkInfo keeps the name it already has. The child
        /// sections are imported after the flags, in the same order Export writes them.
        /// </summary>
        public virtual void Import(Isa5Library library, Isa5NetworkInfo networkInfo, ImportOptions options)
        {
            networkInfo.Comment = this.SingleTextLine;
            networkInfo.LocalNet = this.LocalNet;
            networkInfo.DistributedNet = this.DistributedNet;
            networkInfo.MultiLineComment = this.Comment;
            networkInfo.UsedForBinding = this.UsedForBinding;
            networkInfo.BindingService = this.BindingService;
            networkInfo.AllowWorkbenchCommunications = this.AllowWorkbenchCommunications;

            this.Parameters.Import(networkInfo, options);
            this.ConectionParameters.Import(networkInfo, options);
            this.ResourceParameters.Import(networkInfo, options);
            this.VarParameters.Import(networkInfo, options);
        }
    }

    /// <summary>
    /// XML wrapper for the "ResourceParameters" section of a network, holding one Parameter child
    /// per resource network parameter.
    /// </summary>
    public class XNetworkResourceParameters : XmlBase
    {
        public override string ElementName
        {
            get { return "ResourceParameters"; }
        }

        private XmlCollection<XNetworkResourceParameter> _collection;

        public XmlCollection<XNetworkResourceParameter> Collection
        {
            get
            {
                if (this._collection == null)
                {
                    this._collection = new XmlCollection<XNetworkResourceParameter>(this.Element);
                }

                return this._collection;
            }
        }

        public void Export(Isa5NetworkInfo networkInfo, ExportOptions options)
        {
            foreach (Isa5ResourceNetworkParameter parameter in networkInfo.ResourceNetworkParameters)
            {
                XNetworkResourceParameter xParameter = new XNetworkResourceParameter();
                xParameter.Export(parameter, options);
                Collection.Add(xParameter);
            }
        }

        /// <summary>
        /// Parameters are matched by name alone. With two XML entries named "A", the first creates
        /// "A" and adds it, and the second finds that parameter and imports over it, so the later
        /// values win.
        /// </summary>
        public void Import(Isa5NetworkInfo networkInfo, ImportOptions options)
        {
            foreach (XNetworkResourceParameter xParameter in Collection)
            {
                var parameter = networkInfo.ResourceNetworkParameters.FirstOrDefault(d => d.Name == xParameter.Name) as Isa5ResourceNetworkParameter;
                if (parameter != null)
                {
                    xParameter.Import(parameter, options);
                }
                else
                {
                    // A new parameter gets its name before the import and is added to the network
                    // only after the XML values are applied.
                    parameter = (Isa5ResourceNetworkParameter)networkInfo.CreatePart(typeof(IIsa5ResourceNetworkParameter));
                    parameter.Name = xParameter.Name;
                    xParameter.Import(parameter, options);
                    networkInfo.ResourceNetworkParameters.Add(parameter);
                }
            }

            // Runs after all entries are imported, so only parameters whose names appear nowhere
            // in the XML are removed.
            this.Clean(networkInfo);
        }

        public void Clean(Isa5NetworkInfo networkInfo)
        {
            //could be faster to iterate with while, but might not be supported to remove while interating with foreach
            var notFoundAtImport = networkInfo
                .ResourceNetworkParameters
                .Where(d => !Collection.Any(xd => xd.Name == d.Name))
                .ToArray();
            foreach (var parameter in notFoundAtImport)
            {
                networkInfo.ResourceNetworkParameters.Remove(parameter);
            }
        }
    }

    /// <summary>
    /// XML wrapper for one resource network parameter. Format and Access travel as enum attributes
    /// and are stored on the row as integers.
    /// </summary>
    public class XNetworkResourceParameter : XmlBase
    {
        public override string ElementName
        {
            get { return "Parameter"; }
        }

        public string Name
        {
            get
            {
                return this.ReadAttribute(() => Name);
            }
            set
            {
                this.WriteAttribute(() => Name, value);
            }
        }

        public Isa5Format Format
        {
            get
            {
                return this.ReadAttribute(() => Format);
            }
            set
            {
                this.WriteAttribute(() => Format, value);
            }
        }

        public string Default
        {
            get
            {
                return this.ReadAttribute(() => Default);
            }
            set
            {
                this.WriteAttribute(() => Default, value);
            }
        }

        public Isa5Access Access
        {
            get
            {
                return this.ReadAttribute(() => Access);
            }
            set
            {
                this.WriteAttribute(() => Access, value);
            }
        }

        public string SingleTextLine
        {
            get
            {
                return this.ReadAttribute(() => SingleTextLine);
            }
            set
            {
                this.WriteAttribute(() => SingleTextLine, value);
            }
        }

        public bool LocalNet
        {
            get
            {
                return this.ReadAttribute(() => LocalNet);
            }
            set
            {
                this.WriteAttribute(() => LocalNet, value);
            }
        }

        public bool DistributedNet
        {
            get
            {
                return this.ReadAttribute(() => DistributedNet);
            }
            set
            {
                this.WriteAttribute(() => DistributedNet, value);
            }
        }

        public void Export(Isa5ResourceNetworkParameter parameter, ExportOptions options)
        {
            // Name, Default and RefAccess are read through GetValue together with the row's own
            // null flag for that column. Format is cast directly from RefFormat.
            var row = parameter.GetRow();
            Name = GetValue(() => row.Name, row.IsNameNull());
            Format = (Isa5Format)row.RefFormat;
            Default = GetValue(() => row.Default, row.IsDefaultNull());
            Access = (Isa5Access)GetValue(() => row.RefAccess, row.IsRefAccessNull());
            SingleTextLine = parameter.Comment;
            LocalNet = parameter.LocalNet;
            DistributedNet = parameter.DistributedNet;
        }

        public void Import(Isa5ResourceNetworkParameter parameter, ImportOptions options)
        {
            // Row columns are written directly: Default and RefAccess through row, and RefFormat
            // through a second GetRow call. Name, comment and flags go through the parameter's
            // properties, and the enums are stored back as their integer values.
            var row = parameter.GetRow();
            parameter.Name = this.Name;
            parameter.GetRow().RefFormat = (int)this.Format;
            row.Default = this.Default;
            row.RefAccess = (int)this.Access;
            parameter.Comment = this.SingleTextLine;
            parameter.LocalNet = this.LocalNet;
            parameter.DistributedNet = this.DistributedNet;
        }
    }
}
