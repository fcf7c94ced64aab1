/*
 * Exposes a single variable to a property grid. Init resolves the variable's Aam viewpoint and its
 * dictionary-editor field, and the properties read their values from that field. Attributes supply
 * localized category, display name and description keys, plus type converters for data type,
 * scope, access mode and direction. Each setter first calls EditUtils.MakeModifiable on the Aam
 * element and silently drops the value when that call returns false. The ITypeProxyProperties
 * members add one extra computed, read-only WriteAccess entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Globalization;
using static ZalveLia.Acf.Vsx;
using ZalveLia.ObviFen.Control;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    public class Variable : ITypeProxyProperties, ITypeProxy
    {
        /// <summary>
        /// Holds the Aam viewpoint of the inspected variable. It is the target of the
        /// MakeModifiable checks and the source of the class name.
        /// </summary>
        protected IIsa5Variable _element;
        /// <summary>
        /// Holds the dictionary-editor viewpoint that stores the values shown and edited. It is
        /// null when that viewpoint is not a VariableFieldBase.
        /// </summary>
        protected VariableFieldBase _field;

        #region ITypeProxyProperties Members

        /// <summary>
        /// Must run before any property is read, because the getters dereference _field without a
        /// null check.
        /// </summary>
        public virtual void Init(object component)
        {
            // Any other component leaves both fields as they were, null on a first call.
            if (component is IIsa5Variable)
            {
                var variable = ((IIsa5Variable)component);
                // The hard cast throws InvalidCastException if the Aam viewpoint is not an
                // IIsa5Variable.
                _element = (IIsa5Variable)variable.GetViewpoint(AcfViewpoint.Aam);
                // The as-cast yields null instead of throwing when the viewpoint has another type.
                _field = _element.GetViewpoint(ZalveLia.Acf.AcfViewpoint.DictionaryEditor) as VariableFieldBase;
            }
        }

        /// <summary>
        /// Inserts the Aam element's name, not the field's, into the localized ClassNameVariable
        /// format.
        /// </summary>
        public virtual string GetClassName()
        {
            return string.Format(Globalization.Viewpoints.ClassNameVariable, _element.Name);
        }

        #endregion

        #region Variable Properties

        [SRIsa5.CategoryAttribute("CategoryInfo")]
        [SRIsa5.DescriptionAttribute("NameElement")]
        [SRIsa5.DisplayNameAttribute("Name")]
        public virtual string Name
        {
            get
            {
                return _field.Name;
            }
            set
            {
                // Name is the only setter that also checks _field for null before writing.
                if (_field != null && EditUtils.MakeModifiable(_element, true))
                {
                    _field.Name = value;
                }
            }
        }

        [SRIsa5.DisplayNameAttribute("Comment")]
        [SRIsa5.CategoryAttribute("CategoryInfo")]
        [SRIsa5.DescriptionAttribute("CommentElement")]
        public virtual string Comment
        {
            get
            {
                return _field.Comment;
            }
            set
            {
                // The same pattern repeats in the setters below: the write happens only after
                // MakeModifiable(_element, true) succeeds.
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.Comment = value;
                }
            }
        }

        [SRIsa5.DescriptionAttribute("VariableAliasDescription")]
        [SRIsa5.DisplayNameAttribute("VariableAlias")]
        [SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual string Alias
        {
            get
            {
                return _field.Alias;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.Alias = value;
                }
            }
        }

        [SRIsa5.DescriptionAttribute("VariableDataTypeDescription")]
        [TypeConverter(typeof(Isa5DataTypeConverter))]
        [SRIsa5.CategoryAttribute("CategoryInfo")]
        [SRIsa5.DisplayNameAttribute("VariableDataType")]
        public virtual IAcfDataType DataType
        {
            get
            {
                return _field.DataType;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.DataType = value;
                }
            }
        }

        [SRIsa5.DisplayNameAttribute("Scope")]
        [TypeConverter(typeof(Isa5ScopeConverter))]
        [SRIsa5.DescriptionAttribute("ScopeDescription")]
        [SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual ZalveLia.Acf.IAcfElement Scope
        {
            get
            {
                // Scope is the field's parent element.
                return _field.Parent;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    // A value that is not an IAcfScope becomes null through the as-cast, and that
                    // null is assigned as the parent.
                    _field.Parent = value as IAcfScope;
                }
            }
        }

        /// <summary>
        /// There is no setter, so Wiring can only be shown, never edited here.
        /// </summary>
        [SRIsa5.DescriptionAttribute("WiringDescription")]
        [SRIsa5.CategoryAttribute("CategoryOther")]
        [ReadOnly(true)]
        [SRIsa5.DisplayNameAttribute("Wiring")]
        public virtual string Wiring
        {
            get
            {
                return _field.Wiring;
            }
        }

        [SRIsa5.DisplayNameAttribute("Attribute")]
        [TypeConverter(typeof(Isa5ReadWriteAccessConverter))]
        [SRIsa5.DescriptionAttribute("AttributeDescription")]
        [SRIsa5.CategoryAttribute("CategoryOther")]
        public virtual AcfReadWriteAccess Attribute
        {
            get
            {
                return _field.Attribute;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.Attribute = value;
                }
            }
        }

        [SRIsa5.DescriptionAttribute("VariableDirectionDescription")]
        [SRIsa5.CategoryAttribute("CategoryOther")]
        [TypeConverter(typeof(Isa5VariableKindConverter))]
        [SRIsa5.DisplayNameAttribute("VariableDirection")]
        public virtual AcfVariableKind Direction
        {
            get
            {
                // Direction is read through the IAcfVariable interface, and the cast throws if
                // _field does not implement it.
                return ((IAcfVariable)_field).Kind;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    ((IAcfVariable)_field).Kind = value;
                }
            }
        }

        [SRIsa5.DisplayNameAttribute("Dimension")]
        [SRIsa5.CategoryAttribute("CategoryOther")]
        [SRIsa5.DescriptionAttribute("DimensionDescription")]
        public virtual string Dimension
        {
            get
            {
                return _field.Dimension;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.Dimension = value;
                }
            }
        }

        [SRIsa5.DescriptionAttribute("InitialValueDescription")]
        [SRIsa5.DisplayNameAttribute("InitialValue")]
        [SRIsa5.CategoryAttribute("CategoryOther")]
        public virtual string TextInitialValue
        {
            get
            {
                return _field.TextInitialValue;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.TextInitialValue = value;
                }
            }
        }

        /// <summary>
        /// Lock, LogicalValue and PhysicalValue are marked ReadOnly(true) for the grid, yet they
        /// keep guarded setters that code can still call.
        /// </summary>
        [SRIsa5.DisplayNameAttribute("Lock")]
        [ReadOnly(true)]
        [OnlineEditable(true)]
        [SRIsa5.DescriptionAttribute("LockDescription")]
        [SRIsa5.CategoryAttribute("CategoryOnline")]
        public virtual bool Lock
        {
            get
            {
                return _field.Lock;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.Lock = value;
                }
            }
        }

        [OnlineEditable(true)]
        [SRIsa5.DescriptionAttribute("LogicalValueDescription")]
        [SRIsa5.DisplayNameAttribute("LogicalValue")]
        [SRIsa5.CategoryAttribute("CategoryOnline")]
        [ReadOnly(true)]
        public virtual string LogicalValue
        {
            get
            {
                // Shows the field's text form of the logical value.
                return _field.TextLogicalValue;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.TextLogicalValue = value;
                }
            }
        }

        [SRIsa5.DescriptionAttribute("PhysicalValueDescription")]
        [SRIsa5.DisplayNameAttribute("PhysicalValue")]
        [SRIsa5.CategoryAttribute("CategoryOnline")]
        [ReadOnly(true)]
        [OnlineEditable(true)]
        public virtual string PhysicalValue
        {
            get
            {
                return _field.TextPhysicalValue;
            }
            set
            {
                if (EditUtils.MakeModifiable(_element, true))
                {
                    _field.TextPhysicalValue = value;
                }
            }
        }

        /// <summary>
        /// Returns exactly one extra property, a string named WriteAccess that is flagged read-only
        /// and given localized display text.
        /// </summary>
        IList<TypeProxyProperty> ITypeProxyProperties.GetProperties()
        {
            return new List<TypeProxyProperty>{new TypeProxyProperty("WriteAccess", typeof(string))
                                                {DisplayName = Globalization.Viewpoints.WriteAccess,
                                                 Description = Globalization.Viewpoints.WriteAccessDescription,
                                                 IsReadOnly = true}};
        }

        object ITypeProxyProperties.GetValue(string index)
        {
            // The name match ignores case, so "writeaccess" also selects this branch. A null index
            // throws NullReferenceException.
            if (index.Equals("WriteAccess", StringComparison.InvariantCultureIgnoreCase))
            {
                // An empty string is shown when Init found no VariableFieldBase.
                if (_field != null)
                    return _field.WriteAccess;
                else
                    return string.Empty;
            }
            // Any name other than WriteAccess yields null.
            return null;
        }

        /// <summary>
        /// All writes through the proxy are ignored, which matches the read-only flag set in
        /// GetProperties.
        /// </summary>
        void ITypeProxyProperties.SetValue(string index, object value)
        {
        }


        #endregion

    }
}
