/*
 * Presents one variable to a property grid. Init keeps two views of the same component: its AAM
 * viewpoint, which gates edits and supplies password handling, and the component itself as a
 * VariableFieldModel, which every property reads from and writes to. Each setter first asks
 * EditUtils.MakeModifiable whether the AAM element may change, and most of them decide whether a
 * canceled password prompt is rethrown. As an ICustomTypeDescriptor, the class replaces its
 * reflected property list with PropertyDescriptorVariableViewPoint wrappers bound to the model.
 * When ITypeProxyProperties reports the hidden WriteAccess property, the class adds it again as a
 * visible entry. Init must run before any property or descriptor call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
using ZalveLia.ObviFen.Control.Iec61131;
using SRIsa5 = ZalveLia.ObviFen.Globalization.SRIsa5;
using Isa5 = ZalveLia.ObviFen;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Utilities;
using Acf = ZalveLia.Acf;


namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    public class ViewPointVariable : ITypeProxyProperties, ICustomTypeDescriptor
    {
        /// <summary>
        /// AAM viewpoint of the component passed to Init. It is used for modifiability checks,
        /// password warnings, the class name and Instance, but never as the source of property
        /// values.
        /// </summary>
        private IAcfSymbolicElement _aamElement;
        /// <summary>
        /// The Init component itself, cast with as, so it is null when that component is not a
        /// VariableFieldModel. Every value shown in the grid lives here.
        /// </summary>
        private VariableFieldModel _viewPointElement;

        /// <summary>
        /// Hidden from the grid, yet still wrapped by GetProperties(Attribute[]), because its
        /// reflection pass applies no attribute filter.
        /// </summary>
        [Browsable(false)]
        public IAcfElement Instance
        {
            get { return _aamElement; }
        }

        /// <summary>
        /// Binds the wrapper to a component. Anything that is not an IAcfElement is rejected with
        /// an ArgumentException that carries no message.
        /// </summary>
        public virtual void Init(Object component)
        {
            if (component is IAcfElement)
            {
                // The component is also treated as an IAcfViewpointProvider. If its AAM viewpoint
                // is not an IAcfSymbolicElement, the field ends up null.
                _aamElement = (((IAcfViewpointProvider)component).GetViewpoint(AcfViewpoint.Aam) as IAcfSymbolicElement);
                _viewPointElement = component as VariableFieldModel;
            }


            else
                throw new System.ArgumentException();


        }

        /// <summary>
        /// Puts the AAM element's name into the localized variable class-name pattern.
        /// </summary>
        public virtual String GetClassName()
        {
            return string.Format(Isa5.Globalization.Viewpoints.ClassNameVariable, ((IAcfNamedPart)_aamElement).Name);
        }

        #region Acf Properties

        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        [SRIsa5.DisplayName("Name")]
        [SRIsa5.Category("CategoryInfo")]
        [SRIsa5.Description("NameElement")]
        public virtual string Name
        {
            get { return _viewPointElement.Name; }
            // Common setter pattern. MakeModifiable(…, true) must return true before the model
            // changes; if it returns false, the value is dropped without an error. If the user
            // cancels a password prompt, WarningOnPasswordCancelationFromPropertyWindow decides
            // the outcome: true rethrows the exception, false swallows it and leaves the old value
            // in place.
            set
            {
                try
                {
                    // Only this setter checks the model for null. Because the && short-circuits,
                    // MakeModifiable is not even called when there is no model.
                    if (_viewPointElement != null && EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.Name = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }

        }

        /// <summary>
        /// Gets or sets a comment associated with the element.
        /// </summary>
        [SRIsa5.Description("CommentElement")]
        [SRIsa5.DisplayName("Comment")]
        [SRIsa5.Category("CategoryInfo")]
        public virtual string Comment
        {
            get { return _viewPointElement.Comment; }
            // Same gate and cancel handling as Name, but without the null check on the model.
            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.Comment = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }


        }

        [SRIsa5.DisplayName("VariableAlias")]
        [SRIsa5.Description("VariableAliasDescription")]
        [SRIsa5.Category("CategoryInfo")]

        public virtual string Alias
        {
            get { return _viewPointElement.Alias; ;   }
                // Same MakeModifiable gate and password-cancel handling as the other Info setters.
                set 
                {
                    try
                    {
                        if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                        {
                            _viewPointElement.Alias =value;
                        }
                    }
                    catch (Isa5PasswordPromptCanceledByUserException)
                    {
                        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                        {
                            throw;
                        }
                    }

                }
        }


        /// <summary>
        /// Gets or sets the logical type of the element.
        /// </summary>
        [SRIsa5.DisplayName("VariableDataType")]
        [SRIsa5.Description("VariableDataTypeDescription")]
        [SRIsa5.Category("CategoryInfo")]
        [TypeConverter(typeof(Isa5DataTypeConverter))]
        public virtual IAcfDataType DataType
        {
            get { return _viewPointElement.DataType; }
            // The chosen IAcfDataType, as converted by Isa5DataTypeConverter, is handed straight
            // to the model. Any validation happens there.
            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.DataType = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the number of characters in the string  or represents the number of wide characters in the wstring. (forward to <seealso cref="VariableFieldModel.StringSize"/>).
        /// </summary>
        [SRIsa5.Description("StringSizeDescription")]
        [SRIsa5.Category("CategoryInfo")]
        [SRIsa5.DisplayName("StringSize")]
        public virtual string StringSize
        {
            get { return _viewPointElement.StringSize; }
            // The size stays a string here, so parsing or range checks are left to the model.
            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.StringSize = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the parent of the element.
        /// </summary>
        [ReadOnly(true)]
        [SRIsa5.DisplayName("Scope")]
        [TypeConverter(typeof(Isa5ScopeConverter))]
        [SRIsa5.Description("ScopeDescription")]
        [SRIsa5.Category("CategoryInfo")]
        public virtual IAcfElement Scope
        {
            // Returns the model's Parent. The property is ReadOnly in the grid, so normal editing
            // does not reach the setter.
            get
            {
                return _viewPointElement.Parent;
            }
            set
            {
                // A password-cancel exception from MakeModifiable is not caught in this setter, so
                // it reaches the caller. The Lock, LogicalValue and PhysicalValue setters behave
                // the same way.
                if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                {
                    // Converted with as, so a value that is not an IAcfScope sets the parent to
                    // null.
                    _viewPointElement.Parent = value as IAcfScope;
                }
            }
        }




        #endregion


        #region Isa5 Properties
        /// <summary>
        /// Read-only. Gets the source Hardware Item for Input and Output Variables.
        /// Gets an empty string for other kind of Variables.
        /// </summary>        
        [SRIsa5.Description("WiringDescription")]
        [SRIsa5.Category("CategoryOther")]
        [SRIsa5.DisplayName("Wiring")]
        [ReadOnly(true)]
        public virtual string Wiring
        {
            // No setter exists, so the grid and the ReadOnly attribute both treat the wiring as
            // display-only.
            get { return _viewPointElement.Wiring; }
        }


        /// <summary>
        /// Gets or sets the the reader/writer rights of the variable.
        /// </summary>
        [TypeConverter(typeof(Isa5ReadWriteAccessConverter))]
        [SRIsa5.Description("AttributeDescription")]
        [SRIsa5.DisplayName("Attribute")]
        [SRIsa5.Category("CategoryOther")]
        public virtual AcfReadWriteAccess Attribute
        {
            get
            {
                return _viewPointElement.Attribute;
            }

            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.Attribute = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the kind of the variable (Local, Input, Exchange or Output).
        /// </summary>
        [SRIsa5.DisplayName("VariableDirection")]
        [SRIsa5.Category("CategoryOther")]
        [TypeConverter(typeof(Isa5VariableKindConverter))]
        [SRIsa5.Description("VariableDirectionDescription")]
        public virtual AcfVariableKind Direction
        {
            get
            {
                // Kind is reached through the IAcfVariable interface on the model rather than
                // through a member of VariableFieldModel.
                return ((IAcfVariable)_viewPointElement).Kind;
            }
            // Writes Kind through the same interface cast, after the usual gate and
            // password-cancel handling.
            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        ((IAcfVariable)_viewPointElement).Kind = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the dimensions of the variable.
        /// </summary>
        [SRIsa5.Category("CategoryOther")]
        [SRIsa5.Description("DimensionDescription")]
        [SRIsa5.DisplayName("Dimension")]
        public virtual string Dimension
        {
            get { return _viewPointElement.Dimension; }
            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.Dimension = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the initial text value of the variable.
        /// </summary>
        [SRIsa5.Category("CategoryOther")]
        [SRIsa5.Description("InitialValueDescription")]
        [SRIsa5.DisplayName("InitialValue")]
        public virtual string TextInitialValue
        {
            get { return _viewPointElement.TextInitialValue; }
            set
            {
                try
                {
                    if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                    {
                        _viewPointElement.TextInitialValue = value;
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_aamElement as IAcfServiceProviderElement))
                    {
                        throw;
                    }
                }
            }
        }


        // Variable's Online Properties
        /// <summary>
        /// Gets or sets the lock of the variable.
        /// </summary>
        [SRIsa5.DisplayName("Lock")]
        [ReadOnly(true)]
        [OnlineEditableAttribute(true)]
        [SRIsa5.Description("LockDescription")]
        [SRIsa5.Category("CategoryOnline")]
        public virtual bool Lock
        {
            get { return _viewPointElement.Lock; }
            // Marked ReadOnly for the grid but also OnlineEditable. The setter applies only the
            // MakeModifiable gate, with no password-cancel handling.
            set
            {
                if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                {
                    _viewPointElement.Lock = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the logical value of the variable.
        /// </summary>
        [OnlineEditableAttribute(true)]
        [SRIsa5.DisplayName("LogicalValue")]
        [ReadOnly(true)]
        [SRIsa5.Description("LogicalValueDescription")]
        [SRIsa5.Category("CategoryOnline")]
        public virtual string LogicalValue
        {
            get { return _viewPointElement.TextLogicalValue; }
            // Writes the text form of the logical value. Converting that text is left to the
            // model.
            set
            {
                if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                {
                    _viewPointElement.TextLogicalValue = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the physical value of the variable.
        /// </summary>
        [SRIsa5.DisplayName("PhysicalValue")]
        [OnlineEditableAttribute(true)]
        [ReadOnly(true)]
        [SRIsa5.Category("CategoryOnline")]
        [SRIsa5.Description("PhysicalValueDescription")]
        public virtual string PhysicalValue
        {
            get { return _viewPointElement.TextPhysicalValue; }
            // Writes the text form of the physical value, gated like LogicalValue.
            set
            {
                if (EditUtils.MakeModifiable(_aamElement as IAcfPart, true))
                {
                    _viewPointElement.TextPhysicalValue = value;
                }
            }
        }

        /// <summary>
        /// Gets the read/write access indicator, used for FBs.
        /// Returns empty string by default.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual string WriteAccess
        {
            get
            {
                // Because of this null check, WriteAccess, together with GetValue, is the only
                // member that still answers, with an empty string, when Init found no
                // VariableFieldModel.
                if (_viewPointElement!=null)
                    return _viewPointElement.WriteAccess;
                    return string.Empty;
            }
        }

        #endregion

        #region ITypeProxyProperties Members

        /// <summary>
        /// Lists the extra properties the grid should show. The list is empty unless
        /// WriteAccessIsEnabled returns true, in which case it holds one read-only string entry
        /// named WriteAccess.
        /// </summary>
        IList<TypeProxyProperty> ITypeProxyProperties.GetProperties()
        {
            List<TypeProxyProperty> items = new List<TypeProxyProperty>();
            //Write access
            if (TypeDescriptorContext.WriteAccessIsEnabled())
                items.Add(new TypeProxyProperty("WriteAccess", typeof(string)) { DisplayName = Isa5.Globalization.Viewpoints.WriteAccess, Description = Isa5.Globalization.Viewpoints.WriteAccessDescription, IsReadOnly = true });

            return items;
        }

        /// <summary>
        /// Matches the index against WriteAccess ignoring case under the invariant culture, so
        /// "writeaccess" resolves to the same value.
        /// </summary>
        public object GetValue(string index)
        {
            if (index.Equals("WriteAccess", StringComparison.InvariantCultureIgnoreCase))
            {
                if (_viewPointElement!=null)
                    return _viewPointElement.WriteAccess;
                    return string.Empty;
            }

            // Any other index yields null, because WriteAccess is the only proxy property this
            // class publishes.
            return null;
        }

        /// <summary>
        /// Writes are discarded. The only proxy property is declared IsReadOnly, so nothing here is
        /// meant to receive a value.
        /// </summary>
        public void SetValue(string index, object value)
        {
        }

        #endregion

        #region ICustomTypeDescriptor Members
        /// <summary>
        /// These members return null, so the wrapper supplies no class-level attributes, converter,
        /// editor, default property or events of its own.
        /// </summary>
        public AttributeCollection GetAttributes() { return null; }
        /// <summary>
        /// Uses the model's Name, so this also requires Init to have found a VariableFieldModel.
        /// </summary>
        public String GetComponentName() { return Name; }
        public TypeConverter GetConverter() { return null; }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return null; }
        public EventDescriptorCollection GetEvents() { return null; }

        /// <summary>
        /// The attributes argument is ignored. The result is built in two passes: every reflected
        /// property, then the proxy properties re-added from the hidden set.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> firstList = new List<PropertyDescriptor>();

            // The Type overload reflects over the runtime class rather than this instance, so it
            // does not call back into this method. It also applies no filter, so Instance and
            // WriteAccess are included as well.
            PropertyDescriptorCollection oriCollection = TypeDescriptor.GetProperties(GetType());

            foreach (var item in oriCollection)
            {
                PropertyDescriptor oriPd = item as PropertyDescriptor;
                // A single entry that is not a PropertyDescriptor aborts the whole listing with
                // InvalidCastException.
                if (oriPd == null)
                    throw new InvalidCastException();

                // Each wrapper is bound to the model, not to this object, and keeps the reflected
                // name and display name.
                PropertyDescriptorVariableViewPoint pd = new PropertyDescriptorVariableViewPoint(_viewPointElement, oriPd, oriPd.Name, oriPd.DisplayName);

                firstList.Add(pd);
            }
            // Worked case: if WriteAccessIsEnabled is true, the result holds one wrapper per
            // reflected property plus a second WriteAccess entry. If it is false, the list is
            // empty and only the first pass remains.
            IList<TypeProxyProperty> list = (this as ITypeProxyProperties).GetProperties();
            // The BrowsableAttribute(false) filter keeps only properties marked Browsable(false).
            // On this class those are Instance and WriteAccess.
            PropertyDescriptorCollection browsableFalseCollection = TypeDescriptor.GetProperties(this.GetType(), new System.Attribute[] { new BrowsableAttribute(false) });
            foreach (TypeProxyProperty item in list)
            {
                // Looks the proxy name up ignoring case. A proxy with no matching hidden property
                // adds nothing to the result.
                PropertyDescriptor oriPd = browsableFalseCollection.Find(item.Name, true);
                if (oriPd != null)
                { 
                    // This wrapper takes the proxy's display name, description and category
                    // instead of the reflected ones.
                    PropertyDescriptorVariableViewPoint pd = new PropertyDescriptorVariableViewPoint(_viewPointElement, oriPd, item.Name, item.DisplayName, item.Description,item.Category);
                    // ForceBrowsable marks this entry apart from the first-pass wrapper of the
                    // same property.
                    pd.ForceBrowsable = true;
                    firstList.Add(pd);
                }
            }
            // The collection is built fresh on every call, so later changes to
            // WriteAccessIsEnabled show up on the next query.
            return new PropertyDescriptorCollection(firstList.ToArray());
        }

        /// <summary>
        /// Routes through the interface with a null filter, which the overload above ignores
        /// anyway.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return (this as ICustomTypeDescriptor).GetProperties(null);
        }

        /// <summary>
        /// Every described property is declared on this class, so the owner reported for any
        /// descriptor is the wrapper itself.
        /// </summary>
        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }
}
