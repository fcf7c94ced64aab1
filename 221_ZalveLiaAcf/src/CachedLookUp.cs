/*
 * Keeps one symbol lookup per scope element in a shared MemoryCache. The key combines the identity
 * hash of the scope's first project with the scope's element GUID, or with the scope's identity
 * hash when it has none. Set wraps the lookup in an instance that listens to the scope and to the
 * given binding lists. Any relevant change calls Remove for that scope, and the cache's removal
 * callback disposes the entry, which unsubscribes those handlers. Get returns null when no key can
 * be built or nothing is cached.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
	public class CachedLookUp: IDisposable
	{
		private static ObjectCache InitCache()
		{
			if (_cache != null)
			{
				ObjectCache cache = _cache;
				// The keys are copied first because entries are removed while going through them;
				// each removal disposes its entry through ItemRemoved.
				IList<string> list = cache.Select(kvp => kvp.Key).ToList();
				foreach (string key in list)
				{
					cache.Remove(key);
				}
			}
			else
			{
				_cache = new MemoryCache("AcfSymbolicElementTable",null);
			}
			return _cache;
		}

		private CachedLookUp(IAcfElement scope, ILookup<string, IAcfSymbolicElement> lookUp, IList<IBindingList> list)
		{
			Scope = scope;
			LookUp = lookUp;
			List = list;
			// Dispose calls the same method with false, undoing exactly these subscriptions.
			this.TakeCareOfNotifications(true);
		}

		private IAcfElement Scope
		{ get; set; }

		private ILookup<string, IAcfSymbolicElement> LookUp
		{ get; set; }

		private IList<IBindingList> List
		{ get; set; }
		
		private void TakeCareOfNotifications(bool register)
		{
			if (Scope != null)
			{
				if (register)
				{
					Scope.PropertyChanged += this.NotifPropertyChangePropertyChanged;
				}
				else
				{
					Scope.PropertyChanged -= this.NotifPropertyChangePropertyChanged;					
				}
			}
			if (List != null)
			{
				foreach (IBindingList bindingList in List)
				{
					if (register)
					{
						bindingList.ListChanged += this.BindingListListChanged;
					}
					else
					{
						bindingList.ListChanged -= this.BindingListListChanged;
					}
					IRaiseItemChangedEvents itemChangedEvents = bindingList as IRaiseItemChangedEvents;
					// A list that doesn't report item changes is also watched through its own
					// PropertyChanged, when it offers one.
					if(itemChangedEvents != null && ! itemChangedEvents.RaisesItemChangedEvents)
					{
						INotifyPropertyChanged changed = bindingList as INotifyPropertyChanged;
						if(changed != null)
						{
							if (register)
							{
								changed.PropertyChanged += this.NotifPropertyChangePropertyChanged;
							}
							else
							{
								changed.PropertyChanged -= this.NotifPropertyChangePropertyChanged;					
							}
							
						}
					}
				}
			}
		}

		private void NotifPropertyChangePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any property change drops the entry, whatever the property name.
			CachedLookUp.Remove(this.Scope);
		}
		
		private void BindingListListChanged(object sender, ListChangedEventArgs e)
		{
			// Changes to membership or to an item drop the entry.
			switch (e.ListChangedType)
			{
				// Other change types, such as ItemMoved or property-descriptor changes, keep the
				// entry.
				case ListChangedType.Reset:
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemChanged:
					CachedLookUp.Remove(this.Scope);
					break;
			}
		}

		private static void ItemRemoved(CacheEntryRemovedArguments arguments)
		{
			CachedLookUp cachedLookUp = arguments.CacheItem.Value as CachedLookUp;
			if (cachedLookUp != null)
			{
				cachedLookUp.Dispose();
			}
		}
		/// <summary>
		/// Returns null for a null scope or a scope with no project, and Get, Set and Remove then
		/// do nothing. Example: a project hash of 12345 and a scope with GUID g give "12345 g"; a
		/// scope with an empty GUID and hash 678 gives "12345 678".
		/// </summary>
		private static string MakeKey(IAcfElement scope)
		{
			string key = null;
			if (scope != null)
			{
				/* use the CamProject instance always as first key part */
				IEnumerable<IAcfCamProject> projects = scope.GetThreadElements<IAcfCamProject>();
				if (projects.Count() > 0)
				{
					IAcfCamProject project = projects.First();
					if (project != null)
					{
						// RuntimeHelpers.GetHashCode ignores any GetHashCode override and hashes
						// the object's identity.
						string part1 = RuntimeHelpers.GetHashCode(project).ToString();
						if (!string.IsNullOrEmpty(part1))
						{
							if (scope is IAcfGuidPart && (scope as IAcfGuidPart).ElementGuid != Guid.Empty)
							{
								key = part1 + " " + (scope as IAcfGuidPart).ElementGuid.ToString();
							}
							else
							{
								key = part1 + " " + RuntimeHelpers.GetHashCode(scope).ToString();
							}
						}
					}
				}
			}
			return key;
		}

		public static ILookup<string, IAcfSymbolicElement> Get(IAcfElement scope)
		{
			ILookup<string, IAcfSymbolicElement> lookup = null;
			string key = CachedLookUp.MakeKey(scope);
			if(!string.IsNullOrEmpty(key))
			{
				ObjectCache cache = _cache;
				CachedLookUp entry = cache[key] as CachedLookUp;
				if(entry != null)
				{
					lookup = entry.LookUp;
				}
			}
			return lookup;
		}

		public static void Set(IAcfElement scope, ILookup<string, IAcfSymbolicElement> lookup, IList<IBindingList> list)
		{
			string key = CachedLookUp.MakeKey(scope);
			if(!string.IsNullOrEmpty(key))
			{
				ObjectCache cache = _cache;
				CachedLookUp cachedLookUp = new CachedLookUp(scope, lookup, list);
				CacheItemPolicy policy = new CacheItemPolicy
				{
					RemovedCallback = new CacheEntryRemovedCallback(CachedLookUp.ItemRemoved)
				};
				// Replaces any entry already stored under the key.
				cache.Set(key, cachedLookUp, policy);
			}
		}

		public static void Remove(IAcfElement scope)
		{
			string key = CachedLookUp.MakeKey(scope);
			if (!string.IsNullOrEmpty(key))
			{
				ObjectCache cache = _cache;
				cache.Remove(key);
			}
		}
		public static void RemoveAll()
		{
			CachedLookUp.InitCache();
		}
		public void Dispose()
		{
			this.TakeCareOfNotifications(false);
		}
		/// <summary>
		/// Runs while _cache is still null, so InitCache creates the cache here.
		/// </summary>
		private static ObjectCache _cache = CachedLookUp.InitCache();
	}
}
