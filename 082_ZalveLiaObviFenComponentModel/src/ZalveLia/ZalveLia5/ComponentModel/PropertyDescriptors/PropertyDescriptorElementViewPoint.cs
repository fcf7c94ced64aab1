/*
 * Decides whether a property of an ACF element is read-only and whether it is browsable when shown
 * in a property grid. The wrapped element is kept as an untyped instance. Read-only checks then
 * use two derived elements: the Aam viewpoint of that instance, and a symbolic owner found by
 * climbing past variable parents and taking the Aam viewpoint of the top element reached.
 * IsReadOnly first asks the base descriptor and the debug check. Only if both allow editing does
 * it run a fixed list of query functions, stopping at the first one that reports read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using System.ComponentModel;
using ZalveLia.Acf.VsxBase;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;


namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
    public class PropertyDescriptorElementViewPoint : BasePropertyDescriptor
    {
        #region Protected
        /// <summary>
        /// The parameterless path passes a null base descriptor but still builds the query list, so
        /// IsReadOnly never iterates a null list.
        /// </summary>
        protected PropertyDescriptorElementViewPoint() : base(null) { Initialization(); }

        private void Initialization()
        {
            // Queries run in this order and the first true result ends the loop, so an earlier
            // query hides the others.
            _queryOptionsList = new List<Func<IAcfElement, IAcfElement, string, bool>>()
            {
                IsStatusControlerReadOnly,
                IsDataTypeArrayField
            };
         }
        
        #endregion Protected

        #region Constructors

        public PropertyDescriptorElementViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName)
            : base(baseDescriptor, propertyName, null)
        {
            // Kept as object; if it is not an IAcfElement, VpInstance is null, which makes
            // AamElement and SymbolicElementOwner null and switches off the query list and the
            // debug check.
            _vpInstance = inst;
            Initialization();
        }

        public PropertyDescriptorElementViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName)
            : base(baseDescriptor, propertyName, displayName, null)
        {
            _vpInstance = inst;
            Initialization();
        }

        public PropertyDescriptorElementViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description)
            : base(baseDescriptor, propertyName, displayName, description, null)
        {
            _vpInstance = inst;
            Initialization();
        }

        public PropertyDescriptorElementViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category)
            : base(baseDescriptor, propertyName, displayName, description, category)
        {
            _vpInstance = inst;
            Initialization();
        }

        #endregion Constructors

        #region Fields

        private object _vpInstance;
        private IAcfElement _symbolicElementOwner;
        
        private List<Func<IAcfElement, IAcfElement, string, bool>> _queryOptionsList;
        
        #endregion Fields
        #region Properties
        
        IAcfElement VpInstance {
            get {
                return _vpInstance as IAcfElement;
            }
        }
      
        
        IAcfElement AamElement
        {
            get {
                if (VpInstance == null ) { return null; }
                // Assumes any IAcfElement used here also implements IAcfViewpointProvider; the
                // viewpoint result is cast softly, so a non-element viewpoint yields null.
                return (VpInstance as IAcfViewpointProvider).GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
            }
        }
        
        IAcfElement SymbolicElementOwner
        {
            get {
                // Cached after the first non-null lookup until SetViewPointInstance clears it. A
                // null result is looked up again on every access.
                _symbolicElementOwner = _symbolicElementOwner ?? GetOwnerSymbolicElement(VpInstance);
                return _symbolicElementOwner;
            }
        }
        
        bool IsDebugMode
        {
            get
            {
                // With no owner or no owner parent the property is treated as editable rather than
                // locked.
                if (SymbolicElementOwner == null || SymbolicElementOwner.Parent == null) { return false; }
                // The property is locked whenever the owner's parent is reported as not editable.
                return !ZalveLia.Acf.VsxBase.Utility.OnlineBehavior.IsElementEditable(SymbolicElementOwner.Parent);
            }
        }

        //This property is used to force Browsable of the PropertyDescriptor
        private bool? _forceBrowsable = default(bool?);
        public bool? ForceBrowsable
        {
            get
            {
                return _forceBrowsable;
            }
            set
            {
                _forceBrowsable = value;
            }
        }


        #endregion Properties

        #region Query

        private static bool IsStatusControlerReadOnly(IAcfElement statusControler, IAcfElement acfViewPointEquivalent, string propertyName)
        {
            if (statusControler == null) { return false; }
            // Read-only when the owner's Status lacks the ReadAllowed flag, whatever other flags
            // are set; a null owner never locks.
            return !((statusControler.Status & AcfElementStatus.ReadAllowed) == AcfElementStatus.ReadAllowed);
        }
         
        private static bool IsDataTypeArrayField(IAcfElement statusControler, IAcfElement acfViewPointEquivalent, string propertyName)
        {
            // Locks every property whose Aam element is an array field; the owner and name are
            // ignored.
            return acfViewPointEquivalent is IIsa5ArrayField;
        }
 
        #endregion Query

        #region Override

        public override bool IsReadOnly
        {
            get
            {
                bool rep = base.IsReadOnly || IsDebugMode;

                // Queries need an owner, an Aam element and a non-empty Name; if any is missing
                // only the base and debug results count.
                if (!rep && SymbolicElementOwner != null && AamElement != null && !string.IsNullOrEmpty(Name))
                {
                    foreach (var query in _queryOptionsList)
                    {
                        rep |= query(SymbolicElementOwner, AamElement, Name);
                        if (rep) { break; }
                    }
                }

                return rep;
                
            }
        }
         
        /// <summary>
        /// If Is a browsable forced PropertyDiscriptor add/remove des BrowsableAttribute to the existing attribute list
        /// </summary>
        public override AttributeCollection Attributes{
            get {
                if (!_forceBrowsable.HasValue) { return base.Attributes; }

                var baseAttributeList = base.AttributeArray;
                List<Attribute> newAttributList = new List<Attribute>();
                foreach (var attrib in baseAttributeList)
                {
                    // Every existing BrowsableAttribute is removed, so the forced value is the
                    // only one left.
                    if (!(attrib is BrowsableAttribute)) { newAttributList.Add(attrib); }
                }

                // For true no attribute is added, which leaves the component model default of
                // browsable; for false an explicit Browsable(false) hides the property.
                if (!_forceBrowsable.Value) { newAttributList.Add(new BrowsableAttribute(false)); }
                return new AttributeCollection(newAttributList.ToArray());
            }
        }

        #endregion Override

        IAcfElement GetOwnerSymbolicElement(IAcfElement instance)
        {

            if (instance == null || instance.Parent == null || !(instance.Parent is IAcfVariable))
            {
                // Stop case: the element has no parent, or its parent is not a variable, so this
                // element's Aam viewpoint is the owner.
                return instance == null ? null : (instance as IAcfViewpointProvider).GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
            }
            else
            {
                // Example: for a field whose parent is variable V, and V's parent is not a
                // variable, the recursion moves to V and returns V's Aam viewpoint.
                return GetOwnerSymbolicElement(instance.Parent);
            }

            
        }

        /// <summary>
        /// Sets the view point instance
        /// </summary>
        /// <param name="vpInstance"></param>
        public void SetViewPointInstance(IAcfElement vpInstance)
        {
            _vpInstance = vpInstance;
            // Clearing the cached owner makes the next SymbolicElementOwner access recompute it
            // from the new instance.
            _symbolicElementOwner = null;
        }

    }
}
