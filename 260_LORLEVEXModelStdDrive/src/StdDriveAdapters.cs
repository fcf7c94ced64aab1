/*
 * Holds two shared registries of adapters, one keyed by Guid and one by DataToConnectionId, for
 * all callers through static properties. Both are ConcurrentDictionary instances, so single add,
 * lookup and remove calls from several threads are safe to make together.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.StdDrive
{
    public static class StdDriveAdapters
    {
        private static ConcurrentDictionary<Guid, IDefinitionIuxmlAdapter> s_iudxLangAdapters = new ConcurrentDictionary<Guid, IDefinitionIuxmlAdapter>();
        private static ConcurrentDictionary<DataToConnectionId, IConnectionDefinitionAdapter> s_connectionLangAdapters = new ConcurrentDictionary<DataToConnectionId, IConnectionDefinitionAdapter>();

        /// <summary>
        /// Exposed as IDictionary, so callers add and read entries directly. Add through this
        /// interface throws on a key that is already present.
        /// </summary>
        public static IDictionary<Guid, IDefinitionIuxmlAdapter> IudxLangAdapters
        {
            [DebuggerStepThrough]
            get { return s_iudxLangAdapters; }
        }

        public static IDictionary<DataToConnectionId, IConnectionDefinitionAdapter> ConnectionLangAdapters
        {
            [DebuggerStepThrough]
            get { return s_connectionLangAdapters; }
        }
    }
}
