/*
 * Configuration view model for StatusIn blocks, offering two status types, 26 and 27. Choosing a
 * type writes it to the block, swaps in the matching definition and clears its input
 * configuration. AssignParameters decodes the stored parameter bytes into the pin count and the
 * per-pin terminal configs.
 */
namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.ModelInterface.Common;
    using global::TORLELIX.SLE.Interfaces;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Class <see cref="StatusInConfigVM"/> is a configured class for StatusIn FBs.
    /// </summary>
    public class StatusInConfigVM : SMFParamsConfigVM
    {
        #region Private members

        private StatusTypeVM selectedType_;
        private readonly ObservableCollection<StatusTypeVM> statusTypes_ = new ObservableCollection<StatusTypeVM>();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusInConfigVM"/> class.
        /// </summary>
        /// <param name="parent">The Function block view model.</param>
        public StatusInConfigVM(FunctionBlockVM parent)
            : base(parent)
        {
            // Only these two type ids are offered; LINQ First on the next line throws
            // InvalidOperationException if the block's type matches neither.
            this.StatusTypes.Add(new StatusTypeVM(26));
            this.StatusTypes.Add(new StatusTypeVM(27));
            // Assigned to the field directly, so construction neither updates the skin nor marks
            // the block dirty.
            selectedType_ = this.StatusTypes.First(t => t.Type == FunctionBlockVm.Type);
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Assigns the parameter values to the function block VM.
        /// </summary>
        protected override void AssignParameters()
        {
            // Done before inputs are assigned: a real type change runs UpdateFunctionSkin, which
            // resets InputsConfigs, and the assignment below must come after that reset.
            SelectedType = this.StatusTypes.First(t => t.Type == FunctionBlockVm.Type);

            List<byte> embeddedInputs, plugInInputs;

            FWMatrixHelper.ConvertStatusInParamsToInputsList(Param0, Param1, Param2, Param3, Param4, out embeddedInputs, out plugInInputs);

            // Pin count is the sum of both lists; for example, 2 embedded inputs and 1 plug-in
            // input give 3 pins.
            FunctionBlockVm.InputPinCount = embeddedInputs.Count + plugInInputs.Count;

            List<byte?> inputs = new List<byte?>();

            // Embedded inputs come first, then plug-in inputs, each shifted by its own offset;
            // this order fixes which pin receives which terminal.
            embeddedInputs.ForEach(instance => inputs.Add((byte)(instance + StatusInSMFParams.SmfInputTerminalOffset)));
            plugInInputs.ForEach(instance => inputs.Add((byte)(instance + StatusInSMFParams.SofInputTerminalOffset)));

            FunctionBlockVm.InputsConfigs = inputs.ToArray();
        }

        /// <summary>
        /// Updates the function skin.
        /// </summary>
        protected virtual void UpdateFunctionSkin()
        {
            // Without SleDataMgr, no definition swap or input reset takes place.
            if (SleDataMgr != null)
            {
                byte functionBlockType;
                // Type 26 selects definition 42 and type 27 selects 43; any other type throws
                // GsrException.
                switch (this.SelectedType.Type)
                {
                    case 26:
                        functionBlockType = 42;
                        break;

                    case 27:
                        functionBlockType = 43;
                        break;

                    default:
                        throw new GsrException(GetType().Name, string.Format("Unknow Status In type: {0}", this.SelectedType.Type));
                }

                IFunctionBlock definition = VMBase.FunctionDefs.GetSMFDefinition(functionBlockType);
                FunctionBlockVm.UpdateDefinition(definition);
                // After the definition changes, every input config is reset to null, using the
                // block's current pin count.
                FunctionBlockVm.InputsConfigs = new byte?[FunctionBlockVm.InputPinCount];
            }
        }
        #endregion

        #region Public methods and properties

        public ObservableCollection<StatusTypeVM> StatusTypes
        {
            get { return statusTypes_; }
        }

        public StatusTypeVM SelectedType
        {
            get { return selectedType_; }
            set
            {
                if (selectedType_ != value)
                {
                    selectedType_ = value;
                    // The type is written to the block before the skin update, and the dirty
                    // notification comes last, after the definition swap.
                    FunctionBlockVm.Type = selectedType_.Type;
                    UpdateFunctionSkin();
                    OnPropertyChangedAndTriggerDirty("SelectedType");
                }
            }
        }
        #endregion
    }
}
