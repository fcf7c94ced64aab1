/*
 * Describes one property by name, type and display metadata for TypeProxyPropertyDescriptor to
 * present. Values are not stored here; the descriptor fetches them by Name through
 * ITypeProxyProperties. DisplayName starts equal to Name and can be changed separately, IsReadOnly
 * starts false, and Description and Category start null.
 */
namespace ZalveLia.ObviFen.ComponentModel
{
    using System;
    using System.Collections.Generic;

    public class TypeProxyProperty
    {
        private string _name;
        private string _description;
        private string _category;
        private Type _propertyType;
        private string _displayName;
        private bool _readOnly;
        /// <summary>
        /// Extra attributes merged into the descriptor's attribute set; never null, but may be
        /// empty.
        /// </summary>
        private List<Attribute> _customAttributes = new List<Attribute>();

        public TypeProxyProperty(string name, Type propertyType)
        {
            this._name = name;
            this._displayName = name;
            this._propertyType = propertyType;
            this._readOnly = false;
        }

        /// <summary>
        /// Key passed to ITypeProxyProperties.GetValue and SetValue; changing it changes which
        /// value a descriptor reads and writes.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Also the descriptor's base name, read when the descriptor is constructed.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }

            set
            {
                this._displayName = value;
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                this._description = value;
            }
        }

        public string Category
        {
            get
            {
                return this._category;
            }

            set
            {
                this._category = value;
            }
        }

        public Type PropertyType
        {
            get
            {
                return this._propertyType;
            }
            set
            {
                this._propertyType = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return this._readOnly;
            }
            set
            {
                this._readOnly = value;
            }
        }
        
        /// <summary>
        /// Returns a new array on each call, so changes to it leave the stored list untouched.
        /// </summary>
        public Attribute[] CustomAttributes
        {
            get
            {
                return this._customAttributes.ToArray();
            }
        }

        /// <summary>
        /// Duplicates are kept; a descriptor that has already built its attribute set will not see
        /// later additions.
        /// </summary>
        public void AddCustomAttribute(Attribute attribute)
        {
            this._customAttributes.Add(attribute);
        }
    }
}
