/*
 * Hooks automatic renaming into the IDE as a package that loads itself and exposes a rename
 * service. Initialize builds one AutoRenameService, one shared DocumentWindowManager and three
 * refactor services, each with its own CrossReferenceCollector. It then hands them, with the
 * IAcfSolution2 taken from the global service provider, to an AcfElementNameChangeListener. Order
 * matters: the auto-rename service must exist before VariableRefactorService, which subscribes to
 * its BatchRenameStopped event when constructed. Registration of SAutoRenameService comes last,
 * once everything it relies on is built.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.Framework.AutoRenamePackage
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [Guid(GuidList.guidRA_CCW_Framework_AutoRenamePackagePkgString)]
    [ProvideAutoLoad("{ADFC4E66-0397-11D1-9F4E-00A0C911004F}")]
    [ProvideAutoLoad("{93694FA0-0397-11D1-9F4E-00A0C911004F}")]
    [ProvideService(typeof(SAutoRenameService))]
    public sealed class AutoRenamePackage : Package
    {
        /// <summary>
        /// Nothing else in the package reads this after construction; the field keeps the listener
        /// referenced for the package's lifetime.
        /// </summary>
        private AcfElementNameChangeListener _nameChangeListener;
        private VariableRefactorService _renameRefactorService;
        private PouRefactorService _pouRenameService;
        private DocumentWindowManager _documentWindowManager;
        private DefinedWordRefactorService _definedWordRefactorService;
        private AutoRenameService _autoRenameService;

        protected override void Initialize()
        {
            base.Initialize();

            _autoRenameService = new AutoRenameService();

            // A direct cast: if the returned service does not implement IAcfSolution2 this throws,
            // while a null result passes through to the listener.
            IAcfSolution2 solution = (IAcfSolution2)GetGlobalService(typeof(IAcfSolution2));

            _documentWindowManager = new DocumentWindowManager();
            // Only the variable service receives the auto-rename service, which it uses for batch
            // state and its two flags.
            _renameRefactorService = new VariableRefactorService(_documentWindowManager, new SELDALOR.CrossReferenceBrowserPackage.CrossReferenceCollector(), _autoRenameService);
            _pouRenameService = new PouRefactorService(_documentWindowManager, new SELDALOR.CrossReferenceBrowserPackage.CrossReferenceCollector());
            _definedWordRefactorService = new DefinedWordRefactorService(_documentWindowManager, new SELDALOR.CrossReferenceBrowserPackage.CrossReferenceCollector());
            _nameChangeListener = new AcfElementNameChangeListener(solution, _renameRefactorService, _pouRenameService, _definedWordRefactorService);

            RegisterServices();
        }

        private void RegisterServices()
        {
            ((IServiceContainer)this).AddService(typeof(SAutoRenameService), _autoRenameService, true);
        }
    }
}
