/*
 * Identifies a feature by a module Guid plus a feature name, and gives it value equality, ordering
 * and a text form. Equality, the FeatureId == operators and hashing all use both Module and
 * Feature. Ordering sorts by Module first and by Feature within a module. Serialize writes the
 * upper-case module Guid alone when Feature is empty, else "Feature/MODULE". ToString and the
 * debugger display show only Feature.
 */
using System;

namespace ZalveLia.Acf.Core.Rights
{
  [System.Diagnostics.DebuggerDisplay("{Feature}")]
  public class FeatureId : IAcfId, IComparable, IComparable<FeatureId>, IEquatable<FeatureId>
  {
    #region Constants

    private const string FeatureModuleDelimiter = "/";

    #endregion

    #region Properties

    /// <summary>
    /// Get/Set the feature module Id
    /// </summary>
    public Guid Module { get; private set; }

    /// <summary>
    /// Module as upper-case hyphenated Guid text, the same form Serialize writes.
    /// </summary>
    public string ModuleText
    {
      get
      {
        return this.Module.ToString().ToUpper();
      }
    }

    /// <summary>
    /// Gets the name of the Feature
    /// </summary>
    public string Feature { get; private set; }

    #endregion

    #region Constructors

    public FeatureId(Guid moduleId, string featureId)
    {
      this.Module = moduleId;
      this.Feature = featureId;
    }

    public FeatureId(Guid moduleId)
    {
      this.Module = moduleId;
      this.Feature = String.Empty;
    }

    public FeatureId()
    {
      this.Feature = String.Empty;
      this.Module = Guid.Empty;
    }

    /// <summary>
    /// Module is not assigned here, so it keeps its default value, Guid.Empty.
    /// </summary>
    public FeatureId(string featureId)
    {
      this.Feature = featureId;
    }
    #endregion

    #region IAcfId Members

    public long ToInt64()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Example: Feature "Edit" gives "Edit/" followed by the upper-case module Guid. An instance
    /// made with FeatureId(Guid) gives just the upper-case Guid, because its Feature is empty.
    /// </summary>
    public string Serialize()
    {
      string moduleId = this.Module.ToString().ToUpper();
      if (String.IsNullOrEmpty(this.Feature))
      {
        return moduleId;
      }
      else
      {
        return this.Feature + FeatureId.FeatureModuleDelimiter + moduleId;
      }
    }

    #endregion

    #region Overriden Methods

    public override int GetHashCode()
    {
      return this.Module.GetHashCode() ^ this.Feature.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      bool isEqual = false;

      FeatureId theOtherFeatureId = obj as FeatureId;

      if (theOtherFeatureId != null)
      {
        isEqual = this.Equals(theOtherFeatureId);
      }

      return isEqual;
    }

    public override string ToString()
    {
      return this.Feature;
    }

    #endregion

    #region IComparable Members

    public int CompareTo(object obj)
    {
      FeatureId theOtherFeatureId = obj as FeatureId;
      if (theOtherFeatureId != null)
      {
        return this.CompareTo(theOtherFeatureId);
      }
      else
      {
        throw new ArgumentException("Object is not a FeatureId");
      }
    }

    #endregion

    #region IComparable<FeatureId> Members

    /// <summary>
    /// Guid order decides first. Only when the modules are equal does the Feature comparison
    /// decide, and it uses string.CompareTo, so it follows the current culture. Example: with the
    /// same module, "A" against "B" gives a negative result.
    /// </summary>
    public int CompareTo(FeatureId other)
    {
      //first compare module Id
      int moduleIdCompareValue = this.Module.CompareTo(other.Module);

      //if same module id, compare Feature name
      if (moduleIdCompareValue == 0)
      {
        moduleIdCompareValue = this.Feature.CompareTo(other.Feature);
      }

      return moduleIdCompareValue;
    }

    #endregion

    #region IEquatable<FeatureId> Members

    public bool Equals(FeatureId value)
    {
      bool isEqual = false;
      if (value != null)
      {
        isEqual = this.Module.Equals(value.Module) && this.Feature.Equals(value.Feature);
      }
      return isEqual;
    }

    #endregion

    #region Operators Override

    /// <summary>
    /// Because b is typed as IAcfId, a.Equals(b) binds to Equals(object). That returns true only
    /// when b is a FeatureId with equal Module and Feature, so any other IAcfId compares unequal.
    /// Two nulls are equal, and one null is not.
    /// </summary>
    public static bool operator ==(FeatureId a, IAcfId b)
    {
      bool isEqual = false;
      if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
      {
        isEqual = true;
      }
      else if ((!ReferenceEquals(a, null)) && (!ReferenceEquals(b, null)))
      {
        isEqual = a.Equals(b);
      }
      return isEqual;
    }

    public static bool operator !=(FeatureId a, IAcfId b)
    {
      return !(a == b);
    }

    public static bool operator ==(FeatureId a, FeatureId b)
    {
      bool isEqual = false;
      if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
      {
        isEqual = true;
      }
      else if ((!ReferenceEquals(a, null)) && (!ReferenceEquals(b, null)))
      {
        isEqual = a.Equals(b);
      }
      return isEqual;
    }

    public static bool operator !=(FeatureId a, FeatureId b)
    {
      return !(a == b);
    }

    #endregion

  }
}
