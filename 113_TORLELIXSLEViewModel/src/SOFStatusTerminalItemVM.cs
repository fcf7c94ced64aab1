namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.Logger;
    using global::TORLELIX.ModelInterface.Common;

    /// <summary>
    /// SOF Status ViewModel
    /// </summary>
    public sealed class SOFStatusTerminalItemVM : TerminalItemVM
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The Parent view model</param>
        public SOFStatusTerminalItemVM(VMBase parent)
            : base(parent)
        {
            this.Available = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// 1)If the SLE has 2 SOFB modules , the assigned count is the number of assigned SOFBigStat from 2 SOFB modules.
        /// 2)If there is only one SOFB module, the assigned count is the number of assigned SMF status.
        /// </summary>
        public override int AssignedCount
        {
            get { return assignedCount_; }
            protected set
            {
                // Rejects negative counts with an exception instead of clamping to zero.
                if (value < 0)
                {
                    string msg = string.Format("The AssignedCount can't be less than 0. Source:{0}, Number:{1}", Source, Number);
                    throw new GsrException(typeof(SOFStatusTerminalItemVM).Name, msg);
                }

                assignedCount_ = value;
            }
        }

        /// <summary>
        /// Gets the display string of the terminal.
        /// </summary>
        public override string DisplayString
        {
            get
            {
                // Number is 0-based; the display is 1-based and two digits, so Number 8 shows as
                // "09".
                return string.Format("{0:D2}", Number + 1);
            }
        }

        #endregion
    }
}
