using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Aam.Monitor;
using ZalveLia.Acf.Fieldbus.Monitor;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Overall monitoring principles:
    /// 1) Stop monitoring -> CTL_MON already idle
    /// 2) Stop monitoring -> CTL_MON not idle -> clear the pipe
    /// 3) Start Monitoring -> stop monitoring, disconnect from Apollo, start monitoring
    /// 4) Disconnect OPC Client (reset) -> stop monitoring
    /// 5) Disconnect Apollo server (Close Project or Stop Download) -> stop monitoring
    /// 6) Exception -> clear the pipe
    /// </summary>
    public class Isa5LockMonitoringSession : AcfOnlineSession, IAcfLockMonitoringSession
    {
        #region Private Variables

        /// <summary>
        /// <c>true</c> if is active, <c>false</c> otherwise.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Guards the lazy creation of the locked-variable collection, so concurrent readers of
        /// LockedVariables never create two collections.
        /// </summary>
        private readonly object _lockVariableInitializationLock = new object();

        private Isa5Resource _resource;
        #endregion

        /// <summary>
        /// Read from the session manager only when the collection is first created, so a
        /// configuration change is not seen until the next initialization.
        /// </summary>
        private bool _fConfigSingleMemberLocking;

        private Isa5OnlineSessionManager _manager;

        #region Properties

        /// <summary>
        /// The DataChange subscription that is used for locking variables.
        /// </summary>
        public Softing.OPCToolbox.Client.DaSubscription DaSubscription { get; set; }

        /// <summary>
        /// The DataChange subscription that is used by the monitoring session
        /// </summary>
        public Isa5MonitoringSubscription MonitoringSubscription { get; set; }

        /// <summary>
        /// The IAcfResource to monitor. 
        /// </summary>
        public IAcfResource Resource
        {
            get
            {
                return _resource;
            }
        }
        #endregion

        /// <summary>
        /// Internal ctor
        /// </summary>
        internal Isa5LockMonitoringSession(Isa5Resource isa5Resource, Isa5OnlineSessionManager manager)
        {
            _resource = isa5Resource;
            _manager = manager;
        }

        #region IAcfMonitoringStatus implementation

        /// <summary>
        /// ISa Monitoring Status.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // The monitoring subscription may not exist yet; the flag is still stored so it
                // reflects the requested state once a subscription is attached.
                if (MonitoringSubscription != null)
                {
                    MonitoringSubscription.IsActive = value;
                }
                _isActive = value;
            }
        }
        #endregion

        private IAcfCollection<IAcfVariableAccess> _lockedVariables;
        public IAcfCollection<IAcfVariableAccess> LockedVariables
        {
            get
            {
                IAcfCollection<IAcfVariableAccess> result;
                lock (_lockVariableInitializationLock)
                {
                    // The first read creates the collection and also captures the single-member
                    // locking setting; later reads return the same instance.
                    result = (_lockedVariables == null) ? InitializeLockVariables() : _lockedVariables;
                }
                return result;
            }
        }

        /// <summary>
        /// Caller must hold the initialization lock, because the field is assigned without a null
        /// check.
        /// </summary>
        private IAcfCollection<IAcfVariableAccess> InitializeLockVariables()
        {
            _fConfigSingleMemberLocking = Isa5OnlineSessionManager.IsSingleMemberLockingActive();
            _lockedVariables = new AcfCollection<IAcfVariableAccess>();
            return _lockedVariables;
        }

        /// <summary>
        /// Converts an OPC path such as "Prog/Fb 1/Var" into the local dotted form "Prog.Fb1.Var".
        /// It removes every space, not just leading or trailing ones.
        /// </summary>
        private static string ConvertLockedVariableNameFromOpcToLocal(string opcVarName)
        {
            string localName = opcVarName.Replace('/', '.');
            localName = localName.Replace(" ", null);
            return localName;
        }

        /// <summary>
        /// Rebuilds the locked-variable set from the names the server reports as locked. An empty
        /// list clears the set, and names that cannot be resolved are logged and skipped. A
        /// non-empty list replaces the set with the names that did resolve, which can leave it
        /// empty, and entries with the same full name are added only once.
        /// </summary>
        internal void UpdateLockedVariables( List<string> lockedVarList)
        {
            // Call to get the Parser.
            IAcfExpressionParser parser = (IAcfExpressionParser)Resource.GetService(typeof(IAcfExpressionParser));

            if (parser != null)          
            {
                Isa5Resource resource =_resource;
                // A read-only session, or one that is not fully connected, leaves the current set
                // untouched rather than clearing it.
                if (resource == null || resource.OnlineBehavior == AcfOnlineBehavior.ReadOnly || 
                     resource.Status == AcfOnlineStatus.NotConnected || resource.Status == AcfOnlineStatus.Connecting ||
                     resource.Status == AcfOnlineStatus.Disconnecting || resource.Status == AcfOnlineStatus.ConnectionFailed)
                {
                    return;
                }

                if (lockedVarList.Count > 0)
                {
                    AcfCollection<IAcfVariableAccess> lockVarCollection = new AcfCollection<IAcfVariableAccess>();
                    IAcfSymbolicElementTable symbolTable = Resource.CreateSymbolicElementTable();

                    // Without a symbol table no name can be resolved, so the method returns before
                    // the existing set is replaced.
                    if(symbolTable == null)
                    {
                        Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.SymbolicElementTableError + Resource));
                        return;
                    }
                    
                    foreach (string lockVarElement in lockedVarList)
                    {
                        // Copied on each iteration because the BOOL workaround below can switch it
                        // on for one variable without affecting the next.
                        bool fConfigSingleMemberLocking = _fConfigSingleMemberLocking;
                        string lockVarName = ConvertLockedVariableNameFromOpcToLocal(lockVarElement);

                        IAcfSymbolicElement symbolicElement = symbolTable.Find<IAcfSymbolicElement>(lockVarName);

                        if (symbolicElement == null)
                        {
                            Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.SymbolicElementNotFound + lockVarName));
                            continue;
                        }
                        else
                        {
                            // -- begin of adding workaround
                            // ZalveLia variable getting locked at Apollo even though it has not been Downloaded. 
                            // PROBABLE CAUSE: ZalveLia being locked in opc server is the same as one name of function blocks.
                            // Therefore this is not working happening because when the variable is searched in opc server, it is finding the 
                            // name of the ZalveLia instance instead of finding the actual variable inside ZalveLia instance
                            // Hence OPC Server lock the variable inside ZalveLia instance instead of the top level ZalveLia instance which is being edited.
                            // Hence ZalveLia cannot be edited.
                            // Solution for this case is only remove until that folder name where the matching string has occurred.

                            int index = lockVarName.LastIndexOf(symbolicElement.Name, StringComparison.OrdinalIgnoreCase);
                            // This cuts the leading path up to the last match of the element name,
                            // ignoring case. For example, "Fb1.Inner.x" with element "Inner"
                            // becomes "Inner.x", so the lock points at the member inside the
                            // instance instead of the enclosing instance.
                            if (index != -1)
                            {
                                lockVarName = lockVarName.Remove(0, index);
                            }
                            // Finding the symboltable from the resource instead of the symbolic element because terminologies are stored
                            // in symbol table and not the symbol element.
                            IAcfSymbolicElementTable symbolTable1 = symbolicElement.CreateSymbolicElementTable();
                            // Check if a workaround is needed. The single-member locking shall only apply to global variables.
                            // I.e. the parameters of function blocks are in fact local variables, not global ones.
                            if (symbolTable1!=null)
                            {
                                // With single-member locking off, a BOOL variable still gets
                                // member-level locking, because BOOL is never a global type here.
                                if (!fConfigSingleMemberLocking)
                                {
                                    // Find out if a variable is global:
                                    IAcfVariable variableOfInterest = symbolTable1.Find<IAcfVariable>(lockVarName);
                                    if (variableOfInterest != null && variableOfInterest.DataType.StandardDataType == AcfStandardDataType.TBOOLEAN)    // workaround : No global BOOL type allowed.
                                    {
                                        fConfigSingleMemberLocking = true;  // local variable, workaround needed.
                                    }
                                }
                                // In single-member mode the trimmed member path is parsed;
                                // otherwise only the element name is parsed, which locks the whole
                                // element.
                                IAcfExpression acfExpression =
                                    fConfigSingleMemberLocking ?
                                        parser.ParseExpression(symbolTable1, lockVarName) :
                                        parser.ParseExpression(symbolTable1, symbolicElement.Name);

                                IAcfVariableAccess variableAccess = acfExpression as IAcfVariableAccess;

                                if (variableAccess != null)
                                {
                                    if (variableAccess.Variable != null)
                                    {
                                        // Obtain global-only variable name from symbolic element.
                                        string globVarName = symbolicElement.Name;
                                        // This strips the variable's full name back to the last
                                        // match of the member path, then parses that again, so
                                        // only the member itself is kept.
                                        if (fConfigSingleMemberLocking)
                                        {
                                            // local variable, workaround needed. Must take only the local member.
                                            index = variableAccess.Variable.FullName.LastIndexOf(lockVarName, StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                globVarName = variableAccess.Variable.FullName.Remove(0, index);
                                            }
                                            var acfExpression2 = parser.ParseExpression(symbolTable1, globVarName);
                                            variableAccess = acfExpression2 as IAcfVariableAccess;
                                        }

                                        if (variableAccess != null)
                                        {
                                            if (variableAccess.Variable != null)
                                            {
                                                // The parent is set to the variable's own parent so
                                                // that the access matches the variable's position in
                                                // the project tree.
                                                variableAccess.Parent = variableAccess.Variable.Parent;
                                                // DiagnosticRetentive become Persistent at the same time
                                                //Check if the variable already exists. If yes, do not add it.
                                                if (lockVarCollection.All(varAccess => !varAccess.Variable.FullName.Equals(variableAccess.Variable.FullName)))
                                                {
                                                    lockVarCollection.Add(variableAccess);
                                                }
                                            }
                                            else
                                            {
                                                Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.VariableNotFoundError + globVarName));
                                            }
                                        }
                                        else
                                        {
                                            Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.VariableAccessCreationError + globVarName));
                                        }
                                    }
                                    else
                                    {
                                        Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.VariableNotFoundError + lockVarName));
                                    }
                                }
                                else
                                {
                                    Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.VariableAccessCreationError + lockVarName));
                                }
                            }
                            else
                            {
                                Isa5OnlineSessionManager.Log(new Exception(Globalization.DeviceManagement.SymbolicElementTableError + symbolicElement));
                            }
                            // -- end of adding workaround
                        }
                    }

                    // Reading LockedVariables here makes sure the collection exists before it is
                    // cleared or filled.
                    if (LockedVariables.Count > 0)
                    {
                        _lockedVariables.Clear();
                    }
                    
                    // The set is replaced only after every name has been processed, so readers
                    // never see a partly built result.
                    _lockedVariables.AddRange(lockVarCollection);
                }
                else
                {
                    // An empty report from the server means nothing is locked any more, so the set
                    // is cleared.
                    if (LockedVariables.Count > 0)
                    {
                        _lockedVariables.Clear();
                    }
                }
            }
        }
    }
}
