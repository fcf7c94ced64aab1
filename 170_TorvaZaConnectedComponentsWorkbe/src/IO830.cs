/*
 * Lets a property grid show and edit lists of input configuration groups and their single elements
 * as short hex text. The generic collection base answers the grid's type-descriptor queries, so
 * each list element appears as its own row. The debounce and filter lists build one index-based
 * property descriptor per element, and InputCollectionConvert shows a collapsed list by its
 * ConvertName label. The element converters turn calibration, debounce, filter and latch elements
 * into text such as "Mask: 0x0F, State: 0x01". They also parse edited text back, writing the
 * values into the element they find through the converter context.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
  /// <summary>
  /// Base for the editable group lists: a List&lt;T&gt; that also describes itself to
  /// TypeDescriptor. Every member except GetProperties forwards to TypeDescriptor with
  /// noCustomTypeDesc set to true, which reads the default metadata for the type instead of calling
  /// back into this object's own descriptor methods.
  /// </summary>
  [Serializable]
  public abstract class InputConfigElemCollectionBase<T> : List<T>, ICustomTypeDescriptor
  {
    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    public string GetClassName()
    {
      return TypeDescriptor.GetClassName(this, true);
    }

    public string GetComponentName()
    {
      return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }
    /// <summary>
    /// Text that InputCollectionConvert shows for a collapsed list; the derived lists override it
    /// with their own label.
    /// </summary>
    public virtual string ConvertName
    {
      get { return "IOInputCollectionBase"; }
    }

    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return TypeDescriptor.GetDefaultProperty(this, true);
    }
    /// <summary>
    /// Supplies the grid rows; each derived list returns one descriptor per element.
    /// </summary>
    public abstract PropertyDescriptorCollection GetProperties();
    public object GetEditor(Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }
    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }
    public EventDescriptorCollection GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    /// <summary>
    /// The descriptors read from the collection they captured, so this object is reported as the
    /// owner of every property.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    /// <summary>
    /// The attribute filter is ignored; the same element rows come back whatever attributes are
    /// asked for.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return GetProperties();
    }

  }
  /// <summary>
  /// Exposes one element of a group list as a grid row, by position. It stores the list and an
  /// index, not the element, so it reads whatever sits at that index at call time and throws if the
  /// list has since shrunk below Index + 1 entries.
  /// </summary>
  public class InputConfigElemPropDescriptorBase<T, S> : PropertyDescriptor where T : InputConfigElemCollectionBase<S>
  {
    private T collection;
    /// <summary>
    /// The base name "#" plus the index, e.g. "#3", matches the Name override below.
    /// </summary>
    public InputConfigElemPropDescriptorBase(T coll, int idx)
      : base("#" + idx.ToString(), null)
    {
      this.collection = coll;
      this.Index = idx;
    }

    public int Index { get; set; }

    public override AttributeCollection Attributes
    {
      get
      {
        return new AttributeCollection(null);
      }
    }

    public override bool CanResetValue(object component)
    {
      return true;
    }

    public override Type ComponentType
    {
      get
      {
        return this.collection.GetType();
      }
    }

    public override string DisplayName
    {
      get
      {
        // Index is zero-based but shown one-based with at least two digits: index 0 appears as
        // "Group: 01" and index 11 as "Group: 12".
        return string.Format("Group: {0:d2}", Index + 1);
      }
    }
    public override string Description
    {
      get
      {
        return string.Format("This is a description for: {0}", DisplayName);
      }
    }

    /// <summary>
    /// The component argument is not used; the value always comes from the collection captured at
    /// construction.
    /// </summary>
    public override Object GetValue(Object component)
    {
      return collection[Index];
    }

    public override bool IsReadOnly
    {
      get
      {
        return false;
      }
    }
    public override string Name
    {
      get
      {
        return "#" + Index.ToString();
      }
    }

    public override Type PropertyType
    {
      get
      {
        // Reports the element's runtime type, so the grid applies the editor and converter
        // declared on that type.
        return collection[Index].GetType();
      }
    }

    public override void ResetValue(Object component)
    {
    }

    public override bool ShouldSerializeValue(Object component)
    {
      return true;
    }

    public override void SetValue(Object component, Object value)
    {
    }
  }

  [Serializable]
  public class InputDebounceCollection : InputConfigElemCollectionBase<InputDebounceConfigurationElement>
  {
    public InputDebounceCollection()
      : base()
    {

    }

    // Implementation of interface ICustomTypeDescriptor 
    public override PropertyDescriptorCollection GetProperties()
    {
      // Create a new collection object PropertyDescriptorCollection
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

      // Iterate the list of debounce groups.
      for (int i = 0; i < Count; i++)
      {
        // For each group create a property descriptor and add it to the collection
        InputDebouncePropertyDescriptor eoPd = new InputDebouncePropertyDescriptor(this, i);
        // Descriptor i points at element i, so an empty list yields an empty collection and no
        // rows.
        pds.Add(eoPd);
      }
      // return the collection    
      return pds;
    }
    /// <summary>
    /// Label InputCollectionConvert shows when this list is collapsed in the grid.
    /// </summary>
    public override string ConvertName
    {
      get { return "InputDebounceGroups"; }
    }
  }
  /// <summary>
  /// Typed descriptor that the debounce converter casts context.PropertyDescriptor to when it reads
  /// the element Index.
  /// </summary>
  public class InputDebouncePropertyDescriptor : InputConfigElemPropDescriptorBase<InputDebounceCollection, InputDebounceConfigurationElement>
  {
    /// <summary>
    /// Constructor, sets the properties of the base class 
    /// PropertyDscriptor
    /// <i>since 1.0.0</i>
    /// </summary>
    public InputDebouncePropertyDescriptor(InputDebounceCollection coll, int idx)
      : base(coll, idx)
    {

    }
  }
  /// <summary>
  /// Filter group list, built the same way as the debounce list, with one row per element.
  /// </summary>
  [Serializable]
  public class InputFilterCollection : InputConfigElemCollectionBase<InputFilterConfigurationElement>
  {
    public InputFilterCollection()
      : base()
    {

    }

    // Implementation of interface ICustomTypeDescriptor 
    public override PropertyDescriptorCollection GetProperties()
    {
      // Create a new collection object PropertyDescriptorCollection
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

      // Iterate the list of filter groups.
      for (int i = 0; i < Count; i++)
      {
        // For each group create a property descriptor and add it to the collection
        InputFilterPropertyDescriptor eoPd = new InputFilterPropertyDescriptor(this, i);
        pds.Add(eoPd);
      }
      // return the collection    
      return pds;
    }
    public override string ConvertName
    {
      get { return "InputFilterGroups"; }
    }


  }
  /// <summary>
  /// Typed descriptor that the filter converter casts context.PropertyDescriptor to when it reads
  /// the element Index.
  /// </summary>
  public class InputFilterPropertyDescriptor : InputConfigElemPropDescriptorBase<InputFilterCollection, InputFilterConfigurationElement>
  {
    /// <summary>
    /// Constructor, sets the properties of the base class 
    /// PropertyDscriptor
    /// <i>since 1.0.0</i>
    /// </summary>
    public InputFilterPropertyDescriptor(InputFilterCollection coll, int idx)
      : base(coll, idx)
    {

    }
  }
  /// <summary>
  /// For a collection of type T converted to string, returns the list's ConvertName, e.g.
  /// "InputFilterGroups". Expansion into rows and every other conversion are left to
  /// ExpandableObjectConverter.
  /// </summary>
  public class InputCollectionConvert<T, S> : ExpandableObjectConverter where T : InputConfigElemCollectionBase<S>
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {

      if (destinationType == typeof(string) && value is T)
      {
        return (value as T).ConvertName;
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
  public class InputCalibrationConfigurationElementConverter : ExpandableObjectConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        try
        {

          string str = (string)value;
          // The row being edited belongs to the calibration collection, and its descriptor carries
          // the element index; both come from the grid context.
          InputCalibrationCollection coll = context.Instance as InputCalibrationCollection;
          int selectedItemIndex = ((PropertyDescriptor)context.PropertyDescriptor as InputCalibrationPropertyDescriptor).Index;
          int startIndex = 0;
          // The labelled pattern needs whitespace after the colon and at least one hex digit, so
          // "Multiplier:0x1A" without a space is not matched.
          Match fcnMatch = Regex.Match(str, "Multiplier:\\s+0[xX][0-9a-fA-F]+", RegexOptions.IgnoreCase);
          if (fcnMatch.Length > 0)
          {
            String multiAssignmentStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
            // The generic search returns the first 0x token in the whole text, which is taken as
            // the multiplier's value.
            fcnMatch = Regex.Match(str, "0[xX][0-9a-fA-F]*", RegexOptions.IgnoreCase);
            if (fcnMatch.Length > 0)
            {
              String multiplierStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
              // Cutting the text after the multiplier token keeps the later offset search from
              // finding the multiplier again. For example, "Multiplier: 0x1A, OffsetValue: 0x05"
              // has its token end at 16, leaving ", OffsetValue: 0x05".
              startIndex = fcnMatch.Index + fcnMatch.Length;
              if (startIndex < str.Length)
              {
                str = str.Substring(startIndex, str.Length - startIndex);
              }
              if (multiplierStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
              {
                // NumberStyles.HexNumber does not accept a 0x prefix, so it is removed first,
                // leaving "1A".
                multiplierStr = multiplierStr.Substring(2);
              }
              // In the example, "1A" parsed as hex sets Multiplier to 26.
              coll[selectedItemIndex].Multiplier = Utility.ByteParse(multiplierStr, NumberStyles.HexNumber, culture);
            }
          }

          fcnMatch = Regex.Match(str, "OffsetValue:\\s+0[xX][0-9a-fA-F]+", RegexOptions.IgnoreCase);
          if (fcnMatch.Length > 0)
          {
            string offsetValueStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
            // Searches the possibly shortened text, so in the example it finds "0x05" and
            // OffsetValue becomes 5.
            fcnMatch = Regex.Match(str, "0[xX][0-9a-fA-F]*", RegexOptions.IgnoreCase);
            if (fcnMatch.Length > 0)
            {
              offsetValueStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
              if (offsetValueStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
              {
                offsetValueStr = offsetValueStr.Substring(2);
              }
              coll[selectedItemIndex].OffsetValue = Utility.ByteParse(offsetValueStr, NumberStyles.HexNumber, culture);
            }
          }

          // Returns the same element object, now updated in place.
          return coll[selectedItemIndex];
        }
        catch
        {
          // Any exception inside the block is rethrown as an ArgumentException quoting the entered
          // text. Examples are a null context, a descriptor of another type (the "as" cast gives
          // null), or an index outside the list.
          throw new ArgumentException("Can not convert '" + (string)value + "' to type InputCalbrationConfigurationElement");
        }
      }
      return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {

      if (destinationType == typeof(string) && value is InputCalibrationConfigurationElement)
      {
        InputCalibrationConfigurationElement ele = (InputCalibrationConfigurationElement)value;
        // X2 pads to at least two hex digits, so values 26 and 5 print as "Multiplier: 0x1A,
        // OffsetValue: 0x05", the format ConvertFrom reads back.
        return String.Format("Multiplier: 0x{0:X2}, OffsetValue: 0x{1:X2}", ele.Multiplier, ele.OffsetValue);
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }

  public class InputDebounceConfigurationElementConverter : ExpandableObjectConverter
  {

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }


    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        try
        {

          string str = (string)value;
          InputDebounceCollection coll = context.Instance as InputDebounceCollection;
          int selectedItemIndex = ((PropertyDescriptor)context.PropertyDescriptor as InputDebouncePropertyDescriptor).Index;
          // Takes the first 0x token anywhere in the text, so "Debounce: 0x0A" yields "0x0A" and a
          // debounce of 10.
          Match fcnMatch = Regex.Match(str, "0[xX][0-9a-fA-F]*", RegexOptions.IgnoreCase);
          if (fcnMatch.Length > 0)
          {
            String debounceStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
            if (debounceStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
              debounceStr = debounceStr.Substring(2);
            }

            coll[selectedItemIndex].InputDebounce = Utility.ByteParse(debounceStr, NumberStyles.HexNumber, culture);

            // Returns the parsed debounce value itself, not the element object.
            return coll[selectedItemIndex].InputDebounce;
          }

        }
        catch
        {
          throw new ArgumentException("Can not convert '" + (string)value + "' to type InputDebounceConfigurationElement");
        }
      }
      // Text with no 0x token leaves the try block without returning and is passed to the base
      // converter here.
      return base.ConvertFrom(context, culture, value);
    }
     
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {

      if (destinationType == typeof(string) && value is InputDebounceConfigurationElement)
      {
        InputDebounceConfigurationElement ele = (InputDebounceConfigurationElement)value;
        return String.Format("Debounce: 0x{0:X2}", ele.InputDebounce);
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
  public class InputFilterConfigurationElementConverter : ExpandableObjectConverter
  {

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }


    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        try
        {

          string str = (string)value;
          InputFilterCollection coll = context.Instance as InputFilterCollection;
          int selectedItemIndex = ((PropertyDescriptor)context.PropertyDescriptor as InputFilterPropertyDescriptor).Index;
          Match fcnMatch = Regex.Match(str, "0[xX][0-9a-fA-F]*", RegexOptions.IgnoreCase);
          if (fcnMatch.Length > 0)
          {
            String filterStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
            if (filterStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
              filterStr = filterStr.Substring(2);
            }

            // The filter is parsed as a 16-bit value, so "Filter: 0x1F4" gives 500.
            coll[selectedItemIndex].InputFilter = Utility.UInt16Parse(filterStr, NumberStyles.HexNumber, culture);

            return coll[selectedItemIndex].InputFilter;
          }

        }
        catch
        {
          throw new ArgumentException("Can not convert '" + (string)value + "' to type InputFilterConfigurationElement");
        }
      }
      // Text with no 0x token reaches the base converter, as in the debounce converter.
      return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {

      if (destinationType == typeof(string) && value is InputFilterConfigurationElement)
      {
        InputFilterConfigurationElement ele = (InputFilterConfigurationElement)value;
        // X2 is only a minimum width, so a filter of 500 prints as "Filter: 0x1F4" with three
        // digits.
        return String.Format("Filter: 0x{0:X2}", ele.InputFilter);
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }

  /// <summary>
  /// Edits the inputLatch_ field of the EmbeddedIODataElement830 that the grid is showing, rather
  /// than an element of a group list.
  /// </summary>
  public class InputLatchConfigurationElementConverter : ExpandableObjectConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        try
        {
          EmbeddedIODataElement830 data = context.Instance as EmbeddedIODataElement830;
          if (data != null)
          {
            if (data.inputLatch_ != null)
            {
              string str = (string)value;
              // Mask is read first, with the same labelled-then-generic search and text trimming
              // as the calibration multiplier.
              Match fcnMatch = Regex.Match(str, "Mask:\\s+0[xX][0-9a-fA-F]+", RegexOptions.IgnoreCase);
              if (fcnMatch.Length > 0)
              {
                string maskAssignmentStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
                fcnMatch = Regex.Match(str, "0[xX][0-9a-fA-F]*", RegexOptions.IgnoreCase);
                if (fcnMatch.Length > 0)
                {
                  string maskStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
                  // For "Mask: 0x0F, State: 0x01", the token ends at 10 and ", State: 0x01"
                  // remains, so Mask becomes 15 and State becomes 1.
                  int startIndex = fcnMatch.Index + fcnMatch.Length;
                  if (startIndex < str.Length)
                  {
                    str = str.Substring(startIndex, str.Length - startIndex);
                  }
                  if (maskStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                  {
                    maskStr = maskStr.Substring(2);
                  }
                  data.inputLatch_.Mask = Utility.ByteParse(maskStr, NumberStyles.HexNumber, culture);
                }
              }

              fcnMatch = Regex.Match(str, "State:\\s+0[xX][0-9a-fA-F]+", RegexOptions.IgnoreCase);
              if (fcnMatch.Length > 0)
              {
                string stateStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
                fcnMatch = Regex.Match(str, "0[xX][0-9a-fA-F]*", RegexOptions.IgnoreCase);
                if (fcnMatch.Length > 0)
                {
                  stateStr = str.Substring(fcnMatch.Index, fcnMatch.Length);
                  if (stateStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                  {
                    stateStr = stateStr.Substring(2);
                  }
                  data.inputLatch_.State = Utility.ByteParse(stateStr, NumberStyles.HexNumber, culture);
                }
              }
            }
            // Returned even when inputLatch_ is null, in which case the result is null and nothing
            // was parsed.
            return data.inputLatch_;
          }
          // When the grid's instance is not an EmbeddedIODataElement830, nothing is changed and
          // null is returned.
          return null;

        }
        catch (Exception e)
        {
          // Unlike the other converters, the original exception message is appended to the text.
          throw new ArgumentException("Can not convert '" + (string)value + "' to type InputFilterConfigurationElement error: " + e.Message);
        }
      }
      return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is InputLatchConfigurationElement)
      {
        InputLatchConfigurationElement ele = (InputLatchConfigurationElement)value;
        // Produces the same "Mask: 0x.., State: 0x.." text that ConvertFrom parses back.
        return String.Format("Mask: 0x{0:X2}, State: 0x{1:X2}", ele.Mask, ele.State);
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
