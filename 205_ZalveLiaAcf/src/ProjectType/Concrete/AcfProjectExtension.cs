/*
 * Stores per-element extension data for one project, using two maps. Elements without an
 * AcfPersistId live in a transient map keyed by object reference. Elements that have one live in a
 * sorted, serializable map keyed by that id. GetExtension moves an element's entry from the
 * transient map to the persistent one the first time the element is seen with an id. The dirty
 * flag turns true whenever entries are added or any element extension reports dirty, and
 * InitAfterDeserialize resets it and re-links each element extension to this instance.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    /// <summary>
    /// extension for AcfProject's user data and persistence behavior
    /// </summary>
    [Serializable]
    public class AcfProjectExtension : IAcfProjectExtension, IEqualityComparer<IAcfElement>
    {
        /// <summary>
        /// This map is not serialized, so data held only for elements that never got a persist id
        /// is lost when the extension is saved and loaded.
        /// </summary>
        [NonSerialized]
        private Dictionary<IAcfElement, IAcfElementExtension> _tempExtensions;
        private SortedDictionary<AcfPersistId, IAcfElementExtension> _extensions;
        /// <summary>
        /// This flag is serialized with the object; InitAfterDeserialize clears it after loading.
        /// </summary>
        private bool _isDirty;

        public AcfProjectExtension()
        {
            // A new instance starts dirty; GetModuleExtension resets this right away through
            // InitAfterDeserialize.
            IsDirty = true;
        }

        private Dictionary<IAcfElement, IAcfElementExtension> tempExtensions
        {
            get
            {
                if (_tempExtensions == null)
                {
                    // The map uses this object as its comparer, so lookups go by object reference,
                    // not by the element's own Equals.
                    _tempExtensions = new Dictionary<IAcfElement, IAcfElementExtension>(this);
                }
                return _tempExtensions;
            }
        }

        private SortedDictionary<AcfPersistId, IAcfElementExtension> extensions
        {
            get
            {
                if (_extensions == null)
                {
                    _extensions = new SortedDictionary<AcfPersistId, IAcfElementExtension>();
                }
                return _extensions;
            }
        }

        public bool IsDirty
        {
            get
            {
                // Once any element extension is found dirty, the flag stays true even if that
                // element later turns clean, until it is set to false or InitAfterDeserialize
                // runs.
                if (_isDirty == false)
                {
                    foreach (var kv in extensions)
                    {
                        if (kv.Value.IsDirty)
                        {
                            _isDirty = true;
                            break;
                        }
                    }
                }
                return _isDirty;
            }
            set
            {
                _isDirty = value;
            }
        }

        #region IAcfProjectExtension Members

        public IAcfElementExtension GetExtension(IAcfElement component)
        {
            if (component == null)
            {
                return null;
            }
            // avoid GetHashCode() calling
            IAcfElementExtension ext;
            // Lookup order matters. An element first used without an id gets a transient entry.
            // When the same object is later seen with an id, the entry moves to the persistent map
            // under that id and is then returned, so its data is not lost.
            if (!(component.Id is AcfPersistId persitId))
            {
                // no persistId
                // means it's a new object, and it hasn't been saved(stored) yet
                // so all the user data should be in tempExtensions at that time
                // so, we only check tempExtensions
                tempExtensions.TryGetValue(component, out ext);
                if (ext == null)
                {
                    ext = new AcfElementExtension(this);
                    tempExtensions[component] = ext;
                    IsDirty = true;
                }
            }
            else
            {
                tempExtensions.TryGetValue(component, out ext);
                if (ext != null)
                {
                    // it's bad that we don't know if component without persistId
                    // cannot find tempExtension, should create one and put into
                    // tempExtensions or extensions permanantly
                    extensions[persitId] = ext;
                    tempExtensions.Remove(component);
                    IsDirty = true;
                }
                extensions.TryGetValue(persitId, out ext);
                if (ext == null)
                {
                    ext = new AcfElementExtension(this);
                    extensions[persitId] = ext;
                    IsDirty = true;
                }
            }
            return ext;
        }

        #endregion IAcfProjectExtension Members

        public void InitAfterDeserialize()
        {
            foreach (var ext in extensions)
            {
                ext.Value.IsDirty = false;
                ((AcfElementExtension)ext.Value).Parent = this;
            }
            IsDirty = false;
        }

        #region IEqualityComparer<IAcfElement> Members

        /// <summary>
        /// Equality is reference identity, and the hash is the runtime type's hash. Keys that share
        /// a type therefore share one bucket and are told apart only by reference.
        /// </summary>
        bool IEqualityComparer<IAcfElement>.Equals(IAcfElement x, IAcfElement y)
        {
            return ReferenceEquals(x, y);
        }

        int IEqualityComparer<IAcfElement>.GetHashCode(IAcfElement obj)
        {
            return obj == null ? 0 : obj.GetType().GetHashCode();
        }

        #endregion IEqualityComparer<IAcfElement> Members
    }
}
