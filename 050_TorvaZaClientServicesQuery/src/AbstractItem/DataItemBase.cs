using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TorvaZa.Client.Services.Query.AbstractItem
{
    /// <summary>
    /// Simple serializable key/value string container. 
    /// </summary>
    /// <remarks>This class already supports the mandatory "initialization properties" 
    /// (Name, Description, etc.) therefore it can be used for these values in subclasses.</remarks>
    [Serializable]
    public sealed class DataItemBase : IEqualityComparer<DataItemBase>, ICustomTypeDescriptor
    {
        /// <summary>
        /// The list of child data items
        /// </summary>
        private readonly IList<DataItemBase> _dataItemsBase;
        /// <summary>
        /// Ordinal comparison makes keys case-sensitive and independent of culture, so "Name" and
        /// "name" are two separate entries.
        /// </summary>
        private Dictionary<string, string> _DictionaryOfStrings = null;
        // Not serialized - the stored objects are not serializable in all cases
        [NonSerialized]
        private Dictionary<string, object> _DictionaryOfObjects = null;

        private bool _isStructured = false;

        // Needs to be non serializable to not fail serialization
        [NonSerialized] 
        private PropertyDescriptorCollection _PropertyDescriptorCollectionCache = null; 

        // added default constructor to prevent throwing ArgumentNullException
        // on access of the HashtableOfStrings
        public DataItemBase()
        {
            // Creates the string map and child list for every new instance, so the accessors below
            // never see them as null.
            if (_DictionaryOfStrings == null)
            {
                _DictionaryOfStrings = new Dictionary<string, string>(StringComparer.Ordinal);
            }

            if (_dataItemsBase == null)
            {
                _dataItemsBase = new List<DataItemBase>();
            }
        }
        public IList<DataItemBase> DataItemsBase
        {
            get { return _dataItemsBase; }
        }
        /// <summary>
        /// Add IsStructure Property to the DataItemBase Class so its visiable no matter what the Object Type
        /// of the Data Item
        /// </summary>
        public bool IsStructured
        {
            get { return _isStructured; }
            set { _isStructured = value; }
        }
        /// <summary>
        /// A string representation of the data item.
        /// </summary>
        /// <remarks>This method implements the virtual ToString() method from System.Object
        /// class. It will return the <see cref="CommonName"/>; if this is not set, it will return
        /// the result of the base (System.Object) method, i.e. the type name.</remarks>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            // Falls back to the type name when no "Name" key has been set or its value is null.
            return this.CommonName ?? base.ToString();
        }

          #region common meta-data                      
            /// <summary>
            /// Identifier for this data item. This property is to be computed by the server DIB.
            /// </summary>
            public string CommonID
            {
                // Each Common and GUI property is a typed view over one fixed StringMap key.
                // Renaming a key string here changes which entry is read and written, for any code
                // that uses StringMap directly.
                get { return this.GetStringMapValue("Id"); }
                set { this.SetStringMapValue("Id", value); }
            }

            /// <summary>
            /// Indicates what this data item is a reference to. Not necessarily an ID
            /// </summary>
            public string CommonRefTargetId
            {
                get { return this.GetStringMapValue("RefTargetId"); }
                set { this.SetStringMapValue("RefTargetId", value); }
            }
            /// <summary>
            /// The data type of the data item. This property is to be computed by the server DIB.
            /// </summary>
            public string CommonDataType
            {
                // This key contains a space ("Data Type"). Code that looks it up in StringMap must
                // use the same spelling.
                get { return this.GetStringMapValue("Data Type"); }
                set { this.SetStringMapValue("Data Type", value); }
            }

            /// <summary>
            /// The name of the data item. Part of the minimal meta-data set.
            /// </summary>
            public string CommonName
            {
                get { return this.GetStringMapValue("Name"); }
                set { this.SetStringMapValue("Name", value); }
            }

            /// <summary>
            /// The comment/summary/description of the data item. Part of the minimal meta-data set.
            /// </summary>
            public string CommonDescription
            {
                get { return this.GetStringMapValue("Description"); }
                set { this.SetStringMapValue("Description", value); }
            }

            /// <summary>
            /// The location of the data item. Part of the minimal meta-data set.
            /// </summary>
            public string CommonLocation
            {
                get { return this.GetStringMapValue("Location"); }
                set { this.SetStringMapValue("Location", value); }
            }

            /// <summary>
            /// The resource type of the data item. Part of the minimal meta-data set.
            /// </summary>
            public string CommonResourceType
            {
                get { return this.GetStringMapValue("ResourceType"); }
                set { this.SetStringMapValue("ResourceType", value); }
            }

            /// <summary>
            /// The owner of the data item.
            /// </summary>
            public string CommonOwner
            {
                get { return this.GetStringMapValue("Owner"); }
                set { this.SetStringMapValue("Owner", value); }
            }

            /// <summary>
            /// The database ID that "Id" refers to.
            /// </summary>
            public string CommonRefTargetDBId
            {
                get {return this.GetStringMapValue("RefTargetDBId"); }
                set { this.SetStringMapValue("RefTargetDBId", value); }
            }

            /// <summary>
            /// The Id of the database. 
            /// </summary>
            public string CommonDBId
            {
                get { return this.GetStringMapValue("DBId"); }
                set { this.SetStringMapValue("DBId", value); }
            }

            /// <summary>
            /// The fully qualified path to this data item within the DIB.  this is not the ID! 
            /// </summary>
            public string CommonAbsoluteName
            {
                get { return this.GetStringMapValue("AbsoluteName"); }
                set { this.SetStringMapValue("AbsoluteName", value); }
            }

            /// <summary>
            /// if the target is a container object than this will reflect the number of dimensions in the object.
            /// </summary>
            public string CommonDimensionsCount
            {
                get { return this.GetStringMapValue("DimensionsCount"); }
                set { this.SetStringMapValue("DimensionsCount", value); }
            }
        #endregion common meta-data

        #region GUI Set
        /// <summary>
        /// The treeview parent ID
        /// </summary>
        public string GUITreeViewParentID
        {
            // GUI keys share the "GUI." prefix, which sets them apart from the common meta-data
            // keys in the same map.
            get { return this.GetStringMapValue("GUI.TreeView.ParentID"); }
            set { this.SetStringMapValue("GUI.TreeView.ParentID", value); }
        }

        /// <summary>
        /// treeview ID
        /// </summary>
        public string GUITreeViewID
        {
            get { return this.GetStringMapValue("GUI.TreeView.ID"); }
            set { this.SetStringMapValue("GUI.TreeView.ID", value); }
        }

        /// <summary>
        /// GUI Show children in breadcrumb trail
        /// </summary>
        public string GUIShowChildrenInBreadCrumbTrail
        {
            get { return this.GetStringMapValue("GUI.ShowChildrenInBreadCrumbTrail"); }
            set { this.SetStringMapValue("GUI.ShowChildrenInBreadCrumbTrail", value); }
        }

        /// <summary>
        /// GUI Specific - Automation ID 
        /// </summary>
        public string GUIAutomationID
        {
            get { return this.GetStringMapValue("GUI.AutomationID"); }
            set { this.SetStringMapValue("GUI.AutomationID", value); }
        }

        /// <summary>
        /// GUI Specific - Automation Name
        /// </summary>
        public string GUIAutomationName
        {
            get { return this.GetStringMapValue("GUI.AutomationName"); }
            set { this.SetStringMapValue("GUI.AutomationName", value); }
        }

        /// <summary>
        /// GUI Specific - small image height
        /// </summary>
        public string GUISmallImageHeight
        {
            get { return this.GetStringMapValue("GUI.SmallImageHeight"); }
            set { this.SetStringMapValue("GUI.SmallImageHeight", value); }
        }

        /// <summary>
        /// GUI Specific - small image width
        /// </summary>
        public string GUISmallImageWidth
        {
            get { return this.GetStringMapValue("GUI.SmallImageWidth"); }
            set { this.SetStringMapValue("GUI.SmallImageWidth", value); }
        }

        /// <summary>
        /// The byte array representing the image for quicker display within the 
        /// query session.  The getter and setter must not contain any stateful
        /// modifications such as logging as they will be called quite frequently
        /// </summary>
        public string GUISmallImageByteArraySource
        {
            // Called very often, so this must stay a plain map access with no logging or other
            // side effects.
            get { return this.GetStringMapValue("GUI.SmallImageByteArraySource"); }
            set { this.SetStringMapValue("GUI.SmallImageByteArraySource", value); }
        }

        /// <summary>
        /// GUI Specific - path to the small image
        /// </summary>
        public string GUISmallImagePath
        {
            get { return this.GetStringMapValue("GUI.SmallImagePath"); }
            set { this.SetStringMapValue("GUI.SmallImagePath", value); }
        }

        /// <summary>
        /// GUI Specific - Tool Tip
        /// </summary>
        public string GUIToolTip
        {
            get { return this.GetStringMapValue("GUI.ToolTip"); }
            set { this.SetStringMapValue("GUI.ToolTip", value); }
        }

        /// <summary>
        /// GUI Specific - Supports Drill In For a Sub Tree
        /// </summary>
        public string GUISupportsDrillIn
        {
            get { return this.GetStringMapValue("GUI.SupportsDrillIn"); }
            set { this.SetStringMapValue("GUI.SupportsDrillIn", value); }
        }

        /// <summary>
        /// GUI Specific - Supports Selection for a Sub tree drill in 
        /// </summary>
        public string GUISupportsSelection
        {
            get { return this.GetStringMapValue("GUI.SupportsSelection"); }
            set { this.SetStringMapValue("GUI.SupportsSelection", value); }
        }

        /// <summary>
        /// GUI Specific - text weight of the font.  must be bold if_selected
        /// </summary>
        public string GUITextFontWeight
        {
            get { return this.GetStringMapValue("GUI.TextFontWeight"); }
            set { this.SetStringMapValue("GUI.TextFontWeight", value); }
        }

        /// <summary>
        /// attribute that would force the tree to expand by default or not
        /// </summary>
        public string GUIIsExpanded
        {
            get { return this.GetStringMapValue("GUI.IsExpanded"); }
            set { this.SetStringMapValue("GUI.IsExpanded", value); }
        }

        /// <summary>
        /// Attribute that would force the tree node to have some visual indicator
        /// that it is highlighted.
        /// </summary>
        public string GUIIsInitiallyHighlighted
        {
            get { return this.GetStringMapValue("GUI.IsInitiallyHighlighted"); }
            set { this.SetStringMapValue("GUI.IsInitiallyHighlighted", value); }
        }

        #endregion GUI Set

        #region Dictionary of String
        /// <summary>
        /// The hashtable of all of the string key value pairs
        /// </summary>
        public Dictionary<string, string> StringMap
        {
            get { return this._DictionaryOfStrings; }
            // The private setter lets DeepCopy replace the map with a copy.
            private set { this._DictionaryOfStrings = value; }
        }
        /// <summary>
        /// Empty the String Hashmap
        /// </summary>
        public void ClearStringMap()
        {
            this._DictionaryOfStrings.Clear();
        }
        /// <summary>
        /// Get the value at key sl
        /// </summary>
        /// <param name="key">key value whose associated value is being returned</param>
        /// <returns>value assocaited with the key provided</returns>
        public string GetStringMapValue(string key)
        {
            // A null key is treated as absent instead of letting Dictionary throw. A missing key
            // also returns null, so callers cannot tell it apart from a key stored with a null
            // value.
            if (key == null)
            {
                return null;
            }

            string retVal;

            if (_DictionaryOfStrings.TryGetValue(key, out retVal))
            {
                return retVal;
            }

            return null;
        }
        /// <summary>
        /// Set the value at key sl
        /// </summary>
        /// <param name="key">key at which x is to be stored</param>
        /// <param name="value">x value to be stored in the key/value pair</param>
        public void SetStringMapValue(string key, string value)
        {
            // A null key is ignored without error. An existing key is overwritten, and a null
            // value is stored as-is.
            if (key == null)
            {
                return;
            }

            this._DictionaryOfStrings[key] = value;
        }

        /// <summary>
        /// Updates a value only when the key is already present and never adds a new key. A null
        /// key is ignored.
        /// </summary>
        public void SetStringMapValueIfKeyExists(string key, string value)
        {
            if (key == null)
            {
                return;
            }

            if (this._DictionaryOfStrings.ContainsKey(key) == true)
            {
                this._DictionaryOfStrings[key] = value;
            }
        }

        /// <summary>
        /// returns boolean value based on if the strings hastable 
        /// contains the key provided
        /// </summary>
        /// <param name="key">key value that is being searched for</param>
        /// <returns></returns>
        public bool StringMapContainsKey(string key)
        {
            if (key == null)
            {
                return false;
            }

            return this._DictionaryOfStrings.ContainsKey(key);
        }
        /// <summary>
        /// gets the count value of the hash table
        /// </summary>
        /// <returns></returns>
        public int StringMapCount()
        {
            // This is the LINQ Count() extension. On a Dictionary it returns the Count property.
            return this._DictionaryOfStrings.Count();
        }
    #endregion Dictionary of String

        #region Dictionary of Object
        public Dictionary<string, object> ObjectMap
        {
            get 
            {
                // Created lazily because the field is not serialized. After deserialization it
                // starts out null, and this getter rebuilds it empty, so stored objects do not
                // survive serialization.
                if(this._DictionaryOfObjects == null)
                {
                    this._DictionaryOfObjects = new Dictionary<string, object>();
                }
                return this._DictionaryOfObjects; 
            }
            private set { this._DictionaryOfObjects = value; }
        }
        /// <summary>
        /// Empty the Object Hashmap
        /// </summary>
        public void ClearObjectMap()
        {
            this.ObjectMap.Clear();
        }
        /// <summary>
        /// Get the value at key sl
        /// </summary>
        /// <param name="key">key value whose associated value is being returned</param>
        /// <returns>value assocaited with the key provided</returns>
        public object GetObjectMapValue(string key)
        {
            if (key == null)
            {
                return null;
            }

            object retVal;
            if (this.ObjectMap.TryGetValue(key, out retVal)) 
            {
                return retVal;
            }

            return null;
        }
        /// <summary>
        /// Set the value at key sl
        /// </summary>
        /// <param name="key">key at which x is to be stored</param>
        /// <param name="value">x value to be stored in the key/value pair</param>
        public void SetObjectMapValue(string key, object value)
        {
            if (key == null)
            {
                return;
            }

            this.ObjectMap[key] = value;
        }
        /// <summary>
        /// returns boolean value based on if the objects hastable 
        /// contains the key provided
        /// </summary>
        /// <param name="key">key value that is being searched for</param>
        /// <returns></returns>
        public bool ObjectMapContainsKey(string key)
        {
            if (key == null)
            {
                return false;
            }

            return this.ObjectMap.ContainsKey(key);
        }
        /// <summary>
        /// gets the count value of the hash table
        /// </summary>
        /// <returns></returns>
        public int ObjectMapCount()
        {
            // Checks the field directly so that asking for the count does not allocate an empty
            // map.
            if (this._DictionaryOfObjects == null)
            {
                return 0;
            }

            return this.ObjectMap.Count();
        }
        #endregion Dictionary of Object

        /// <summary>
        /// Copies only IsStructured and a new StringMap with the same keys and values; the string
        /// values themselves are shared, since strings are immutable. ObjectMap entries and
        /// DataItemsBase children are not carried over, so the copy starts with both empty.
        /// </summary>
        public DataItemBase DeepCopy()
        {
            return new DataItemBase()
                {
                    IsStructured = this.IsStructured, 
                    StringMap = new Dictionary<string, string>(this.StringMap)
                };
        }

        #region ICustomTypeDescriptor implementation

        /// <summary>
        /// Exposes each StringMap key as a string property for data binding and property grids. The
        /// collection is built on first call and reused afterwards, so keys added later are not
        /// listed. The cache is not serialized, so it is rebuilt after deserialization.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            if (_PropertyDescriptorCollectionCache == null)
            {
                // The array is sized from the current key count. For example, 3 keys give
                // descriptors at indices 0..2, in the dictionary's enumeration order.
                int count = _DictionaryOfStrings.Count();
                var properties = new PropertyDescriptor[count];

                int ii = 0;
                foreach (var keyValue in _DictionaryOfStrings)
                {
                    properties[ii] = new DIBClassDescriptor(keyValue.Key);
                    ii++;
                }

                _PropertyDescriptorCollectionCache = new PropertyDescriptorCollection(properties);
            }

            return _PropertyDescriptorCollectionCache;
        }
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            // No class-level attributes, events, converter or editor are published for this type.
            return new AttributeCollection(null);
        }
        string ICustomTypeDescriptor.GetClassName()
        {
            return null;
        }
        string ICustomTypeDescriptor.GetComponentName()
        {
            return null;
        }
        System.ComponentModel.TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return null;
        }
        System.ComponentModel.EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return null;
        }
        System.ComponentModel.PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return null;
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return new EventDescriptorCollection(null);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return new EventDescriptorCollection(null);
        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // Passing null means no attribute filtering is applied. The same cached collection is
            // returned for both overloads.
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }
        object ICustomTypeDescriptor.GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            // The descriptors read from this same instance, so it is its own property owner.
            return this;
        }

        #endregion

        /// <summary>
        /// A plain DataItemBase instance acts as the shared comparer, since the class implements
        /// IEqualityComparer of itself. Its own map contents play no part in the comparison.
        /// </summary>
        private static readonly DataItemBase _comparer = new DataItemBase();
        public static IEqualityComparer<DataItemBase> Comparer
        {
            get { return _comparer; }
        }

        public int GetHashCode(DataItemBase lhs)
        {
            // Two items are treated as equal when their "Name" values are equal, using ordinal
            // string comparison. The hash code is taken from the same value so hash-based
            // collections stay consistent with Equals.
            return lhs.CommonName == null ? 0 : lhs.CommonName.GetHashCode();
        }

        public bool Equals(DataItemBase lhs, DataItemBase rhs)
        {
            return string.Equals(lhs.CommonName, rhs.CommonName);
        }
    } // class DataItemBase

    /// <summary>
    /// Describes one StringMap key as a string-typed property, named after that key.
    /// </summary>
    [Serializable]
    public class DIBClassDescriptor : PropertyDescriptor
    {
        public DIBClassDescriptor(string key)
            : base(key, null)
        {
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }
        public override Type ComponentType
        {
            get { return typeof (string); }
        }
        public override Type PropertyType
        {
            get { return typeof (string); }
        }

        /// <summary>
        /// Returns null for any component that is not a DataItemBase, or when the key is absent.
        /// </summary>
        public override object GetValue(object component)
        {
            var db = component as DataItemBase;
            if (db == null)
            {
                return null;
            }

            return db.GetStringMapValue(Name);
        }
        /// <summary>
        /// Although IsReadOnly reports false, writes and resets have no effect.
        /// ShouldSerializeValue returning false means designers never persist these values.
        /// </summary>
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    } // class DIBClassDescriptor
} // namespace TorvaZa.Client.Services.Query.AbstractItem
