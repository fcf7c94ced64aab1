using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Grammars.CsvParser;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represent a resource monitoring symbols manager for Isa 5.
    /// </summary>
    public class Isa5ResourceMonitoringManager : AcfElement, IIsa5ResourceMonitoringManager
    {
        /// <summary>
        /// Represents a statement language container tracers set for Isa 5.
        /// </summary>
        private abstract class Isa5StatementLanguageContainerTracers
        {
            /// <summary>
            /// Get the pou calls of a statement language container.
            /// </summary>
            /// <param name="statementLanguageContainer">Statement language container</param>
            /// <returns></returns>
            public abstract IEnumerable<IAcfPouCall> GetPouCalls(IAcfStatementLanguageContainer statementLanguageContainer);

            /// <summary>
            /// Get the function block calls of a statement language container.
            /// </summary>
            /// <param name="statementLanguageContainer"></param>
            /// <returns></returns>
            public virtual IEnumerable<IAcfPouCall> GetFunctionBlockCalls(IAcfStatementLanguageContainer statementLanguageContainer)
            {
                // Procedures and classes are treated like function blocks: any call to them may
                // need an instance variable.
                var pouCalls = GetPouCalls(statementLanguageContainer);
                return pouCalls.Where(pouCall => pouCall.CalledPou != null
                    && (pouCall.CalledPou.Kind == AcfPouKind.FunctionBlock || pouCall.CalledPou.Kind == AcfPouKind.Procedure || pouCall.CalledPou.Kind == AcfPouKind.Class));
            }

            /// <summary>
            /// Get the first output arguments.
            /// </summary>
            /// <param name="statementLanguageContainer"></param>
            /// <returns></returns>
            public virtual IEnumerable<IAcfArgument> GetFirstOutputArguments(IAcfStatementLanguageContainer statementLanguageContainer)
            {
                var pouCalls = GetPouCalls(statementLanguageContainer);
                foreach (IAcfPouCall pouCall in pouCalls)
                {
                    if (pouCall.CalledPou != null)
                    {
                        // Only the first output of each call is returned, so at most one
                        // monitoring variable is created per call.
                        var outputArgument = pouCall.Arguments.FirstOrDefault(arg => arg.IsOutput);
                        if (outputArgument != null)
                        {
                            yield return outputArgument;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Represents a LD statements container tracers set for Isa 5.
        /// </summary>
        private class Isa5StatementLdContainerTracers : Isa5StatementLanguageContainerTracers
        {
            #region Public methods

            /// <summary>
            /// Gets the pou call statements of a LD statement language container.
            /// </summary>
            /// <param name="statementLanguageContainer">Statement language container</param>
            /// <returns></returns>
            public override IEnumerable<IAcfPouCall> GetPouCalls(IAcfStatementLanguageContainer statementLanguageContainer)
            {
                var statements = GetStatements(statementLanguageContainer);
                return statements.Where(expression => expression is IAcfPouCall).Select(expression => (IAcfPouCall)expression);
            }
            
            #endregion

            #region Private methods
            
            /// <summary>
            /// Gets the sub branches of a LD box element.
            /// </summary>
            /// <param name="subBranchesProvider">Control body element</param>
            /// <returns></returns>
            private IEnumerable<IAcfExpression> GetSubBranches(IAcfSubBranchCollectionProvider subBranchesProvider)
            {
                // The lock is held across yield, so it stays taken while the caller iterates.
                // Stopping iteration early releases it only on dispose.
                lock (subBranchesProvider.SubBranches.SyncRoot)
                {
                    foreach (var subBranch in subBranchesProvider.SubBranches)
                    {
                        yield return subBranch;
                        // A sub-branch is yielded before its own statements and nested
                        // sub-branches, giving a pre-order walk of the ladder tree.
                        foreach (var expression in GetStatements(subBranch))
                        {
                            yield return expression;
                        }
                        if (subBranch is IAcfSubBranchCollectionProvider)
                        {
                            foreach (var expression in GetSubBranches((IAcfSubBranchCollectionProvider)subBranch))
                            {
                                yield return expression;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Gets the statement of a LD language container.
            /// </summary>
            /// <param name="statementsProvider">Control container</param>
            /// <returns></returns>
            private IEnumerable<IAcfExpression> GetStatements(IAcfExpressionCollectionProvider statementsProvider)
            {
                // Same pre-order walk: each expression comes before its nested statements, and
                // then its sub-branches.
                lock (statementsProvider.Statements.SyncRoot)
                {
                    foreach (var expression in statementsProvider.Statements)
                    {
                        yield return expression;
                        if (expression is IAcfExpressionCollectionProvider)
                        {
                            foreach (var expression2 in GetStatements((IAcfExpressionCollectionProvider)expression))
                            {
                                yield return expression2;
                            }
                        }
                        if (expression is IAcfSubBranchCollectionProvider)
                        {
                            foreach (var subBranch in GetSubBranches((IAcfSubBranchCollectionProvider)expression))
                            {
                                yield return subBranch;
                            }
                        }
                    }
                }
            }
            
            #endregion
        }

        /// <summary>
        /// Represents a FBD statement language containers tracers for Isa 5.
        /// </summary>
        private class Isa5StatementFbdContainerTracers : Isa5StatementLanguageContainerTracers
        {
            #region Public methods
            
            /// <summary>
            /// Get the pou calls of a FBD statement language container.
            /// </summary>
            /// <param name="statementLanguageContainer"></param>
            /// <returns></returns>
            public override IEnumerable<IAcfPouCall> GetPouCalls(IAcfStatementLanguageContainer statementLanguageContainer)
            {
                IEnumerable<IAcfPouCall> statements;
                lock (statementLanguageContainer.Statements.SyncRoot)
                { 
                    // Where is deferred, so the lock covers only building the query. The
                    // statements are read after the lock is released.
                    statements = statementLanguageContainer.Statements.Where(statement => statement is IAcfPouCall).Select(statement => (IAcfPouCall)statement);
                }
                return statements;
            }
            
            #endregion
        }

        /// <summary>
        /// Represents a pou containing monitoring data for Isa 5.
        /// </summary>
        private abstract class Isa5PouMonitoring
        {
            /// <summary>
            /// Gets the pou containing monitoring data.
            /// </summary>
            public IIsa5Pou Pou { get; private set; }
            
            /// <summary>
            /// Gets the function block instances.
            /// </summary>
            public List<KeyValuePair<IAcfPouCall, IAcfVariable>> FunctionBlockInstances { get; private set; }
            
            /// <summary>
            /// Gets the monitoring variables.
            /// </summary>
            public List<KeyValuePair<IAcfArgument, IAcfVariable>> Variables { get; private set; }
            
            /// <summary>
            /// Contains the function block instances that are assigned by this backup instance.
            /// Must be cleared when it is unassigned.
            /// </summary>
            private readonly List<IAcfPouCall> _assignedFunctionBlockCalls;

            /// <summary>
            /// Contains the arguments that are assigned by this back up instance.
            /// </summary>
            private readonly Dictionary<IAcfArgument, string> _assignedArguments = new Dictionary<IAcfArgument, string>();
            
            /// <summary>
            /// Has the pou body document locked to assign monitoring variables references on function block instances.
            /// </summary>
            protected KeyValuePair<Isa5PouBodyDocument, object> _lockOwnedByFunctionBlockInstancesAssignation;

            /// <summary>
            /// Has the pou body document locked to assign monitoring variables references on output arguments.
            /// </summary>
            protected KeyValuePair<Isa5PouBodyDocument, object> _lockOwnedByMonitoringVariablesAssignation;

            /// <summary>
            /// Stacks the browsing path of output arguments - dont browse twice same argument recursively.
            /// </summary>
            private readonly Stack<IAcfArgument> _browsingOutputArguments;
            
            /// <summary>
            /// Initializes a new instance of the Isa5PouMonitoring class.
            /// </summary>
            /// <param name="pou">Control pou containing monitoring data</param>
            protected Isa5PouMonitoring(IAcfPou pou)
            {
                // Only IIsa5Pou pous can be monitored. Any other IAcfPou fails fast here.
                if (!(pou is IIsa5Pou))
                {
                    throw new ArgumentException("The specified pou cannot be monitored.");
                }

                Pou = (IIsa5Pou)pou;
                FunctionBlockInstances = new List<KeyValuePair<IAcfPouCall, IAcfVariable>>();
                Variables = new List<KeyValuePair<IAcfArgument, IAcfVariable>>();
                _assignedFunctionBlockCalls = new List<IAcfPouCall>();
                _assignedArguments = new Dictionary<IAcfArgument, string>();
                _browsingOutputArguments = new Stack<IAcfArgument>();
            }

            /// <summary>
            /// Gets the statement language container tracers.
            /// </summary>
            protected abstract Isa5StatementLanguageContainerTracers Tracers { get; }

            /// <summary>
            /// Create a function block instance variable for this pou.
            /// </summary>
            /// <param name="pouCall"></param>
            /// <returns></returns>
            protected abstract IAcfVariable CreateFunctionBlockInstance(IIsa5PouCall pouCall);
            
            /// <summary>
            /// Gets if the specified output argument needs a variable to be monitored,
            /// knowing that the statements will have this argument in a command printing.
            /// </summary>
            /// <param name="outputArgument">Control output argument</param>
            /// <returns></returns>
            protected abstract bool IsMonitoringVariableRequired(IAcfArgument outputArgument);

            /// <summary>
            /// Creates a monitoring variable for this pou.
            /// </summary>
            /// <param name="argument">Control argument</param>
            /// <returns></returns>
            protected abstract IAcfVariable CreateMonitoringVariable(IAcfArgument argument);
            
            /// <summary>
            /// Creates the function block instances of the unnamed function block calls.
            /// </summary>
            /// <returns></returns>
            public virtual void CreateFunctionBlockInstances()
            {
                var comparer = new Isa5VariableEqualityComparer();
                foreach (IIsa5PouCall pouCall in Tracers.GetFunctionBlockCalls(StatementLanguageContainer))
                {
                    if (string.IsNullOrEmpty(pouCall.InstanceName))
                    {
                        var variable = CreateFunctionBlockInstance(pouCall);
                        // Two calls can produce equal variables, for example the same type with
                        // the same box number. The variable is added to the pou only once, but
                        // every call gets its own entry so the assign step can find it.
                        var isSameVariableExists = FunctionBlockInstances.Select(kv => kv.Value).Contains(variable, comparer);
							
                        if (!isSameVariableExists)
                        {
                            Pou.Variables.Add(variable);
                        }

                        FunctionBlockInstances.Add(new KeyValuePair<IAcfPouCall, IAcfVariable>(pouCall, variable));
                    }
                }
            }

            /// <summary>
            /// Creates a function block instance accessible in the specified pou and for specified function block.
            /// </summary>
            /// <param name="pou"></param>
            /// <param name="functionBlock"></param>
            /// <returns></returns>
            public virtual IAcfVariable CreateFunctionBlockInstance(Isa5Pou pou, Isa5Pou functionBlock)
            {
                // if pou does not have any implementation then no need to create any function block instance
                if (!pou.LangageContainers.Any() || string.IsNullOrEmpty(functionBlock.Name))
                {
                    return null;
                }

                IAcfVariable variable = null;
                var comparer = new Isa5VariableEqualityComparer();
                foreach (IIsa5PouCall pouCall in Tracers.GetFunctionBlockCalls(StatementLanguageContainer))
                {
                    // the function has always one instance
                    if (string.IsNullOrEmpty(pouCall.InstanceName) && functionBlock.Name.Equals(pouCall.CalledPou.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        variable = CreateFunctionBlockInstance(pouCall);
                        var isSameVariableExists = FunctionBlockInstances.Select(kv => kv.Value).Contains(variable, comparer);

                        if (!isSameVariableExists)
                        {
                            Pou.Variables.Add(variable);
                        }

                        FunctionBlockInstances.Add(new KeyValuePair<IAcfPouCall, IAcfVariable>(pouCall, variable));
                        break;
                    }
                }
                return variable;
            }
            
            /// <summary>
            /// Creates the monitoring variables of the output arguments.
            /// </summary>
            /// <returns></returns>
            public virtual void CreateMonitoringVariables()
            {
                var comparer = new Isa5VariableEqualityComparer();
                foreach (IAcfArgument argument in Tracers.GetFirstOutputArguments(StatementLanguageContainer))
                {
                    if (IsMonitoringVariableRequired(argument))
                    {
                        var variable = CreateMonitoringVariable(argument);
                        // Equal variables are skipped. In FBD every name starts with __MO_ plus
                        // the box number, so a box with two outputs gets only one variable.
                        if (Variables.Count(p => comparer.Equals(p.Value, variable)) <= 0)
                        {
                            Pou.Variables.Add(variable);
                            Variables.Add(new KeyValuePair<IAcfArgument, IAcfVariable>(argument, variable));
                        }
                    }
                }
            }

            /// <summary>
            /// Assigns the function block call to their relative instance variables.
            /// </summary>
            public virtual void AssignFunctionBlockInstances()
            {
                // The document lock is held from assignment until UnAssignFunctionBlockInstances,
                // so the rewired calls are not edited while monitoring runs.
                _lockOwnedByFunctionBlockInstancesAssignation = CreatePouBodyDocumentLock();

                var pouCalls = new Queue<IAcfPouCall>(Tracers.GetFunctionBlockCalls(StatementLanguageContainer));
                while (pouCalls.Any())
                {
                    var pouCall = pouCalls.Dequeue();
                    if (string.IsNullOrEmpty(pouCall.InstanceName))
                    {
                        // First throws if CreateFunctionBlockInstances was not run on the same
                        // statements. Every unnamed call must have its entry.
                        pouCall.Instance = FunctionBlockInstances.First(kv => kv.Key == pouCall).Value;
                        _assignedFunctionBlockCalls.Add(pouCall);
                    }
                }
            }

            /// <summary>
            /// Assigns the output arguments to their relative monitoring variables.
            /// </summary>
            public virtual void AssignMonitoringVariables()
            {
                _lockOwnedByMonitoringVariablesAssignation = CreatePouBodyDocumentLock();

                foreach (var kvp in Variables)
                {
                    var argument = kvp.Key;
                    var variable = kvp.Value;

                    if (IsMonitoringVariableRequired(argument))
                    {
                        // The original reference is saved before it is overwritten, and restored
                        // on unassign. Add throws if the same argument appears twice.
                        _assignedArguments.Add(argument, argument.Reference);
                        argument.Reference = variable.Name;
                    }
                }
            }

            /// <summary>
            /// Remove the instance variables from the control pou.
            /// </summary>
            /// <returns></returns>
            public virtual void RemoveFunctionBlockInstances()
            {
                // Entries that share a variable are removed together, so each variable is removed
                // from the pou once.
                while (FunctionBlockInstances.Any())
                {
                    var last = FunctionBlockInstances.Last().Value;
                    Pou.Variables.Remove(last);
                    FunctionBlockInstances.RemoveAll(kv => kv.Value == last);
                }
            }
            
            /// <summary>
            /// Remove the variables from the control pou.
            /// </summary>
            /// <returns></returns>
            public virtual void RemoveMonitoringVariables()
            {
                while (Variables.Any())
                {
                    var last = Variables.Last();
                    Pou.Variables.Remove(last.Value);

                    Variables.Remove(last);
                }
            }

            /// <summary>
            /// Remove the assigned function block instances.
            /// </summary>
            /// <returns></returns>
            public virtual void UnAssignFunctionBlockInstances()
            {
                while (_assignedFunctionBlockCalls.Any())
                {
                    var instance = _assignedFunctionBlockCalls.Last();
                    // The instance name is reset to empty, leaving the call unnamed as it was
                    // before, so the next start creates its instance again.
                    instance.Instance = null;
                    instance.InstanceName = string.Empty;
                    _assignedFunctionBlockCalls.Remove(instance);
                }
                RemovePouBodyDocumentLock(_lockOwnedByFunctionBlockInstancesAssignation);
            }
            
            /// <summary>
            /// Remove the assigned output arguments.
            /// </summary>
            /// <returns></returns>
            public virtual void UnAssignMonitoringVariables()
            {
                IAcfSymbolicElementTable table = null;
                if (_assignedArguments.Any())
                {
                    foreach (IAcfLanguageContainer ctnr in Pou.LangageContainers)
                    {
                        // One symbol table from the first container is enough to rebind every
                        // restored reference.
                        table = ctnr.CreateSymbolicElementTable();
                        break;
                    }
                    while (_assignedArguments.Any())
                    {
                        var last = _assignedArguments.Last();
                        // The reference is restored before rebinding, so the argument resolves its
                        // original symbol again.
                        last.Key.Reference = last.Value;
                        _assignedArguments.Remove(last.Key);
                        if (table != null)
                        {
                            last.Key.UpdateReferences(table);
                        }
                    }
                }
                RemovePouBodyDocumentLock(_lockOwnedByMonitoringVariablesAssignation);
            }

            /// <summary>
            /// Create and get a lock holded by a pou body document.
            /// </summary>
            /// <returns></returns>
            protected KeyValuePair<Isa5PouBodyDocument, object> CreatePouBodyDocumentLock()
            {
                return new KeyValuePair<Isa5PouBodyDocument, object>(PouBodyDocument, PouBodyDocument.CreateElementLock());
            }

            /// <summary>
            /// Removes a lock.
            /// </summary>
            /// <param name="lockPair"></param>
            protected static void RemovePouBodyDocumentLock(KeyValuePair<Isa5PouBodyDocument, object> lockPair)
            {
                // Lock pairs that were never created stay default, with null key and value, so
                // unassigning without a prior assign is a no-op.
                if (lockPair.Key != null && lockPair.Value != null)
                {
                    lockPair.Key.DeleteElementLock(lockPair.Value);
                }
            }

            /// <summary>
            /// Gets the statement container to monitor.
            /// </summary>
            protected IAcfStatementLanguageContainer StatementLanguageContainer
            {
                get
                {
                    // Both getters throw until the containers are loaded. Callers check
                    // IsLanguageContainersInitialized first.
                    if (!((Isa5Pou)Pou).IsLanguageContainersInitialized())
                    {
                        throw new InvalidOperationException();
                    }
                    return (IAcfStatementLanguageContainer)Pou.LangageContainers.First();
                }
            }

            /// <summary>
            /// Gets the resource monitored pou body document.
            /// </summary>
            private Isa5PouBodyDocument PouBodyDocument 
            { 
                get 
                {
                    if (!((Isa5Pou)Pou).IsLanguageContainersInitialized())
                    {
                        throw new InvalidOperationException();
                    }
                    return (Isa5PouBodyDocument)Pou.Document;
                } 
            }
            
            /// <summary>
            /// Update the manager's containers symbols references.
            /// </summary>
            public void UpdateReferences()
            {
                // An unloaded pou has no containers to rebind, so this returns silently.
                if (!((Isa5Pou)Pou).IsLanguageContainersInitialized())
                {
                    return;
                }

                foreach (IAcfLanguageContainer container in Pou.LangageContainers)
                {
                    container.UpdateReferences(container.CreateSymbolicElementTable());
                }
            }

            /// <summary>
            /// Get the solid left side data type of the specified output argument.
            /// </summary>
            /// <param name="argument">Control output argument</param>
            /// <returns></returns>
            protected IAcfDataType GetOutputArgumentLeftSideDataType(IAcfArgument argument)
            {
                IAcfExpression leftSide = GetOutputArgumentSolidLeftSide(argument);
                if (leftSide == null)
                {
                    return null;
                }
                return leftSide.DataType;
            }

            /// <summary>
            /// Get the solid left side expression of the specified output argument.
            /// </summary>
            /// <param name="argument">Control output argument</param>
            /// <returns></returns>
            private IAcfExpression GetOutputArgumentSolidLeftSide(IAcfArgument argument)
            {
                // if the same argument was already tested, slip to avoid infinite recursion
                if (_browsingOutputArguments.Contains(argument))
                {
                    return null;
                }

                if (!argument.IsOutput)
                {
                    throw new ArgumentException("The specified argument is not output type.");
                }

                // if pou is not a polymorph operator, then no need to recursively browses output argument
                var isPolymorphOperator = argument.PouCall != null && argument.PouCall.CalledPou is Isa5Operator && ((Isa5Operator)argument.PouCall.CalledPou).OutputDataTypes.Count() > 1;
                if (!isPolymorphOperator)
                {
                    return argument;
                }
                
                if (argument.Right == null)
                {
                    return null;
                }

                if (!(argument.Right is IAcfArgument))
                {
                    return argument.Right;
                }

                var rightArgument = argument.Right as IAcfArgument;
                if (rightArgument.PouCall == null)
                {
                    return argument;
                }

                // the polymorph operator right argument could not be FBV, but any other expression like big number
                if (rightArgument.PouCall.CalledPou == null)
                {
                    return argument;
                }

                // if right argument is not an operator call, then no need to recursive browse it
                if (rightArgument.PouCall.CalledPou.Kind != AcfPouKind.Operator)
                {
                    return argument;
                }

                // Single assumes an operator call has exactly one output, and throws otherwise.
                var rightArgumentOut = rightArgument.PouCall.Arguments.Single(arg => arg.IsOutput);
                try
                {
                    // The push is undone in finally, so a throw inside the recursion does not
                    // leave stale entries behind.
                    _browsingOutputArguments.Push(argument);
                    return GetOutputArgumentSolidLeftSide(rightArgumentOut);
                }
                finally
                {
                    _browsingOutputArguments.Pop();
                }
            }
        }

        /// <summary>
        /// Represents a pou containing monitoring data for Isa 5 LD programming language.
        /// </summary>
        private class Isa5LdPouMonitoring : Isa5PouMonitoring
        {
            private static Dictionary<string, string> _mnemonics;

            /// <summary>
            /// Statements LD language container tracers.
            /// </summary>
            private readonly Isa5StatementLdContainerTracers _tracers = new Isa5StatementLdContainerTracers();
            
            /// <summary>
            /// Initializes a new instance of the Isa5LdPouMonitoring class.
            /// </summary>
            /// <param name="pou">Control pou</param>
            public Isa5LdPouMonitoring(IAcfPou pou) 
                : base(pou)
            {
            }

            /// <summary>
            /// Create a function block instance variable for this pou.
            /// </summary>
            /// <param name="pouCall"></param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.CreateFunctionBlockInstance(IIsa5PouCall)"/>
            protected override IAcfVariable CreateFunctionBlockInstance(IIsa5PouCall pouCall)
            {
                var fbInstanceType = (IAcfPouInstanceType)pouCall.CalledPou;

                var variable = new Isa5VolatileVariable
                {
                    Parent = Pou,
                    DataType = fbInstanceType,
                    Name = string.Format("{0}{1}{2}", "__LCFB", fbInstanceType.Name, pouCall.BoxNumber),
                    Kind = AcfVariableKind.Volatile
                }.GetProxy();
                return variable;
            }
            
            /// <summary>
            /// Creates a monitoring variable for this pou.
            /// </summary>
            /// <param name="argument">Control output argument</param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.CreateMonitoringVariable(IAcfArgument)"/>
            protected override IAcfVariable CreateMonitoringVariable(IAcfArgument argument)
            {
                var pouCall = (IIsa5PouCall)argument.PouCall;

                var dataType = FindStandardDataType(AcfStandardDataType.Bool);

                // Operators such as + become word mnemonics like PLUS, so the name stays a valid
                // identifier, for example __MO_PLUS_2.
                var opName = pouCall.CalledPou.Kind == AcfPouKind.Operator ? GetOperatorSymbolicNameUpper((IAcfOperator)pouCall.CalledPou) : pouCall.CalledPou.Name;
                
                var variable = new Isa5VolatileVariable
                {
                    Parent = Pou,
                    DataType = dataType,
                    Name = string.Format("__MO_{0}_{1}", opName, GetPouCallLogicalPosition(pouCall)),
                    Kind = AcfVariableKind.Volatile
                }.GetProxy();
                return variable;
            }

            /// <summary>
            /// Assigns the output arguments to their relative monitoring variables.
            /// </summary>
            /// <seealso cref="Isa5PouMonitoring.AssignMonitoringVariables()"/>
            public override void AssignMonitoringVariables()
            {
                _lockOwnedByMonitoringVariablesAssignation = CreatePouBodyDocumentLock();

                foreach (var kvp in Variables)
                {
                    var argument = kvp.Key;
                    var variable = kvp.Value;

                    if (IsMonitoringVariableRequired(argument))
                    {
                        // PATCH: LD langage forbid to assign another argument reference thant the ENO one
                        // for the moment, im statements will display no monitoring values
                        var powerFlowCallstatement = (IAcfPowerFlowStatement)argument.PouCall.Parent;
                        var enoAccess = (IAcfVariableAccess) powerFlowCallstatement.ENO;
                        
                        enoAccess.Reference = variable.Name;
                    }
                }
            }

            /// <summary>
            /// Gets the LD statement language container tracers.
            /// </summary>
            protected override Isa5StatementLanguageContainerTracers Tracers
            {
                get { return _tracers; }
            }

            /// <summary>
            /// Gets if the specified output argument needs a variable to be monitored,
            /// knowing that the statements will have this argument in a command printing.
            /// </summary>
            /// <param name="outputArgument">Control output argument</param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.IsMonitoringVariableRequired(IAcfArgument)"/>
            protected override bool IsMonitoringVariableRequired(IAcfArgument outputArgument)
            {
                if (!Pou.IsGeneratingMonitoringSymbols)
                {
                    return false;
                }

                var pou = outputArgument.PouCall;
                // Any non-function-block call is monitored. For a function block, only ENO and
                // non-Bool outputs are, since Bool block outputs already show on the rung.
                if (pou.CalledPou.Kind != AcfPouKind.FunctionBlock)
                {
                    return true;
                }

                if (outputArgument.Reference == "ENO")
                {
                    return true;
                }
                if (outputArgument.DataType == null)
                {
                    return false;
                }
                return outputArgument.DataType.StandardDataType != AcfStandardDataType.Bool;
            }

            /// <summary>
            /// Find a standard data type for this pou.
            /// </summary>
            /// <param name="standardDataType">Standard data type to find</param>
            /// <returns></returns>
            private IAcfDataType FindStandardDataType(AcfStandardDataType standardDataType)
            {
                IIsa5StandardDataTypeFinder finder = (IIsa5StandardDataTypeFinder)Pou.GetService(typeof(IIsa5StandardDataTypeFinder));
                var variableDataType = finder.FindStandardDataType(standardDataType);
                
                return variableDataType;
            }
            
            /// <summary>
            /// Gets the one-based position of a pou call among the calls of the same pou.
            /// </summary>
            /// <param name="pouCall"></param>
            /// <returns></returns>
            private int GetPouCallLogicalPosition(IAcfPouCall pouCall)
            {
                IEnumerable<IAcfPouCall> pouCalls;

                // Operators are counted among all calls of the same name. Other pous are
                // counted the same way.
                if (pouCall.CalledPou.Kind == AcfPouKind.Operator)
                {
                    pouCalls = Tracers.GetPouCalls(StatementLanguageContainer)
                        .Where(powerFlowPouCall => powerFlowPouCall.CalledPou != null
                                                   && powerFlowPouCall.CalledPou.Name.Equals(pouCall.CalledPou.Name));
                }
                else
                {
                    pouCalls = Tracers.GetPouCalls(StatementLanguageContainer)
                        .Where(powerFlowPouCall => powerFlowPouCall.CalledPou != null
                                                   && powerFlowPouCall.CalledPou.Name.Equals(pouCall.CalledPou.Name));
                }
                
                int logicalPosition = 1;
                foreach (IIsa5PouCall item in pouCalls)
                {
                    // A call matches when its first argument belongs to it, compared by reference.
                    // The position is one-based, so the second ADD call gets 2.
                    var leftArgument = item.Arguments.First();
                    if (object.ReferenceEquals(leftArgument.PouCall, pouCall))
                    {
                        return logicalPosition;
                    }
                    logicalPosition++;
                }
                // The call must be found in the traced statements, otherwise this throws.
                throw new ArgumentException("The specified pou call is not part of the statements", "pouCall");
            }

            /// <summary>
            /// Gets the upper case symbolic name of an operator.
            /// </summary>
            /// <returns></returns>
            private static string GetOperatorSymbolicNameUpper(IAcfOperator oper)
            {
                // The table is filled on first use and then cached in a static field. It is not
                // guarded against concurrent first calls.
                var mnemonics = _mnemonics ?? (_mnemonics = InitializeOperatorMnemonics());
                string opName = oper.Name.ToUpper();
                return mnemonics.ContainsKey(opName) ? mnemonics[opName] : opName;
            }

            /// <summary>
            /// Initializes the operator mnemonics.
            /// </summary>
            /// <returns></returns>
            private static Dictionary<string, string> InitializeOperatorMnemonics()
            {
                var mnemonics = new Dictionary<string, string>()
                {
                    {"1 GAIN", "1GAIN"}, {"+", "PLUS"},   {"-", "MINUS"},   {"*", "MULT"},
                    {"/", "DIV"},        {"<", "LESS"},   {"<=", "LESSEQUAL"}, {">", "GREAT"},    
                    {">=", "GREATEQUAL"}, {"=", "EQUAL"},  {"<>", "DIFF"}
                };
                _mnemonics = mnemonics;
                return mnemonics;
            }
        }

        /// <summary>
        /// Represents a pou containing monitoring data for Isa 5 FBD programming language.
        /// </summary>
        private class Isa5FbdPouMonitoring : Isa5PouMonitoring
        {
            /// <summary>
            /// Contains the data type bound to their output argument name.
            /// </summary>
            private Isa5OutputArgumentDataTypeParser _outputArgumentDataTypeParser;
            
            /// <summary>
            /// Statements FBD language container tracers.
            /// </summary>
            private Isa5StatementFbdContainerTracers _tracers = new Isa5StatementFbdContainerTracers();
            
            /// <summary>
            /// Initializes a new instance of the Isa5FbdPouMonitoring class.
            /// </summary>
            /// <param name="pou">Control pou</param>
            public Isa5FbdPouMonitoring(IAcfPou pou) 
                : base (pou)
            {
            }

            /// <summary>
            /// Create a function block instance variable for this pou.
            /// </summary>
            /// <param name="pouCall"></param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.CreateFunctionBlockInstance(IIsa5PouCall)"/>
            protected override IAcfVariable CreateFunctionBlockInstance(IIsa5PouCall pouCall)
            {
                var fbInstanceType = (IAcfPouInstanceType)pouCall.CalledPou;
                
                var variable = new Isa5VolatileVariable
                {
                    Parent = Pou,
                    DataType = fbInstanceType,
                    Name = string.Format("{0}{1}{2}", "__INST", pouCall.BoxNumber, fbInstanceType.Name),
                    Kind = AcfVariableKind.Volatile
                }.GetProxy();
                return variable;
            }

            /// <summary>
            /// Creates monitoring variables for this pou.
            /// </summary>
            /// <seealso cref="Isa5PouMonitoring.CreateMonitoringVariables()"/>
            public override void CreateMonitoringVariables()
            {
                // FBD fbd statement language container contained output variables data types
                _outputArgumentDataTypeParser = new Isa5OutputArgumentDataTypeParser(Pou);
                if (Pou.IsGeneratingMonitoringSymbols)
                {
                    var file = (FileInfo)((IAcfFileSystemBound)Pou).GetFileSystemPath(AcfFileSystemBindingKind.Generation);
                    // The data-type file has the generation file's name with a .fmo extension.
                    var outFilePath = Path.ChangeExtension(file.FullName, ".fmo");
                    if (File.Exists(outFilePath))
                    {
                        using (TextReader text = new StreamReader(outFilePath))
                        {
                            _outputArgumentDataTypeParser.Text = text.ReadToEnd();
                        }
                        _outputArgumentDataTypeParser.Parse();
                    }
                }

                base.CreateMonitoringVariables();
            }

            /// <summary>
            /// Remove the variables from the control pou.
            /// </summary>
            public override void RemoveMonitoringVariables()
            {
                // Release runs before the base removal so the parsed types are dropped even when
                // there were no variables.
                if (_outputArgumentDataTypeParser != null)
                {
                    _outputArgumentDataTypeParser.Release();
                    _outputArgumentDataTypeParser = null;
                }
                base.RemoveMonitoringVariables();
            }
            
            /// <summary>
            /// Creates a monitoring variable for this pou.
            /// </summary>
            /// <param name="argument">Control argument</param>
            /// <seealso cref="Isa5PouMonitoring.CreateMonitoringVariable(IAcfArgument)"/>
            protected override IAcfVariable CreateMonitoringVariable(IAcfArgument argument)
            {
                var pouCall = (IIsa5PouCall)argument.PouCall;
                var variable = new Isa5VolatileVariable();
                variable.Parent = Pou;
                // The name depends only on the box number, and it is also the key looked up in the
                // parsed .fmo table.
                variable.Name = string.Format("__MO_{0}", pouCall.BoxNumber);

                variable.DataType = _outputArgumentDataTypeParser != null ? _outputArgumentDataTypeParser.GetArgumentDataType(variable.Name) : null;
                variable.Alias = argument.ToString();

                variable.Kind = AcfVariableKind.Volatile;
                return variable.GetProxy();
            }

            /// <summary>
            /// Gets the tracers.
            /// </summary>
            protected override Isa5StatementLanguageContainerTracers Tracers
            {
                get { return _tracers; }
            }

            /// <summary>
            /// Gets if the specified output argument needs a variable to be monitored,
            /// knowing that the statements will have this argument in a command printing.
            /// </summary>
            /// <param name="outputArgument">Control output argument</param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.IsMonitoringVariableRequired(IAcfArgument)"/>
            protected override bool IsMonitoringVariableRequired(IAcfArgument outputArgument)
            {
                if (!Pou.IsGeneratingMonitoringSymbols)
                {
                    return false;
                }
                
                var pou = outputArgument.PouCall.CalledPou;
                if (pou == null)
                {
                    return false;
                }

                // fbd programming language has a different statement contained for output instead of function value
                return pou.Kind == AcfPouKind.Function || pou.Kind == AcfPouKind.Operator;
            }
        }

        /// <summary>
        /// Parses the output arguments data types of a pou.
        /// </summary>
        private class Isa5OutputArgumentDataTypeParser : ZalveLia.Acf.Grammars.CsvParser.CsvParser
        {
            private const int NameColumn = 0;
            private const int TypeColumn = 1;
            private const int Columns = 2;

            /// <summary>
            /// Symbolic table used to resolve the data types.
            /// </summary>
            private readonly IAcfSymbolicElementTable _typeTable;

            /// <summary>
            /// Contains the data type bound to their output argument name.
            /// </summary>
            private Dictionary<string, IAcfDataType> _outputArgumentsDataTypeDico;

            /// <summary>
            /// Initializes a new instance of the Isa5OutputArgumentDataTypeParser class.
            /// </summary>
            /// <param name="pou"></param>
            public Isa5OutputArgumentDataTypeParser(IIsa5Pou pou)
            {
                foreach (IAcfLanguageContainer ctnr in pou.LangageContainers)
                {
                    // The loop keeps the table of the last container.
                    _typeTable = ctnr.CreateSymbolicElementTable();
                }
                _outputArgumentsDataTypeDico = new Dictionary<string, IAcfDataType>();
            }

            /// <summary>
            /// Gets the argument datatype.
            /// </summary>
            /// <param name="name">Argument name</param>
            /// <returns></returns>
            public IAcfDataType GetArgumentDataType(string name)
            {
                IAcfDataType type = null;
                if (_outputArgumentsDataTypeDico != null && _outputArgumentsDataTypeDico.ContainsKey(name))
                {
                    type = _outputArgumentsDataTypeDico[name];
                }
                return type;
            }

            /// <summary>
            /// Released.
            /// </summary>
            public void Release()
            {
                _outputArgumentsDataTypeDico.Clear();
                _outputArgumentsDataTypeDico = null;
            }
            
            /// <summary>
            /// Called when a new line is reached.
            /// </summary>
            protected override void OnNewLine(List<FieldStackData> fields)
            {
                // Rows with fewer than two columns are skipped. For a duplicate name the first row
                // wins.
                if (fields.Count < Columns)
                {
                    return;
                }

                var argName = GetValue(fields[NameColumn]);
                var declStr = GetValue(fields[TypeColumn]);
                var argType = ResolveDataType(declStr);
                
                if (_outputArgumentsDataTypeDico != null && argName != null && !_outputArgumentsDataTypeDico.ContainsKey(argName))
                {
                    _outputArgumentsDataTypeDico.Add(argName, argType);
                }
            }
            
            /// <summary>
            /// Gets a data type reference in the context.
            /// </summary>
            /// <param name="name">Referenced data type name</param>
            /// <returns></returns>
            private IAcfDataType ResolveDataType(string name)
            {
                var result = _typeTable.Find<IAcfDataType>(name);
                if (result != null)
                {
                    return result;
                }
                // An unknown type name yields an undefined placeholder instead of null, so every
                // parsed entry still has a type.
                return new Isa5UndefinedDataType();
            }
        }

        /// <summary>
        /// Represents a pou containing monitoring data for Isa 5 SFC programming language.
        /// </summary>
        private class Isa5SfcPouMonitoring : Isa5PouMonitoring
        {
            /// <summary>
            /// Initializes a new instance of the Isa5SfcPouMonitoring class.
            /// </summary>
            /// <param name="pou">Control pou</param>
            public Isa5SfcPouMonitoring(IAcfPou pou) 
                : base(pou)
            {
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            protected override Isa5StatementLanguageContainerTracers Tracers
            {
                // SFC never uses tracers. Every base method that would use them is overridden as a
                // no-op.
                get { throw new InvalidOperationException(); }
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <param name="pouCall"></param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.CreateFunctionBlockInstance(IIsa5PouCall)"/>
            protected override IAcfVariable CreateFunctionBlockInstance(IIsa5PouCall pouCall)
            {
                throw new InvalidOperationException();
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <param name="outputArgument"></param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.IsMonitoringVariableRequired(IAcfArgument)"/>
            protected override bool IsMonitoringVariableRequired(IAcfArgument outputArgument)
            {
                return false;
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <param name="argument"></param>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.CreateMonitoringVariable(IAcfArgument)"/>
            protected override IAcfVariable CreateMonitoringVariable(IAcfArgument argument)
            {
                throw new InvalidOperationException();
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.UnAssignFunctionBlockInstances()"/>
            public override void UnAssignFunctionBlockInstances()
            {  
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.RemoveMonitoringVariables()"/>
            public override void RemoveMonitoringVariables()
            {
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.RemoveFunctionBlockInstances()"/>
            public override void RemoveFunctionBlockInstances()
            {
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.CreateMonitoringVariables()"/>
            public override void CreateMonitoringVariables()
            {
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <returns></returns>
            /// <seealso cref="Isa5PouMonitoring.AssignFunctionBlockInstances()"/>
            public override void AssignFunctionBlockInstances()
            { 
            }

            /// <summary>
            /// Not supported for sfc.
            /// </summary>
            /// <seealso cref="Isa5PouMonitoring.CreateFunctionBlockInstances()"/>
            public override void CreateFunctionBlockInstances()
            {
            }

            /// <summary>
            /// Assigns the output arguments to their relative monitoring variables.
            /// </summary>
            /// <seealso cref="Isa5PouMonitoring.AssignMonitoringVariables()"/>
            public override void AssignMonitoringVariables()
            {
                _lockOwnedByMonitoringVariablesAssignation = CreatePouBodyDocumentLock();
                // Each step's activation and duration are bound to the step's X and T members, for
                // example S1.X and S1.T.
                foreach (var step in GetSteps(Pou))
                {
                    ((IAcfVariableAccess)step.Activation).Reference = string.Format("{0}.{1}", step.Name, "X");
                    ((IAcfVariableAccess)step.Duration).Reference = string.Format("{0}.{1}", step.Name, "T");
                }
            }

            /// <summary>
            /// Unassigns the output arguments to their relative monitoring variables.
            /// </summary>
            /// <seealso cref="Isa5PouMonitoring.UnAssignMonitoringVariables()"/>
            public override void UnAssignMonitoringVariables()
            {
                foreach (var step in GetSteps(Pou))
                {
                    ((IAcfVariableAccess)step.Activation).Reference = ((IAcfVariableAccess)step.Duration).Reference = string.Empty;
                }
                RemovePouBodyDocumentLock(_lockOwnedByMonitoringVariablesAssignation);
            }
            
            /// <summary>
            /// Gets the steps of the sfc language containers of a pou.
            /// </summary>
            /// <param name="pou"></param>
            /// <returns></returns>
            private static IEnumerable<IAcfStep> GetSteps(IAcfPou pou)
            {
                // Cast assumes every container of an SFC pou is an SFC container, and throws if
                // one is not.
                IEnumerable<IAcfStep> enumerable = pou.LangageContainers
                    .Cast<IAcfSfcLanguageContainer>()
                    .SelectMany(container => container.SfcStatements)
                    .OfType<IAcfStep>();

                return enumerable;
            }
        }

        private bool _monitoringState;
        private bool _noMonitoring;

        private readonly List<IAcfPou> _pous = new List<IAcfPou>();
        private readonly List<Isa5PouMonitoring> _pouMonitoringList = new List<Isa5PouMonitoring>();

		/// <summary>
		/// Gets the pou monitoring list that are automatically created and owned by this resource monitoring manager.
		/// </summary>
	    private readonly List<Isa5PouMonitoring> _automaticInstancePouMonitoringList = new List<Isa5PouMonitoring>(); 

        /// <summary>
        /// Gets the resource as a pou container.
        /// </summary>
        public IIsa5Resource Resource
        {
            // The manager's parent is the resource whose pous it monitors.
            get { return (IIsa5Resource)Parent; }
        }

        /// <summary>
        /// Gets the pous containing monitoring data.
        /// </summary>
        public IEnumerable<IAcfPou> Pous
        {
            get { return _pous; }
        }

        /// <summary>
        /// Gets the function block instances.
        /// </summary>
        public IEnumerable<IAcfVariable> FunctionBlockInstances
        {
            get
            {
                // SyncRoot is held for the whole enumeration, so a caller that stops iterating
                // early still releases it only when the enumerator is disposed.
                lock (SyncRoot)
                {
                    foreach (var poumon in _pouMonitoringList)
                    {
                        foreach (var kvp in poumon.FunctionBlockInstances)
                        {
                            yield return kvp.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the monitoring variables.
        /// </summary>
        public IEnumerable<IAcfVariable> Variables
        {
            get
            {
                lock (SyncRoot)
                {
                    foreach (var poumon in _pouMonitoringList)
                    {
                        foreach (var kvp in poumon.Variables)
                        {
                            yield return kvp.Value;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Starts the monitoring for every pou defined in the resource.
        /// </summary>
        public void Start()
        {
            lock (SyncRoot)
            {
                // allow only one refresh at a time
                if (_monitoringState)
                {
                    return;
                }
                _monitoringState = true;
                // Subscribe runs before any pou is started, so a pou whose containers finish
                // loading afterwards is still picked up by the initialization event.
                SubscribePous();
                _noMonitoring = false;
                foreach (Isa5Pou pou in Pous)
                {
                    // start to monitor pou only if is has been loaded
                    if (pou.IsLanguageContainersInitialized() && !IsPouMonitoringExists(pou) && CanMonitorLanguage(pou.Language))
                    {
                        StartMonitoringPou(pou);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the monitoring.
		/// </summary>
        public void Stop()
        {
            lock (SyncRoot)
            {
                if (!_monitoringState)
                {
                    return;
                }
                // The flag is cleared before teardown, so initialization events raised while pous
                // are being stopped do not start monitoring again.
                _monitoringState = false;
                foreach (Isa5Pou pou in Pous)
                {
                    StopMonitoringPou(pou);
                }
                UnsubscribePous();
            }
        }
       
        /// <summary>
        /// Starts the monitoring of a pou.
        /// </summary>
        /// <param name="pou">Control pou</param>
        private void StartMonitoringPou(Isa5Pou pou)
        {
            // Editable pous get no monitoring symbols, because writing temporary variables into
            // them would change user content.
            if (ZalveLia.Acf.VsxBase.Utility.OnlineBehavior.IsElementEditable(pou))
            {
                return;
            }

            if (_noMonitoring)
            {
                return;
            }
            
            // Only the first language container is monitored, matching StatementLanguageContainer
            // and PouBodyDocument.
            var ctnr = pou.LangageContainers.First() as Isa5LanguageContainer;
            if (ctnr == null)
            {
                return;
            }

            // Both notification tokens stay open until every create and assign step has run, so
            // observers of the container and the pou see one change instead of one per added
            // variable or rewritten reference.
            using (ctnr.CreateNotificationSuspendToken())
            using (pou.CreateNotificationSuspendToken())
            {
                // if pou monitoring instance already exists as fb instance creation monitoring
                // if pou monitoring instance do not exists, need to created new one and clear the automatic one
                var poumon = _automaticInstancePouMonitoringList.FirstOrDefault(poumon2 => poumon2.Pou == pou);
                if (poumon != null)
                {
                    _automaticInstancePouMonitoringList.Remove(poumon);
                }

                poumon = AddNewPouMonitoring(pou);

                // Order matters: variables must exist before the assign steps, because
                // AssignFunctionBlockInstances uses First and throws if an unnamed call has no
                // matching entry in FunctionBlockInstances.
                poumon.CreateFunctionBlockInstances();
                poumon.CreateMonitoringVariables();
                poumon.AssignFunctionBlockInstances();
                poumon.AssignMonitoringVariables();

                // References are rebuilt last so the statements resolve the names of the variables
                // added and assigned just above.
                poumon.UpdateReferences();
            }
        }

        /// <summary>
        /// Stops the monitoring of a pou.
        /// </summary>
        /// <param name="pou">Control pou</param>
        private void StopMonitoringPou(Isa5Pou pou)
        {
            if (_noMonitoring)
            {
                return;
            }
            // Unloaded pous have nothing assigned, and the PouBodyDocument getter would throw.
            if (!pou.IsLanguageContainersInitialized())
            {
                return;
            }
            Isa5LanguageContainer ctnr = null;
            if (pou != null && pou.LangageContainers != null && pou.LangageContainers.Count > 0)
            {
                ctnr = pou.LangageContainers.First() as Isa5LanguageContainer;
            }
            if (ctnr == null)
            {
                return;
            }
            using (ctnr.CreateNotificationSuspendToken())
            using (pou.CreateNotificationSuspendToken())
            {
                // if pou automatically instance poumon is still in the pou monitoring list: must be removed first
                var poumon = _pouMonitoringList.FirstOrDefault(mon => mon.Pou == pou);
                if (poumon == null)
                {
                    return;
                }
                // Teardown runs in the reverse order of StartMonitoringPou: references are
                // restored before the variables they point to are removed from the pou.
                poumon.UnAssignMonitoringVariables();
                poumon.UnAssignFunctionBlockInstances();
                poumon.RemoveMonitoringVariables();
                poumon.RemoveFunctionBlockInstances();
                
                _pouMonitoringList.Remove(poumon);

                // if poumon is an automatic generated one must to be cleared like fbi owner since all instances aren't assigned by name to any monitoring pou
                var poumon2 = _automaticInstancePouMonitoringList.FirstOrDefault(poumon3 => poumon3.Pou == pou);
                if (poumon2 != null)
                {
                    var pou2 = poumon2.Pou;
                    if (pou2 != null && pou2.Document != null)
                    {
                        pou2.Document.Close();
                    }
                    _automaticInstancePouMonitoringList.Remove(poumon2);
                }
            }
        }
        
        /// <summary>
        /// Create a function block instance for a fbd pou that represents a pou automatically containing function block instances. 
        /// </summary>
        /// <param name="pou">Pou where function block instance must be accessed</param>
        /// <param name="functionBlock">Function block which must be instantiated</param>
        /// <returns></returns>
        public IAcfVariable CreateFunctionBlockInstance(Isa5Pou pou, Isa5Pou functionBlock)
        {
            // While this flag is set, StartMonitoringPou and StopMonitoringPou return at once, so
            // an initialization event raised while the document is loaded for instance creation
            // does not start or stop monitoring. The flag is cleared even if an exception is
            // thrown inside the block.
            _noMonitoring = true;
            IAcfVariable variable = null;

            try
            {
            using (pou.CreateNotificationSuspendToken())
            {
				// AddNewPouMonitoring returns any monitoring already held for this pou, so the
				// automatic list is checked before adding to keep it free of duplicates.
				var poumon = AddNewPouMonitoring(pou);
			    if (!_automaticInstancePouMonitoringList.Contains(poumon))
			    {
				    _automaticInstancePouMonitoringList.Add(poumon);
			    }

				variable = poumon.CreateFunctionBlockInstance(pou, functionBlock);

				poumon.UpdateReferences();

	            var refreshedPou = poumon.Pou;
			    if (refreshedPou != null)
			    {
				    // The document is closed right after the instance is created. The monitoring
				    // object stays in both lists, and a later StartMonitoringPou adopts it.
				    refreshedPou.Document.Close();
			    }
            }
            }
            finally
            {
                _noMonitoring = false;
            }
            return variable;
        }

        /// <summary>
        /// Gets a boolean indicating if the language monitoring is supported for the specified language.
        /// </summary>
        /// <param name="language">Control language</param>
        /// <returns></returns>
        private static bool CanMonitorLanguage(Isa5Language language)
        {
            return language == Isa5Language.FBD || language == Isa5Language.LD || language == Isa5Language.SFC;
        }

        /// <summary>
        /// Determines wether a pou monitoring object already exists in the monitoring monitorings.
        /// Auto generated function block monitoring are kept...
        /// </summary>
        /// <param name="pou">Control pou</param>
        /// <returns>
        /// true if a pou monitoring already exists 
        /// and is not a generated one due to the automatic creation of function block monitoring execution.
        /// </returns>
        private bool IsPouMonitoringExists(Isa5Pou pou)
        {
            // - exception made for automatic created instances: not assigned to their function block declaration instances
            if (_automaticInstancePouMonitoringList.Any(mon => mon.Pou == pou))
            {
                return false;
            }
            // Reference equality on the pou: two monitorings for the same pou object are never
            // kept in this list.
            return _pouMonitoringList.Any(mon => mon.Pou == pou);
        }

        /// <summary>
        /// Add a new pou monitoring if it does not already exists.
        /// </summary>
        /// <param name="pou">Pou</param>
        /// <returns>Pou monitoring instance</returns>
        private Isa5PouMonitoring AddNewPouMonitoring(Isa5Pou pou)
        {
            var mon = _pouMonitoringList.FirstOrDefault(mon2 => mon2.Pou == pou);
            if (mon == null)
            {
                mon = CreatePouMonitoring(pou);
                _pouMonitoringList.Add(mon);
            }
            return mon;
        }
        
        /// <summary>
        /// Creates a pou monitoring for the specified pou.
        /// </summary>
        /// <param name="pou">Pou containing monitoring data</param>
        /// <returns></returns>
        private static Isa5PouMonitoring CreatePouMonitoring(Isa5Pou pou)
        {
            switch (pou.Language)
            {
                case Isa5Language.LD: return new Isa5LdPouMonitoring(pou);
                case Isa5Language.FBD: return new Isa5FbdPouMonitoring(pou);
                case Isa5Language.SFC: return new Isa5SfcPouMonitoring(pou);
                // Only Ld, Fbd and Sfc are handled. Callers filter with CanMonitorLanguage first,
                // and any other language throws.
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Drill down the variable types to find all references to pous.
        /// </summary>
        /// <param name="pou">Pou to drill down</param>
        /// <returns></returns>
        private static IEnumerable<IAcfPou> GetPouAndSubPous(IAcfPou pou)
        {
            var pouItself = Enumerable.Repeat(pou, 1);
            var containerPou = pou as IAcfPouCollectionProvider;

            if (containerPou == null)
            {
                return pouItself;
            }

            // Recurses through nested pou providers depth first, so a tree P containing A, and A
            // containing B, yields P, A, B. ToList materializes each subtree as it is visited.
            var subPous = containerPou.Pous.SelectMany(
                subPou => GetPouAndSubPous(subPou).ToList(), 
                (subPou, subPou2) => subPou2);

            return pouItself.Concat(subPous);
        }

        /// <summary>
        /// Subscribes the active pous.
        /// </summary>
        private void SubscribePous()
        {
            var allPous = ((IAcfPouCollectionProvider)Resource).Pous.SelectMany(
                    resourcePou => GetPouAndSubPous(resourcePou),
                    (resourcePou, pou) => pou);
            foreach (Isa5Pou pou in allPous.OfType<Isa5Pou>())
            {
                // Only program-like and instance-owning kinds with a body category are watched.
                // Functions and operators are skipped, so their initialization events are ignored.
                if (pou.Kind == AcfPouKind.Program || pou.Kind == AcfPouKind.FunctionBlock || pou.Kind == AcfPouKind.SFCAction || pou.Kind == AcfPouKind.Procedure || pou.Kind == AcfPouKind.Class)
                {
                    if (pou.Category == AcfPouCategory.Body && CanMonitorLanguage(pou.Language))
                    {
                        pou.LanguageContainersInitialized += PouLanguageContainersInitialized;
                        _pous.Add(pou);
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes the active pous.
        /// </summary>
        private void UnsubscribePous()
        {
            // Handlers are detached one by one from the end of the list, so every pou subscribed
            // in SubscribePous is unsubscribed exactly once.
            while (Pous.Any())
            {
                Isa5Pou last = (Isa5Pou)Pous.Last();
                last.LanguageContainersInitialized -= PouLanguageContainersInitialized;
                _pous.Remove(last);
            }
        }

        /// <summary>
        /// Occurs when a pou language container has been initialized:
        /// Notify the the manager to recreates pou monitoring symbols.
        /// </summary>
        /// <param name="sender">Event sender: Control pou</param>
        /// <param name="e">Event data</param>
        private void PouLanguageContainersInitialized(object sender, EventArgs e)
        {
            // Events that arrive after Stop are ignored, since Stop clears this flag before the
            // handlers are detached.
            if (!_monitoringState)
            {
                return;
            }

            var pou = sender as Isa5Pou;
            if (pou == null)
            {
                return;
            }

            // if monitoring is start and a pou has the symbols has to be created, then stop pou monitoring first to recreate it
            if (IsPouMonitoringExists(pou))
            {
                StopMonitoringPou(pou);
            }

            if (!CanMonitorLanguage(pou.Language))
            {
                return;
            }
            
            StartMonitoringPou(pou);
        }
    }
}
