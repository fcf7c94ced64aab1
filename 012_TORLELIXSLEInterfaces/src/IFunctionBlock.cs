using System;
using System.Collections.Generic;
using System.Drawing;


namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Function Block
    /// </summary>
    public interface IFunctionBlock
    {
        /// <summary>
        /// CategoryId is a GUID
        /// </summary>
        Guid CategoryId { get; }
        /// <summary>
        /// Firmware Type represents the block type on device matches the following FW type enums
        /// SafetyFuncFirmwareType/SafetyFuncFirmwareType_LLA/SafetyFuncFirmwareType_LLB/SafetyFuncFirmwareType_SOF
        /// </summary>
        byte FirmwareType { get; set; }

        /// <summary>
        /// Alternative FW types for this FB (mostly used for Manual Muting block
        /// </summary>
        byte[] AlternativeFirmwareTypes { get; set; }

        /// <summary>
        /// Block type is combination of group/lane and firmware Type
        /// </summary>
        byte UniqueId { get; set; }

        /// <summary>
        /// Does the function block needs to be shown in "Toolbox" UI.
        /// Example: LLA-31 function block should not be shown in any view.
        /// </summary>
        bool ShowInToolbox { get; set; }

        /// <summary>
        /// Default instance Name Prefix, actual instance name of this function 
        /// will now be generated dynamically to avoid duplicates. In future we can expose via UI to customize this prefix.
        /// </summary>
        string DefaultAliasPrefix { get; set; }

        /// <summary>
        /// This can be used to avoid manual connections between function block UI's to avoid unwanted errors 
        /// example: normal SMF cannot be connected to SMF-31. but from file import we still allow these connections.
        /// </summary>
        bool AllowManualConnect { get; set; }

        /// <summary>
        /// Function Block Category
        /// </summary>
        FunctionBlockCategory Category { get; set; }

        /// <summary>
        /// used to track how many function block instances we have to maintain in GSR application
        /// not on device logic
        /// </summary>
        byte FunctionTargetCount { get; set; }

        /// <summary>
        /// Represents Fixed Number of Inputs for this function block. In future we can add more settings based on this.
        /// </summary>
        InputsType InputsType { get; set; }

        /// <summary>
        /// Internally would use this string as key to override Function Block Title.
        /// example: LightcurtainNormalInput1Alias
        /// </summary>
        string ResourceId { get; set; }

        /// <summary>
        /// name of the function displayed in the view/tool box
        /// </summary>
        string DisplayedName { get; }

        /// <summary>
        /// Internally would use this string as key to override Function Block Short Title.
        /// example: LightcurtainNormalInput1AliasSName
        /// </summary>
        string ShortNameResourceId { get; set; }

        /// <summary>
        /// Displayed short name of the function
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Internally would use this string as key to override Function Block Category Name.
        /// example: LightcurtainCatName
        /// </summary>
        string CategoryResourceId { get; set; }

        /// <summary>
        /// The category displayed on the Category Expander
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// file shows the thumbnail icon in the tool box
        /// </summary>
        string ThumbnailsIconFileName { get; set; }

        /// <summary>
        /// file show the SLD type in the diagram diagram
        /// </summary>
        string FunctionIconFileName { get; set; }

        /// <summary>
        /// bitmap object for the above filename parameter
        /// </summary>
        Bitmap ThumbnailsIcon { get; }

        /// <summary>
        /// bitmap object for the above filename parameter
        /// </summary>
        Bitmap FunctionIcon { get; }

        /// <summary>
        /// This FB could be used in any logic lane
        /// </summary>
        SafetyFunctionLane GroupTag { get; set; }

        /// <summary>
        /// Copied as is into ToolboxItemData and serialized under the "F1String" key.
        /// </summary>
        string F1String { get; set; }

        /// <summary>
        /// Clone this function block.
        /// </summary>
        /// <returns></returns>
        IFunctionBlock Clone();

        /// <summary>
        /// No of pins towards left side
        /// </summary>
        int InputCount { get; set; }
        /// <summary>
        /// Same count as the number of display pins but stores the enums as string.
        /// These are the terminals terminal types which are allowed be assigned to smf and should show in toolbox
        /// </summary>
        string InputTerminalTypes { get; set; }
        /// <summary>
        /// List of input pin's labels
        /// </summary>
        string InputPinLabels { get; set; }
        /// <summary>
        /// List of output pin's labels
        /// </summary>
        string OutputPinLabels { get; set; }
        /// <summary>
        /// This property is used to determine what kind of PT selection should 
        /// be shown in DiagnosticsTerminalViewModel based upon the terminal this is
        /// assiged to. Create enum to represent each type of selection 
        /// 1. No Selection Allowed at all, and Self Test checkbox should be 
        /// hidden in DiagnosticsTerminalViewModel.
        /// 2. PTx Only, or OT1 Only Based Selection.
        /// 3. Manual Selection based on the one of the above defined structures. 
        /// In FB Structure for Muting/Feedback/single wire, this property should 
        /// be set to None
        /// </summary>
        PulseTestingType PulseTestingTypes { get; set; }

        /// <summary>
        /// Each SMF should have a PulseTestingType property which allows 
        /// it to determine what type of PulseTesting is allowed (e.g. PTX/OT1/Both),
        /// which may vary per Function Block.  Additionally, Alternative Firmwares 
        /// of a Function Block may also contain different types of PT restrictions, 
        /// and must allow for different PT restrictions in the system.
        /// </summary>
        PulseTestingType DefaultPulseTestingType { get; set; }

        /// <summary>
        /// No of pins towards right side
        /// </summary>
        int OutputCount { get; set; }

        /// <summary>
        /// External UI dll path and typename of params config view
        /// </summary>
        string ParamsEditorDesc { get; }
        /// <summary>
        /// External viewmodel to be resolved
        /// </summary>
        string ViewModelDesc { get; }
        /// <summary>
        /// arguments to construct viewmodel
        /// </summary>
        string ViewModelArguments { get; }

        /// <summary>
        /// Make a copy of function blocks from FB Binding FB List
        /// </summary>
        /// <returns>List of function blocks</returns>
        List<IFunctionBlock> BindingFunctionBlocks { get; }

        /// <summary>
        /// Function block Muting type applicable for Muting function blocks
        /// </summary>
        MuteType? MutingType { get; set; }

        /// <summary>
        /// Function block Override options
        /// </summary>
        OverrideOptions? OverrideStatus { get; set; }

        /// <summary>
        /// Functionality property with mask regarding the FB functionality
        /// </summary>
        FBFunctionality Functionality { get; set; }
    }
}
