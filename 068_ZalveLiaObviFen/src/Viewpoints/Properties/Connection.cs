/*
 * Exposes each parameter of a connection as a dynamic, string-typed property-grid entry.
 * GetProperties builds one entry per parameter, keyed by the parameter name, "_" and its order.
 * GetValue and SetValue rebuild that same key for every parameter to find matches. Init must
 * supply a connection before any other call.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using ZalveLia.ObviFen.Globalization;
  using ZalveLia.ObviFen.DeviceManagement;
  using ZalveLia.ObviFen.Core.Authoring;
  using ZalveLia.ObviFen.Utilities;
  using Acf;
  using Acf.Control;
  using Acf.DeviceManagement;

  using ZalveLia.ObviFen.Control;
  using ZalveLia.ObviFen.Control.Iec61131;
  using ZalveLia.ObviFen.ComponentModel;
  using ZalveLia.ObviFen.ComponentModel.TypeConverters;
  using ZalveLia.ObviFen.Viewpoints.Properties.Converters;

  /// <summary>
  /// Connection Class.
  /// </summary>
  public class Connection : ITypeProxyProperties
  {
    #region Protected Method

    /// <summary>
    /// element reference
    /// </summary>
    protected Isa5Connection _element;

    /// <summary>
    /// Initialize
    /// </summary>
    /// <param name="component">The Component</param>
    public virtual void Init(object component)
    {
      if (component != null)
      {
        // A non-null component of another type sets the element to null, while a null component
        // leaves it unchanged.
        _element = component as Isa5Connection;
      }
    }

    /// <summary>
    /// Get ClassName
    /// </summary>
    /// <returns>ClassName</returns>
    public virtual string GetClassName()
    {
      return string.Format(Viewpoints.ClassNameConnection, _element.Name);
    }

    #endregion

    #region ITypeProxyProperties Members

    /// <summary>
    /// Gets the item properties.
    /// </summary>
    public virtual IList<TypeProxyProperty> GetProperties()
    {
      List<TypeProxyProperty> properties = new List<TypeProxyProperty>();

      foreach (Isa5ConnectionConnectParameter item in _element.ConnectionParameters)
      {
        // The key separates copies of the same parameter by order; for example, "Port" with order
        // 2 becomes "Port_2".
        TypeProxyProperty tpp = new TypeProxyProperty(item.ConnectionParameter.Name + "_" + item.Order, typeof(string));
        tpp.DisplayName = item.ConnectionParameter.Name;
        tpp.Description = item.Description;
        tpp.Category = Viewpoints.CategoryInfo;
        // Order 0 stays under the info category, while order 1, for example, goes under the mirror
        // category followed by " 1".
        if(item.Order > 0)
        {
          tpp.Category = Viewpoints.CategoryMirror + " " + item.Order;
        }

        properties.Add(tpp);
      }

      return properties;
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="index">The index.</param>
    public virtual object GetValue(string index)
    {
      foreach (Isa5ConnectionConnectParameter item in _element.ConnectionParameters)
      {
        if ((item.ConnectionParameter.Name + "_" + item.Order) == index)
        {
          // The first matching parameter wins.
          return item.Value;
        }
      }

      return null;
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="value">The value.</param>
    public virtual void SetValue(string index, object value)
    {
      foreach (Isa5ConnectionConnectParameter item in _element.ConnectionParameters)
      {
        // The loop does not stop at a match, so every parameter whose key matches receives the
        // wrapped value.
        if ((item.ConnectionParameter.Name + "_" + item.Order) == index)
        {
          item.Value = new AcfValue(value);
        }
      }
    }

    #endregion
  }
}
