using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.Workbench.Internal.CrossReference;

namespace ZalveLia.JALRITO.CrossReference
{
    /// <summary>
    /// The cross references of the program code: every variable access in the bodies of the
    /// POUs of a project's resources refers to its variable. An access is a write where it is the
    /// left side of an assignment or an output argument of a call, else a read. The body of a POU
    /// locked by its password can't be searched: the POU gives one OtherConflict entry that refers
    /// to it instead of its uses.
    /// </summary>
    [Export(typeof(IWbCrossReferenceProducer))]
    [ExportMetadata("Name", "Variables")]
    public class WbVariableCrossReferenceProducer : IWbCrossReferenceProducer
    {
        private readonly object _syncRoot = new object();

        public event PropertyChangedEventHandler PropertyChanged;

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>
        /// Nothing is kept between collections, so the version stays the same.
        /// </summary>
        public int Version
        {
            get { return 0; }
        }

        public IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project)
        {
            List<IWbCrossReference> references = new List<IWbCrossReference>();
            IAcfCamProject camProject = project == null ? null : project.CamProject;
            if (camProject == null)
            {
                return references;
            }
            IEnumerable<IAcfPou> pous = camProject.GetCollectionsItems<IAcfConfiguration>()
                .SelectMany(c => c.GetCollectionsItems<IAcfResource>())
                .SelectMany(r => r.GetCollectionsItems<IAcfPou>());
            foreach (IAcfPou pou in pous)
            {
                IIsa5PasswordProvider password = pou as IIsa5PasswordProvider;
                if (password != null && password.IsLocked)
                {
                    references.Add(new WbCrossReference(WbCrossReferenceKind.OtherConflict, pou, pou));
                    continue;
                }
                HashSet<IAcfElement> visited = new HashSet<IAcfElement>();
                foreach (IAcfLanguageContainer container in pou.GetCollectionsItems<IAcfLanguageContainer>())
                {
                    Collect(container, visited, references);
                }
            }
            return references;
        }

        private static void Collect(IAcfElement element, HashSet<IAcfElement> visited, List<IWbCrossReference> references)
        {
            if (element == null || !visited.Add(element))
            {
                return;
            }
            IAcfVariableAccess access = element as IAcfVariableAccess;
            if (access != null && access.Variable != null)
            {
                references.Add(new WbCrossReference(IsWritten(access) ? WbCrossReferenceKind.Write : WbCrossReferenceKind.Read, access, access.Variable));
            }
            foreach (IAcfCollection collection in element.GetCollections())
            {
                foreach (IAcfElement item in collection.BindingList.OfType<IAcfElement>())
                {
                    Collect(item, visited, references);
                }
            }
        }

        private static bool IsWritten(IAcfVariableAccess access)
        {
            IAcfAssign assign = access.Parent as IAcfAssign;
            return (assign != null && assign.Left == access) || access.Parent is IAcfArgumentOutput;
        }

        private sealed class WbCrossReference : IWbCrossReference
        {
            public WbCrossReference(WbCrossReferenceKind kind, IAcfElement referring, IAcfSymbolicElement referred)
            {
                Kind = kind;
                Referring = referring;
                Referred = referred;
            }

            public WbCrossReferenceKind Kind { get; private set; }

            public IAcfElement Referring { get; private set; }

            public IAcfSymbolicElement Referred { get; private set; }

            public object SyncRoot
            {
                get { return this; }
            }
        }
    }
}
