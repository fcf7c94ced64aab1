using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using System.ComponentModel;
using System.Linq;
using System;

namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
    /// <summary>
    /// Special PropertyDescriptor for pseudo Field.
    /// This kind of construct is very particular because it "dereferences"
    /// a non serializable field, to static (runtime setting) serializable ones
    /// (and opposite direction also): 
    /// from a field referencing an elements (reference-type type),
    /// to relevant properties of this element by binding them the about the "key" field (the ID in datamodel),
    /// and so that an XML serializer can do its job
    /// </summary>
    public class PropertyDescriptorFieldProxy : BasePropertyDescriptor
    {
        /// <summary>
        /// it can be the instance of the element (in a type-agnostic way)
        /// </summary>
        object _instance;

        /// <summary>
        /// The instance is stored to decide editability; it may be null, and then the property is
        /// always read-only.
        /// </summary>
        public PropertyDescriptorFieldProxy(Object inst, PropertyDescriptor baseDescriptor, string propertyName) : base(baseDescriptor, propertyName, null)
        {
            _instance = inst;
        }

        public PropertyDescriptorFieldProxy(Object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName) : base(baseDescriptor, propertyName, displayName, null)
        {
            _instance = inst;
        }

        public PropertyDescriptorFieldProxy(Object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description) : base(baseDescriptor, propertyName, displayName, description, null)
        {
            _instance = inst;
        }

        public PropertyDescriptorFieldProxy(Object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category) : base(baseDescriptor, propertyName, displayName, description, category)
        {
            _instance = inst;
        }

        public override bool IsReadOnly
        {
            get
            {
                // Editing is considered only when the selection is editable and the instance is an
                // IAcfElement.
                if (OnlineBehavior.IsSelectionEditable() && this._instance != null && this._instance is IAcfElement)
                {
                    var ie = this._instance as IAcfElement;
                    // The owner is searched as a POU first, then a configuration, then a library;
                    // the first found wins.
                    var el = ie.GetThreadElements<IAcfPou>().FirstOrDefault() as IAcfElement;
                    if (el == null)
                        el = ie.GetThreadElements<IAcfConfiguration>().FirstOrDefault() as IAcfElement;
                    if (el == null)
                        el = ie.GetThreadElements<IAcfLibrary>().FirstOrDefault() as IAcfElement;
                    var owningElements = el;

                    if (owningElements != null)
                    {
                        // An owner being modified, or one not compiled, makes the property
                        // read-only.
                        if (((owningElements.Status & AcfElementStatus.InModification ) == AcfElementStatus.InModification) || (owningElements.Status & AcfElementStatus.Compiled) != AcfElementStatus.Compiled)
                            return true;
                    }

                    return base.IsReadOnly;
                }

                // In every other case, including a non-element instance, the property cannot be
                // edited.
                return true;
            }
        }
    }
}
