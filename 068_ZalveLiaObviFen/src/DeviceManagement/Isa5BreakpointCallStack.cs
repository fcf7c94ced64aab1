using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Isa5BreakpointCallStack
    /// </summary>
    internal class Isa5BreakpointCallStack
    {
        #region Constants
        /// <summary>
        /// Each stack level takes five comma-separated fields: POU number, POU name, instance name,
        /// SFC instance name and one more that is not read.
        /// </summary>
        private const int NB_STACK_FIELDS = 5;
        #endregion

        #region Fields
        /// <summary>
        /// The isa5 breakpoint call stack infos
        /// </summary>
        private readonly List<Isa5BreakpointCallStackInfo> _isa5BreakpointCallStackInfos;
        /// <summary>
        /// The current break point info not present in the BREAK_STACK_REQUEST
        /// </summary>
        private Isa5BreakpointCallStackInfo _currentBreakPointInfo;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5BreakpointCallStack"/> class.
        /// </summary>
        public Isa5BreakpointCallStack()
        {
            _isa5BreakpointCallStackInfos = new List<Isa5BreakpointCallStackInfo>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Clears the stack.
        /// </summary>
        public void ClearStack()
        {
            _currentBreakPointInfo = null;
            _isa5BreakpointCallStackInfos.Clear();
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Creates the stack.
        /// </summary>
        /// <param name="debugSession">The debug session.</param>
        /// <param name="stackString">The stack string information.</param>
        public void CreateStack(Isa5DebugSession debugSession, string stackString)
        {
            // Old entries and the current breakpoint are dropped first so a new stack string never
            // mixes with the last one.
            ClearStack();
            FillStack(debugSession, stackString);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Fill stack linked with stack information string received.
        /// </summary>
        /// <param name="debugSession">The debug session.</param>
        /// <param name="stackString">The stack information string.</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void FillStack(Isa5DebugSession debugSession, string stackString)
        {
            if (string.IsNullOrEmpty(stackString))
            {
                return;
            }

            try
            {
                // RemoveEmptyEntries shifts every field after an empty one; a trailing partial
                // group is dropped by the integer division, for example 12 fields give 2 levels.
                string[] fields = stackString.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                int nbStacks = fields.Length / NB_STACK_FIELDS;

                for (int index = 0; index < nbStacks; index ++)
                {
                    int pouNumber = 0;
                    string requestValue = "";
                    string pouName = "";
                    string instanceName = "";
                    string sfcInstanceName = "";

                    string strPouNumber = fields[index * NB_STACK_FIELDS];
                    // Each field is "key=value"; only the part after "=" is kept, and a missing or
                    // malformed value leaves POU number 0.
                    GetValue(strPouNumber, out requestValue);
                    if (!string.IsNullOrEmpty(requestValue))
                    {
                        int.TryParse(requestValue, out pouNumber);
                    }

                    string pouNameField = fields[1 + (index * NB_STACK_FIELDS)];
                    // The POU name read here is not passed on; the info derives its name from the
                    // POU number instead.
                    GetValue(pouNameField, out pouName);

                    string instanceNameField = fields[2 + (index * NB_STACK_FIELDS)];
                    GetValue(instanceNameField, out instanceName);

                    string sfcInstanceNameField = fields[3 + (index * NB_STACK_FIELDS)];
                    GetValue(sfcInstanceNameField, out sfcInstanceName);

                    Isa5BreakpointCallStackInfo isa5BreakpointCallStackInfo = new Isa5BreakpointCallStackInfo(debugSession, pouNumber, instanceName, sfcInstanceName);
                    _isa5BreakpointCallStackInfos.Add(isa5BreakpointCallStackInfo);
                }
            }
            catch (System.Exception exception)
            {
                Isa5OnlineSessionManager.Log(exception);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the current break point information.
        /// </summary>
        /// <param name="debugSession">The debug session.</param>
        /// <param name="pouNumber">The pou number.</param>
        /// <param name="instanceName">Name of the instance.</param>
        public void AddCurrentBreakPointInfo(Isa5DebugSession debugSession, int pouNumber, string instanceName)
        {
            _currentBreakPointInfo = new Isa5BreakpointCallStackInfo(debugSession, pouNumber, instanceName, "");
        }

        /// <summary>
        /// Gets the stack infos.
        /// </summary>
        /// <value>The stack infos.</value>
        public List<Isa5BreakpointCallStackInfo> StackInfos
        {
            get
            {
                return _isa5BreakpointCallStackInfos;
            }
        }

        /// <summary>
        /// Try to find instance name in stack level matching with a type.
        /// </summary>
        /// <param name="debugSession">The debug session.</param>
        /// <param name="typeSymbolicElement">The type symbolic element.</param>
        /// <returns>The possible instance name or empty string if not found</returns>
        public string RetrieveIActTypeElementInstanceName(Isa5DebugSession debugSession, IAcfSymbolicElement typeSymbolicElement)
        {
            // The current breakpoint is checked first, then stack levels from the last one added
            // back to the first, returning the first match.
            string breakPointElementInstanceName = "";

            if (_currentBreakPointInfo != null)
            {
                breakPointElementInstanceName = GetInstanceName(debugSession, _currentBreakPointInfo, typeSymbolicElement);
                if (!string.IsNullOrEmpty(breakPointElementInstanceName))
                {
                    return breakPointElementInstanceName;
                }                
            }

            for (int index = _isa5BreakpointCallStackInfos.Count - 1; index >= 0; index--)
            {
                breakPointElementInstanceName = GetInstanceName(debugSession, _isa5BreakpointCallStackInfos[index], typeSymbolicElement);
                if (!string.IsNullOrEmpty(breakPointElementInstanceName))
                {
                    return breakPointElementInstanceName;
                }
            }

            return breakPointElementInstanceName;
        }
        #endregion
        #region Private Methods
        private static void GetValue(string valueString, out string requestValue)
        {
            requestValue = "";
            if (!string.IsNullOrEmpty(valueString))
            {
                // A value that itself holds "=" splits into more than two parts and is read as
                // empty.
                string[] fields = valueString.Split('=');
                if (fields.Length == 2)
                {
                    requestValue = fields[1];
                }
            }
        }
        /// <summary>
        /// Gets the name of the instance.
        /// </summary>
        /// <param name="debugSession">The debug session.</param>
        /// <param name="isa5BreakpointCallStackInfo">The stack information.</param>
        /// <param name="typeSymbolicElement">The type symbolic element.</param>
        /// <returns>the possible instance name or empty string</returns>
        private static string GetInstanceName(Isa5DebugSession debugSession, Isa5BreakpointCallStackInfo isa5BreakpointCallStackInfo, IAcfSymbolicElement typeSymbolicElement)
        {
            string breakPointElementInstanceName = "";
            
            IAcfSymbolicElement stackInfoSymbolicElement = debugSession.Resource
                .CreateSymbolicElementTable().Find<IAcfSymbolicElement>(isa5BreakpointCallStackInfo.PouName);
            // Matches when the level's POU resolves to the same symbol as the given type; the
            // instance name wins, otherwise the POU name is returned.
            if (stackInfoSymbolicElement != null && stackInfoSymbolicElement.Equals(typeSymbolicElement))
            {
                if (!string.IsNullOrEmpty(isa5BreakpointCallStackInfo.InstanceName))
                {
                    breakPointElementInstanceName = isa5BreakpointCallStackInfo.InstanceName;
                }
                else
                {
                    breakPointElementInstanceName = isa5BreakpointCallStackInfo.PouName;
                }
            }
            return breakPointElementInstanceName;
        }
        #endregion
    }
}
