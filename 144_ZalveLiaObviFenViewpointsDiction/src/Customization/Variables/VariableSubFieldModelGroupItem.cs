/*
 * Models one group item among a variable's sub-fields. It reuses the base sub-field behaviour but
 * fixes the generic type arguments, so nested fields are created as group items and their
 * collection as a group collection. Design-time type information comes through a single-type
 * provider paired with the group item descriptor.
 */
namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables
{
  using ZalveLia.ObviFen.ComponentModel;
  using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
  using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections;
  using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;
  using System.Collections.Generic;
  using System.ComponentModel;

  [TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<VariableFieldGroupItemDescriptor, VariableSubFieldModelGroupItem>))]
  public class VariableSubFieldModelGroupItem : VariableSubFieldModelBase
  {
    #region Proterties
    /// <summary>
    /// GetFields is cast with "as", so this is null when that call returns null or a collection
    /// that is not a group collection.
    /// </summary>
    public VariableSubFieldCollectionGroups Children
    {
      get
      {
        return this.GetFields() as VariableSubFieldCollectionGroups;
      }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// The type argument T is ignored, so child fields created from an element are group items
    /// whatever type the caller asked for.
    /// </summary>
    protected override VariableFieldModel GetViewpointVariableSubField<T>(ZalveLia.Acf.IAcfElement element)
    {
      return base.GetViewpointVariableSubField<VariableSubFieldModelGroupItem>(element);
    }

    /// <summary>
    /// T is ignored here too; the children collection is always created as a group collection.
    /// </summary>
    protected override VariableSubFieldCollectionBase GetViewPointVariableSubFieldCollection<T>()
    {
      return base.GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionGroups>();
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Passes null for variable, parent and field. Base members that dereference the field, such as
    /// Name or Comment, need an instance built with the three-argument constructor.
    /// </summary>
    public VariableSubFieldModelGroupItem()
      : base(null, null, null)
    {
    }

    public VariableSubFieldModelGroupItem(ZalveLia.ObviFen.Control.IIsa5Variable variable, VariableFieldModel parent, ZalveLia.Acf.Control.IAcfField field)
      : base(variable, parent, field)
    {
    }
    #endregion
  }
}
