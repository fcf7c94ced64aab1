using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;


namespace TORLELIX.SLE.Model
{
  internal class SafetyGroup : ISafetyGroup
  {
    #region Private Fields
    private List<ISafetyCategory> items_ = new List<ISafetyCategory>();
    #endregion Private Fields

    #region ISafetyGroup Members

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; }
    /// <summary>
    /// Gets or sets the group tag.
    /// </summary>
    /// <value>The group tag.</value>
    public SafetyFunctionLane GroupTag { get; set; }
    /// <summary>
    /// Gets the items.
    /// </summary>
    /// <value>The items.</value>
    public List<ISafetyCategory> Categories
    {
      get
      {
        return items_;
      }
    }

    #endregion ISafetyGroup Members

    #region Constructors

    public SafetyGroup(SafetyFunctionLane group)
    {
        GroupTag = group;
    }

    public SafetyGroup(SafetyFunctionLane group, string name)
        : this(group)
    {
      Name = name;
    }

    #endregion

    public void AddCategory(ISafetyCategory category)
    {
      Categories.Add(category);
      // Added categories take over this group's tag, overwriting any tag they already had.
      category.GroupTag = GroupTag;
    }
  }
}
