namespace SELDALOR.IOFramework.Variable.ViewModel
{
    /// <summary>
    /// Used as view model for variable names bound to GUI
    /// </summary>
    public class VariableViewModel
    {
        /// <summary>
        /// The lable string that displayed one the GUI (i.e. "input 0")
        /// </summary>
        public string Lable { get; set; }

        /// <summary>
        /// Index used to find the variable name, mostly used for compact capable
        /// devices that need extra lookup for udt - special case for comapct logix
        /// </summary>
        public string LableIndex { get; set; }

        /// <summary>
        /// The actual variable name
        /// </summary>
        public string VariableName { get; set; }
    }
}
