using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Feature IDs correspond to distinct features that can be activated or
    /// prohibitted by Feature Permissions.
    /// This corresponds to
    /// <see cref="ZalveLia.Acf.IAcfId" />.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Feature}")]
    public class FeatureId : IAcfId, IComparable, IComparable<FeatureId>,
        IEquatable<FeatureId>
    {
        /// <summary>
        /// Separates feature name from module text in serialized form, e.g. "Save/" followed by the
        /// upper-case module Guid.
        /// </summary>
        private const string FeatureModuleDelimiter = "/";

        /// <summary>
        /// The unique id of the feature's module
        /// </summary>
        public Guid Module { get; private set; }

        /// <summary>
        /// The module expressed as a string
        /// </summary>
        public string ModuleText { get { return Module.ToString().ToUpper(); } }

        /// <summary>
        /// The string relating to the feature itself.
        /// </summary>
        public string Feature { get; private set; }

        /// <summary>
        /// Initialisation.
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="featureId"></param>
        public FeatureId(Guid moduleId, string featureId)
        {
            Module = moduleId;
            Feature = featureId;
        }

        /// <summary>
        /// Initialisation.
        /// </summary>
        /// <param name="moduleId"></param>
        public FeatureId(Guid moduleId)
        {
            Module = moduleId;
            Feature = string.Empty;
        }

        /// <summary>
        /// Initialisation
        /// </summary>
        public FeatureId()
        {
            // The parameterless form is an empty feature in the all-zero module.
            Feature = string.Empty;
            Module = new Guid();
        }

        /// <summary>
        /// Initialisation
        /// </summary>
        /// <param name="featureId"></param>
        public FeatureId(string featureId)
        {
            Feature = featureId;
        }

        #region IAcfId Members

        /// <summary>
        /// Gets a unique and stable 64-bit integer value that identifies
        /// the feature.
        /// </summary>
        /// <returns>
        /// A unique and stable 64-bit integer value.
        /// </returns>
        /// <remarks>
        /// The 64-bit integer value must be both unique and stable.
        /// Uniqueness means that no two instances of CompoundId have the
        /// same 64-bit integer.
        /// Stability means that two instances of CompoundId created in two
        /// different runs of the Shell application ore other tools will have
        /// the same 64-bit integer.
        /// This is important because the 64-bit integer will be persisted.
        /// </remarks>
        public Int64 ToInt64()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a string representation of the <see cref="IAcfId"/>.
        /// </summary>
        /// <returns>
        /// A string that can be deserialized into another instance of an
        /// <see cref="IAcfId"/>.
        /// </returns>
        public string Serialize()
        {
            // With an empty feature only the upper-case module Guid is written; otherwise it is
            // feature, delimiter, module.
            string idString = Module.ToString().ToUpper();
            if (string.IsNullOrEmpty(Feature))
                return idString;
            return Feature + FeatureModuleDelimiter + idString;
        }
        #endregion

        #region Object overrides

        /// <summary>
        /// Gets the hash code of this instance.
        /// </summary>
        /// <returns>
        /// An integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Throws if Feature is null, which the string constructor allows.
            return Module.GetHashCode() ^ Feature.GetHashCode();
        }

        /// <summary>
        /// Determines whether another instance of an <see cref="FeatureId"/>
        /// is the same as this instance.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="IAcfId"/> to compare to this instance.
        /// </param>
        /// <returns>
        /// true if obj is an instance of <see cref="FeatureId"/> referring
        /// to the same feature as this instance does;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            bool equal = false;
            var featureId = obj as FeatureId;
            if (featureId != null)
            {
                // Only FeatureId instances can compare equal; other id kinds give false.
                equal = Equals(featureId);
            }
            return equal;
        }

        /// <summary>
        /// Returns a printable string.
        /// <para>Currently returns the feature name only</para>
        /// </summary>
        /// <returns>A printable string.</returns>
        public override string ToString()
        {
            return Feature;
        }
        #endregion

        #region IComparable members

        /// <summary>
        /// Compares this instance to a specified object or <see cref="FeatureId"/> and
        /// returns an integer that indicates whether this instance is less than,
        /// equal to, or greater than the specified object or <see cref="FeatureId"/>.
        /// If The param is a FeatureId, it will also compare the Module.
        /// </summary>
        /// <param name="obj">
        /// An object or <see cref="FeatureId"/> to compare to this instance.
        /// </param>
        /// <returns>
        /// </returns>
        /// <exception cref="ArgumentException"></exception>
        public int CompareTo(object obj)
        {
            var featureId = obj as FeatureId;
            if (featureId != null)
            {
                return CompareTo(featureId);
            }
            throw new ArgumentException("Object is not a FeatureId");
        }

        /// <summary>
        /// Compares this instance to a specified <see cref="FeatureId"/> and
        /// returns an integer that indicates whether this instance is less than,
        /// equal to, or greater than the specified <see cref="FeatureId"/>.
        /// If The param is a FeatureId, it will also compare the Module.
        /// </summary>
        /// <param name="other">
        /// A <see cref="FeatureId"/> to compare to this instance.
        /// </param>
        /// <returns>
        /// </returns>
        public int CompareTo(FeatureId other)
        {
            // Orders by module first, then by feature name with the culture-sensitive string
            // comparison.
            int returnValue = Module.CompareTo(other.Module);
            if (returnValue == 0)
                returnValue = Feature.CompareTo(other.Feature);
            return returnValue;
        }

        #endregion

        #region IEquatable<FeatureId> Members

        /// <summary>
        /// Indicates whether the current object is equal to another
        /// <see cref="FeatureId"/>.
        /// </summary>
        /// <param name="value">
        /// A <see cref="FeatureId"/> value to compare to this instance.
        /// </param>
        /// <returns>
        /// true if obj FeatureId is equal to this instance, otherwise false.
        /// </returns>
        public bool Equals(FeatureId value)
        {
            bool equal = false;
            if (!ReferenceEquals(value, null))
            {
                equal = Module.Equals(value.Module) && Feature.Equals(value.Feature);
            }
            return equal;
        }
        #endregion

        #region Operator overloads.
        /// <summary>
        /// Equality.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(FeatureId a, IAcfId b)
        {
            // Two nulls are equal, one null is unequal, otherwise Equals decides, so a
            // non-FeatureId right side gives false.
            bool equal = false;
            var objA = (object)a;
            var objB = (object)b;
            if (objA == null && objB == null)
            {
                equal = true;
            }
            else if (objA != null && objB != null)
            {
                equal = a.Equals(b);
            }
            return equal;
        }

        /// <summary>
        /// NotEqual.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(FeatureId a, IAcfId b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equality.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(FeatureId a, FeatureId b)
        {
            // Casting to object avoids recursing into this operator for the null checks.
            bool equal = false;
            var objA = (object)a;
            var objB = (object)b;
            if (objA == null && objB == null)
            {
                equal = true;
            }
            else if (objA != null && objB != null)
            {
                equal = a.Equals(b);
            }
            return equal;
        }

        /// <summary>
        /// NotEqual.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(FeatureId a, FeatureId b)
        {
            return !(a == b);
        }
        #endregion
    }
}
