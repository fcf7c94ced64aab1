/*
 * Combines several instruction libraries into one cached list for an editor and keeps that list in
 * step with the project's POUs. The constructor creates the child libraries and subscribes to the
 * POU collection of the enclosing resource. The first GetInstructions call joins the children's
 * results in a fixed order, marks default favorites for the container's language and computes
 * FixedGroupCount; later calls return the same list. Functions and function blocks that are added
 * or removed are then patched into the cached list in place, and Updated is raised. Dispose
 * detaches the subscription and drops the cache and the references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using SELDALOR.InstructionLibrary.Interop;

namespace SELDALOR.Micro800.InstructionLibrary
{
    [SuppressMessage("Resharper", "UnusedMember.Global")]
    public class Micro800LanguageInstructionLibrary : InstructionLibraryBase, IDisposable
    {
        /// <summary>
        /// Passed only to BasicInstructionLibrary.
        /// </summary>
        private IAcfStencilManager AcfStencilManager { get; set; }

        private IAcfPouCollectionProvider pouCollectionProvider;

        private List<ILanguageInstructionLibrary> instructionLibraryProvider;

        private List<IInstruction> instructions;

        private bool disposed;

        public Micro800LanguageInstructionLibrary(object editor, IAcfLanguageContainer container, IAcfStencilManager acfStencilManager)
            : base(editor, container)
        {
            AcfStencilManager = acfStencilManager;
            InitializeInstructionLibraryProvider();
            SubscribePouCollectionChangedEvent();
        }

        private void InitializeInstructionLibraryProvider()
        {
            // The order here is the order of entries in the combined list: user-defined, basic,
            // project POUs, then ghost instructions.
            instructionLibraryProvider = new List<ILanguageInstructionLibrary>
            {
                new UserDefinedInstructionLibrary(EditorView, LanguageContainer),
                new BasicInstructionLibrary(EditorView, LanguageContainer, AcfStencilManager),
                new AcfInstructionLibrary(EditorView, LanguageContainer),
                new GhostInstructionLibrary(EditorView, LanguageContainer),
            };
        }

        public override IEnumerable<IInstruction> GetInstructions()
        {
            // After the first call the list is never rebuilt; POU changes reach it only through
            // OnPouCollectionChanged.
            if (instructions != null)
            {
                return instructions;
            }

            instructions = new List<IInstruction>();
            foreach (var e in instructionLibraryProvider)
            {
                instructions.AddRange(e.GetInstructions());
            }
            
            instructions.ForEach(instruction =>
            {
                // Favorites are keyed by the language kind's name, such as "LD", together with the
                // instruction name.
                instruction.IsDefaultFavorite = FavoriteInstructionRepository.IsFavoriteInstruction(LanguageContainer.Kind.ToString(), instruction.Name);
            });

            // The value is 1 when at least one non-ghost instruction is in the user-defined
            // category, otherwise 0; ghost entries in that category alone do not count.
            FixedGroupCount = instructions.Any(i => !(i is GhostInstruction) && string.Equals(i.CategoryName, AcfInstructionLibrary.UserDefinedCategoryName, StringComparison.Ordinal)) ? 1 : 0;

            return instructions;
        }

        private void SubscribePouCollectionChangedEvent()
        {
            // Walks up from the container to the enclosing resource; if that resource is not a POU
            // collection provider, no live updates happen.
            pouCollectionProvider = AcfUtility.SearchInParent<IAcfResource>(LanguageContainer) as IAcfPouCollectionProvider;
            if (pouCollectionProvider == null)
            {
                return;
            }

            var pous = (INotifyCollectionChanged)pouCollectionProvider.Pous;
            // Removing first keeps the handler from being attached twice to the same collection.
            pous.CollectionChanged -= OnPouCollectionChanged;
            pous.CollectionChanged += OnPouCollectionChanged;
        }

        private void UnSubscribePouCollectionChangedEvent()
        {
            if (pouCollectionProvider == null)
            {
                return;
            }

            var pous = (INotifyCollectionChanged)pouCollectionProvider.Pous;
            pous.CollectionChanged -= OnPouCollectionChanged;
        }

        private void OnPouCollectionChanged(object s, NotifyCollectionChangedEventArgs e)
        {
            // Move, Replace and Reset return early, so they neither change the cache nor raise
            // Updated.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddAcfInstructions(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveAcfInstructions(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    return;
                default:
                    // Any action value outside the defined ones throws.
                    throw new ArgumentOutOfRangeException();
            }

            // Recomputed after every add or remove, because either one can create or empty the
            // user-defined group.
            FixedGroupCount = instructions != null && instructions.Any(i => !(i is GhostInstruction) && string.Equals(i.CategoryName, AcfInstructionLibrary.UserDefinedCategoryName, StringComparison.Ordinal)) ? 1 : 0;

            OnUpdated(EventArgs.Empty);
        }

        private void AddAcfInstructions(IEnumerable changedList)
        {
            // Before the first GetInstructions call there is no cache to patch; the later full
            // build reads the current POUs anyway.
            if (instructions == null || changedList == null)
            {
                return;
            }

            var pouList = changedList.OfType<IAcfPou>().
                Where(p => p is IIsa5Function || p is IIsa5FunctionBlock);
            var newPouList = pouList as IAcfPou[] ?? pouList.ToArray();
            if (!newPouList.Any())
            {
                return;
            }

            // New entries are appended to the end of the cache in name order, not merged into
            // sorted positions among the existing entries.
            foreach (var p in newPouList.OrderBy(b => b.Name))
            {
                // Uses the same kind and editor filter as AcfInstructionLibrary.GetInstructions,
                // without the check against the POU currently being edited.
                if (p.Kind != AcfPouKind.Program && p.Kind != AcfPouKind.GVL && !(p is IAcfCorner))
                {
                    if (LanguageContainer.Kind == AcfLanguageContainerKind.LD)
                    {
                        if (p.Kind == AcfPouKind.FunctionBlock || p.Kind == AcfPouKind.Function)
                        {
                            instructions.Add(new AcfInstruction(EditorView, p));
                        }
                    }
                    else
                    {
                        if (p.Kind != AcfPouKind.FunctionBlock && p.Kind != AcfPouKind.Function)
                        {
                            instructions.Add(new AcfInstruction(EditorView, p));
                        }
                    }
                }
            }
        }

        private void RemoveAcfInstructions(IEnumerable changedList)
        {
            if (instructions == null || changedList == null)
            {
                return;
            }

            var posList = changedList.OfType<IAcfPou>().Where(p => p is IIsa5Function || p is IIsa5FunctionBlock);
            var pouList = posList as IAcfPou[] ?? posList.ToArray();
            if (!pouList.Any())
            {
                return;
            }

            instructions.RemoveAll(instruction =>
            {
                IAcfPou pou = null;

                // An instruction is tied to its POU only through a WPF DataObject drag payload
                // that holds an IAcfPou; instructions carrying any other drag data are never
                // removed here.
                var instructionDragData = instruction.DragData as System.Windows.DataObject;
                if (instructionDragData != null)
                {
                    pou = instructionDragData.GetData(typeof(IAcfPou)) as IAcfPou;
                }

                // Compared by reference, so the removed POU must be the same object as the one
                // stored in the drag data.
                return pou != null && pouList.Any(p => p == pou);
            });
        }

        ~Micro800LanguageInstructionLibrary()
        {
            // From the finalizer only the disposed flag is set; managed cleanup is skipped because
            // the referenced objects may already have been finalized.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {   
                // Release managed resources.
                UnSubscribePouCollectionChangedEvent();

                if (instructions != null)
                {
                    // GetInstructions returns this same list object, so clearing it also empties
                    // it for any caller still holding it.
                    instructions.Clear();
                }

                instructions = null;

                LanguageContainer = null;
                EditorView = null;
                AcfStencilManager = null;
            }

            disposed = true;
        }
    }
}
