/*
 * Gives the data-template manager a typed query that keeps only the sources of type T that a
 * predicate accepts.
 */
#region Using declarations

using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Wpf;

#endregion

namespace ZalveLia.Workbench.DeviceView {
  internal static class WorkbenchExtension {
    #region GetSources
    /// <summary>
    /// Runs the predicate eagerly on each source of type T and returns a new list. A source whose
    /// predicate throws NotImplementedException is skipped; any other exception propagates.
    /// </summary>
    public static IEnumerable<T> GetSources<T>( this IWbMainDataTemplateManager service, Func<T, bool> func ) {
      List<T> sources = new List<T>();

      foreach (T source in service.GetDataTemplateSources().OfType<T>()) {
        try {
          if (func( source )) {
            sources.Add( source );
          }
        }
        catch (NotImplementedException) {
        }
      }

      return sources;
    }
    #endregion
  }
}
