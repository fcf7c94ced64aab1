using LORLEVEX.Model.Core.AddIns.NameDescription.Interfaces;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
  /// <summary>
  /// A Description character string.
  /// </summary>
  internal class DescriptionValue : StringValue, IDescriptionValue
  {
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="pathID"></param>
    /// <param name="description"></param>
    public DescriptionValue(INameDescriptionClass manager, string pathID, string description)
      : base(manager, pathID, description)
    {
    }

  }

  /// <summary>
  /// A Name character string.
  /// </summary>
  internal class NameValue : StringValue, INameValue
  {
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="pathID"></param>
    /// <param name="description"></param>
    public NameValue(INameDescriptionClass manager, string pathID, string description)
      : base(manager, pathID, description)
    {
    }
  }
}
