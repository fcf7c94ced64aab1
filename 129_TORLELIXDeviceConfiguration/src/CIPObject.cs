namespace TORLELIX.DeviceConfiguration
{
    using TORLELIX.Logger;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.Utility;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds class and instance attributes keyed by AttrID; each key is unique per dictionary, and
    /// adding a repeat throws.
    /// </summary>
    [Serializable()]
    public class CIPObject : ConfigObject, ICIPObject
    {
        #region Private Declarations

        private static GSRLogger logger_;

        /// <summary>
        /// Holds the current logger for all instances of the CIP object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Lazy, unsynchronized initialization; concurrent first calls may each fetch a
                // logger, and the last assignment wins.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Holds the class attributes for an instance of the CIP object.
        /// </summary>
        private Dictionary<int, ICIPAttribute> classAttributes_;

        /// <summary>
        /// Holds the class attributes for an instance of the CIP object.
        /// </summary>
        private Dictionary<int, ICIPAttribute> ClassAttributes
        {
            get
            {
                // Created on first use so that an object restored without running the constructor
                // still has a usable dictionary.
                if (classAttributes_ == null)
                {
                    classAttributes_ = new Dictionary<int, ICIPAttribute>();
                }
                return classAttributes_;
            }
        }

        /// <summary>
        /// Holds the instance attributes for an instance of the CIP object.
        /// </summary>
        private Dictionary<int, ICIPAttribute> instanceAttributes_;

        /// <summary>
        /// Holds the instance attributes for an instance of the CIP object.
        /// </summary>
        private Dictionary<int, ICIPAttribute> InstanceAttributes
        {
            get
            {
                if (instanceAttributes_ == null)
                {
                    instanceAttributes_ = new Dictionary<int, ICIPAttribute>();
                }
                return instanceAttributes_;
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Default constructor for the CIP object.
        /// </summary>
        public CIPObject()
        {
            // New objects start at revision 1.0.
            MajorRev = 1;
            MinorRev = 0;
        }
        
        /// <summary>
        /// Returns the class attribute names (IDs) for the CIP object.
        /// </summary>
        /// <returns></returns>
        public List<int> GetClassAttrNames()
        {
            // A copy of the keys; changes to the returned list do not affect the object.
            return ClassAttributes.Keys.ToList();
        }

        /// <summary>
        /// Returns the instance attribute names (IDs) for the CIP object.
        /// </summary>
        /// <returns></returns>
        public List<int> GetInstanceAttrNames()
        {
            return InstanceAttributes.Keys.ToList();
        }

        /// <summary>
        /// The FromPacket for a base CIP Object does not parse the data; it only raises a change notification.
        /// </summary>
        /// <param name="data"></param>
        public override void FromPacket(byte[] data)
        {
            //We simulate change event here to notify for changes from network.
            OnPropertyChanged(this, null);
        }

        /// <summary>
        /// The ToPacket for a base CIP Object is not supported and returns no data.
        /// </summary>
        public override byte[] ToPacket()
        {
            // Callers must handle a null result for the base object.
            return null;
        }

        public override void Serialize(SerializationInfo info)
        {
            // Only instance attributes take part in serialization; class attributes are not saved
            // or restored.
            foreach (var attr in InstanceAttributes.Values.ToList())
            {
                attr.Serialize(info);
            }
            return;
        }

        public override void Deserialize(SerializationInfo info)
        {
            // Restoring relies on the same instance attributes already having been added, since it
            // walks the existing dictionary rather than creating attributes from the stored data.
            foreach (var attr in InstanceAttributes.Values.ToList())
            {
                attr.Deserialize(info);
            }
            return;
        }

        public override byte[] GetDownloadableBuffer()
        {
            // Only writable instance attributes are packed, ordered by AttrID rather than
            // insertion order, so the buffer layout follows attribute numbers. Class attributes
            // are never included.
            var attributes = InstanceAttributes.Values.ToList().Where(attr => !attr.IsReadOnly).OrderBy(attr => attr.AttrID);
            List<byte> retBuff = new List<byte>();
            try
            {
                foreach (var attr in attributes)
                {
                    retBuff.AddRange(attr.GetBuffer());
                }
            }
            catch (Exception e)
            {
                Logger.DebugFormat("GetDownloadableBuffer Failed: {0}", e.Message);

                // A failure in any attribute discards the partial buffer, so the caller receives
                // an empty array rather than a truncated packet.
                retBuff.Clear();
            }
            return retBuff.ToArray();
        }

        /// <summary>
        /// Performs a comparison of two CIP Objects.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Compare(IConfigObject obj)
        {
            //Check for same reference
            if (ReferenceEquals(this, obj))
                return true;

            //Check for basic equality and for correct instantiation
            if (!base.Compare(obj))
                return false;
            
            CIPObject cipObj = obj as CIPObject;

            if (cipObj != null)
            {
                // Attributes are compared pairwise in dictionary enumeration order, so both
                // objects must hold the same count and their attributes in the same insertion
                // order; equal sets added in a different order compare as unequal.
                return InstanceAttributesList.SequenceEqual(cipObj.InstanceAttributesList, (src, dest) => src.Compare(dest));
            }
            return false;
        }
        /// <summary>
        /// Adds a class attribute for the CIP class.
        /// </summary>
        /// <param name="attribute"></param>
        public void AddClassAttribute(ICIPAttribute attribute)
        {
            // A null attribute fails here when AttrID is read, before anything is stored.
            if (ClassAttributes.ContainsKey(attribute.AttrID))
            {
                throw (new Exception("Duplicate class attribute defined."));
            }
            ClassAttributes.Add(attribute.AttrID, attribute);
        }

        /// <summary>
        /// Returns a class attribute given the id for the CIP class.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ICIPAttribute GetClassAttribute(int id)
        {
            // Returns null rather than throwing when the id is unknown.
            if (ClassAttributes.ContainsKey(id))
            {
                return ClassAttributes[id];
            }
            return null;
        }

        /// <summary>
        /// Adds an instance attribute given the id for the CIP class.
        /// </summary>
        /// <param name="attribute"></param>
        public void AddInstanceAttribute(ICIPAttribute attribute)
        {
            // The duplicate check runs before any subscription, so a rejected attribute is left
            // without a handler attached.
            if (InstanceAttributes.ContainsKey(attribute.AttrID))
            {
                throw (new Exception("Duplicate instance attribute defined."));
            }
            InstanceAttributes.Add(attribute.AttrID, attribute);
            // Removing the handler first keeps a single subscription if the same attribute object
            // is passed to more than one CIP object or re-added after removal from the dictionary.
            attribute.ValueChanged -= base.OnPropertyChanged;
            attribute.ValueChanged += base.OnPropertyChanged;
        }

        /// <summary>
        /// Returns an instance attribute given the id for the CIP class.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ICIPAttribute GetInstanceAttribute(int id)
        {
            // Returns null rather than throwing when the id is unknown.
            if (InstanceAttributes.ContainsKey(id))
            {
                return InstanceAttributes[id];
            }
            return null;
        }

        /// <summary>
        /// Returns the list of class attributes for a CIP class.
        /// </summary>
        public List<ICIPAttribute> ClassAttributesList
        {
            // Returns a new list on every call, so changes to it do not affect the stored
            // attributes.
            get { return ClassAttributes.Values.ToList(); }
        }

        /// <summary>
        /// Returns the list of instance attributes for a CIP class.
        /// </summary>
        public List<ICIPAttribute> InstanceAttributesList
        {
            get { return InstanceAttributes.Values.ToList(); }
        }

        #endregion
    }
}
