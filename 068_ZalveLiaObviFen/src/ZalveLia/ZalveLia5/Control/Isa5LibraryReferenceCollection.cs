/*
 * Holds library references and keeps the libraries at both ends in step as references are added
 * and removed. Adding a reference loads its library when none is attached, merges its types,
 * resets the referent's library dependencies and registers the referent as an owner of the
 * referenced library. Removing or clearing resets dependencies, unregisters the owner, then purges
 * types, detaches the library and empties the reference's child collections before the base
 * removes it. Add and remove are tied to the feature keys passed to the base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5LibraryReferenceCollection : Isa5Collection<IAcfDependency>
    {
        public Isa5LibraryReferenceCollection() :
            base(Isa5ControlFeatures.AddLibraryReference, Isa5ControlFeatures.RemoveLibraryReference)
        {
        }

        public Isa5LibraryReferenceCollection(IEnumerable<IAcfDependency> references) :
            base(Isa5ControlFeatures.AddLibraryReference, Isa5ControlFeatures.RemoveLibraryReference, references)
        {
        }

        /// <summary>
        /// Reports Isa5LibraryReference as the item type, which the unchecked casts below depend
        /// on.
        /// </summary>
        protected override Type GetItemsTypeCore()
        {
            return typeof (Isa5LibraryReference);
        }

        protected override void InsertItemCore(int index, IAcfDependency item)
        {
            // The base insert runs first, so the item is already in the collection before its
            // library is loaded and linked.
            base.InsertItemCore(index, item);

            MergeReferencedTypesIfRequired(item);
            RefreshDependencyProjectOwnerReferences(item);
            AddDependencyLibProjectOwner(item);
        }

        protected override void RemoveItemCore(int index)
        {
            // The item is read before the base removal, because afterwards the index no longer
            // refers to it.
            var item = this[index];
            RefreshDependencyProjectOwnerReferences(item);
            RemoveDependencyLibProjectOwner(item);
            RemoveDependencies(item);
            base.RemoveItemCore(index);
        }

        private void AddDependencyLibProjectOwner(IAcfDependency item)
        {
            var ownerProject = GetProjectOwner(item);
            var depedencyLib = GetDependencyLibrary(item);
            if (depedencyLib != null && ownerProject != null)
            {
                depedencyLib.AddLibraryOwner(ownerProject);
            }
        }

        private void RemoveDependencyLibProjectOwner(IAcfDependency item)
        {
            var ownerProject = GetProjectOwner(item);
            var depedencyLib = GetDependencyLibrary(item);
            if (depedencyLib != null && ownerProject != null)
            {
                depedencyLib.RemoveLibraryOwner(ownerProject);
            }
        }

        private Isa5Library GetDependencyLibrary(IAcfDependency item)
        {
            // Items of any other dependency type yield null, which turns the owner add and remove
            // steps into no-ops.
            return item is Isa5LibraryReference ? ((Isa5LibraryReference)item).Library as Isa5Library : null;
        }

        private Isa5Library GetProjectOwner(IAcfDependency item)
        {
            return item is Isa5LibraryReference ? ((Isa5LibraryReference)item).GetReferent() : null;
        }

        private void RefreshDependencyProjectOwnerReferences(IAcfDependency item)
        {
            var ownerProject = GetProjectOwner(item);
            if (ownerProject != null)
            {
                // The referent's library dependencies are reset whenever a reference is added,
                // removed or cleared.
                ownerProject.ResetLibraryDependencies();
            }
        }

        /// <summary>
        /// Clearing resets owner dependencies, removes library owners, and purges and detaches each
        /// reference.
        /// </summary>
        protected override void ClearItemsCore()
        {
            // The loop runs before the base clear, while the items are still present.
            foreach (var dependency in this)
            {
                RefreshDependencyProjectOwnerReferences(dependency);
                RemoveDependencyLibProjectOwner(dependency);
                RemoveDependencies(dependency);
            }

            base.ClearItemsCore();
        }

        private static void RemoveDependencies(IAcfElement element)
        {
            var dependency = element as IAcfDependency;
            if (dependency != null)
            {
                ResetReferencedLibrary(dependency);
            }

            // Every child collection of the element is emptied through its binding list.
            foreach (var collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }

        /// <summary>
        /// Requires an Isa5LibraryReference, and the casts throw InvalidCastException for any other
        /// type. Types are purged before the library is detached.
        /// </summary>
        private static void ResetReferencedLibrary(IAcfDependency dependency)
        {
            ((Isa5LibraryReference)dependency).PurgeTypesIfRequired();
            ((Isa5LibraryReference)dependency).Library = null;
        }

        private static void MergeReferencedTypesIfRequired(IAcfDependency dependency)
        {
            var libraryReference = (Isa5LibraryReference)dependency;
            // An attached library is kept. A missing one is loaded from FullPath joined with
            // FileName by Path.Combine, so "C:\libs" and "Std.lib" give "C:\libs\Std.lib".
            if (libraryReference.Library == null)
            {
                string fullLibPath = Path.Combine(libraryReference.FullPath, libraryReference.FileName);
                libraryReference.Library = libraryReference.SafeLoadLibrary(fullLibPath);
            }
            // Types are merged whether the library was just loaded or was already attached.
            libraryReference.MergeTypesIfRequired();
        }
    }
}
