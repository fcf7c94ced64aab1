/*
 * Copies any sequence into a new ObservableCollection in enumeration order; ProjectArchiveHelper
 * uses it after sorting the archives newest first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> coll)
        {
            var c = new ObservableCollection<T>();
            foreach (var e in coll) c.Add(e);
            return c;
        }
    }    
}
