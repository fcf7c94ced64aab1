namespace ZalveLia.ObviFen.Viewpoints.Properties.Converters
{
  using System;
  using System.Collections.Generic;

  using ZalveLia.ObviFen.Globalization;
  using Acf.Core.Authoring;
  using ZalveLia.ObviFen.ComponentModel.TypeConverters;

  /// <summary>
  /// This class is a type converter for converting between the read/write access values and their display strings.
  /// </summary>
  internal class Isa5ReadWriteAccessConverter : ContextualEnumConverter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Isa5ReadWriteAccessConverter" /> class.
    /// </summary>
    /// <param name="type">The type.</param>
    public Isa5ReadWriteAccessConverter(Type type)
      : base(type)
    {
    }

    /// <summary>
    /// Gets the string values.
    /// </summary>
    protected override IEnumerable<KeyValuePair<object, string>> GetStringValues()
    {
      // The display strings are localised; the enum value is what is stored, so renaming a
      // resource does not change saved data.
      yield return new KeyValuePair<object, string>(AcfReadWriteAccess.ReadOnly, Viewpoints.AttributeRead);
      yield return new KeyValuePair<object, string>(AcfReadWriteAccess.ReadWrite, Viewpoints.AttributeReadWrite);
      yield return new KeyValuePair<object, string>(AcfReadWriteAccess.WriteOnly, Viewpoints.AttributeWrite);
    }
  }
}
