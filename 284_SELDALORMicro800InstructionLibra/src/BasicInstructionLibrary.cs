namespace SELDALOR.Micro800.InstructionLibrary
{
    using System;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;

    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;    

    using SELDALOR.InstructionLibrary.Interop;

    /// <summary>
    /// Represents the basic instruction library.
    /// </summary>
    public class BasicInstructionLibrary : InstructionLibraryBase
    {        
        /// <summary>
        /// Represents the name of the 'Micro800' instruction category.
        /// </summary>
        private static readonly string BitCategoryName;

        /// <summary>
        /// Represents the localized name of the 'Micro800' instruction category.
        /// </summary>
        private static readonly string BitCategoryLocalizedName;

        /// <summary>
        /// Represents the name of the 'Program Control' instruction category.
        /// </summary>
        private static readonly string ProgramControlCategoryName;

        /// <summary>
        /// Represents the localized name of the 'Program Control' instruction category.
        /// </summary>
        private static readonly string ProgramControlCategoryLocalizedName;

        /// <summary>
        /// Represents the name of the 'Basic Elements' instruction category.
        /// </summary>
        private static readonly string BasicElementsCategoryName;

        /// <summary>
        /// Represents the Localized name of the 'Basic Elements' instruction category.
        /// </summary>
        private static readonly string BasicElementsCategoryLocalizedName;

        /// <summary>
        /// Represents the name of the 'Rung/Branch' instruction category.
        /// </summary>
        private static readonly string RungBranchCategoryName;

        /// <summary>
        /// Represents the localized name of the 'Rung/Branch' instruction category.
        /// </summary>
        private static readonly string RungBranchCategoryLocalizedName;

        /// <summary>
        /// Represents the order of instructions part of the basic instruction library.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<string, string>> InstructionOrder;

        /// <summary>
        /// Represents the name of rung instruction.
        /// </summary>
        private const string RungName = "rungs";

        /// <summary>
        /// Represents the name of branch instruction.
        /// </summary>
        public const string BranchName = "branches";

        /// <summary>
        /// Represents the name of variable instruction.
        /// </summary>
        private const string VariableName = "variables";

        /// <summary>
        /// Represents the name of direct contact instruction.
        /// </summary>
        public const string DirectContactName = "direct_contact";

        /// <summary>
        /// Represents the name of reverse contact instruction.
        /// </summary>
        public const string ReverseContactName = "reverse_contact";

        /// <summary>
        /// Represents the name of pulse rising edge contact instruction.
        /// </summary>
        public const string PulseRisingEdgeContactName = "pulse_rising_edge_contact";

        /// <summary>
        /// Represents the name of pulse falling edge contact instruction.
        /// </summary>
        public const string PulseFallingEdgeContactName = "pulse_falling_edge_contact";

        /// <summary>
        /// Represents the name of direct coil instruction.
        /// </summary>
        public const string DirectCoilName = "direct_coil";

        /// <summary>
        /// Represents the name of reverse coil instruction.
        /// </summary>
        public const string ReverseCoilName = "reverse_coil";

        /// <summary>
        /// Represents the name of set coil instruction.
        /// </summary>
        public const string SetCoilName = "set_coil";

        /// <summary>
        /// Represents the name of reset coil instruction.
        /// </summary>
        public const string ResetCoilName = "reset_coil";

        /// <summary>
        /// Represents the name of pulse rising edge coil instruction.
        /// </summary>
        public const string PulseRisingEdgeCoilName = "pulse_rising_edge_coil";

        /// <summary>
        /// Represents the name of pulse falling edge coil instruction.
        /// </summary>
        public const string PulseFallingEdgeCoilName = "pulse_falling_edge_coil";

        /// <summary>
        /// Represents the name of return instruction.
        /// </summary>
        public const string ReturnName = "returns";

        /// <summary>
        /// Represents the name of jump instruction.
        /// </summary>
        public const string JumpName = "jumps";

        /// <summary>
        /// Represents the name of comment instruction.
        /// </summary>
        private const string CommentName = "comments";

        /// <summary>
        /// Represents the name of label instruction.
        /// </summary>
        private const string LabelName = "labels";

        /// <summary>
        /// Represents the name of left power rail instruction.
        /// </summary>
        private const string LeftPowerRailName = "left_power_rails";

        /// <summary>
        /// Represents the name of right power rail instruction.
        /// </summary>
        private const string RightPowerRailName = "right_power_rails";

        /// <summary>
        /// Represents the name of vertical bar instruction.
        /// </summary>
        private const string VerticalBarName = "vertical_bars";

        /// <summary>
        /// Represents the name of instruction blocks.
        /// </summary>
        private const string InstructionBlockName = "blocks";

        /// <summary>
        /// Initializes a new instance of the BasicInstructionLibrary class.
        /// </summary>
        /// <param name="editor">The editor object of the hosted app.</param>
        /// <param name="container">The language container.</param>
        /// <param name="acfStencilManager">The stencil manager.</param>
        public BasicInstructionLibrary(object editor, IAcfLanguageContainer container, IAcfStencilManager acfStencilManager)
            : base(editor, container)
        {
            // A null manager is allowed; GetInstructions then returns no stencil elements.
            this.AcfStencilManager = acfStencilManager;
        }

        /// <summary>
        /// Gets or sets the stencil manager.
        /// </summary>
        private IAcfStencilManager AcfStencilManager { get; set; }

        /// <summary>
        /// Initializes the <see cref="BasicInstructionLibrary" /> class.
        /// </summary>
        static BasicInstructionLibrary()
        {
            // The Bit and Program Control categories are borrowed from real instructions, R_TRIG
            // and RPC, so contacts, coils and jumps sort into those same toolbox groups.
            BitCategoryName = InstructionResourceCategory.GetInstructionEngCategoryName("R_TRIG");
            BitCategoryLocalizedName = InstructionResourceCategory.GetInstructionLocalizedCategoryName("R_TRIG");

            ProgramControlCategoryName = InstructionResourceCategory.GetInstructionEngCategoryName("RPC");
            ProgramControlCategoryLocalizedName = InstructionResourceCategory.GetInstructionLocalizedCategoryName("RPC");

            // The English names come from culture 1033 and serve as stable category keys; the
            // localized ones are for display only.
            BasicElementsCategoryName = SharedResources.ResourceManager.GetString("BasicElementsCategoryName",
                            System.Globalization.CultureInfo.GetCultureInfo(1033));
            BasicElementsCategoryLocalizedName = SharedResources.BasicElementsCategoryName;

            RungBranchCategoryName = SharedResources.ResourceManager.GetString("RungBranchCategoryName",
                            System.Globalization.CultureInfo.GetCultureInfo(1033));
            RungBranchCategoryLocalizedName = SharedResources.RungBranchCategoryName;

            // Insertion order matters: the key list is passed to InstructionOrderComparer as the
            // sort order. The key set also filters which stencil parts become instructions at all.
            InstructionOrder = new Dictionary<string, KeyValuePair<string, string>>()
                                   {
                                       { RungName, new KeyValuePair<string, string>(RungBranchCategoryName, RungBranchCategoryLocalizedName)},
                                       { BranchName, new KeyValuePair<string, string>(RungBranchCategoryName, RungBranchCategoryLocalizedName)},
                                       { VariableName, new KeyValuePair<string, string>(BasicElementsCategoryName, BasicElementsCategoryLocalizedName) },
                                       { DirectContactName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { ReverseContactName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { PulseRisingEdgeContactName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { PulseFallingEdgeContactName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { DirectCoilName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { ReverseCoilName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { SetCoilName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { ResetCoilName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { PulseRisingEdgeCoilName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { PulseFallingEdgeCoilName, new KeyValuePair<string, string>(BitCategoryName, BitCategoryLocalizedName) },
                                       { CommentName, new KeyValuePair<string, string>(BasicElementsCategoryName, BasicElementsCategoryLocalizedName) },
                                       { ReturnName, new KeyValuePair<string, string>(ProgramControlCategoryName, ProgramControlCategoryLocalizedName) },
                                       { JumpName, new KeyValuePair<string, string>(ProgramControlCategoryName, ProgramControlCategoryLocalizedName) },
                                       { LabelName, new KeyValuePair<string, string>(BasicElementsCategoryName, BasicElementsCategoryLocalizedName) },
                                       { LeftPowerRailName, new KeyValuePair<string, string>(BasicElementsCategoryName, BasicElementsCategoryLocalizedName) },
                                       { RightPowerRailName, new KeyValuePair<string, string>(BasicElementsCategoryName, BasicElementsCategoryLocalizedName) },
                                       { VerticalBarName, new KeyValuePair<string, string>(BasicElementsCategoryName, BasicElementsCategoryLocalizedName) },
                                       { InstructionBlockName, new KeyValuePair<string, string>(RungBranchCategoryName, RungBranchCategoryLocalizedName) },
                                    };
        }

        /// <summary>
        /// Gets the instructions from all stencils.
        /// </summary>
        /// <returns>
        /// <see cref="IEnumerable{IInstruction}"/>
        /// </returns>
        public override IEnumerable<IInstruction> GetInstructions()
        {
            var instructions = new List<IInstruction>();
            if (this.AcfStencilManager != null)
            {
                // Only active, named stencils that declare the current language kind contribute
                // elements.
                foreach (IAcfStencil stencil in this.AcfStencilManager.Where(stencil => stencil.Active &&
                                                                                        !string.IsNullOrWhiteSpace(stencil.Name) &&
                                                                                        stencil.Languages != null &&
                                                                                        stencil.Languages.Contains(this.LanguageContainer.Kind)))
                {
                    instructions.AddRange(this.GetInstructions(stencil));
                }
            }

            instructions.ForEach(instruction =>
                {
                    // Keeps the category each instruction already has when its name is not in the
                    // order table.
                    if (!InstructionOrder.ContainsKey(instruction.Name))
                    {
                        return;
                    }

                    // In ContactProgram, the rung keeps its category from
                    // BasicInstruction.Initialize instead of Rung/Branch.
                    if (this.LanguageContainer.Kind == AcfLanguageContainerKind.ContactProgram
                        && instruction.Name.Equals(RungName, StringComparison.Ordinal))
                    {
                        // Special order for Rung in CP            
                        return;
                    }

                    instruction.CategoryName = InstructionOrder[instruction.Name].Key;
                    instruction.CategoryDisplayName = InstructionOrder[instruction.Name].Value;

                });

            // Pinning runs before the sort, so pinned flags are set no matter where an item ends
            // up.
            this.SetPinnedInstruction(instructions);

            // The order is the declaration order of InstructionOrder, so rungs and branches come
            // first.
            instructions.Sort(new InstructionOrderComparer(InstructionOrder.Keys.ToList()));

            return instructions;
        }

        /// <summary>
        /// Set pinned elements for specified language kinds.
        /// </summary>         
        private void SetPinnedInstruction(IEnumerable<IInstruction> instructions)
        {
            foreach (var instruction in instructions)
            {
                // Only LadderDiagram and ContactProgram pin anything; other kinds leave every
                // instruction unpinned.
                switch (this.LanguageContainer.Kind)
                {
                    case AcfLanguageContainerKind.LD:
                        if (string.Equals(instruction.Name, RungName, StringComparison.Ordinal)
                            || string.Equals(instruction.Name, BranchName, StringComparison.Ordinal))
                        {
                            instruction.IsPined = true;
                        }
                        break;

                    case AcfLanguageContainerKind.ContactProgram:
                        if (string.Equals(instruction.Name, VariableName, StringComparison.Ordinal)
                            || string.Equals(instruction.Name, DirectContactName, StringComparison.Ordinal)
                            || string.Equals(instruction.Name, DirectCoilName, StringComparison.Ordinal)
                            || string.Equals(instruction.Name, CommentName, StringComparison.Ordinal))
                        {
                            instruction.IsPined = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the instructions from the given stencil.
        /// </summary>
        /// <param name="stencil">The stencil.</param>
        /// <returns><see cref="IEnumerable{IInstruction}"/></returns>
        private IEnumerable<IInstruction> GetInstructions(IAcfStencil stencil)
        {
            List<IInstruction> instructions = new List<IInstruction>();

            // Repeats the caller's active and name check so this overload also holds when called
            // on its own.
            if (!stencil.Active || string.IsNullOrWhiteSpace(stencil.Name))
            {
                return instructions;
            }

            // The same last-dot suffix as BasicInstruction.Name decides membership, so the two
            // must stay in step. A part without an icon or a help link is skipped.
            instructions.AddRange(from IAcfStencilPart stencilPart in stencil
                                  where stencilPart.Active
                                        && !string.IsNullOrWhiteSpace(stencilPart.Name)
                                        && stencilPart.Icon != null
                                        && stencilPart.HelpLink != null
                                        && InstructionOrder.ContainsKey(stencilPart.HelpLink.Substring(stencilPart.HelpLink.LastIndexOf('.') + 1))
                                  select new BasicInstruction(this.EditorView, stencilPart));
            return instructions;
        }
    }
}
