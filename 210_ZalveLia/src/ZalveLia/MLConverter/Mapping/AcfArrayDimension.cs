/*
 * Carries array bounds behind the ACF array-dimension interface: only Lower, Upper, Parent and
 * Comment can be set from outside, while the other interface properties have private setters that
 * nothing here assigns. The collection, table and viewpoint members return null, and HasViewpoint
 * returns false, so callers get no child elements from it.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ZalveLia.MLConverter.Mapping
{
    public class AcfArrayDimension : IAcfArrayDimension
    {
        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        public string Description { get; private set; }

        public IAcfDocument Document { get; private set; }

        public IEnumerable<IAcfCollection> GetCollections()
        {
            return null;
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            return null;
        }

        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            return null;
        }

        public IAcfId Id { get; private set; }

        public IAcfElement Parent { get; set; }

        public IAcfSymbolicElement ParentSymbolicElement { get; private set; }

        public IAcfElement Root { get; private set; }

        #region NotImplemented
        public AcfElementStatus Status { get; private set; }

        public IAcfValidator Validator { get; private set; }

        /// <summary>
        /// Marked obsolete as an error, so any use of SyncRoot fails to compile.
        /// </summary>
        [Obsolete("Not implemented. Please remove all usages of this property.", true)]
        [Browsable(false)]
        public object SyncRoot => null;

        public string Comment { get; set; }

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// Does not store the owner or the given handlers; it only reads the three events into
        /// locals.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
            // unimplemented
            var unused1 = ListChanged;
            var unused2 = PropertyChanging;
            var unused3 = PropertyChanged;
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        public long Lower { get; set; }

        public long Upper { get; set; }
        #endregion

    }
}
