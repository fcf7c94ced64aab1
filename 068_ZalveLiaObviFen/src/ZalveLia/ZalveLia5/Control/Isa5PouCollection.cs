/*
 * Keeps the POUs of an aggregating element and ties their removal to cleanup. Inserting an owned
 * POU that is already present is rejected. Removing one item, or clearing all items, runs
 * RemoveDependencies before the base removal. That cleanup queues linked files of functional POUs
 * on the library's tombstone queue, detaches hardware channels, clears dependencies and nested
 * collections, and cleans files while password checks are suspended. An item is owned when its
 * Parent is the same object as the aggregator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5PouCollection : Isa5Collection<IAcfPou>
    {
        public Isa5PouCollection() : base(AcfControlFeatures.AddPou, AcfControlFeatures.RemovePou)
        {
        }

        public Isa5PouCollection(IEnumerable<IAcfPou> pous)
            : base(AcfControlFeatures.AddPou, AcfControlFeatures.RemovePou, pous)
        {
        }

        protected override Type GetItemsTypeCore()
        {
            return typeof (AcfPou);
        }

        protected override void InsertItemCore(int index, IAcfPou item)
        {
            // Only owned items are checked, so a POU parented elsewhere can be listed more than
            // once; a null item makes IsOwnedItem throw.
            if (IsOwnedItem(item) && Contains(item))
            {
                throw new ArgumentException("Duplicate Element", "item");
            }
            base.InsertItemCore(index, item);
        }

        protected override void RemoveItemCore(int index)
        {
            // Cleanup runs first, while the item is still at index and reachable through this
            // collection.
            RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            // Only Isa5Pou items get cleanup here; any others are cleared without it.
            foreach (var pou in this.OfType<Isa5Pou>())
            {
                RemoveDependencies(pou);
            }

            base.ClearItemsCore();
        }

        protected void RemoveDependencies(IAcfElement element)
        {
            var pou = element as Isa5Pou;

            if (pou != null)
            {
                // Stays suspended for the whole cleanup and is set back to false after Clean at
                // the end.
                pou.IsPasswordSuspended = true;
                // Files are queued only when this collection owns the POU and its dependencies are
                // not shared.
                if (IsOwnedItem(pou) && !pou.AreDependenciesShared())
                {
                    TryAddRelatedPouFilesToTombstoneQueue(pou);
                }

                if (!pou.AreDependenciesShared())
                {
                    foreach (var variable in pou.Variables)
                    {
                        // With unshared dependencies, hardware module inputs and outputs lose
                        // their channel binding.
                        if (variable.Kind == AcfVariableKind.HwModuleInput_OneBit
                            || variable.Kind == AcfVariableKind.HwModuleInput_MultipleBits
                            || variable.Kind == AcfVariableKind.HwModuleOutput)
                        {
                            variable.Channel = null;
                        }
                    }
                }

                pou.InternalDependenciesClear();
            }

            // Only do the following if it is being removed from its owner
            if (IsAggregatorOwnsItem(element as IAcfPou))
            {
                foreach (var collection in element.GetCollections())
                {
                    collection.BindingList.Clear();
                }
            }

            if (pou != null)
            {
                pou.Clean(new Isa5CleanOptions{CleanFiles = true, AddCleanedFileToFileSystemTombstone = true}, null);
                pou.IsPasswordSuspended = false;
            }
        }

        private void TryAddRelatedPouFilesToTombstoneQueue(Isa5Pou pou)
        {
            var tombstoneQueue = TryGetLibraryTombstone();
            if (tombstoneQueue == null)
            {
                return;
            }

            // Only functional POUs have linked files queued.
            if (pou.Category != AcfPouCategory.Functional)
            {
                return;
            }

            var mainDocumentPath = pou.Document.Moniker;
            var extensions = new List<string>(pou.GetLinkedDocumentExtensions());

            foreach (var extension in extensions)
            {
                // Each extension replaces the main document's extension, so Main.src with
                // extension lst gives Main.lst; only files that exist on disk are queued.
                var path = Path.ChangeExtension(mainDocumentPath, extension);
                var fileInfo = new FileInfo(path);
                if (fileInfo.Exists)
                {
                    tombstoneQueue.Enqueue(fileInfo);
                }
            }
        }

        private Isa5FileSystemTombstoneQueue TryGetLibraryTombstone()
        {
            var element = Aggregator as IAcfElement;
            if (element == null)
            {
                return null;
            }

            // Takes the first Isa5Library among the aggregator's thread elements; if there is
            // none, no queue is returned and nothing is enqueued.
            var library = ((IAcfElement) Aggregator).GetThreadElements<Isa5Library>().FirstOrDefault();
            if (library == null)
            {
                return null;
            }

            return library.FileSystemTombstone;
        }

        protected bool IsOwnedItem(IAcfElement item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return ReferenceEquals(item.Parent, GetAggregator());
        }
    }
}
