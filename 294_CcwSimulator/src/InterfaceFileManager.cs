/*
 * Mirrors the simulator's I/O points into two XML files, Outputs.xml and Inputs.xml, in the I/O
 * interface folder, and reads input values back from Inputs.xml. When the controller model raises
 * its config update, OnUpdateConfig copies the embedded, plug-in and expansion module models into
 * a local config model and, if the registry setting is on, writes fresh input and output files.
 * OnSystemReady then starts a thread that, every 40 ms, applies changed Inputs.xml content to
 * writable input points and rewrites Outputs.xml when outputs changed. Both file paths are static
 * fields set during initialization. The isFault flag, set by any failure, keeps the thread from
 * starting and limits error logging to the first runtime failure.
 */
using System;
using System.Linq;
using System.Xml;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Utility;

namespace Ccw.Simulator
{
    /// <summary>
    /// InterfaceFileManager class
    /// </summary>
    public class InterfaceFileManager : IInterfaceFileManager
    {
        /// <summary>
        /// Refresh Time
        /// </summary>
        private const int RefreshTime = 40;
        /// <summary>
        /// Logger
        /// </summary>
        private readonly SimulatorLogger logger = SimulatorLogger.GetLogger(typeof(InterfaceFileManager));

        /// <summary>
        /// Message Manager
        /// </summary>
        private IMessageManager messageManager = MessageManager.Instance;

        /// <summary>
        /// XML output file path
        /// </summary>
        private static string outputFilePath;

        /// <summary>
        /// All XML loading and saving goes through this wrapper; the FileWrapper setter replaces
        /// it.
        /// </summary>
        private IFileWrapper fileWrapper = new Utility.Manager.FileWrapper();

        /// <summary>
        /// XML input file path
        /// </summary>
        private static string inputFilePath;

        /// <summary>
        /// Modules Model
        /// </summary>
        private readonly IModulesConfigModel modulesModel;

        /// <summary>
        /// the prior doc read from the Inputs.xml
        /// </summary>
        private XmlDocument priorInputXmlDocument = null;

        /// <summary>
        /// Thread to refresh the file
        /// </summary>
        private System.Threading.Thread refreshThread;

        /// <summary>
        /// Fault
        /// </summary>
        private bool isFault;

        /// <summary>
        /// The enabled setting is read through this object on every IsEnabeled check rather than
        /// cached, so it is consulted again at config update and at system ready.
        /// </summary>
        private IRegistryManager registryManager = new RegistryManager();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controllerModel">the controller model</param>
        public InterfaceFileManager(IControllerModel controllerModel)
        {
            // Own model, filled by OnUpdateConfig from the event args; the controller model itself
            // is not kept.
            this.modulesModel = new ModulesConfigModel();
            // OnUpdateConfig has to run before OnSystemReady, because it sets the static file
            // paths and the module lists that the refresh thread reads.
            controllerModel.OnUpdateConfig += this.OnUpdateConfig;
            controllerModel.OnSystemReady += this.OnSystemReady;
        }

        /// <summary>
        /// Setter-only, so a different registry source can replace the default before the
        /// controller events arrive.
        /// </summary>
        public IRegistryManager RegManager
        {
            set { this.registryManager = value; }
        }

        /// <summary>
        /// False means no files are written and no refresh thread starts.
        /// </summary>
        private bool IsEnabeled
        {
            get { return this.registryManager.IsIoEnterfaceEnabled; }
        }

        public IFileWrapper FileWrapper
        {
            set { this.fileWrapper = value; }
        }

        public IMessageManager MsgManager
        {
            set { this.messageManager = value; }
        }

        /// <summary>
        /// IsFault property
        /// </summary>
        public bool IsFault
        {
            get { return this.isFault; }
        }

        /// <summary>
        /// Initialize the Output Interface File
        /// </summary>
        private void InitializeXmlOutputFile()
        {
            try
            {
                // Stored in a static field, shared by every instance, which WirteOutputFile reuses
                // on each refresh pass.
                outputFilePath = string.Format("{0}/{1}", ConfigurationFileManager.PathIoInterfaceXmlFolder, ConsistentString.OutputFileName);
                var output = new XmlDocument();
                XmlDeclaration xmlDeclaration = output.CreateXmlDeclaration(ConsistentString.XmlVersion, ConsistentString.XmlEncoding, null);
                output.AppendChild(xmlDeclaration);

                var xmlRoot = output.CreateElement(ConsistentString.NodeController);
                output.AppendChild(xmlRoot);

                // The root holds three sections: embedded outputs, plug-in outputs with ushort
                // range attributes, and expansion outputs with short range attributes.
                this.WriteEmbeddedNodeToXml(xmlRoot, ConsistentString.NodeEmOutputs, this.modulesModel.EmbeddedOutputs.IOButtonModels);
                this.WriteModuleXmlNode<ushort>(xmlRoot, ConsistentString.NodePlugInOutputs, this.modulesModel.UserPluginModules, IOType.Output);
                this.WriteModuleXmlNode<short>(xmlRoot, ConsistentString.NodeExpansionOutputs, this.modulesModel.ExpansionModules, IOType.Output);

                this.fileWrapper.SaveXmlDoc(output, outputFilePath);
            }
            catch (Exception exception)
            {
                // An initialization failure shows a popup as well as logging it, and the flag
                // stops StartRefreshThread from running.
                this.isFault = true;
                this.messageManager.PopupMessage(Resources.ResourceTexts.FailToInitializeOutputInterfaceFile);
                this.logger.Error("Fail to initialize output file: " + exception.Message);
            }
        }

        /// <summary>
        /// Write digital and analog elements in module to xmlElement
        /// </summary>
        /// <param name="point"> WireablePointModel</param>
        /// <param name="xmlModulePoints">XmlElement to write</param>
        private void WritePointToXml(IWireableElementViewModel point, XmlElement xmlModulePoints)
        {
            // An element with no owner document cannot create children, so the point is dropped.
            if (xmlModulePoints.OwnerDocument == null)
            {
                return;
            }

            var pointsNode = xmlModulePoints.OwnerDocument.CreateElement(this.GetNodeString(point));
            // Slots are written 1-based and CanGetSlotAndIndexFromNode subtracts 1 when reading;
            // for example, list slot 0 is written as Slot="1".
            int slot = point.Slot + 1;
            // Embedded points get no Slot attribute, so their first attribute is Index, which
            // SetEmbeddedInputs reads by position.
            if (!(point.Parent is IInputsOutputsViewModel))
            {
                pointsNode.SetAttribute(ConsistentString.AttributeSlot, slot.ToString());
            }

            pointsNode.SetAttribute(ConsistentString.AttributeIndex, point.Index.ToString());
            pointsNode.SetAttribute(ConsistentString.AttributeName, point.ToolTipContent);
            pointsNode.InnerText = this.GetInnerValue(point);
            xmlModulePoints.AppendChild(pointsNode);
        }

        /// <summary>
        /// Write the outputs.xml file.
        /// </summary>
        /// <returns>the xmldocument which was wirten into file</returns>
        public XmlDocument WirteOutputFile()
        {
            try
            {
                // Returns null without touching the file when the model reports the outputs as not
                // updated.
                if (!this.modulesModel.IsOutputsUpdated())
                {
                    return null;
                }

                var output = new XmlDocument();
                XmlDeclaration xmlDeclaration = output.CreateXmlDeclaration(ConsistentString.XmlVersion,
                    ConsistentString.XmlEncoding,
                    null);
                output.AppendChild(xmlDeclaration);

                var xmlRoot = output.CreateElement(ConsistentString.NodeController);
                output.AppendChild(xmlRoot);

                this.WriteEmbeddedNodeToXml(xmlRoot, ConsistentString.NodeEmOutputs, this.modulesModel.EmbeddedOutputs.IOButtonModels);
                this.WriteModuleXmlNode<ushort>(xmlRoot, ConsistentString.NodePlugInOutputs, this.modulesModel.UserPluginModules, IOType.Output);
                this.WriteModuleXmlNode<short>(xmlRoot, ConsistentString.NodeExpansionOutputs, this.modulesModel.ExpansionModules, IOType.Output);

                this.fileWrapper.SaveXmlDoc(output, outputFilePath);
                return output;
            }
            catch (Exception e)
            {
                // Runtime failures are logged only once. While faulted, later failures pass
                // silently, but the refresh loop keeps calling this method.
                if (!this.isFault)
                {
                    this.logger.Error("Fail to set output file: " + e.Message);
                    this.isFault = true;
                }
            }

            return null;
        }

        /// <summary>
        /// Initialize the Input Interface File
        /// </summary>
        private void InitializeXmlInputFile()
        {
            try
            {
                inputFilePath = string.Format("{0}/{1}", ConfigurationFileManager.PathIoInterfaceXmlFolder,
                    ConsistentString.InputFileName);
                var input = new XmlDocument();
                XmlDeclaration xmlDeclaration = input.CreateXmlDeclaration(ConsistentString.XmlVersion,
                    ConsistentString.XmlEncoding,
                    null);
                input.AppendChild(xmlDeclaration);

                var xmlRoot = input.CreateElement(ConsistentString.NodeController);
                input.AppendChild(xmlRoot);

                // Inputs.xml is rebuilt from the model's current input values at each config
                // update, with the same three-section layout as the outputs file.
                this.WriteEmbeddedNodeToXml(xmlRoot, ConsistentString.NodeEmInputs, this.modulesModel.EmbeddedInputs.IOButtonModels);
                this.WriteModuleXmlNode<ushort>(xmlRoot, ConsistentString.NodePlugInInputs, this.modulesModel.UserPluginModules, IOType.Input);
                this.WriteModuleXmlNode<short>(xmlRoot, ConsistentString.NodeExpansionInputs, this.modulesModel.ExpansionModules, IOType.Input);

                this.fileWrapper.SaveXmlDoc(input, inputFilePath);
            }
            catch (Exception exception)
            {
                this.isFault = true;
                this.messageManager.PopupMessage(Resources.ResourceTexts.FailToInitializeInputInterfaceFile);
                this.logger.Error("Fail to initialize input file: " + exception.Message);
            }
        }

        /// <summary>
        /// Value to set
        /// </summary>
        /// <param name="value">current value</param>
        /// <param name="adType">AD type</param>
        /// <returns>converted value</returns>
        private object GetValueToSet(string value, AdType adType)
        {
            // A digital value becomes a bool that is true only for "True" in any case, so "true"
            // gives true and "1" gives false. An analog value stays the raw string.
            if (adType == AdType.Digital)
            {
                return value.Equals(ConsistentString.TrueString, StringComparison.OrdinalIgnoreCase);
            }

            return value;
        }

        /// <summary>
        /// Get the points' model from the Inputs.xml
        /// </summary>
        private void ReadInputXmlFileToInputs()
        {
            try
            {
                var inputXmlDoc = this.fileWrapper.LoadXml(inputFilePath);
                
                // Comparing the full OuterXml skips all model writes while the file text is
                // unchanged.
                if (!this.IsXmlDocUpdated(inputXmlDoc, this.priorInputXmlDocument))
                {
                    return;
                }

                // The document is stored before its values are applied, so if applying throws
                // partway through, the same content is not applied again until the file changes.
                priorInputXmlDocument = inputXmlDoc;
                this.SetEmbeddedInputs(inputXmlDoc);

                // Tags are found anywhere in the document, so module points are matched by tag
                // name, not by the section that holds them.
                var inputsNodeList = inputXmlDoc.GetElementsByTagName(ConsistentString.NodePlugInDigitalInput);
                this.SetModuleInputsByNodes(inputsNodeList, this.modulesModel.UserPluginModules);
                inputsNodeList = inputXmlDoc.GetElementsByTagName(ConsistentString.NodePlugInAnalogInput);
                this.SetModuleInputsByNodes(inputsNodeList, this.modulesModel.UserPluginModules);

                inputsNodeList = inputXmlDoc.GetElementsByTagName(ConsistentString.NodeExpansionDigitalInput);
                this.SetModuleInputsByNodes(inputsNodeList, this.modulesModel.ExpansionModules);

                inputsNodeList = inputXmlDoc.GetElementsByTagName(ConsistentString.NodeExpansionAnalogInput);
                this.SetModuleInputsByNodes(inputsNodeList, this.modulesModel.ExpansionModules);
            }
            catch (Exception exception)
            {
                if (!this.isFault)
                {
                    this.logger.Error("Fail to read input file: " + exception.Message);
                    this.isFault = true;
                }
            }
        }

        /// <summary>
        /// Set the Embedded Inputs
        /// </summary>
        /// <param name="xmlDoc">xml document</param>
        private void SetEmbeddedInputs(XmlDocument xmlDoc)
        {
            var embeddedInputsNode = xmlDoc.GetElementsByTagName(ConsistentString.NodeEmInput);
            this.SetEmbeddedInputs(embeddedInputsNode);
        }

        /// <summary>
        /// Set the Embedded Inputs
        /// </summary>
        /// <param name="embeddedInputsNode">the xml node</param>
        private void SetEmbeddedInputs(XmlNodeList embeddedInputsNode)
        {
            for (int i = 0; i < embeddedInputsNode.Count; i++)
            {
                XmlAttributeCollection xmlAttributes = embeddedInputsNode[i].Attributes;
                ushort k;
                // The first attribute is parsed as the button index. A node with a non-numeric
                // first attribute is skipped.
                if (xmlAttributes == null || !ushort.TryParse(xmlAttributes[0].Value, out k))
                {
                    continue;
                }

                // Any text other than "True", in any case, counts as off.
                bool isOn = embeddedInputsNode[i].InnerText.Equals(ConsistentString.TrueString, StringComparison.CurrentCultureIgnoreCase);
                // Out-of-range indices and read-only buttons are skipped without error.
                if (k < this.modulesModel.EmbeddedInputs.IOButtonModels.Count && !this.modulesModel.EmbeddedInputs.IOButtonModels[k].IsReadOnly)
                {
                    this.modulesModel.EmbeddedInputs.IOButtonModels[k].Value = isOn;
                }
            }
        }

        /// <summary>
        /// Set the Module Inputs
        /// </summary>
        /// <param name="inputsNodes">the xml node</param>
        /// <param name="modules"> Modules</param>
        private void SetModuleInputsByNodes(XmlNodeList inputsNodes, System.Collections.Generic.List<IModuleViewModel> modules)
        {
            foreach (XmlNode node in inputsNodes)
            {
                ushort slot, index;
                if (!this.CanGetSlotAndIndexFromNode(node, out slot, out index))
                {
                    continue;
                }

                // Slot indexes the module list directly, and missing or null modules are skipped.
                if (slot >= modules.Count || modules[slot] == null) continue;
                // ElementAtOrDefault gives null past the end, so an index beyond the module's
                // element count is skipped.
                var point = modules[slot].GetWireableElements().ElementAtOrDefault(index);
                if (point == null || point.IsReadOnly)
                {
                    continue;
                }

                object objToSet = this.GetValueToSet(node.InnerText, point.AdType);
                if (point.Value != objToSet)
                {
                    point.Value = objToSet;
                }
            }
        }

        /// <summary>
        /// check whether can get slot and index from the node
        /// </summary>
        /// <param name="xmlNode">xml node</param>
        /// <param name="slot">slot</param>
        /// <param name="index">index</param>
        /// <returns>bool</returns>
        private bool CanGetSlotAndIndexFromNode(XmlNode xmlNode, out ushort slot, out ushort index)
        {
            slot = 0;
            index = 0;
            XmlAttributeCollection xmlAttributes = xmlNode.Attributes;
            if (xmlAttributes == null)
            {
                return false;
            }

            // Both attributes must parse as ushort. A missing attribute yields null and throws
            // here; the catch in ReadInputXmlFileToInputs handles it and ends that pass.
            if (!ushort.TryParse(xmlAttributes[ConsistentString.AttributeSlot].Value, out slot)
                || !ushort.TryParse(xmlAttributes[ConsistentString.AttributeIndex].Value, out index))
            {
                return false;
            }

            // Converts the 1-based file slot to a list index. Slot="0" wraps to 65535 and is then
            // rejected by the count check in SetModuleInputsByNodes.
            slot = (ushort)(slot - 1);
            return true;
        }

        /// <summary>
        /// Start the refresh thread
        /// </summary>
        private void StartRefreshThread()
        {
            if (this.modulesModel == null)
            {
                return;
            }

            // No thread is started once either file initialization has failed.
            if (this.isFault)
            {
                return;
            }

            // A new, non-background thread is created on each call, and it runs until
            // StopRefreshThread aborts it.
            var threadStart = new System.Threading.ThreadStart(this.UpdateIOFiles);
            this.refreshThread = new System.Threading.Thread(threadStart);
            this.refreshThread.Start();
        }

        /// <summary>
        /// StopRefreshThread method
        /// </summary>
        public void StopRefreshThread()
        {
            // Does nothing if the thread was never started.
            if (this.refreshThread != null)
            {
                this.refreshThread.Abort();
            }
        }

        /// <summary>
        /// Thread to update the Input and Output Files
        /// </summary>
        private void UpdateIOFiles()
        {
            while (true)
            {
                // Each pass aims at a 40 ms period: a pass taking 15 ms sleeps 25 ms, and one
                // taking 40 ms or more does not sleep at all.
                DateTime time1 = DateTime.Now;
                this.ReadInputXmlFileToInputs();
                this.WirteOutputFile();
                DateTime time2 = DateTime.Now;
                var span = time2 - time1;
                double sleepTime = RefreshTime - span.TotalMilliseconds;
                if (sleepTime > 0)
                {
                    System.Threading.Thread.Sleep((int)sleepTime);
                }
            }
        }

        /// <summary>
        /// Initialize the Input and Output Files
        /// </summary>
        private void InitializeIOFiles()
        {
            this.InitializeXmlInputFile();
            this.InitializeXmlOutputFile();
        }

        /// <summary>
        /// OnSystemReady event in the InterfaceFileManager
        /// </summary>
        /// <param name="sender">The Object of ControllerViewModel class</param>
        /// <param name="e">An IsReady value to check the Controller system is ready</param>
        private void OnSystemReady(object sender, SystemReadyEventArgs e)
        {
            if (this.IsEnabeled)
            {
                // Waits one refresh period before the thread starts.
                System.Threading.Thread.Sleep(RefreshTime);
                this.StartRefreshThread();
            }
        }

        /// <summary>
        /// On Update Config event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnUpdateConfig(object sender, IoInterfaceModulesEventArgs e)
        {
            // All four references are replaced, so later refresh passes and file writes use the
            // new module lists.
            this.modulesModel.EmbeddedInputs = e.EmbeddedInputsModel;
            this.modulesModel.EmbeddedOutputs = e.EmbeddedOutputModel;
            this.modulesModel.ExpansionModules = e.ExpansionModuleViewModels;
            this.modulesModel.UserPluginModules = e.UpmViewModels;

            // When the setting is disabled, the files are not written and the static paths keep
            // their earlier values.
            if (this.IsEnabeled)
            {
                this.InitializeIOFiles();
            }
        }

        /// <summary>
        /// Get the value content of the xml node 
        /// </summary>
        /// <param name="point">the point</param>
        /// <returns>the value</returns>
        private string GetInnerValue(IWireableElementViewModel point)
        {
            // A null or empty value falls back to "0" for analog points and "False" for digital
            // ones; any other value uses its ToString text.
            var value = point.Value == null ? string.Empty : point.Value.ToString();
            var defaultDigitalOrAnalogValue = point.AdType == AdType.Analog ? "0" : ConsistentString.FalseString;
            return value == string.Empty ? defaultDigitalOrAnalogValue : value;
        }

        /// <summary>
        /// Get the node of the xml
        /// </summary>
        /// <param name="point">the point</param>
        /// <returns>the node string</returns>
        private string GetNodeString(IWireableElementViewModel point)
        {
            // The parent type picks the tag family (plug-in, expansion or embedded), and for
            // module points AdType picks analog or digital. A parent that matches none of these,
            // or an IOType that is neither input nor output, gives an empty string.
            var isParentAUnitProtectionModule = point.Parent is IUpmViewModel;
            var isParentAnExpansionModule = point.Parent is IExpansionModuleViewModel;
            var isParentInputsOutputsModule = point.Parent is IInputsOutputsViewModel;
            string pointsNode = string.Empty;

            if (point.IOType == IOType.Output)
            {
                if (isParentAUnitProtectionModule)
                {
                    pointsNode = point.AdType == AdType.Analog ? ConsistentString.NodePlugInAnalogOutput : ConsistentString.NodePlugInDigitalOutput;
                }
                else if (isParentAnExpansionModule)
                {
                    pointsNode = point.AdType == AdType.Analog ? ConsistentString.NodeExpansionAnalogOutput : ConsistentString.NodeExpansionDigitalOutput;
                }
                else if (point.IOType == IOType.Output && isParentInputsOutputsModule)
                {
                    pointsNode = ConsistentString.NodeEmOutput;
                }
            }
            else if (point.IOType == IOType.Input)
            {
                if (isParentAUnitProtectionModule)
                {
                    pointsNode = point.AdType == AdType.Analog ? ConsistentString.NodePlugInAnalogInput : ConsistentString.NodePlugInDigitalInput;
                }
                else if (isParentAnExpansionModule)
                {
                    pointsNode = point.AdType == AdType.Analog ? ConsistentString.NodeExpansionAnalogInput : ConsistentString.NodeExpansionDigitalInput;
                }
                else if (point.IOType == IOType.Input && isParentInputsOutputsModule)
                {
                    pointsNode = ConsistentString.NodeEmInput;
                }
            }

            return pointsNode;
        }

        /// <summary>
        /// Write the ModuleXmlNode
        /// </summary>
        /// <typeparam name="TValueTpye">TValueTpye</typeparam>
        /// <param name="xmlRoot">xmlRoot</param>
        /// <param name="nodeStr">nodeStr</param>
        /// <param name="modules">modules</param>
        private void WriteModuleXmlNode<TValueTpye>(XmlElement xmlRoot, string nodeStr, System.Collections.Generic.List<IModuleViewModel> modules, IOType ioType)
        {
            var output = xmlRoot.OwnerDocument;
            if (output == null)
            {
                return;
            }

            // The range attributes come from the type argument: ushort gives 0 to 65535, short
            // gives -32768 to 32767.
            int minAnalogValue, maxAnalogValue;
            this.GetMaxMinValues<TValueTpye>(out minAnalogValue, out maxAnalogValue);
            var xmlModules = output.CreateElement(nodeStr);
            xmlModules.SetAttribute(ConsistentString.AttributeMinValue, minAnalogValue.ToString());
            xmlModules.SetAttribute(ConsistentString.AttributeMaxValue, maxAnalogValue.ToString());
            xmlRoot.AppendChild(xmlModules);

            foreach (var module in modules)
            {
                // Null entries in the module list produce no XML.
                if (module == null) continue;

                this.WriteModulePointsToXml(module, xmlModules, ioType);
            }
        }

        /// <summary>
        /// Write the Module Points To Xml
        /// </summary>
        /// <param name="module"> the module</param>
        /// <param name="xmlModulePoints">the xml modules</param>
        private void WriteModulePointsToXml(IModuleViewModel module, XmlElement xmlModulePoints, IOType ioType)
        {
            foreach (var point in module.GetWireableElements())
            {
                // Only points in the requested direction are written, so one module's inputs and
                // outputs end up in separate files.
                if (point.IOType != ioType) continue;

                this.WritePointToXml(point, xmlModulePoints);
            }
        }

        /// <summary>
        /// Get the Max and Min values
        /// </summary>
        /// <typeparam name="TValueTpye">TValueTpye</typeparam>
        /// <param name="minValue">min value</param>
        /// <param name="maxValue">max value</param>
        private void GetMaxMinValues<TValueTpye>(out int minValue, out int maxValue)
        {
            minValue = 0;
            maxValue = 0;
            // Any other type argument leaves both values at 0.
            if (typeof(TValueTpye) == typeof(short))
            {
                minValue = short.MinValue;
                maxValue = short.MaxValue;
            }

            if (typeof(TValueTpye) == typeof(ushort))
            {
                minValue = ushort.MinValue;
                maxValue = ushort.MaxValue;
            }
        }

        /// <summary>
        /// Write the Embedded Inputs or Outputs Node to XML file
        /// </summary>
        /// <param name="xmlRoot">the xml root</param>
        /// <param name="nodeStr">node</param>
        /// <param name="points">points</param>
        private void WriteEmbeddedNodeToXml(XmlElement xmlRoot, string nodeStr, System.Collections.Generic.List<IWireableElementViewModel> points)
        {
            var output = xmlRoot.OwnerDocument;
            if (output == null)
            {
                return;
            }

            var xmlModules = output.CreateElement(nodeStr);
            xmlRoot.AppendChild(xmlModules);

            // Embedded points are written without a direction filter; the caller passes the input
            // or output list.
            foreach (var point in points)
            {
                this.WritePointToXml(point, xmlModules);
            }
        }

        /// <summary>
        /// whether the xmldoc is upadated
        /// </summary>
        /// <param name="xmlDocNew">the new ori xmldoc</param>
        /// <param name="xmlDocOld">the old doc</param>
        /// <returns>the result</returns>
        private bool IsXmlDocUpdated(XmlDocument xmlDocNew, XmlDocument xmlDocOld)
        {
            try
            {
                // With no prior document, reading OuterXml on null throws and the catch returns
                // true, so the first read always counts as updated.
                return xmlDocNew.OuterXml != xmlDocOld.OuterXml;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
