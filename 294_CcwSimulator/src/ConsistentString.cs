using System;
using System.IO;

namespace Ccw.Simulator
{
    /// <summary>
    /// ClassLibrary
    /// </summary>
    public static class ConsistentString
    {
        /// <summary>
        /// Attribute Left
        /// </summary>
        public const string AttributeLeft = "Left";

        /// <summary>
        /// Attribute Top
        /// </summary>
        public const string AttributeTop = "Top";

        /// <summary>
        /// Attribute Width
        /// </summary>
        public const string AttributeWidth = "Width";

        /// <summary>
        /// Attribute Height
        /// </summary>
        public const string AttributeHeight = "Height";

        /// <summary>
        /// Attribute Suppertedupms
        /// </summary>
        public const string AttributeSuppertedUPMs = "SuppertedUPMs";

        /// <summary>
        /// Attribute upmView
        /// </summary>
        public const string AttributeUpmView = "UPMView";

        /// <summary>
        /// Attribute switchView
        /// </summary>
        public const string AttributeSwitchView = "SwitchView";

        /// <summary>
        /// Attribute LedView
        /// </summary>
        public const string AttributeLedView = "LEDView";

        /// <summary>
        /// Attribute ExpansionView
        /// </summary>
        public const string AttributeExpansionView = "ExpansionView";

        /// <summary>
        /// Attribute name for the embedded outputs view.
        /// </summary>
        public const string AttributeEmbeddedOutputsView = "EmbeddedOutputsView";

        /// <summary>
        /// Attribute name for the embedded inputs view.
        /// </summary>
        public const string AttributeEmbeddedInputsView = "EmbeddedInputsView";

        /// <summary>
        /// Attribute UpmView Lables
        /// </summary>
        public const string AttributeUpmViewLablesLable = "UPMView/Lables/Lable";

        /// <summary>
        /// Attribute Analog Modules
        /// </summary>
        public const string AttributeAnalogModules = "AnalogModules";

        /// <summary>
        /// Attribute Digital Modules
        /// </summary>
        public const string AttributeDigitalModules = "DigitalModules";

        /// <summary>
        /// Attribute Module
        /// </summary>
        public const string AttributeModule = "Module";

        /// <summary>
        /// Attribute UpmView Lables
        /// </summary>
        public const string AttributeUpmViewLables = "UPMView/Lables";
        
        /// <summary>
        /// Attribute ImageResource
        /// </summary>
        public const string AttributeImageResource = "ImageResource";

        /// <summary>
        /// Attribute End Cap Image Resource
        /// </summary>
        public const string AttributeEndCapImageResource = "EndCapImageResource";
        
        /// <summary>
        /// Attribute SlotsCount
        /// </summary>
        public const string AttributeSlotsCount = "SlotsCount";

        /// <summary>
        /// Attribute SlotWidth
        /// </summary>
        public const string AttributeSlotWidth = "SlotWidth";

        /// <summary>
        /// Attribute EmbeddedPoint
        /// </summary>
        public const string AttributeEmbeddedPoint = "EmbeddedPoint";

        /// <summary>
        /// Attribute PositionLeft
        /// </summary>
        public const string AttributePositionLeft = "PositionLeft";

        /// <summary>
        /// Attribute TextBlock
        /// </summary>
        public const string AttributeTextBlock = "TextBlock";

        /// <summary>
        /// Attribute Tooltip
        /// </summary>
        public const string AttributeTooltip = "Tooltip";

        /// <summary>
        /// Attribute name for the supported modules list.
        /// </summary>
        public const string AttributeSupportedModules = "SupportedModules";
        /// <summary>
        /// AttributeIndex string
        /// </summary>
        public const string AttributeIndex = "Index";

        /// <summary>
        /// AttributeName string
        /// </summary>
        public const string AttributeName = "VariableName";

        /// <summary>
        /// AttributeSlot string
        /// </summary>
        public const string AttributeSlot = "Slot";

        /// <summary>
        /// AttributeMaxValue string
        /// </summary>
        public const string AttributeMaxValue = "MaxAnalogValue";

        /// <summary>
        /// AttributeMinValue string
        /// </summary>
        public const string AttributeMinValue = "MinAnalogValue";

        /// <summary>
        /// ResourceStringFormat
        /// </summary>
        public const string ResourceStringFormat = "Ccw.Simulator.{0}";

        /// <summary>
        /// Upm ViewModel String Format
        /// </summary>
        public const string UpmViewModelStringFormat = "Ccw.Simulator.ViewModel.Upm{0}ViewModel, Micro800Sim";

        /// <summary>
        /// Upm ViewString Format
        /// </summary>
        public const string UpmViewStringFormat = "Ccw.Simulator.Upm{0}, Micro800Sim";

        /// <summary>
        /// Upm ViewName String Format
        /// </summary>
        public const string UpmViewNameStringFormat = "upm{0}";

        /// <summary>
        /// Upm ToolTip String Format
        /// </summary>
        public const string UpmToolTipStringFormat = "Upm{0}ToolTip";

        /// <summary>
        /// Expm ViewModel String Format
        /// </summary>
        public const string ExpmViewModelStringFormat = "Ccw.Simulator.ViewModel.Expm{0}ViewModel, Micro800Sim";

        /// <summary>
        /// Expm ViewString Format
        /// </summary>
        public const string ExpmViewStringFormat = "Ccw.Simulator.Expm{0}, Micro800Sim";

        /// <summary>
        /// Expm ViewName String Format
        /// </summary>
        public const string ExpmViewNameStringFormat = "expm{0}";

        /// <summary>
        /// Expm Tool Tip String Format
        /// </summary>
        public const string ExpmToolTipStringFormat = "Expm{0}ToolTip";

        /// <summary>
        /// Led View String Format
        /// </summary>
        public const string LedViewStringFormat = "Ccw.Simulator.{0}, Micro800Sim";

        /// <summary>
        /// ResourcesFile
        /// </summary>
        public const string ResourcesFile = "Ccw.Simulator.Resources.ResourceTexts";

        /// <summary>
        /// App xaml File path
        /// </summary>
        public const string AppXamlFile = "/Micro800Sim;component/App.xaml";

        /// <summary>
        /// simulator registry key path
        /// </summary>
        public const string SimulatorRegistryKeyPath = @"Software\Fenlevio Automation\Simulator";

        /// <summary>
        /// Registry value names under SimulatorRegistryKeyPath. Each one holds a bool that
        /// RegistryManager reads back by comparing its text with "True".
        /// </summary>
        public const string BlockSwitchModeMessagePropertyName = "BlockSwitchModeMessage";
        public const string KeepInputsPropertyName = "KeepInputs";
        public const string EnableIoInterfacePropertyName = "EnableIoInterface";
        public const string DisplayInTaskbarPropertyName = "DisplayInTaskbarModeMessage";

        /// <summary>
        /// UI language string path in registry
        /// </summary>
        public const string UILanguageKeyPath = @"Software\Fenlevio Automation\CCW\6.0\General";
        /// <summary>
        /// Registry value name that holds the UI language LCID.
        /// </summary>
        public const string UILanguagePropertyName = "UILanguage";

        /// <summary>
        /// Common application data path
        /// </summary>
        public static readonly string CcwDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenlevio\\CCW");

        /// <summary>
        /// This is resolved from resources once, when the class is first used, so a language change
        /// afterwards is not picked up.
        /// </summary>
        public static string ExportWireTableFilter = string.Format("{0}|*.ccwwt", Resources.ResourceTexts.WireTable);

        /// <summary>
        /// Like the other unit strings, this is fixed at first use of the class.
        /// </summary>
        public static string DayUnit = Resources.ResourceTexts.DayUnit;

        public static string HourUnit = Resources.ResourceTexts.HourUnit;

        public static string MinuteUnit = Resources.ResourceTexts.MinuteUnit;

        /// <summary>
        /// Default catalog
        /// </summary>
        public const string ControllerCatalog = "2080-LC50-48QWB";

        /// <summary>
        /// Controller id
        /// </summary>
        public const ushort ControllerId = 7424;

        /// <summary>
        /// Controller xPath template
        /// </summary>
        public const string ControllerXPath = "SimulatorConfig/Controller[@Catalog='{0}']";

        /// <summary>
        /// Run status
        /// </summary>
        public const string RunMode = "Run";

        /// <summary>
        /// Program status
        /// </summary>
        public const string ProgramMode = "Program";

        /// <summary>
        /// Remote mode
        /// </summary>
        public const string RemoteMode = "Remote";

        /// <summary>
        /// Power LED name
        /// </summary>
        public const string Powerled = "POWERLED";

        /// <summary>
        /// Run LED name
        /// </summary>
        public const string Runled = "RUNLED";

        /// <summary>
        /// Fault LED name
        /// </summary>
        public const string Faultled = "FAULTLED";

        /// <summary>
        /// Force LED name
        /// </summary>
        public const string Forceled = "FORCELED";

        /// <summary>
        /// Comm LED name
        /// </summary>
        public const string Commled = "COMMLED";

        /// <summary>
        /// Network LED name
        /// </summary>
        public const string Networkled = "NETWORKLED";

        /// <summary>
        /// Module LED name
        /// </summary>
        public const string Moduleled = "MODULELED";

        /// <summary>
        /// Element name looked up in the view.
        /// </summary>
        public const string OverflowGridName = "OverflowGrid";
        public const string MainPanelBorderName = "MainPanelBorder";

        /// <summary>
        /// Starts with a backslash so it can be appended directly to a folder path.
        /// </summary>
        public const string WireTableFileName = "\\WireTable.ccwwt";
        public const string WireTableNodeName = "WireTable";
        public const string WireInfoNodeName = "WireInfo";
        public const string OutputNodeName = "Output";
        public const string InputNodeName = "Input";
        public const string DelayNodeName = "Delay";
        public const string DescriptionNodeName = "Description";
        /// <summary>
        /// Suffix that forms a plural node name.
        /// </summary>
        public const string ComplexSuffix = "s";

        /// <summary>
        /// Help folder path
        /// </summary>
        public const string HelpFolderPath = "Help";

        /// <summary>
        /// Main file name
        /// </summary>
        public const string MainFileName = "346766.htm";

        /// <summary>
        /// Port Limitation file name
        /// </summary>
        public const string PortLimitationFileName = "354172.htm";

        /// <summary>
        /// Output file name
        /// </summary>
        public const string OutputFileName = "Outputs.xml";

        /// <summary>
        /// Input file name
        /// </summary>
        public const string InputFileName = "Inputs.xml";

        /// <summary>
        /// Xml version
        /// </summary>
        public const string XmlVersion = "1.0";

        /// <summary>
        /// Xml encoding
        /// </summary>
        public const string XmlEncoding = "UTF-8";

        /// <summary>
        /// Node Controller
        /// </summary>
        public const string NodeController = "Micro800Simulator";

        /// <summary>
        /// Node Embedded Outputs
        /// </summary>
        public const string NodeEmOutputs = "EmbeddedOutputs";

        /// <summary>
        /// Node Embedded Output
        /// </summary>
        public const string NodeEmOutput = "EmbeddedOutput";

        /// <summary>
        /// Node Embedded Inputs
        /// </summary>
        public const string NodeEmInputs = "EmbeddedInputs";

        /// <summary>
        /// Node Embedded Input
        /// </summary>
        public const string NodeEmInput = "EmbeddedInput";

        /// <summary>
        /// Node PlugInOutputs
        /// </summary>
        public const string NodePlugInOutputs = "PlugInOutputs";

        /// <summary>
        /// Node PlugInAnalogOutput
        /// </summary>
        public const string NodePlugInAnalogOutput = "PlugInAnalogOutput";

        /// <summary>
        /// Node PlugInDigitalOutput
        /// </summary>
        public const string NodePlugInDigitalOutput = "PlugInDigitalOutput";

        /// <summary>
        /// Node PlugInInputs
        /// </summary>
        public const string NodePlugInInputs = "PlugInInputs";

        /// <summary>
        /// Node PlugInAnalogInput
        /// </summary>
        public const string NodePlugInAnalogInput = "PlugInAnalogInput";

        /// <summary>
        /// Node PlugInDigitalInput
        /// </summary>
        public const string NodePlugInDigitalInput = "PlugInDigitalInput";

        /// <summary>
        /// Node ExpansionOutputs
        /// </summary>
        public const string NodeExpansionOutputs = "ExpansionOutputs";

        /// <summary>
        /// Node ExpansionAnalogOutput
        /// </summary>
        public const string NodeExpansionAnalogOutput = "ExpansionAnalogOutput";

        /// <summary>
        /// Node ExpansionDigitalOutput
        /// </summary>
        public const string NodeExpansionDigitalOutput = "ExpansionDigitalOutput";

        /// <summary>
        /// Node ExpansionInputs
        /// </summary>
        public const string NodeExpansionInputs = "ExpansionInputs";

        /// <summary>
        /// Node ExpansionAnalogInput
        /// </summary>
        public const string NodeExpansionAnalogInput = "ExpansionAnalogInput";

        /// <summary>
        /// Node ExpansionDigitalInput
        /// </summary>
        public const string NodeExpansionDigitalInput = "ExpansionDigitalInput";

        /// <summary>
        /// False string
        /// </summary>
        public const string FalseString = "False";

        /// <summary>
        /// True string
        /// </summary>
        public const string TrueString = "True";

        /// <summary>
        /// ToolTip head
        /// </summary>
        public const string IOToolTipHead = "_IO";

        /// <summary>
        /// IO ToolTip Upm
        /// </summary>
        public const string IOToolTipUpm = "_P{0}";

        /// <summary>
        /// IO ToolTip Expansion
        /// </summary>
        public const string IOToolTipExpansion = "_X{0}";

        /// <summary>
        /// IO ToolTip Digital
        /// </summary>
        public const string IOToolTipDigital = "_D";

        /// <summary>
        /// IO ToolTip Analog
        /// </summary>
        public const string IOToolTipAnalog = "_A";

        /// <summary>
        /// IOToolTip Input
        /// </summary>
        public const string IOToolTipInput = "I_{1}";

        /// <summary>
        /// IO ToolTip Output
        /// </summary>
        public const string IOToolTipOutput = "O_{1}";
    }
}
