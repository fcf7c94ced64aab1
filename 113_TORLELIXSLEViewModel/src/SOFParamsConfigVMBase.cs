using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// SOFParamsConfigVMBase
    /// </summary>
    public abstract class SOFParamsConfigVMBase : FBParamsConfigVMBase
    {
        /// <summary>
        /// The default UI item visible.
        /// </summary>
        private const bool DefaultUiItemVisible = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SOFParamsConfigVMBase" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public SOFParamsConfigVMBase(FunctionBlockVM parent)
            : base(parent)
        {
            this.SofParams = new SOFParams();
            // Safety output functions start with two output configurations by default; subclasses
            // may change it.
            this.OutputConfigDefaultCount = 2;
            this.FeedbackInputVisible = DefaultUiItemVisible;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [feedback input visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [feedback input visible]; otherwise, <c>false</c>.
        /// </value>
        public bool FeedbackInputVisible { get; set; }

        /// <summary>
        /// Gets the output config default count.
        /// </summary>
        /// <value>
        /// The output config default count.
        /// </value>
        public int OutputConfigDefaultCount { get; protected set; }

        /// <summary>
        /// Gets or sets the sof params.
        /// </summary>
        /// <value>
        /// The sof params.
        /// </value>
        protected SOFParams SofParams { get; set; }

        /// <summary>
        /// Gets or sets the param2.
        /// </summary>
        /// <value>
        /// The param2.
        /// </value>
        public virtual byte Param2
        {
            get { return this.SofParams.Param2; }
            set
            {
                // Unlike the SMF parameters, these setters only raise change notification and do
                // not mark the data dirty.
                if (this.SofParams.Param2 != value)
                {
                    this.SofParams.Param2 = value;
                    this.OnPropertyChanged("Param2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the param1.
        /// </summary>
        /// <value>
        /// The param1.
        /// </value>
        public virtual byte Param1
        {
            get { return this.SofParams.Param1; }
            set
            {
                if (this.SofParams.Param1 != value)
                {
                    this.SofParams.Param1 = value;
                    this.OnPropertyChanged("Param1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the param0.
        /// </summary>
        /// <value>
        /// The param0.
        /// </value>
        public virtual byte Param0
        {
            get { return this.SofParams.Param0; }
            set
            {
                if (this.SofParams.Param0 != value)
                {
                    this.SofParams.Param0 = value;
                    this.OnPropertyChanged("Param0");
                }
            }
        }

        /// <summary>
        /// Collects the parameters.
        /// </summary>
        protected virtual void CollectParameters()
        { }

        /// <summary>Gets the config data.</summary>
        /// <returns>config data</returns>
        public override SafetyParams GetConfigData()
        {
            // Lets subclasses pack their own fields into the parameters before the type is stamped
            // and the object returned.
            this.CollectParameters();
            this.SofParams.Type = this.FunctionBlockVm.Type;
            return this.SofParams;
        }

        /// <summary>Sets the config data.</summary>
        /// <param name="safetyParams">The safety params.</param>
        public override void SetConfigData(SafetyParams safetyParams)
        {
            // Parameters of any other type are ignored and nothing is changed.
            var sofParams = safetyParams as SOFParams;
            if (sofParams != null)
            {
                this.FunctionBlockVm.Type = sofParams.Type;
                this.Param2 = sofParams.Param2;
                this.Param1 = sofParams.Param1;
                this.Param0 = sofParams.Param0;
                // Runs after all three params are set, so subclasses can derive their fields from
                // complete values.
                this.AssignParameters();
            }
        }

        /// <summary>
        /// Updates the arguments.
        /// </summary>
        /// <param name="newArguments">The new arguments.</param>
        public override void UpdateArguments(string newArguments)
        {
            // Only the first boolean is used; empty or no result shows the feedback input by
            // default.
            var result = ConvertUtil.ConvertStringToBools(newArguments, true);
            if (result.Count > 0)
            {
                this.FeedbackInputVisible = result[0];
            }
            else
            {
                this.FeedbackInputVisible = DefaultUiItemVisible;
            }
        }

        /// <summary>
        /// Assigns the parameters.
        /// </summary>
        protected virtual void AssignParameters()
        { }
    }
}
