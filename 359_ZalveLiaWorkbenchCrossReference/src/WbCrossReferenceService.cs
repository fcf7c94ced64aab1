/*
 * Turns a selected expression in the editor into the symbol a cross-reference browser should show,
 * and hands it to whoever listens for the selection event. ShowCrossRefBrowserWindow picks the
 * symbol by expression kind: a variable access, a POU call, or the ENO output of a power-flow
 * statement. Variable accesses go through GetSymbolFromVariableExpression and
 * GetComplexRootSymbol, which map a literal to a defined word or climb from a member up to its
 * root variable. The result travels in a CrossRefServiceEventArgs, and failures raised by handlers
 * are logged rather than passed to the caller.
 */
using System;
using log4net;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam;
using ZalveLia.Workbench.Aam.CrossReference;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Workbench.CrossReference
{
    public partial class Logger
    {
        private readonly ILog logger;
        public Logger(ILog logger)
        {
            this.logger = logger;
        }

        public enum LogKind
        {
            Debug,
            Info,
            Warn,
            Error,
            Fatal
        }

        /// <summary>
        /// Forwards to the three-argument overload with a null third argument and returns whatever
        /// string that overload produces.
        /// </summary>
        public string Logit(LogKind logKind, string msg)
        {
            return Logit(logKind, msg, null);
        }
    }

    public class WbCrossReferenceService : AcfService, IWbCrossReferenceService, IWbCrossReferenceService2, SWbCrossReferenceService
    {
        #region Constructors
        public WbCrossReferenceService(IServiceProvider parentProvider)
            : base(parentProvider)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Shared by every instance of the service, so all of them log through the same named
        /// log4net logger.
        /// </summary>
        protected static readonly Logger logger = new Logger(LogManager.GetLogger(typeof(WbCrossReferenceService)));

        private Logger Logger
        {
            get { return logger; }
        }
        #endregion

        #region IWbCrossReferenceService Members

        /// <summary>
        /// Raised by ShowCrossRefBrowserWindow; with no subscribers nothing is shown and the call
        /// reports false.
        /// </summary>
        public event EventHandler SelectSymbolicElement;

        /// <summary>
        /// Forwards to the element overload, so every expression goes through the same symbol
        /// resolution and error handling.
        /// </summary>
        public bool ShowCrossRefBrowserWindow(IAcfExpression context)
        {
            return ShowCrossRefBrowserWindow((IAcfElement)context);
        }

        /// <summary>
        /// Returns true only when at least one handler was subscribed and all of them ran without
        /// throwing; a false return can also mean the symbol could not be resolved.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool ShowCrossRefBrowserWindow(IAcfElement element)
        {
            // A null element also fails this test, so null input returns false without raising the
            // event.
            if (!(element is IAcfExpression))
            {
                return false;
            }
            bool operationDone = false;
            IAcfSymbolicElement symbol = null;

            // The branches are tried in this order. An expression that matches none of them, or a
            // power-flow statement whose ENO is not a variable access, still raises the event,
            // with a null Context.
            IAcfVariableAccess varAccess = element as IAcfVariableAccess;
            if (varAccess != null)
            {
                symbol = GetSymbolFromVariableExpression(varAccess);

                if (symbol == null)
                {
                    return false;
                }
            }
            else if (element is IAcfPouCall)
            {
                // For a call, the browser is pointed at the called POU itself rather than at the
                // call site.
                IAcfPouCall call = (IAcfPouCall)element;
                symbol = call.CalledPou;
            }
            else if (element is IAcfPowerFlowStatement)
            {
                IAcfPowerFlowStatement output = ((IAcfPowerFlowStatement)element);
                IAcfVariableAccess varOutAccess = output.ENO as IAcfVariableAccess;
                if (varOutAccess != null)
                {
                    symbol = GetSymbolFromVariableExpression(varOutAccess);
                    if (symbol == null)
                    {
                        return false;
                    }
                }
            }

            // The event carries both the resolved symbol and the original expression, so handlers
            // can show where the reference came from.
            CrossRefServiceEventArgs args = new CrossRefServiceEventArgs(symbol);
            args.ContextAccess = (IAcfExpression)element;


            try
            {
                // Checking for subscribers first avoids invoking an empty delegate.
                if (SelectSymbolicElement != null)
                {
                    SelectSymbolicElement(this, args);
                    operationDone = true;
                }

            }
            catch (ArgumentNullException ex)
            {
                // ArgumentNullException derives from ArgumentException, so this catch must stay
                // ahead of the next one to be reached. Both argument failures are only logged.
                this.Logger.Logit(Logger.LogKind.Error, "ShowCrossRefBrowserWindow", ex);
            }
            catch (ArgumentException ex)
            {
                this.Logger.Logit(Logger.LogKind.Error, "ShowCrossRefBrowserWindow", ex);
            }
            catch (Exception ex)
            {
                // Any other failure is also shown to the user through the UI shell, if that
                // service is available.
                this.Logger.Logit(Logger.LogKind.Error, "ShowCrossRefBrowserWindow", ex);
                IAcfUIShell uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ShowCrossRefBrowserWindow", ex, null, string.Empty);
                }
            }
            return operationDone;
        }

        /// <summary>
        /// Returns true for expressions and for symbolic elements, and false for null.
        /// </summary>
        public bool IsElementSupported(IAcfElement element)
        {
            if (element is IAcfExpression || element is IAcfSymbolicElement)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Returns null when the access has neither a variable nor a literal, or when a literal has
        /// no matching defined word. Otherwise it returns a defined word or the root of a
        /// structured access.
        /// </summary>
        private IAcfSymbolicElement GetSymbolFromVariableExpression(IAcfVariableAccess varAccess)
        {
            IAcfSymbolicElement symbol = varAccess.Variable;
            // A literal that names a defined word has no Variable, so it is looked up by its
            // Reference text among the defined words in a fresh symbol table.
            if (symbol == null && varAccess.LiteralValue != null)
            {
                // Convert the litteral value to a defined word
                IAcfSymbolicElementTable table = varAccess.CreateSymbolicElementTable();
                IAcfDefinedWord dw = table.Find<IAcfDefinedWord>(varAccess.Reference);
                if (dw == null)
                {
                    var val = varAccess.LiteralValue;
                    return null;
                }
                symbol = dw;
            }
            else if (symbol != null)
            {
                // Example: for a member c reached as a.b.c, where b and a have complex types, the
                // climb returns a.
                symbol = GetComplexRootSymbol(symbol);
                // After the climb, a symbol whose parent is typed but whose grandparent is not is
                // raised one level, to that parent.
                if (symbol.Parent != null && symbol.Parent is IAcfTypedElement
                    && symbol.Parent.Parent != null && !(symbol.Parent.Parent is IAcfTypedElement))
                {
                    symbol = symbol.Parent as IAcfSymbolicElement;
                }
            }
            return symbol;
        }

        /// <summary>
        /// Climbs one parent at a time while the parent's data type is complex or the current
        /// element is a bit field. It stops at the first parent that is not a typed element or that
        /// ends the chain.
        /// </summary>
        private IAcfSymbolicElement GetComplexRootSymbol(IAcfSymbolicElement provider)
        {
            IAcfSymbolicElement result = provider;
            IAcfTypedElement providerTypedElement = provider as IAcfTypedElement;
            IAcfTypedElement parentTypedElement = provider.Parent as IAcfTypedElement;
            if (parentTypedElement != null)
            {
                if (parentTypedElement.DataType.IsComplexType)
                {
                    result = GetComplexRootSymbol(provider.Parent as IAcfSymbolicElement);
                }
                else if (AcfAnyBitAccessUtility.IsBitField(providerTypedElement as IAcfVariable))
                {
                    result = GetComplexRootSymbol(provider.Parent as IAcfSymbolicElement);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// The two constructors each fill only one of the properties. The service uses the symbol
    /// constructor and then sets ContextAccess itself.
    /// </summary>
    public class CrossRefServiceEventArgs : EventArgs
    {
        public CrossRefServiceEventArgs(IAcfSymbolicElement context)
        {
            Context = context;
        }

        public CrossRefServiceEventArgs(IAcfExpression context)
        {
            ContextAccess = context;
        }

        /// <summary>
        /// Fixed at construction; it stays null when the expression constructor is used.
        /// </summary>
        public IAcfSymbolicElement Context
        {
            get;
            private set;
        }

        public IAcfExpression ContextAccess
        {
            get;
            set;
        }
    }
}
