/*
 * Builds an instruction library control for a caller. It checks the moniker and library, wraps
 * them in a context that is injected into a new control, and attaches the help-keyword callback.
 * On success it returns the control; if construction fails, it logs the failure and returns null.
 */
using SELDALOR.InstructionLibrary.Context;
using SELDALOR.InstructionLibrary.Control;
using SELDALOR.InstructionLibrary.Interop;
using SELDALOR.Logger;
using System;
using System.Diagnostics;
using System.Reflection;

namespace TorvaZa.RA_CCW_InstructionLibraryService
{
    public class InstructionLibraryService: IInstructionLibraryService
    {
        private static CCWLogger logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            // Created lazily on first use, for this class's type.
            get { return logger ?? (logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        public IInstructionLibraryControl CreateInstructionLibraryControl(string moniker, ILanguageInstructionLibrary lib, Action<string> setHelpKeywordCallBack, DisplayMode mode)
        {
            // Null arguments throw before the try, so the caller gets the exception rather than a
            // null return.
            if (moniker == null) throw new ArgumentNullException("moniker");
            if (lib == null) throw new ArgumentNullException("lib");
            try
            {
                InstructionLibraryControl control = new InstructionLibraryControl();
                control.InjectContext(new InstructionLibraryContext(moniker, lib));
                control.SetHelpKeywordAction = setHelpKeywordCallBack;
                return control;
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Failed to create instruction library control, Moniker:{0}, Exception:{1}", moniker, e.StackTrace);
                return null;
            }
        }
    }
}
