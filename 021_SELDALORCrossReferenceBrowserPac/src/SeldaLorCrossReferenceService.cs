/*
 * Acts as the workbench cross-reference service. ShowCrossRefBrowserWindow reduces an editor
 * element to the symbolic element to show and raises SelectSymbolicElement with it; the display
 * itself is left to the event's handlers. IsElementSupported decides which elements may be looked
 * up, and on every call it rescans the current solution for a Micro800 CAM library, so accesses
 * that look literal but name one of that library's globals still qualify.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.Aam.CrossReference;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    public class CCWCrossReferenceService : IWbCrossReferenceService, IWbCrossReferenceService2
    {
        #region IWbCrossReferenceService & IWbCrossReferenceService2 Members

        /// <summary>
        /// Always null, so callers get no lock object from this service.
        /// </summary>
        public object SyncRoot
        {
            get { return null; }
        }
        /// <summary>
        /// The service provider is not used or stored.
        /// </summary>
        public CCWCrossReferenceService(IServiceProvider parentProvider)
        {
        }

        public event EventHandler SelectSymbolicElement;

        public bool ShowCrossRefBrowserWindow(IAcfExpression context)
        {
            return this.ShowCrossRefBrowserWindow((IAcfElement)context);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool ShowCrossRefBrowserWindow(IAcfElement context)
        {
            bool toRet = false;
            IAcfSymbolicElement seContext = null;

            if (context is IAcfVariableAccess)
            {
                IAcfVariableAccess varAccess = context as IAcfVariableAccess;
                // An access with a literal value is resolved by looking up its reference name as a
                // defined word; if none is found, false is returned and the event is not raised.
                if (varAccess.LiteralValue != null)
                {
                    IAcfSymbolicElementTable table = varAccess.CreateSymbolicElementTable();
                    IAcfDefinedWord symWord = table.Find<IAcfDefinedWord>(varAccess.Reference);
                    if (symWord == null)
                    {
                        return false;
                    }
                    seContext = symWord;
                }
                else if (varAccess.Statements.Count == 0) // to now cross reference for UDT variables and UDT enum members as well
                {
                    seContext = varAccess.Variable;
                }
                else
                {
                    // Statements is non-empty in this branch, so First cannot fail.
                    IAcfExpression first = varAccess.Statements.First();
                    // With statements present, the first statement is used when it is a variable
                    // access; otherwise the access's own variable is used.
                    IAcfVariableAccess firstAccess = first as IAcfVariableAccess;
                    seContext = firstAccess != null ? firstAccess.Variable : varAccess.Variable;
                }
            }
            else if (context is IAcfPouCall)
            {
                seContext = (context as IAcfPouCall).CalledPou;
            }
            else if (context is IAcfSymbolicElement)
            {
                seContext = context as IAcfSymbolicElement;
            }

            // seContext stays null for contexts that are not variable accesses, POU calls or symbolic elements.
            CrossRefServiceEventArgs args = new CrossRefServiceEventArgs(seContext);
            // ContextAccess is null when context is not an IAcfExpression.
            args.ContextAccess = context as IAcfExpression;

            // Returns true only when a handler exists and the call returns normally; any exception
            // thrown by a handler is swallowed and leaves the result false.
            try
            {
                if (SelectSymbolicElement != null)
                {
                    SelectSymbolicElement(this, args);
                    toRet = true;
                }
            }
            catch (System.ArgumentNullException)
            {
            }
            catch (System.ArgumentException)
            {
            }
            catch (Exception)
            {
            }

            return toRet;
        }

        public bool IsElementSupported(IAcfElement element)
        {
            // Stays null when there is no solution or no matching library; if several projects
            // match, the last one scanned wins.
            List<IAcfDefinedWord> lstMicro800CamLibraryGlobals = null;
            IAcfSolution2 iacfSolution = SolutionItemsUtil.GetAcfSolution2();

            if (iacfSolution != null)
            {
                foreach (IAcfProject iacfProject in iacfSolution.Projects)
                {
                    IAcfCamProject iacfCamProject = iacfProject.CamProject;
                    // The library is recognised by comparing the full name of the CAM project's
                    // runtime type.
                    if (iacfCamProject != null && iacfCamProject.GetType().ToString().Equals("SELDALOR.Micro800CamLibrary.Micro800CamLibrary"))
                    {
                        lstMicro800CamLibraryGlobals = ZalveLia.Acf.AcfUtility
                            .GetSymbolicElementTable(iacfCamProject as IIsa5Library).FindAll<IAcfDefinedWord>(null)
                            .ToList();
                    }
                }
            }

            IAcfVariableAccess varAccess = element as IAcfVariableAccess;
            if (varAccess != null)
            {
                // Any access that is not literal is supported. A literal one qualifies only when
                // its reference equals the name of a CAM library global.
                if (!IsLiteral(varAccess))
                {
                    return true;
                }

                if (lstMicro800CamLibraryGlobals != null &&
                    lstMicro800CamLibraryGlobals.Any(x => x.Name.Equals(varAccess.Reference)))
                {
                    return true;
                }
            }
            else if (element is IAcfExpression || element is IAcfSymbolicElement)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when there is at least one statement and every statement is a literal access;
        /// an access without statements is not literal.
        /// </summary>
        public static bool IsLiteral(IAcfVariableAccess varAccess)
        {
            if (varAccess.Statements.Any())
            {
                return varAccess.Statements.All(exp => exp is IAcfLiteralAccess);
            }
            else
            {
                return false;
            }
        }
        #endregion ~IWbCrossReferenceService & IWbCrossReferenceService2 Members
    }

    #region CrossRefServiceEventArgs

    /// <summary>
    /// Carries the element to show; the symbolic-element constructor leaves ContextAccess null
    /// until it is set, and the expression constructor leaves Context null, which only the
    /// constructor can set.
    /// </summary>
    public class CrossRefServiceEventArgs : EventArgs
    {
        public CrossRefServiceEventArgs(IAcfSymbolicElement context)
        {
            this.Context = context;
        }

        public CrossRefServiceEventArgs(IAcfExpression context)
        {
            this.ContextAccess = context;
        }

        public IAcfSymbolicElement Context { get; private set; }
        public IAcfExpression ContextAccess { get; set; }
    }
    #endregion CrossRefServiceEventArgs
}
