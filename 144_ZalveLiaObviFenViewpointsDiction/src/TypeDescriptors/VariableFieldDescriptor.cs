/*
 * Supplies the ordered list of property descriptor definitions that a dynamic type descriptor
 * exposes for a variable field. Each entry pairs a descriptor type with constructor arguments: the
 * property name, usually followed by a localized display name. Derived descriptors insert entries
 * at fixed positions in this list. A write-access entry is appended at the end only when the type
 * descriptor context enables it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench;
namespace ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors
{
  public class VariableFieldDescriptor
    : DynamicCustomTypeDescriptor
  {
    public VariableFieldDescriptor( ICustomTypeDescriptor parent )
      : base( parent )
    {
    }

    protected override DynamicCustomTypeDescriptor.ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
    {
      // Position matters, because VariableFieldGroupItemDescriptor inserts Scope at index 8.
      // Counting Name 0, TextDataType 1, Dimension 2, StringSize 3, TextInitialValue 4, Direction
      // 5, Attribute 6 and IsRetained 7, Scope lands just before Comment. Children passes only its
      // name, and TextRetainFlags passes a fixed string instead of a resource entry as its display
      // name.
      List<DynamicCustomTypeDescriptor.ActivatorInfo> activatorInfos = new List<DynamicCustomTypeDescriptor.ActivatorInfo>
      {
        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof(BasePropertyDescriptor),
          new object[] {
            "Name",
            Viewpoints_Dictionary.Name }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof(BasePropertyDescriptor),
          new object[] {
            "TextDataType",
            Viewpoints_Dictionary.DataType }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "Dimension",
            Viewpoints_Dictionary.Dimension }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "StringSize",
            Viewpoints_Dictionary.StringSize }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "TextInitialValue",
            Viewpoints_Dictionary.InitialValue }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "Direction",
            Viewpoints_Dictionary.Direction }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof(BasePropertyDescriptor),
          new object[] {
            "Attribute",
            Viewpoints_Dictionary.Attribute }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof(BasePropertyDescriptor),
          new object[] {
            "IsRetained",
            Viewpoints_Dictionary.IsRetained }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "Comment",
            Viewpoints_Dictionary.Comment }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "Alias",
            Viewpoints_Dictionary.Alias }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo(
          typeof(BasePropertyDescriptor),
          new object[] { "Wiring", Viewpoints_Dictionary.Wiring }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "TextLogicalValue",
            Viewpoints_Dictionary.LogicalValue }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "TextPhysicalValue",
            Viewpoints_Dictionary.PhysicalValue }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "Lock",
            Viewpoints_Dictionary.Lock }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "UserAddress",
            Viewpoints_Dictionary.UserAddress }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "Children" }
        ),

        new DynamicCustomTypeDescriptor.ActivatorInfo( typeof( BasePropertyDescriptor ),
          new object[] {
            "TextRetainFlags",
            "RetainFlags"}
        ),
      };

      // Appended after all fixed entries, so their indices are the same whether or not write
      // access is enabled; this entry uses the element-enabled descriptor type.
      if( TypeDescriptorContext.WriteAccessIsEnabled() )
      {
        activatorInfos.Add
        (
          new DynamicCustomTypeDescriptor.ActivatorInfo(
            typeof( BaseElementEnabledPropertyDescriptor ),
            new object[] { "WriteAccess", Globalization.Viewpoints.WriteAccess }
          )
        );
      }

      // A new array is built on each call, which lets the subclass copy it into a list and insert
      // into it.
      return activatorInfos.ToArray();
    }
  }
}
