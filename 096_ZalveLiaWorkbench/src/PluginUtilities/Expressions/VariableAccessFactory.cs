using System;
using System.Diagnostics.CodeAnalysis;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Workbench.PluginUtilities.Expressions {

    /// <summary>
    /// Constains factory methods to interact with the <see cref="IAcfVariableAccess"/> interface.
    /// </summary>
    [Obsolete("This class remains for clients and SDK users of " +
              "older versions of the Workbench, for new development, " +
              "please utilize the new ExpressionManager class.")]
    public class VariableAccessFactory {

        /// <summary>
        /// Creates a new instance of <see cref="ZalveLia.Acf.Control.Imperative.IAcfVariableAccess"/>
        /// </summary>
        /// <param name="provider">Element the variable is relative to (for resolving symbols)</param>
        /// <param name="typedString">Text storing the new variable</param>
        [Obsolete("This class remains for clients and SDK users of " +
                  "older versions of the Workbench, for new development, " +
                  "please utilize the new ExpressionManager class. This" +
                  " specific method was replaced with ExpressionFactory.NewVariableAccess")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static IAcfVariableAccess New(IAcfElement provider, string typedString) {
            // Any exception from the lookup, including the ArgumentException thrown when no
            // service provider or part factory is found, is swallowed here, so callers only ever
            // see null for a failed or unresolved reference.
            try {
                //can't trust the new expression parser to parse unqualified names...
                return GetLiteralOrVariableFromText(provider, typedString);
            } catch (Exception) {
            }
            return null;
        }

        /// <summary>
        /// Creates a new <see cref="ZalveLia.Acf.Control.Imperative.IAcfVariableAccess"/> that refers to a 
        /// specified symbolic reference in the context of this element and the element tables
        /// controlled by this element, if any.
        /// </summary>
        /// <param name="provider">Element the variable is relative to</param>
        /// <param name="symbolReference">A symbolic reference</param>
        [Obsolete("This class remains for clients and SDK users of " +
                  "older versions of the Workbench, for new development, " +
                  "please utilize the new ExpressionManager class.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static IAcfVariableAccess ReferenceExpression(IAcfSymbolicElement provider, 
                        string symbolReference) {
            try {
                // Without a service provider there is no expression parser to ask, so the method
                // gives up with null rather than throwing.
                IAcfServiceProviderElement provider2 = provider as IAcfServiceProviderElement;
                if (provider2 == null) {
                    return null;
                }
                IAcfSymbolicElementTable table = (provider2 as IAcfElement).CreateSymbolicElementTable();
                IAcfExpressionParser parser = (IAcfExpressionParser) provider2.GetService(typeof(IAcfExpressionParser));
                // The parse result is cast with "as", so an expression that is not a variable
                // access becomes null and the dereference below throws; the catch turns that into
                // a null return.
                IAcfVariableAccess newVarAccess = parser.ParseExpression(table, symbolReference) as IAcfVariableAccess;
                // A variable access whose Variable did not resolve against the symbol table is
                // treated as a failure, not returned half-built.
                if (newVarAccess.Variable == null) {
                    newVarAccess = null;
                }
                return newVarAccess;
            } catch (Exception) {
            }
            return null;
        }

        [Obsolete("This class remains for clients and SDK users of " +
                  "older versions of the Workbench, for new development, " +
                  "please utilize the new ExpressionManager class.")]
        private static IAcfVariableAccess GetLiteralOrVariableFromText(IAcfElement provider, 
                    string typedString) {
            IAcfServiceProviderElement provider2 = provider as IAcfServiceProviderElement;
            if (provider2 == null) {
                throw new ArgumentException("provider as IAcfServiceProviderElement");
            }

            //we need a symbol table
            IAcfSymbolicElementTable table = (provider2 as IAcfElement).CreateSymbolicElementTable();
           
            //we need an exression factory
            IAcfPartFactory factory = provider as IAcfPartFactory;
            // Walks up the Parent chain until some ancestor can create parts; if the chain ends
            // without one, provider becomes null and the check after the loop throws.
            while (factory == null && provider != null) {
           
                //we need one at any cost, probably our container has one
                provider = provider.Parent;                
                factory = provider as IAcfPartFactory;
                if (factory == null) {
                    string prefix;

                    //it seems the container isn't a variable holder, so we do the
                    //reference transformation by hand.
                    IAcfNamedPart np = provider as IAcfNamedPart;
                    if (np == null) {
                        prefix = string.Empty;
                    } else {
                        prefix = np.Name + ".";
                    }

                    // Each ancestor passed over that is a named part prepends its name, so typing
                    // "x" under a non-factory part "Blk" yields "Blk.x", and two such levels yield
                    // "Outer.Blk.x" because the outer name is added last.
                    typedString = prefix + typedString;
                }
            }
            if (factory == null) {
                throw new ArgumentException("provider or provider.Parent as IAcfPartFactory");
            }

            //first try a parse
            IAcfVariableAccess newVarAccess = factory.CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
            // CreatePart may hand back something that is not a variable access; in that case null
            // is returned without touching the symbol table.
            if (newVarAccess != null) {
                newVarAccess.Reference = typedString;
                newVarAccess.UpdateReferences(table);
                // The reference is resolved against the table built from the original provider,
                // not from the ancestor that supplied the factory.
                if (newVarAccess.Variable == null) {
                    newVarAccess = null;
                }
                // After the null reset above, only a resolved access with no parent gets attached,
                // and it is attached to the first non-null POU in the thread, or failing that the
                // first non-null resource; if neither exists it stays without a parent.
                if (newVarAccess != null && newVarAccess.Parent == null && newVarAccess.Variable != null) {
                    //attach to a convenient POU or resource anyway: first try POUs
                    var pous = provider.GetThreadElements<IAcfPou>();
                    foreach (var pou in pous) {
                        if (pou != null) {
                            newVarAccess.Parent = pou as IAcfElement;
                            break;
                        }
                    }
                    //must attach this to at least one pou??? seems to be a requirement
                    //for the create instance utility.
                    if (newVarAccess.Parent == null) {
                        var resources = provider.GetThreadElements<IAcfResource>();                        
                        foreach(var resource in resources){
                            if (resource != null) {
                                newVarAccess.Parent = resource as IAcfElement;
                                break;
                            }
                        }
                    }
                }
            }
            return newVarAccess;
        }

        [Obsolete("This class remains for clients and SDK users of " +
                  "older versions of the Workbench, for new development, " +
                  "please utilize the new ExpressionManager class.")]
        private static IAcfVariableAccess GetLiteralOrVariableFromTextSimplified(IAcfElement provider, 
                    string typedString) {
            IAcfServiceProviderElement provider2 = provider as IAcfServiceProviderElement;
            if (provider2 == null) {
                return null;
            }
            IAcfSymbolicElementTable table = (provider2 as IAcfElement).CreateSymbolicElementTable();

            IAcfExpressionParser parser = (IAcfExpressionParser) provider2.GetService(typeof(IAcfExpressionParser));
            IAcfVariableAccess newVarAccess = parser.ParseExpression(table, typedString) as IAcfVariableAccess;
            if (newVarAccess.Variable == null) {
                // Unlike the main path, an unresolved variable is reported by throwing rather than
                // by returning null.
                throw new ArgumentException("typedString");
            }
            if (newVarAccess.Parent == null && newVarAccess.Variable != null) {
                //attach to a convenient POU or resource anyway: first try POUs
                var pous = provider.GetThreadElements<IAcfPou>();
                foreach (var pou in pous) {
                    if (pou != null) {
                        newVarAccess.Parent = pou as IAcfElement;
                        break;
                    }
                }
                //must attach this to at least one pou??? seems to be a requirement
                //for the create instance utility.
                if (newVarAccess.Parent == null) {
                    var resources = provider.GetThreadElements<IAcfResource>();
                    foreach (var resource in resources) {
                        if (resource != null) {
                            newVarAccess.Parent = resource as IAcfElement;
                            break;
                        }
                    }
                }
            }
            return newVarAccess;
        }
    }
}
