/*
 * Holds one element's key/value data in a key-sorted list and marks itself and its parent project
 * extension dirty on every change. Only a change from clean to dirty is passed to the parent. The
 * parent reference is not serialized, so after deserialization Parent must be set again before any
 * change is made.
 */
#pragma warning disable 1591
using System;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.Concrete
{
  [Serializable]
  public class AcfElementExtension : IAcfElementExtension
  {
    [NonSerialized]
    private AcfProjectExtension _parent;
    private bool _isDirty;
    /// <summary>
    /// Key-sorted, so Keys, Values and enumeration all come back in key order.
    /// </summary>
    private SortedList<string, object> _dic = new SortedList<string, object>();
    
    #region Constructors

    public AcfElementExtension(AcfProjectExtension parent)
    {
      _parent = parent;
      _isDirty = false;
    }

    #endregion

    #region constructor helper
    /// <summary>
    /// NonSerialized field with not call of the parameterization constructor will be null ...
    /// </summary>
    private SortedList<string, object> dic 
    { 
      // Returns the list, first creating an empty one if the field is null.
      get { return _dic ?? (_dic = new SortedList<string, object>());}
    }

    #endregion

    #region IAcfInternalPersistence Members

    public bool IsDirty
    {
      get
      {
        return _isDirty;
      }
      set
      {
        // Notifies the parent only on a change from clean to dirty; setting false never clears the
        // parent. A null parent makes that first change throw.
        if (! _isDirty)
        {
          if (value)
            _parent.IsDirty = true;
        }
        _isDirty = value;
      }
    }
    
    // Property for deserialization recovery ...
    internal AcfProjectExtension Parent
    {
      get { return _parent; }
      set { _parent = value; }
    }

    #endregion

    #region IDictionary<string,object> Members

    public void Add(string key, object value)
    {
      // A duplicate key throws here, before IsDirty is set.
      dic.Add(key, value);
      IsDirty = true;
    }

    public bool ContainsKey(string key)
    {
      return dic.ContainsKey(key);
    }

    public ICollection<string> Keys
    {
      get { return dic.Keys; }
    }

    public bool Remove(string key)
    {
      // The element is marked dirty even when the key was not present and nothing was removed.
      bool result = dic.Remove(key);
      IsDirty = true;
      return result;
    }

    public bool TryGetValue(string key, out object value)
    {
      return dic.TryGetValue(key, out value);
    }

    public ICollection<object> Values
    {
      get { return dic.Values; }
    }

    public object this[string key]
    {
      get
      {
        // Reading a missing key throws, while writing a missing key adds it.
        return dic[key];
      }
      set
      {
        // no test for not defined ...
        dic[key] = value;
        IsDirty = true;
      }
    }

    #endregion

    #region ICollection<KeyValuePair<string,object>> Members

    public void Add(KeyValuePair<string, object> item)
    { 
      ((ICollection<KeyValuePair<string, object>>)dic).Add(item);
      IsDirty = true;
    }

    public void Clear()
    {
      dic.Clear();
      IsDirty = true;
    }

    public bool Contains(KeyValuePair<string, object> item)
    {
      return ((ICollection<KeyValuePair<string, object>>)dic).Contains(item);
    }

    public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
    {
      ((ICollection<KeyValuePair<string, object>>)dic).CopyTo(array, arrayIndex);
    }

    public int Count
    {
      get { return dic.Count; }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    public bool Remove(KeyValuePair<string, object> item)
    {
      // Removes the pair only when both key and value match, but marks the element dirty either
      // way.
      bool result = ((ICollection<KeyValuePair<string, object>>)dic).Remove(item);
      IsDirty = true;
      return result;
    }

    #endregion

    #region IEnumerable<KeyValuePair<string,object>> Members

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
      return dic.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return dic.GetEnumerator();
    }

    #endregion
  }
}
