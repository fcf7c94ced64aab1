/*
 * Owns the wire table, a list of records that each link a controller output to an input with an
 * optional delay. It loads the table from a XML file in the GUI folder, keeps it in sync with the
 * controller's elements, and lets the user edit, import, export or clear it. Saved changes are
 * written back to the file and pushed to the view model through UpdateWiredIOs. At run time,
 * OnUpdateOutputs compares each wired output with the value seen last time. A changed value is
 * copied to its input at once on a new thread, or queued on a DelayProcess loop. That loop is
 * started on its own thread when the controller model raises OnSystemReady. InitWireTableRecords
 * must run first, because it sets the controller view model and subscribes the handlers.
 */
using System;
using Ccw.Simulator.Resources;
using System.Collections.Generic;
using System.Xml;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

namespace Ccw.Simulator
{
    public class WireTableManager : IWireTableManager
    {
        /// <summary>
        /// Minimum milliseconds between two OnUpdateOutputs passes that do any work.
        /// </summary>
        private const int IntervalUpdatems = 100;
        /// <summary>
        /// Allowed delays are 0 or 100 through 10000 ms. For example, 50 or 20000 make a loaded
        /// table invalid.
        /// </summary>
        private const int NoDelay = 0;
        private const int MinDelay = 100;
        private const int MaxDelay = 10000;
        private static readonly string WireTableFileName = ConfigurationFileManager.PathGuiFolder + "\\" + "WireTable.ccwwt";
        private static WireTableManager instance;
        /// <summary>
        /// Last seen value of each wired output, keyed by the output element. Keys are added only
        /// in InitPreviousOutputValues.
        /// </summary>
        private readonly Dictionary<IWireableElementViewModel, object> previousOutputValues = new Dictionary<IWireableElementViewModel, object>();
        private readonly DelayProcess delayProcess = new DelayProcess();
        private readonly IMessageManager messageManager = MessageManager.Instance;
        private Thread delayProcThread;
        private IControllerModel controllerModel = Micro800ControllerModel.Instance;
        private List<IWireTableRecordViewModel> wireTableRecordViewModels;
        private IControllerViewModel controllerViewModel;
        private WireTable wireTableWindow;

        /// <summary>
        /// The getter is protected and the setter public, so another controller model can be set
        /// in. It must be set before InitWireTableRecords, which subscribes to it.
        /// </summary>
        public IControllerModel ControllerModel
        {
            protected get
            {
                return controllerModel;
            }
            set
            {
                controllerModel = value;
            }
        }

        /// <summary>
        /// Created on first access and shared afterwards.
        /// </summary>
        public static WireTableManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WireTableManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so the first OnUpdateOutputs pass is never throttled.
        /// </summary>
        private DateTime LastUpdateTime { get; set; }

        public void InitWireTableRecords(IControllerViewModel viewModel)
        {
            // An empty list is set first, so a failed load leaves an empty table rather than null,
            // and no wiring is applied.
            wireTableRecordViewModels = new List<IWireTableRecordViewModel>();
            controllerViewModel = viewModel;
            controllerViewModel.ResetAllWireableElements();
            controllerViewModel.OnUpmExpansionUpdated += OnUpmExpansionUpdated;
            ControllerModel.OnSystemReady += OnSystemReady;
            var wireTableRecords = LoadWireTable(WireTableFileName);
            if (wireTableRecords == null)
            {
                return;
            }
            wireTableRecordViewModels = wireTableRecords;
            UpdateWiredIOs();
        }

        /// <summary>
        /// After the UPM or expansion layout changes, records whose input or output no longer
        /// exists are dropped, the pruned table is saved, and the remaining wires are applied
        /// again.
        /// </summary>
        private void OnUpmExpansionUpdated(object sender, EventArgs e)
        {
            controllerViewModel.ResetAllWireableElements();
            ResetWireTableRecordViewModels();
            SaveWireTableRecordToFile(WireTableFileName, wireTableRecordViewModels);
            UpdateWiredIOs();
        }

        private void ResetWireTableRecordViewModels()
        {
            // Removals are gathered first because removing from the list inside its own foreach
            // would throw.
            var removedRecords = new List<IWireTableRecordViewModel>();
            foreach (var wireTableRecordViewModel in wireTableRecordViewModels)
            {
                var isExisted = controllerViewModel.AllWireableElements.Exists(x => x.Equals(wireTableRecordViewModel.Input));
                var isExisted1 = controllerViewModel.AllWireableElements.Exists(x => x.Equals(wireTableRecordViewModel.Output));
                // A record is dropped if either of its ends is missing.
                if (!isExisted || !isExisted1)
                {
                    if (!removedRecords.Contains(wireTableRecordViewModel))
                    {
                        removedRecords.Add(wireTableRecordViewModel);
                    }
                }
            }
            foreach (var removedRecord in removedRecords)
            {
                wireTableRecordViewModels.Remove(removedRecord);
            }
        }

        private void UpdateWiredIOs()
        {
            if (wireTableRecordViewModels != null)
            {
                controllerViewModel.UpdateWiredIOs(wireTableRecordViewModels);
            }
        }

        public void ShowWireTableWindow()
        {
            // The config is saved and the elements reset before the dialog is built from clones.
            // Cancelling the dialog therefore leaves the live records untouched.
            controllerViewModel.SaveConfig();
            controllerViewModel.ResetAllWireableElements();
            List<IWireTableRecordViewModel> wireTableRecordsClone = CloneWireTableRecords(wireTableRecordViewModels);
            var wireTableViewModel = new WireTableViewModel(controllerViewModel, wireTableRecordsClone);
            wireTableWindow = new WireTable(wireTableViewModel);
            // ShowDialog returns a nullable bool here. true.Equals is false for both false and
            // null, so only an explicit OK saves.
            if (true.Equals(wireTableWindow.ShowDialog()))
            {
                List<IWireTableRecordViewModel>wireTableRecordsNew = wireTableViewModel.GetWireTableRecords();
                SaveWireTable(wireTableRecordsNew);
            }
            // The field is non-null only while the modal dialog is open, which lets
            // ActivateWireTableWindow bring it to the front.
            wireTableWindow = null;
        }

        public void ActivateWireTableWindow()
        {
            if (wireTableWindow != null)
            {
                wireTableWindow.Activate();
            }
        }

        /// <summary>
        /// Returns clones of the records from the chosen file, or null if the dialog is cancelled
        /// or the file fails validation. A message is shown in both of the file-chosen cases.
        /// </summary>
        public List<IWireTableRecordViewModel> ImportWireTable()
        {
            var openFileDialog = new OpenFileDialog { Filter = ConsistentString.ExportWireTableFilter };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var wireTableRecords = LoadWireTable(openFileDialog.FileName);
                if (wireTableRecords != null)
                {
                    //Import wire table success.
                    messageManager.PopupMessage(string.Format(ResourceTexts.ImportInfoContentSuccess, openFileDialog.FileName),
                        ResourceTexts.ImportWindowTitle, false);
                    return CloneWireTableRecords(wireTableRecords);
                }
                //Import wire table fail.
                messageManager.PopupMessage(string.Format(ResourceTexts.ImportInfoContentFail, openFileDialog.FileName),
                    ResourceTexts.ImportWindowTitle, false);
            }
            return null;
        }

        /// <summary>
        /// A success message is shown only if the file was written; a failed write gives no
        /// message.
        /// </summary>
        public void ExportWireTable(List<IWireTableRecordViewModel> records)
        {
            var saveFileDialog = new SaveFileDialog { Filter = ConsistentString.ExportWireTableFilter };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (SaveWireTableRecordToFile(saveFileDialog.FileName, records))
                {
                    //Export wire table success.
                    messageManager.PopupMessage(string.Format(ResourceTexts.ExportInfoContent, saveFileDialog.FileName),
                        ResourceTexts.ExportWindowTitle, false);
                }
            }
        }

        private List<IWireTableRecordViewModel> CloneWireTableRecords(List<IWireTableRecordViewModel> records)
        {
            List<IWireTableRecordViewModel> clonedRecords = new List<IWireTableRecordViewModel>();
            foreach (var record in records)
            {
                var newRecord = record.Clone();
                clonedRecords.Add(newRecord);
            }
            return clonedRecords;
        }

        /// <summary>
        /// The in-memory list is updated first, then the file, and then the wiring is applied from
        /// the new list.
        /// </summary>
        private void SaveWireTable(List<IWireTableRecordViewModel> records)
        {
            SaveWireTableRecordViewModels(records);
            SaveWireTableRecordToFile(WireTableFileName, records);
            UpdateWiredIOs();
        }

        /// <summary>
        /// Writes a WireTable root with one WireInfo element per record. Any exception turns into
        /// false, and an empty list still writes a root element.
        /// </summary>
        private bool SaveWireTableRecordToFile(string wireTableFileName, List<IWireTableRecordViewModel> records)
        {
            try
            {
                using (var writer = new XmlTextWriter(wireTableFileName, System.Text.Encoding.UTF8))
                {
                    writer.WriteStartDocument(true);
                    //Set xml format.
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 2;
                    writer.WriteStartElement("WireTable");
                    foreach (var record in records)
                    {
                        WriteRecord(record, writer);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores clones, so that later edits to the caller's list do not change the live records.
        /// </summary>
        private void SaveWireTableRecordViewModels(List<IWireTableRecordViewModel> records)
        {
            wireTableRecordViewModels.Clear();
            foreach (var record in records)
            {
                var clonedRecord = record.Clone();
                wireTableRecordViewModels.Add(clonedRecord);
            }
        }

        /// <summary>
        /// Validation is all-or-nothing: one bad record makes the whole result null. A missing or
        /// unreadable file also gives null through the catch. A root with no WireInfo children
        /// gives an empty list.
        /// </summary>
        private List<IWireTableRecordViewModel> LoadWireTable(string wireTableFileName)
        {
            var wireTableRecords = new List<IWireTableRecordViewModel>();
            try
            {
                var doc = new XmlDocument();
                // A null resolver stops the document from fetching external entities or DTDs.
                doc.XmlResolver = null;
                doc.Load(wireTableFileName);
                if (doc.DocumentElement == null)
                {
                    return null;
                }
                XmlNodeList nodes = doc.DocumentElement.SelectNodes("WireInfo");
                if (nodes == null)
                {
                    return null;
                }
                foreach (XmlNode node in nodes)
                {
                    XmlNode outputNode = node.SelectSingleNode("Output");
                    XmlNode inputNode = node.SelectSingleNode("Input");
                    XmlNode delayNode = node.SelectSingleNode("Delay");
                    XmlNode descNode = node.SelectSingleNode("Description");
                    // Every record needs all four child elements. They are found by name, so their
                    // order in the file does not matter.
                    if (outputNode == null || inputNode == null || delayNode == null || descNode == null)
                    {
                        return null;
                    }
                    string outputText = outputNode.InnerText;
                    string inputText = inputNode.InnerText;
                    string desc = descNode.InnerText;
                    string delayStr = delayNode.InnerText;

                    //Reject duplicate input record.
                    if (wireTableRecords.Find(x => x.InputText.Equals(inputText)) != null)
                    {
                        return null;
                    }

                    int delay;
                    if (!Int32.TryParse(delayStr, out delay))
                    {
                        return null;
                    }
                    // For example, "0" passes, "100" passes and "99" fails. A non-numeric delay
                    // already failed the parse above.
                    if (delay != NoDelay)
                    {
                        if ((delay < MinDelay) || (delay > MaxDelay))
                        {
                            return null;
                        }
                    }

                    IWireableElementViewModel input = controllerViewModel.GetWireableElementByToolTipContent(inputText);
                    IWireableElementViewModel output = controllerViewModel.GetWireableElementByToolTipContent(outputText);
                    // Both ends must be existing elements of the same AdType, for example both
                    // analog or both digital.
                    if ( output == null || input == null || !output.AdType.Equals(input.AdType))
                    {
                        return null;
                    }
                    if (input.AdType == AdType.Digital)
                    {
                        // Digital wires between an expansion module and the UPM are refused in
                        // either direction.
                        if (((input.Parent is IExpansionModuleViewModel) && (output.Parent is IUpmViewModel))
                            || ((input.Parent is IUpmViewModel) && (output.Parent is IExpansionModuleViewModel)))
                        {
                            return null;
                        }
                    }
                    var wireTableRecordViewModel = new WireTableRecordViewModel(input, output, delayStr, desc);
                    wireTableRecords.Add(wireTableRecordViewModel);
                }
            }
            catch
            {
                return null;
            }
            return wireTableRecords;
        }

        /// <summary>
        /// Writes the elements in the order Output, Input, Delay, Description, using the same names
        /// that LoadWireTable looks up.
        /// </summary>
        private void WriteRecord(IWireTableRecordViewModel record, XmlTextWriter writer)
        {
            writer.WriteStartElement("WireInfo");
            writer.WriteStartElement("Output");
            writer.WriteString(record.OutputText);
            writer.WriteEndElement();
            writer.WriteStartElement("Input");
            writer.WriteString(record.InputText);
            writer.WriteEndElement();
            writer.WriteStartElement("Delay");
            writer.WriteString(record.Delay);
            writer.WriteEndElement();
            writer.WriteStartElement("Description");
            writer.WriteString(record.Desc);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Saves an empty list, which also overwrites the file and clears the applied wiring.
        /// </summary>
        public void ClearWireTable()
        {
            SaveWireTable(new List<IWireTableRecordViewModel>());
        }

        private void OnSystemReady(object sender, SystemReadyEventArgs e)
        {
            StartDelayProcess();
        }

        /// <summary>
        /// The snapshot is taken before the thread starts, so the first comparison is against the
        /// values at system-ready time. The thread loops until StopDelayProcess aborts it.
        /// </summary>
        private void StartDelayProcess()
        {
            InitPreviousOutputValues();
            delayProcThread = new Thread(delegate(object x)
            {
                delayProcess.BeginDelayProcess();
            });
            delayProcThread.Start();
        }

        /// <summary>
        /// The ContainsKey check is needed because several records can share one output.
        /// </summary>
        private void InitPreviousOutputValues()
        {
            if (controllerViewModel == null)
            {
                return;
            }
            foreach (var wireTableRecord in wireTableRecordViewModels)
            {
                if (!previousOutputValues.ContainsKey(wireTableRecord.Output))
                {
                    previousOutputValues.Add(wireTableRecord.Output, wireTableRecord.Output.Value);
                }
            }
        }

        public void StopDelayProcess()
        {
            if (delayProcThread != null)
            {
                delayProcThread.Abort();
            }
        }

        /// <summary>
        /// Nothing happens before the snapshot exists, with no records, or within 100 ms of the
        /// last pass. For example, calls at 0, 50 and 120 ms do work at 0 and 120 only. Skipped
        /// calls leave the snapshot alone, so changes made in between are still seen on the next
        /// pass.
        /// </summary>
        public void OnUpdateOutputs()
        {
            if (previousOutputValues.Count == 0)
            {
                return;
            }
            if (wireTableRecordViewModels == null || wireTableRecordViewModels.Count == 0)
            {
                return;
            }
            if (DateTime.Now - LastUpdateTime < new TimeSpan(0, 0, 0, 0, IntervalUpdatems))
            {
                return;
            }
            LastUpdateTime = DateTime.Now;
            var wireTableRecords = new List<IWireTableRecordViewModel>();
            foreach (var wireTableRecordViewModel in wireTableRecordViewModels)
            {
                if (IsWiredOutputChanged(wireTableRecordViewModel.Output))
                {
                    // Zero-delay records are batched onto one new thread per pass; each delayed
                    // record gets its own queued action.
                    if (wireTableRecordViewModel.DelayValue == 0)
                    {
                        wireTableRecords.Add(wireTableRecordViewModel);
                    }
                    else
                    {
                        AddDelayAction(wireTableRecordViewModel);
                    }
                }
            }
            if (wireTableRecords.Count != 0)
            {
                Thread thread = new Thread(UpdateInputNoDelay);
                thread.Start(wireTableRecords);
            }
            // The snapshot is refreshed after the scan, so each change is reported once.
            UpdatePreviousOutputValues();
        }

        private void UpdateInputNoDelay(object obj)
        {
            var wireTableRecordViewModels = obj as List<IWireTableRecordViewModel>;
            if (wireTableRecordViewModels == null)
            {
                return;
            }
            foreach (var wireTableRecordViewModel in wireTableRecordViewModels)
            {
                // Reads the output's value at the time of writing, not the value at the time of
                // detection.
                wireTableRecordViewModel.Input.Value = wireTableRecordViewModel.Output.Value;
            }
        }

        private void AddDelayAction(IWireTableRecordViewModel wireTableRecord)
        {
            var dealyAction = new DelayAction();
            dealyAction.ActionCreatedTime = DateTime.Now;
            dealyAction.Delay = wireTableRecord.DelayValue;
            // The value is captured now, so the input later gets the value from the moment of
            // change. For example, output 0→1 with delay 500 sets the input to 1 about 500 ms
            // later, even if the output has changed again.
            dealyAction.OutputValue = wireTableRecord.Output.Value;
            dealyAction.Execute = () =>
            {
                wireTableRecord.Input.Value = dealyAction.OutputValue;
            };
            delayProcess.AddDelayAction(dealyAction);
        }

        private void UpdatePreviousOutputValues()
        {
            if (controllerViewModel == null)
            {
                return;
            }
            // The keys are copied first, so the dictionary is not written while its key collection
            // is being enumerated.
            foreach (var key in previousOutputValues.Keys.ToList())
            {
                previousOutputValues[key] = key.Value;
            }
        }

        private bool IsWiredOutputChanged(IWireableElementViewModel output)
        {
            // A stored null counts as changed only when the current value is non-null.
            if (previousOutputValues[output] == null)
            {
                return output.Value != null;
            }
            return !previousOutputValues[output].Equals(output.Value);
        }
    }
}
