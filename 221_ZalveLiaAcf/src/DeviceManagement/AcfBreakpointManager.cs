/*
 * Keeps a map from each product breakpoint to the Visual Studio breakpoint created for it, and
 * keeps the two in step. The public Add, Contains and TryGetValue calls go through virtual Core
 * methods. The Add paths get a breakpoint from a factory found through the language container, and
 * the shared add helper then creates the Visual Studio breakpoint, subscribes to the breakpoint's
 * property events, records the pair and raises BreakpointAdded. Property events come back through
 * OnBreakpointChanging and OnBreakpointChanged, which forward Location, Enable and Status changes
 * as manager events and remove a breakpoint that is no longer bound. Save writes each mapped
 * breakpoint to a binary file as an id, location and name triple, and Load reads the triples back
 * and re-adds them.
 */
namespace ZalveLia.Acf.DeviceManagement
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Diagnostics.CodeAnalysis;
   using System.IO;
   using System.Runtime.Serialization;
   using System.Runtime.Serialization.Formatters.Binary;
   using ZalveLia.Acf.Control;
   using ZalveLia.Acf.Control.Imperative;
   using ZalveLia.Acf.Core.Authoring;
   using ZalveLia.Acf.Fieldbus.Debug;
   using ZalveLia.Acf.VsxBase.Utility;

   /// <summary>
   /// The parent given to the constructor must stay the cam project, because GetCamProject casts
   /// Parent back to IAcfCamProject and Load binds persisted ids against it.
   /// </summary>
   public class AcfBreakpointManager : AcfElement, IAcfBreakpointManager
   {
      #region Private field
      /// <summary>
      /// Created lazily, so it stays null until the first add, handled property event, removal or
      /// enumeration. Every reader either checks for null or goes through initAcfToVsBreakpoint.
      /// Keys are matched with the breakpoints' own Equals and GetHashCode, as the default
      /// dictionary comparer does.
      /// </summary>
      private Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint> _AcfToVsBreakpoint;
      #endregion Private field

      #region Constructor
      public AcfBreakpointManager(IAcfCamProject parent)
      {
         SetParentCore(parent);
      }
      #endregion Constructor

      #region Dispose
      protected override void Dispose(bool disposing)
      {
         // Each pair is unhooked first so later property events no longer reach this manager. The
         // name is then passed to Breakpoint.FreeAddress when Breakpoint.IsVsBreakpointAddress
         // accepts it, and the Visual Studio breakpoint is deleted last. Unlike RemoveCore, no
         // BreakpointRemoved event is raised here.
         base.Dispose(disposing);

         if (_AcfToVsBreakpoint != null && _AcfToVsBreakpoint.Count > 0)
         {
            foreach (var item in _AcfToVsBreakpoint)
            {
               removeEventHandler(item.Key);
               if (Breakpoint.IsVsBreakpointAddress(item.Value.Name))
               {
                  Breakpoint.FreeAddress(item.Value.Name);
               }
               item.Value.Delete();
            }
         }
      }
      #endregion Dispose

      #region Proptected methode
      /// <summary>
      /// Read-only view for subclasses; it can still be null when no breakpoint has been added and
      /// no event or lookup has created the map.
      /// </summary>
      protected Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint> AcfToVsBreakpoint
      {
         get { return _AcfToVsBreakpoint; }
      }

      [SuppressMessage("Microsoft.Performance", "CA1808:AvoidCallsThatBoxValueTypes", Justification = "Caching provoque an exception in dispose method.")]
      private Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint> initAcfToVsBreakpoint()
      {
         if (_AcfToVsBreakpoint == null)
         {
            _AcfToVsBreakpoint = new Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint>();
         }
         return _AcfToVsBreakpoint;
      }
      
      /// <summary>
      /// Shared by Load and all four AddCore overloads. It returns false and changes nothing when
      /// Breakpoint.CreateVsBreakpoint yields null. On success the handlers are attached and the
      /// pair is stored before BreakpointAdded is raised, so subscribers already find the
      /// breakpoint through Contains. A breakpoint equal to one already mapped makes Dictionary.Add
      /// throw ArgumentException.
      /// </summary>
      protected bool add(IAcfBreakpoint breakpoint, string name)
      {
         if (breakpoint == null)
         {
            throw new ArgumentNullException("breakpoint");
         }
         bool isDone = false;
         EnvDTE.Breakpoint vsBreakpoint = Breakpoint.CreateVsBreakpoint(breakpoint, name);
         if (vsBreakpoint != null)
         {
            addEventHandler(breakpoint);

            (_AcfToVsBreakpoint ?? initAcfToVsBreakpoint()).Add(breakpoint, vsBreakpoint);
            RaiseBreakpointAdded(breakpoint);
            isDone = true;
         }
         return isDone;
      }
      
      /// <summary>
      /// Paired with removeEventHandler, which Dispose and RemoveCore call to undo these two
      /// subscriptions.
      /// </summary>
      private void addEventHandler(IAcfBreakpoint breakpoint)
      {
         breakpoint.PropertyChanging += OnBreakpointChanging;
         breakpoint.PropertyChanged += OnBreakpointChanged;
      }

      private void removeEventHandler(IAcfBreakpoint breakpoint)
      {
         breakpoint.PropertyChanging -= OnBreakpointChanging;
         breakpoint.PropertyChanged -= OnBreakpointChanged;
      }

      protected IAcfCamProject GetCamProject()
      {
         return (IAcfCamProject)Parent;
      }
      #endregion Proptected methode

      #region Virtual methode
      /// <summary>
      /// The whole content is serialized into memory first, and the file is opened with
      /// FileMode.Create only afterwards. So a SerializationException while serializing leaves an
      /// existing file as it was. With no map yet, the file is still created, with no records.
      /// IOException and SerializationException are only traced, so the caller sees no error.
      /// </summary>
      public virtual void Save(FileInfo breakpointsFile)
      {
         if (breakpointsFile == null)
         {
            throw new ArgumentNullException("breakpointsFile");
         }
         FileStream fileStream = null;
         MemoryStream memoryStream = new MemoryStream();
         try
         {
            if (_AcfToVsBreakpoint != null)
            {
               BinaryFormatter bf = new BinaryFormatter();
               IAcfExpressionBreakpoint expBreakpoint;
               foreach (var item in _AcfToVsBreakpoint)
               {
                  // Expression breakpoints persist the id of their expression, and others persist
                  // the id of their language container. Load decides which kind to rebuild from
                  // the element this id binds to.
                  if (item.Key is IAcfExpressionBreakpoint)
                  {
                     expBreakpoint = (IAcfExpressionBreakpoint)item.Key;
                     // Saving a dirty, open document is a side effect of Save. Closed or unchanged
                     // documents are left alone.
                     if (expBreakpoint.Expression.Document != null &&
                         expBreakpoint.Expression.Document.IsDirty &&
                        !expBreakpoint.Expression.Document.IsClosed)
                     {
                        expBreakpoint.Expression.Document.Save();
                     }
                     bf.Serialize(memoryStream, expBreakpoint.Id);
                  }
                  else
                  {
                     if (item.Key.LanguageContainer.Document != null &&
                         item.Key.LanguageContainer.Document.IsDirty &&
                        !item.Key.LanguageContainer.Document.IsClosed)
                     {
                        item.Key.LanguageContainer.Document.Save();
                     }
                     bf.Serialize(memoryStream, item.Key.LanguageContainer.Id);
                  }
                  // Each record is three objects in this fixed order: id, location, then the
                  // Visual Studio breakpoint's Tag as the name. Load reads them back in the same
                  // order and expects the name to be a string.
                  bf.Serialize(memoryStream, item.Key.Location);
                  bf.Serialize(memoryStream, item.Value.Tag); // name
               }
            }
            // Reached only after every record has been serialized without error.
            fileStream = breakpointsFile.Open(FileMode.Create, FileAccess.Write, FileShare.None);
            AcfUtility.CopyAllStream(memoryStream, fileStream);
         }
         catch (IOException ioException)
         {
            System.Diagnostics.Trace.Write("IOException during save of breakpoints: " + ioException);
         }
         catch (SerializationException ex)
         {
            System.Diagnostics.Trace.Write("SerializationException during save of breakpoints: " + ex);
         }
         finally
         {
            // The memory stream is always released, and the file stream only when it was opened.
            memoryStream.Close();
            memoryStream.Dispose();

            if (fileStream != null)
            {
               fileStream.Close();
               fileStream.Dispose();
            }
         }
      }

      /// <summary>
      /// A missing file is not an error and leaves the manager unchanged. Existing entries are not
      /// cleared first, so loading into a populated manager adds to it. Any result of add is
      /// ignored here, so a record whose Visual Studio breakpoint cannot be created is skipped
      /// without a trace.
      /// </summary>
      public virtual void Load(FileInfo breakpointsFile)
      {
         if (breakpointsFile == null)
         {
            throw new ArgumentNullException("breakpointsFile");
         }
         if(!breakpointsFile.Exists)
         {
            return;
         }

         FileStream fileStream = null;
         try
         {
            BinaryFormatter bf = new BinaryFormatter();
            // Set before the first Deserialize so that every object graph read from the file
            // passes through BreakpointFileBinder.
            bf.Binder = new BreakpointFileBinder();
            fileStream = breakpointsFile.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            // Reads one record per pass until Position reaches Length. For example, a file holding
            // two breakpoints contains six objects, so the loop runs twice.
            while (fileStream.Length > fileStream.Position)
            {
               IAcfPersistId elementId = bf.Deserialize(fileStream) as IAcfPersistId;
               IAcfLocation location = bf.Deserialize(fileStream) as IAcfLocation;
               string name = bf.Deserialize(fileStream) as string;
               // A record with a null part, or with a part of the wrong type, ends the whole read
               // here. Breakpoints added from earlier records stay.
               if (elementId == null || location == null || name == null)
               {
                  break;
               }
               
               // An id that no longer binds to an element of the cam project also stops reading,
               // so the records after it are not restored.
               IAcfElement bindElement = elementId.Bind(GetCamProject());
               if (bindElement == null)
               {
                  break;
               }
               // Expressions are tested first. An element that is both an expression and a
               // language container is therefore rebuilt as an expression breakpoint, and the
               // location read from the file is not used.
               if (bindElement is IAcfExpression)
               {
                  add(new AcfExpressionBreakpoint((IAcfExpression)bindElement), name);
               }
               else if (bindElement is IAcfLanguageContainer)
               {
                  add(new AcfBreakpoint((IAcfLanguageContainer)bindElement, location), name);
               }
               else
               {
                  // An element of any other kind is skipped, and reading goes on with the next
                  // record.
                  System.Diagnostics.Trace.Write("Element ignore during restoration of breakpoint");
               }
            }
         }
         catch (IOException ioException)
         {
            // A read error ends the load, and breakpoints added before it remain in the map.
            System.Diagnostics.Trace.Write("IOException during save of breakpoints: " + ioException);
         }
         catch (SerializationException ex)
         {
            System.Diagnostics.Trace.Write("SerializationException during save of breakpoints: " + ex);
         }
         finally
         {
            if (fileStream != null)
            {
               fileStream.Close();
               fileStream.Dispose();
            }
         }
      }

      /// <summary>
      /// Restricts the types read from a breakpoints file to the ones Save writes: the element ids
      /// (the persist ids of the product and its plug-ins, with the enums they hold), the locations
      /// and the names.
      /// </summary>
      private sealed class BreakpointFileBinder : SerializationBinder
      {
         /// <summary>
         /// The type is resolved with throwOnError false, and anything outside the allowed set
         /// raises SerializationException, which Load catches and traces. For example, System.Int32
         /// passes as a primitive, while System.Collections.Hashtable is refused.
         /// </summary>
         public override Type BindToType(string assemblyName, string typeName)
         {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type != null &&
                (type.IsPrimitive || type.IsEnum || type == typeof(string) ||
                 typeof(AcfPersistId).IsAssignableFrom(type) || typeof(IAcfLocation).IsAssignableFrom(type)))
            {
               return type;
            }
            throw new SerializationException("Unexpected type in breakpoints file: " + typeName);
         }
      }

      /// <summary>
      /// All four Raise methods copy the delegate to a local before the null check, so an
      /// unsubscribe between the check and the call cannot leave a null to invoke. A null
      /// breakpoint throws before any subscriber runs.
      /// </summary>
      protected virtual void RaiseBreakpointAdded(IAcfBreakpoint breakpoint)
      {
         if(breakpoint == null)
         {
            throw new ArgumentNullException("breakpoint");
         }
         var action = BreakpointAdded;
         if (action != null)
         {
            action(breakpoint);
         }
      }

      /// <summary>
      /// Raised only from OnBreakpointChanging, for Location and Enable.
      /// </summary>
      protected virtual void RaiseBreakpointChanging(IAcfBreakpoint breakpoint)
      {
         if (breakpoint == null)
         {
            throw new ArgumentNullException("breakpoint");
         }
         var action = BreakpointChanging;
         if (action != null)
         {
            action(breakpoint);
         }
      }

      /// <summary>
      /// Raised from OnBreakpointChanged, after the property has already changed.
      /// </summary>
      protected virtual void RaiseBreakpointChanged(IAcfBreakpoint breakpoint)
      {
         if (breakpoint == null)
         {
            throw new ArgumentNullException("breakpoint");
         }
         var action = BreakpointChanged;
         if (action != null)
         {
            action(breakpoint);
         }
      }

      /// <summary>
      /// Raised by RemoveCore after the pair has left the map.
      /// </summary>
      protected virtual void RaiseBreakpointRemoved(IAcfBreakpoint breakpoint)
      {
         if (breakpoint == null)
         {
            throw new ArgumentNullException("breakpoint");
         }
         var action = BreakpointRemoved;
         if (action != null)
         {
            action(breakpoint);
         }
      }
      #endregion Virtual methode

      #region Event handler
      /// <summary>
      /// Senders that are not mapped are ignored, which covers events from breakpoints already
      /// removed. Only Location and Enable are forwarded; a coming Status change raises nothing.
      /// </summary>
      protected virtual void OnBreakpointChanging(object sender, PropertyChangingEventArgs args)
      {
         Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint> acfToVsBreakpoint = _AcfToVsBreakpoint ?? initAcfToVsBreakpoint();
         if (sender is IAcfBreakpoint && acfToVsBreakpoint.ContainsKey((IAcfBreakpoint)sender))
         {
            if (string.Compare(args.PropertyName, "Location", StringComparison.Ordinal) == 0 || string.Compare(args.PropertyName, "Enable", StringComparison.Ordinal) == 0)
            {
               RaiseBreakpointChanging((IAcfBreakpoint)sender);
            }
         }
      }

      /// <summary>
      /// A Status change whose new status lacks the AcfElementStatus.Bound flag removes the
      /// breakpoint through RemoveCore and returns. Subscribers then get BreakpointRemoved instead
      /// of BreakpointChanged. A Status change that keeps Bound falls through and is forwarded as a
      /// change, like Location and Enable.
      /// </summary>
      protected virtual void OnBreakpointChanged(object sender, PropertyChangedEventArgs args)
      {
         Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint> acfToVsBreakpoint = _AcfToVsBreakpoint ?? initAcfToVsBreakpoint();
         IAcfBreakpoint breakpoint = sender as IAcfBreakpoint;
         if (breakpoint != null && acfToVsBreakpoint.ContainsKey(breakpoint))
         {
            if (string.Compare(args.PropertyName, "Status", StringComparison.Ordinal) == 0)
            {
               if ((breakpoint.Status & AcfElementStatus.Bound) == 0)
               {
                  RemoveCore(breakpoint);
                  return;
               }
            }
            if (string.Compare(args.PropertyName, "Location", StringComparison.Ordinal) == 0 ||
                string.Compare(args.PropertyName, "Enable", StringComparison.Ordinal) == 0 ||
                string.Compare(args.PropertyName, "Status", StringComparison.Ordinal) == 0)
            {
               RaiseBreakpointChanged(breakpoint);
            }
         }
      }
      #endregion Event handler

      #region Implement IAcfBreakpointManager
      /// <summary>
      /// Each event carries the affected breakpoint. BreakpointChanging fires before a property
      /// changes, from PropertyChanging, and BreakpointChanged fires after it.
      /// </summary>
      public event Action<IAcfBreakpoint> BreakpointAdded;
      public event Action<IAcfBreakpoint> BreakpointChanging;
      public event Action<IAcfBreakpoint> BreakpointChanged;
      public event Action<IAcfBreakpoint> BreakpointRemoved;
      #endregion Implement IAcfBreakpointManager

      #region Implement IAcfBreakpointManager
      /// <summary>
      /// Returns null when languageContainer is null or is not an IAcfBreakpointFactory, when the
      /// factory gives null, or when add fails. Otherwise it returns the factory's breakpoint, now
      /// mapped and announced.
      /// </summary>
      protected virtual IAcfBreakpoint AddCore(IAcfLanguageContainer languageContainer, IAcfLocation location, string name)
      {
         IAcfBreakpoint acfBreakpoint = null;
         IAcfBreakpointFactory factory = languageContainer as IAcfBreakpointFactory;
         if (factory != null)
         {
            IAcfBreakpoint acfBreakpointToAdd = factory.CreateBreakpoint(location);
            if (acfBreakpointToAdd != null)
            {
               acfBreakpoint = (add(acfBreakpointToAdd, name) ? acfBreakpointToAdd : acfBreakpoint);
            }
         }
         return acfBreakpoint;
      }

      /// <summary>
      /// Same as the overload above, except that context is handed to the factory.
      /// </summary>
      protected virtual IAcfBreakpoint AddCore(IAcfLanguageContainer languageContainer, IAcfLocation location, string name, IAcfServiceProviderElement context)
      {
         IAcfBreakpoint acfBreakpoint = null;
         IAcfBreakpointFactory factory = languageContainer as IAcfBreakpointFactory;
         if (factory != null)
         {
            IAcfBreakpoint acfBreakpointToAdd = factory.CreateBreakpoint(location, context);
            if (acfBreakpointToAdd != null)
            {
               acfBreakpoint = (add(acfBreakpointToAdd, name) ? acfBreakpointToAdd : acfBreakpoint);
            }
         }
         return acfBreakpoint;
      }

      /// <summary>
      /// Finds the nearest IAcfLanguageContainer among the expression's parents. It takes the
      /// factory from that container itself or, failing that, from the container's GetService. The
      /// result is null if either lookup fails, if the factory returns null or if add fails.
      /// </summary>
      protected virtual IAcfExpressionBreakpoint AddCore(IAcfExpression expression, string name)
      {
         IAcfExpressionBreakpoint acfBreakpoint = null;

         IAcfLanguageContainer languageContainer = expression.SearchInParent<IAcfLanguageContainer>();
         if (languageContainer != null)
         {
            IAcfExpressionBreakpointFactory factory = languageContainer as IAcfExpressionBreakpointFactory ??
                                                      languageContainer.GetService(typeof(IAcfExpressionBreakpointFactory)) as IAcfExpressionBreakpointFactory;
            if (factory != null)
            {
               IAcfExpressionBreakpoint acfBreakpointToAdd = factory.CreateBreakpoint(expression);
               if (acfBreakpointToAdd != null)
               {
                  acfBreakpoint = (add(acfBreakpointToAdd, name) ? acfBreakpointToAdd : acfBreakpoint);
               }
            }
         }
         return acfBreakpoint;
      }

      /// <summary>
      /// Same as the overload above, except that context is handed to the factory.
      /// </summary>
      protected virtual IAcfExpressionBreakpoint AddCore(IAcfExpression expression, string name, IAcfServiceProviderElement context)
      {
         IAcfExpressionBreakpoint acfBreakpoint = null;

         IAcfLanguageContainer languageContainer = expression.SearchInParent<IAcfLanguageContainer>();
         if (languageContainer != null)
         {
            IAcfExpressionBreakpointFactory factory = languageContainer as IAcfExpressionBreakpointFactory ??
                                                      languageContainer.GetService(typeof(IAcfExpressionBreakpointFactory)) as IAcfExpressionBreakpointFactory;
            if (factory != null)
            {
               IAcfExpressionBreakpoint acfBreakpointToAdd = factory.CreateBreakpoint(expression, context);
               if (acfBreakpointToAdd != null)
               {
                  acfBreakpoint = (add(acfBreakpointToAdd, name) ? acfBreakpointToAdd : acfBreakpoint);
               }
            }
         }
         return acfBreakpoint;
      }

      /// <summary>
      /// An unknown breakpoint is ignored without an event. The order is unhook, delete the Visual
      /// Studio breakpoint, drop the pair, then raise BreakpointRemoved, so subscribers no longer
      /// find the breakpoint in the map.
      /// </summary>
      protected virtual void RemoveCore(IAcfBreakpoint breakpointToRemove)
      {
         if (breakpointToRemove == null)
         {
            throw new ArgumentNullException("breakpointToRemove");
         }
         EnvDTE.Breakpoint vsBreakpoint;
         Dictionary<IAcfBreakpoint, EnvDTE.Breakpoint> acfToVsBreakpoint = _AcfToVsBreakpoint ?? initAcfToVsBreakpoint();
         if (acfToVsBreakpoint.TryGetValue(breakpointToRemove, out vsBreakpoint))
         {
            removeEventHandler(breakpointToRemove);
            vsBreakpoint.Delete();
            acfToVsBreakpoint.Remove(breakpointToRemove);
            RaiseBreakpointRemoved(breakpointToRemove);
         }
      }

      /// <summary>
      /// Returns false while the map is null or empty, without creating it. A null breakpoint makes
      /// ContainsKey throw ArgumentNullException only once the map has entries.
      /// </summary>
      protected virtual bool ContainsCore(IAcfBreakpoint breakpoint)
      {
         bool found = false;
         if (_AcfToVsBreakpoint != null && _AcfToVsBreakpoint.Count > 0)
         {
            found = _AcfToVsBreakpoint.ContainsKey(breakpoint);
         }
         return found;
      }

      /// <summary>
      /// Linear scan over the expression breakpoints, comparing expressions by reference because ==
      /// on interface types is reference equality. It stops at the first match.
      /// </summary>
      protected virtual bool ContainsCore(IAcfExpression expression)
      {
         bool found = false;
         if (_AcfToVsBreakpoint != null && _AcfToVsBreakpoint.Count > 0)
         {
            IAcfExpressionBreakpoint acfBreakpoint;
            foreach (var item in _AcfToVsBreakpoint)
            {
               if ((acfBreakpoint = item.Key as IAcfExpressionBreakpoint) != null)
               {
                  if (expression == acfBreakpoint.Expression)
                  {
                     found = true;
                     break;
                  }
               }
            }
         }
         return found;
      }

      /// <summary>
      /// Same scan as ContainsCore for expressions, but it hands out the matching breakpoint. The
      /// out value is null whenever the result is false.
      /// </summary>
      protected virtual bool TryGetValueCore(IAcfExpression expression, out IAcfExpressionBreakpoint breakpoint)
      {
         breakpoint = null;
         if (_AcfToVsBreakpoint != null && _AcfToVsBreakpoint.Count > 0)
         {
            IAcfExpressionBreakpoint acfBreakpoint;
            foreach (var item in _AcfToVsBreakpoint)
            {
               if ((acfBreakpoint = item.Key as IAcfExpressionBreakpoint) != null)
               {
                  if (expression == acfBreakpoint.Expression)
                  {
                     breakpoint = acfBreakpoint;
                     break;
                  }
               }
            }
         }
         return (breakpoint != null);
      }

      /// <summary>
      /// Returns the first mapped breakpoint whose Location equals the given one, in the
      /// dictionary's enumeration order. Unlike the other lookups, this one is private and not
      /// virtual, so subclasses cannot override it.
      /// </summary>
      private bool TryGetValueCore(IAcfLocation location, out IAcfBreakpoint breakpoint)
      {
         breakpoint = null;
         if (_AcfToVsBreakpoint != null && _AcfToVsBreakpoint.Count > 0)
         {
            IAcfBreakpoint acfBreakpoint;
            foreach (var item in _AcfToVsBreakpoint)
            {
               acfBreakpoint = item.Key;
               if (acfBreakpoint != null)
               {
                  if (Equals(location, acfBreakpoint.Location))
                  {
                     breakpoint = acfBreakpoint;
                     break;
                  }
               }
            }
         }
         return (breakpoint != null);
      }

      /// <summary>
      /// The public members only forward to the Core methods, so subclasses change behaviour by
      /// overriding those.
      /// </summary>
      public IAcfBreakpoint Add(IAcfLanguageContainer languageContainer, IAcfLocation location, string name)
      {
         return AddCore(languageContainer, location, name);
      }

      public IAcfBreakpoint Add(IAcfLanguageContainer languageContainer, IAcfLocation location, string name, IAcfServiceProviderElement context)
      {
         return AddCore(languageContainer, location, name, context);
      }

      public IAcfExpressionBreakpoint Add(IAcfExpression expression, string name)
      {
         return AddCore(expression, name);
      }

      public IAcfExpressionBreakpoint Add(IAcfExpression expression, string name, IAcfServiceProviderElement context)
      {
         return AddCore(expression, name, context);
      }

      public bool Contains(IAcfBreakpoint breakpoint)
      {
         return ContainsCore(breakpoint);
      }

      public bool Contains(IAcfExpression expression)
      {
         return ContainsCore(expression);
      }

      public bool TryGetValue(IAcfExpression expression, out IAcfExpressionBreakpoint breakpoint)
      {
         return TryGetValueCore(expression, out breakpoint);
      }

      public bool TryGetValue(IAcfLocation location, out IAcfBreakpoint breakpoint)
      {
         return TryGetValueCore(location, out breakpoint);
      }
      #endregion Implement IAcfBreakpointManager

      #region Implenting IEnumerable
      /// <summary>
      /// Creates the map if needed, so enumerating an empty manager yields nothing. Adding or
      /// removing a breakpoint while enumerating, including a removal triggered by a Status change,
      /// makes the Dictionary enumerator throw InvalidOperationException.
      /// </summary>
      public IEnumerator<IAcfBreakpoint> GetEnumerator()
      {
         return (_AcfToVsBreakpoint ?? initAcfToVsBreakpoint()).Keys.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
      #endregion Implenting IEnumerable
   }
}
