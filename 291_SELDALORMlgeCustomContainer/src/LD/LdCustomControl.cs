/*
 * Builds the custom LD editor control handed out through a MEF export. The provider creates an
 * LdCustomControl for a language container view. The control then passes the view, an instruction
 * library toolbar and an LdCodeEditor panel to the base container. Keywords reported by the
 * instruction library toolbar are set as the F1 keyword of a local help context.
 */
namespace SELDALOR.Mlge.CustomContainer.LD
{
    using SELDALOR.Mlge.CustomContainer.Controls;
    using ZalveLia.Acf.ComponentModel.Composition.Hosting;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DebugEngine;
    using SELDALOR.InstructionLibrary.Interop;
    using ZalveLia.Workbench.Mlge.LD.Internal;
    using SELDALOR.Micro800.InstructionLibrary;
    using SELDALOR.TextBaseLadderEditor;
    using ZalveLia.Workbench.Internal;
    using SELDALOR.Mlge.CustomContainer.Resources;
    using System;
    using System.ComponentModel.Design;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;

    public class LdCustomControl : WbComponentContainer
    {
        private readonly IHelpService localHelpService;

        /// <summary>
        /// Both arguments are required. The toolbar and the editor panel are created only when the
        /// provider supplies an IAcfComponentModel; otherwise both stay null and the base shows the
        /// view alone. If only the instruction library service is missing, the toolbar is null but
        /// the panel is not. That gives one Grid row, with the view and the editor in a split
        /// container.
        /// </summary>
        public LdCustomControl(IWbLdLanguageContainerView view, IServiceProvider serviceProvider)
        {
            if (view == null || serviceProvider == null)
            {
                throw new ArgumentNullException();
            }

            this.localHelpService = InitLocalHelpService(serviceProvider);
            System.Windows.Controls.Control panelControl = null;
            System.Windows.Controls.Control instructionControl = null;

            if (serviceProvider.GetService(typeof(IAcfComponentModel)) is IAcfComponentModel)
            {
                instructionControl = this.CreateToolbar(view, serviceProvider);
                panelControl = new LdCodeEditor() { LdLanguageContainerView = view };
            }

            Initialize(view as System.Windows.Forms.Control, instructionControl, panelControl, serviceProvider);
        }

        /// <summary>
        /// Returns null when there is no provider or no global help service. Otherwise it returns a
        /// local help context of the tool window selection kind.
        /// </summary>
        private static IHelpService InitLocalHelpService(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                return null;
            }

            IHelpService globalHelpService = serviceProvider.GetService(typeof(IHelpService)) as IHelpService;

            return globalHelpService?.CreateLocalContext(HelpContextType.ToolWindowSelection);
        }

        /// <summary>
        /// Returns null when the instruction library service is missing. The view must also
        /// implement IWbLdLanguageContainerDocumentProvider, because a direct cast is used to reach
        /// its language container. The container kind's name, the Micro800 library and a keyword
        /// callback are passed to the service. The result is returned only if it is a UserControl,
        /// otherwise null.
        /// </summary>
        private UserControl CreateToolbar(IWbLdLanguageContainerView view, IServiceProvider serviceProvider)
        {
            var instructionLibraryService = serviceProvider.GetService(typeof(SInstructionLibraryService)) as IInstructionLibraryService;
            if (instructionLibraryService == null)
            {
                return null;
            }

            IAcfLanguageContainer languageContainer = ((IWbLdLanguageContainerDocumentProvider)view).LanguageContainerDocument.PouLanguageContainer;
            var languateInstructionLibrary = new Micro800LanguageInstructionLibrary(
                serviceProvider.GetService(typeof(IWbToolUser)),
                languageContainer,
                serviceProvider.GetService(typeof(IAcfStencilManager)) as IAcfStencilManager);

            return instructionLibraryService.CreateInstructionLibraryControl(
                languageContainer.Kind.ToString(),
                (ILanguageInstructionLibrary)languateInstructionLibrary,
                keyword => SetHelpContext(this.localHelpService, keyword),
                SELDALOR.InstructionLibrary.Interop.DisplayMode.Default) as UserControl;
        }

        /// <summary>
        /// Context attributes are cleared on every call, so a null or blank keyword leaves no F1
        /// keyword. Any other keyword is added as the F1 keyword.
        /// </summary>
        private static void SetHelpContext(IHelpService helpService, string keyword)
        {
            if (helpService == null)
            {
                return;
            }

            helpService.ClearContextAttributes();
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                helpService.AddContextAttribute("keyword", keyword, HelpKeywordType.F1Keyword);
            }
        }
    }

    /// <summary>
    /// Exported through MEF as the LD custom control provider; each call creates a new control for
    /// the given view.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IWbLdCustomControlProvider))]
    public class LdCustomControlProvider : IWbLdCustomControlProvider, ZalveLia.Workbench.Internal.Mlge.IWbCustomControlProvider
    {
        public System.Windows.Forms.Control CreateCustomControl(IWbLdLanguageContainerView view, IServiceProvider serviceProvider)
        {
            return new LdCustomControl(view, serviceProvider);
        }
    }
}
