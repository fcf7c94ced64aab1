/*
 * Common base for the Micro800 cross-reference rows shown in the workbench. It leaves the row
 * texts, kind, referred and referring elements and the navigation target abstract. Derived rows
 * get a shared lazy logger and two helpers. The helpers rewrite stored variable specifiers of the
 * form name or name@pou when a variable or POU is renamed.
 */
#region Namespaces

using System;
using System.Reflection;
using System.Diagnostics;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.Framework.Types;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    public abstract class Micro800CrossReferenceBase : INavigatable, IWbCrossReference, IAcfPart, ICrossReferenceDisplayInfo
    {
        #region Variables

        private static CCWLogger logger; // DO NOT USE DIRECTLY

        /// <summary>
        /// Splits a POU-local specifier into variable part and POU part; a specifier without it is
        /// treated as a global variable.
        /// </summary>
        private const string Separator = "@";

        #endregion

        #region Functions

        protected static string UpdateVariableName(string specifier, string newVariableName)
        {
            string strPouName = string.Empty;
            if (specifier.Contains(Separator))
            {
                string[] parsedVariable = specifier.Split(Separator.ToCharArray());
                if (parsedVariable.Length > 1)
                {
                    specifier = parsedVariable[0];
                    strPouName = Separator + parsedVariable[1];
                }
            }
            return newVariableName + VariableUtility.GetVariableSubElement(specifier) + strPouName;
        }

        /// <summary>
        /// E.g. "Speed@Main" with "Motor" gives "Speed@Motor"; anything after a second '@' is
        /// dropped.
        /// </summary>
        protected static string UpdatePouName(string specifier, string newPouName)
        {
            // A global variable carries no POU part, so there is nothing to replace.
            if (!specifier.Contains(Separator))
            {
                throw new InvalidOperationException("Global Variable cannot update pou name");
            }

            string[] tokens = specifier.Split(Separator.ToCharArray());
            return tokens[0] + Separator + newPouName;
        }

        #endregion

        #region Properties

        // DO NOT USE DIRECTLY
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        protected static CCWLogger Logger
        {
            get
            {
                // Created on first use and cached in the static field. GetCurrentMethod returns
                // this getter, so the logger is named after the declaring base class, not the
                // derived row type.
                return logger ?? (logger = CCWLogger.GetLogger( MethodBase.GetCurrentMethod().DeclaringType ));
            }
        }

        #endregion

        #region IWbCrossReference

        public abstract string Name { get; }
        public abstract string Location { get; }
        public abstract string Container { get; }
        public abstract string Device { get; }
        public abstract WbCrossReferenceKind Kind { get; }
        public abstract IAcfSymbolicElement Referred { get; }
        public abstract IAcfElement Referring { get; }

        #endregion

        #region IAcfPart

        public object SyncRoot
        {
            // No synchronization object is offered.
            get { return null; }
        }

        #endregion

        #region INavigatable Methods

        public abstract INavigationContext GetNavigateContext();

        #endregion

    }
}
