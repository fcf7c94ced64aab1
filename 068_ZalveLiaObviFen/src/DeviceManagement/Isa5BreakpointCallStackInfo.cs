using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Isa5BreakpointCallStackInfo
    /// </summary>
    internal class Isa5BreakpointCallStackInfo
    {
        #region Fields
        /// <summary>
        /// The pou number
        /// </summary>
        private int _pouNumber;
        /// <summary>
        /// The instance name
        /// </summary>
        private string _instanceName = "";
        /// <summary>
        /// The SFC instance name
        /// </summary>
        private string _sfcInstanceName = "";
        /// <summary>
        /// The pou name
        /// </summary>
        private string _pouName = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5BreakpointCallStackInfo"/> class.
        /// </summary>
        /// <param name="debugSession">The debug session.</param>
        /// <param name="pouNumber">The pou number.</param>
        /// <param name="instanceName">Name of the instance.</param>
        /// <param name="sfcInstanceName">Name of the SFC instance.</param>
        public Isa5BreakpointCallStackInfo(Isa5DebugSession debugSession, int pouNumber, string instanceName, string sfcInstanceName)
        {
            _instanceName = instanceName;

            _pouNumber = pouNumber;
            // POU numbers are 1-based indexes into DwlOrder; for example 3 reads DwlOrder[2], and
            // 0 or out-of-range numbers leave the name empty.
            if (_pouNumber > 0 && debugSession != null && _pouNumber - 1 < debugSession.DwlOrder.Count)
            {
                _pouName = debugSession.DwlOrder[pouNumber - 1].ToString();

                Isa5Program pou = debugSession.Resource
                    .CreateSymbolicElementTable().Find<Control.Iec61131.Isa5Program>(_pouName);

                Isa5Function fct = debugSession.Resource
                    .CreateSymbolicElementTable().Find<Control.Iec61131.Isa5Function>(_pouName);
                
                // Programs and functions have no instance here, so their instance name is cleared
                // and only function block levels keep one.
                if (pou != null || fct != null)
                {
                    _instanceName = "";
                }
            }
            _sfcInstanceName = sfcInstanceName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the name of the instance.
        /// </summary>
        /// <value>The name of the instance.</value>
        public string InstanceName
        {
            get { return _instanceName; }
        }
        /// <summary>
        /// Gets the name of the SFC instance.
        /// </summary>
        /// <value>The name of the SFC instance.</value>
        public string SfcInstanceName
        {
            get { return _sfcInstanceName; }
        }
        /// <summary>
        /// Gets the name of the POU.
        /// </summary>
        /// <value>The name of the POU.</value>
        public string PouName
        {
            get { return _pouName; }
        }
        /// <summary>
        /// Gets the POU number.
        /// </summary>
        /// <value>The POU number.</value>
        public int PouNumber
        {
            get { return _pouNumber; }
        }
        #endregion
    }

}
