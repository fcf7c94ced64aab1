/*
 * Base for persistable ids that builds, per concrete runtime type, field comparers, a string
 * serializer and a deserializer over its instance fields, base class first and skipping fields
 * whose type name contains System.Action, and caches each in a static dictionary keyed by type.
 * Serialize writes the type's full name and then each field value, separated by semicolons.
 * Deserialize splits that text, resolves the type, creates an instance and writes the values back
 * in the same field order. CompareTo orders by full type name and then field by field. Listeners
 * subscribe through Changed, are called by SafeNotifyChanged and are dropped on Dispose.
 */
namespace ZalveLia.Acf
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Reflection;
  using System.Text;
  using ZalveLia.Acf.Core.Authoring;

  /// <summary>
  /// The AcfPersistId is an abstract class and serve as the base class 
  /// for all the persistable id classes
  /// </summary>
  [Serializable]
  public abstract class AcfPersistId : IAcfPersistId, IAcfId, IComparable<AcfPersistId>, IDisposable
  {
    #region Serialisation members

    /// <summary>
    /// Returns a nonzero order for one field of two ids, or 0 when that field does not decide.
    /// </summary>
    private delegate int CompareHandler(AcfPersistId a, AcfPersistId b);

    private delegate void StringSerialiser(StringBuilder sb, AcfPersistId a);

    private delegate void StringDeserialiser(string[] datas, AcfPersistId a);

    /// <summary>
    /// Built lazily per concrete type; all three caches are guarded by locking _comparers, so one
    /// object serves as the lock for every cache.
    /// </summary>
    private static Dictionary<Type, List<CompareHandler>> _comparers = new Dictionary<Type, List<CompareHandler>>();
    private static Dictionary<Type, StringSerialiser> _serializers = new Dictionary<Type, StringSerialiser>();
    private static Dictionary<Type, StringDeserialiser> _deserializers = new Dictionary<Type, StringDeserialiser>();

    #endregion

    /// <summary>
    /// NonSerialized keeps listeners out of binary serialization, and GetFields skips this field
    /// because its type name contains System.Action.
    /// </summary>
    [NonSerialized]
    private Action<AcfPersistId> _objectChangedAction;

    #region Construction

    protected AcfPersistId()
    {
    }

    #endregion

    #region Event protocol methods

    public event Action<AcfPersistId> Changed
    {
      add
      {
        Action<AcfPersistId> oldAction;
        Action<AcfPersistId> currentAction = _objectChangedAction;
        // Lock-free add: combine with the value last read and publish with CompareExchange; if
        // another thread changed the field in between, the exchange returns that newer value and
        // the loop retries with it.
        do
        {
          oldAction = currentAction;
          Action<AcfPersistId> newAction = (Action<AcfPersistId>)Delegate.Combine(oldAction, value);
          currentAction = System.Threading.Interlocked.CompareExchange(ref _objectChangedAction, newAction, oldAction);
        } while (currentAction != oldAction);
      }

      remove
      {
        Action<AcfPersistId> oldAction;
        Action<AcfPersistId> currentAction = _objectChangedAction;
        // Same retry loop as add, using Delegate.Remove; removing a handler that was never
        // subscribed leaves the list unchanged.
        do
        {
          oldAction = currentAction;
          Action<AcfPersistId> newAction = (Action<AcfPersistId>)Delegate.Remove(oldAction, value);
          currentAction = System.Threading.Interlocked.CompareExchange(ref _objectChangedAction, newAction, oldAction);
        } while (currentAction != oldAction);
      }
    }

    #endregion

    #region Persistent methods

    public IAcfElement Bind(IAcfLibrary root)
    {
      return this.BindCore(root);
    }

    /// <summary>
    /// Returns null here, and Bind only forwards to it, so an id type that does not override it
    /// always binds to null.
    /// </summary>
    public virtual IAcfElement BindCore(IAcfLibrary root)
    {
      return null;
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected void SafeNotifyChanged()
    {
      // Exceptions from listeners are swallowed so notifying never fails the caller; a handler
      // that throws still stops later handlers in the invocation list from running.
      try
      {
        if (_objectChangedAction == null)
        {
          return;
        }

        _objectChangedAction(this);
      }
      catch
      {
      }
    }

    #endregion

    #region Comparison method

    public int CompareTo(AcfPersistId other)
    {
      // A null other returns -1, so this id orders before null.
      if (other == null)
      {
        return -1;
      }

      Type type = this.GetType();
      // Different concrete types are ordered by full type name using string.CompareTo, which is
      // culture-sensitive; only same-typed ids reach the field comparison.
      int compare = type.FullName.CompareTo(other.GetType().FullName);
      if (compare != 0)
      {
        return compare;
      }

      return this.Compare(other);
    }

    protected virtual int Compare(AcfPersistId other)
    {
      // Walks the cached per-field handlers in field order and returns the first nonzero result; 0
      // means no field told the two ids apart.
      List<CompareHandler> list = this.GetComparer(this.GetType());
      int compare = 0;
      foreach (CompareHandler compareHandler in list)
      {
        compare = compareHandler(this, other);
        if (compare != 0)
        {
          return compare;
        }
      }

      return 0;
    }

    private List<CompareHandler> GetComparer(Type type)
    {
      List<CompareHandler> list;
      lock (_comparers)
      {
        list = null;
        _comparers.TryGetValue(type, out list);
        // The first request for a type builds one handler per field while still holding the lock,
        // so concurrent callers wait instead of seeing a half-filled list.
        if (list == null)
        {
          list = new List<CompareHandler>();
          _comparers[type] = list;

          List<FieldInfo> fInfos = new List<FieldInfo>();
          GetFields(type, fInfos);
          for (int i = 0; i < fInfos.Count; ++i)
          {
            FieldInfo fInfo = fInfos[i];
            GetHandler getHandler = DynamicMethodCompiler.CreateGetHandler(type, fInfo);

            CompareHandler handler = delegate(AcfPersistId a, AcfPersistId b)
                                      {
                                        // Values that are not IComparable, including null, count
                                        // as absent: two absent values tie and a present one sorts
                                        // first, so a holding "x" against b holding null gives -1.
                                        IComparable o1 = getHandler(a) as IComparable;
                                        IComparable o2 = getHandler(b) as IComparable;
                                        if (o1 != null && o2 != null)
                                        {
                                          int compare = o1.CompareTo(o2);
                                          if (compare != 0)
                                          {
                                            return compare;
                                          }
                                        }
                                        else
                                        {
                                          if (o1 != null)
                                          {
                                            return -1;
                                          }
                                          else if (o2 != null)
                                          {
                                            return 1;
                                          }
                                        }

                                        return 0;
                                      };

            list.Add(handler);
          }
        }
      }

      return list;
    }

    #endregion

    #region Serialisation methods

    public string Serialize()
    {
      return this.SerializeCore();
    }

    protected virtual string SerializeCore()
    {
      StringBuilder builder = new StringBuilder();

      // For a type N.T whose fields hold 5 and "ab" the result is "N.T;5;ab"; a null field writes
      // an empty string.
      StringSerialiser serialiser = this.GetSerializer(this.GetType());
      serialiser(builder, this);

      return builder.ToString();
    }

    private StringSerialiser GetSerializer(Type type)
    {
      StringSerialiser serialiser;
      lock (_comparers)
      {
        serialiser = null;
        _serializers.TryGetValue(type, out serialiser);
        if (serialiser == null)
        {
          StringSerialiser cacheSerialiser = null;

          if (cacheSerialiser == null)
          {
            // This first delegate writes the type's full name, which Deserialize reads back as
            // datas[0].
            cacheSerialiser = delegate(StringBuilder sb, AcfPersistId a)
                                {
                                  sb.Append(type.FullName);
                                };
          }

          serialiser = cacheSerialiser;

          List<FieldInfo> fInfos = new List<FieldInfo>();
          GetFields(type, fInfos);
          for (int i = 0; i < fInfos.Count; ++i)
          {
            FieldInfo fInfo = fInfos[i];
            GetHandler getHandler = DynamicMethodCompiler.CreateGetHandler(type, fInfo);

            StringSerialiser previousSerialiser = serialiser;

            StringSerialiser fieldSerialiser = delegate(StringBuilder sb, AcfPersistId a)
                                  {
                                    sb.Append(';');
                                    // Written with the invariant culture, matching the invariant
                                    // parse in the deserialiser.
                                    sb.Append(Convert.ToString(getHandler(a), CultureInfo.InvariantCulture));
                                  };

            // Delegates chained with + run in order: the name first, then one ';'-prefixed value
            // per field in GetFields order.
            serialiser = previousSerialiser + fieldSerialiser;
          }

          _serializers[type] = serialiser;
        }
      }

      return serialiser;
    }

    public static AcfPersistId Deserialize(string value)
    {
      string[] datas = value.Split(';');
      // Type.GetType with a name that is not assembly-qualified only searches the calling assembly
      // and mscorlib, so on failure each loaded assembly is tried in turn and the first match
      // wins.
      Type type = Type.GetType(datas[0], false);
      if (type == null)
      {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
          type = assembly.GetType(datas[0], false);
          if (type != null)
          {
            break;
          }
        }
      }

      if (type != null)
      {
        // Requires a public parameterless constructor; the parsed field values then overwrite
        // whatever it set.
        AcfPersistId node = (AcfPersistId)Activator.CreateInstance(type);
        StringDeserialiser deserialiser = GetDeserialiser(type);
        if (deserialiser != null)
        {
          deserialiser(datas, node);
        }
        return node;
      }

      // An unresolvable type name yields null rather than an exception.
      return null;
    }

    private static StringDeserialiser GetDeserialiser(Type type)
    {
      StringDeserialiser deserialiser;
      lock (_comparers)
      {
        deserialiser = null;
        _deserializers.TryGetValue(type, out deserialiser);
        if (deserialiser == null)
        {
          List<FieldInfo> fInfos = new List<FieldInfo>();
          GetFields(type, fInfos);
          for (int i = 0; i < fInfos.Count; ++i)
          {
            // Offset by one because datas[0] holds the type name; index is a fresh local on each
            // pass, so each closure keeps its own position.
            int index = i + 1;
            FieldInfo fInfo = fInfos[i];

            SetHandler setHandler = DynamicMethodCompiler.CreateSetHandler(type, fInfo);

            deserialiser += delegate(string[] datas, AcfPersistId a)
                              {
                                string serializedValue = datas[index];
                                // An empty string becomes null for reference types other than
                                // string and for Nullable<T>; otherwise ChangeType parses it, so
                                // string fields stay empty while an empty value for a plain int
                                // throws FormatException.
                                object value = serializedValue.Length == 0 && fInfo.FieldType != typeof(string) && (!fInfo.FieldType.IsValueType || Nullable.GetUnderlyingType(fInfo.FieldType) != null)
                                  ? null
                                  : Convert.ChangeType(serializedValue, fInfo.FieldType, CultureInfo.InvariantCulture);
                                setHandler(a, value);
                              };
          }
          // For a type with no fields the delegate stays null and Deserialize skips it.
          _deserializers[type] = deserialiser;
        }
      }
      return deserialiser;
    }

    /// <summary>
    /// Recurses to the base type first, so the list holds root-class fields before each derived
    /// level's declared fields; this order is what ties serialized positions to fields.
    /// </summary>
    private static void GetFields(Type type, List<FieldInfo> list)
    {
      if (type.BaseType != null)
      {
        GetFields(type.BaseType, list);
      }

      FieldInfo[] fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      ArrayList realFields = new ArrayList();
      foreach (FieldInfo fi in fields)
      {
        if (!fi.FieldType.FullName.Contains(typeof(Action).FullName))
        {
          realFields.Add(fi);
        }
      }

      FieldInfo[] realInfo = new FieldInfo[realFields.Count];
      int j = 0;
      foreach (FieldInfo fi in realFields)
      {
        realInfo[j] = fi;
        j++;
      }

      list.AddRange(realInfo);
    }

    #endregion

    #region To methods

    /// <summary>
    /// Returns 0 unless a subclass supplies a numeric form.
    /// </summary>
    public virtual long ToInt64()
    {
      return 0;
    }

    #endregion

    #region Dispose

    protected virtual void Dispose(bool disposing)
    {
      // Dropping the listeners is all disposal does at this level, whichever value disposing has.
      this._objectChangedAction = null;
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
