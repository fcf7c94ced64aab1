namespace ZalveLia.ObviFen.Viewpoints.Properties.Converters
{
  using System;
  using System.Collections.Generic;

  using ZalveLia.ObviFen.Globalization;
  using Acf.DeviceManagement;
  using ZalveLia.ObviFen.ComponentModel.TypeConverters;

  /// <summary>
  /// This class is a type converter for converting between the online behavior values and their display strings.
  /// </summary>
  internal class Isa5OnlineBehaviorConverter : ContextualEnumConverter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Isa5OnlineBehaviorConverter" /> class.
    /// </summary>
    /// <param name="type">The type.</param>
    public Isa5OnlineBehaviorConverter(Type type)
      : base(type)
    {
    }

    /// <summary>
    /// Gets the string values.
    /// </summary>
    protected override IEnumerable<KeyValuePair<object, string>> GetStringValues()
    {
      // Order here is the order shown in the drop-down; values not listed get no display text from
      // this converter.
      yield return new KeyValuePair<object, string>(AcfOnlineBehavior.Always, Viewpoints.OnlineBehaviorAlways);
      yield return new KeyValuePair<object, string>(AcfOnlineBehavior.DebugOnly, Viewpoints.OnlineBehaviorDebugOnly);
      yield return new KeyValuePair<object, string>(AcfOnlineBehavior.Design, Viewpoints.OnlineBehaviorDesign);
      yield return new KeyValuePair<object, string>(AcfOnlineBehavior.SimulateOnly, Viewpoints.OnlineBehaviorSimulateOnly);
    }
  }
}
