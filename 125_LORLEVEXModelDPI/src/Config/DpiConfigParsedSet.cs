/*
 * Collects the per-port parsed data read from one block sequence and classifies the combination.
 * TryParse and TryParseHeaderOnly call DpiConfigParsedData.TryParse with one shared index until
 * the blocks run out, build a set from the results, and reject it if its load type is not
 * recognised. The constructor works out LoadType once from the header-two source types and port
 * numbers, and GetPortData uses it to pick one port's data out of a node load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Describes a type of configuration data this set is holding.
    /// </summary>
    public sealed class DpiConfigParsedSet
    {
        /// <summary>
        /// Gets the data stores that are encapsulated.
        /// </summary>
        public ReadOnlyCollection<DpiConfigParsedData> DataStores { get; private set; }


        /// <summary>
        /// Gets the type of the load.
        /// </summary>
        public DpiConfigLoadType LoadType { get; private set; }

        public DpiConfigParsedSet(IEnumerable<DpiConfigParsedData> dataStores)
        {
            DataStores = new ReadOnlyCollection<DpiConfigParsedData>(new List<DpiConfigParsedData>(dataStores));
            LoadType = GetLoadType();
        }

        /// <summary>
        /// A single store is RealData for original or real data, or VirtualData if virtual with a
        /// host ID; every other combination that doesn't match the multi-store rules below is
        /// Unknown, including an empty set.
        /// </summary>
        private DpiConfigLoadType GetLoadType()
        {
            if (DataStores.Count == 1)
            {
                var type = DataStores[0].HeaderBlock2.SourceType;
                if (type == DpiConfigSourceType.OriginalFormat || type == DpiConfigSourceType.RealData)
                {
                    return DpiConfigLoadType.RealData;
                }
                if (type == DpiConfigSourceType.VirtualData && DataStores[0].HeaderBlock2.HostId.IsNotNull())
                {
                    return DpiConfigLoadType.VirtualData;
                }
            }
            else
            {
                // Dual port needs exactly two stores: real first, then virtual, in that order.
                if (DataStores.Count == 2 && DataStores[0].HeaderBlock2.SourceType == DpiConfigSourceType.RealData && DataStores[1].HeaderBlock2.SourceType == DpiConfigSourceType.VirtualData)
                {
                    return DpiConfigLoadType.DualPort;
                }
                if (DataStores.Count > 1 && DataStores[0].HeaderBlock2.SourceType == DpiConfigSourceType.NodeLoadData)
                {
                    // The node-load header store must hold no pieces of its own.
                    if (DataStores[0].ConfigData.Count != 0)
                    {
                        return DpiConfigLoadType.Unknown;
                    }
                    var worked = true;
                    var id = new HashSet<Tuple<Byte,Boolean>>();
                    for (var index = 1; index < DataStores.Count; index++)
                    {
                        var store = DataStores[index];
                        var type = store.HeaderBlock2.SourceType;
                        if (type != DpiConfigSourceType.RealData && type != DpiConfigSourceType.VirtualData)
                        {
                            worked = false;
                            break;
                        }
                        // Each later store is keyed by port and whether it is virtual, so a port
                        // may appear once real and once virtual but never twice of one kind.
                        // Example: NodeLoadData, real 1, virtual 1, real 2 gives NodeLoad; adding
                        // another real 1 gives Unknown.
                        var tuple = new Tuple<Byte, Boolean>(store.HeaderBlock2.SourcePortNumber, store.HeaderBlock2.SourceType == DpiConfigSourceType.VirtualData);
                        if (!id.Add(tuple))
                        {
                            worked = false;
                            break;
                        }
                    }
                    if (worked)
                    {
                        return DpiConfigLoadType.NodeLoad;
                    }
                }
            }

            return DpiConfigLoadType.Unknown;
        }

        public Response<DpiConfigParsedData> GetPortData(Byte port, Boolean virtualPort)
        {
            // Other load types have no per-port lookup.
            if (LoadType != DpiConfigLoadType.NodeLoad)
            {
                return new Response<DpiConfigParsedData>(new Result("cannot get single port data config block set except from a node worth of data", string.Empty, Properties.Resources.IncorrectConfigType_Message));
            }
            // The first store with the port and the requested kind is taken, so a real and a
            // virtual store sharing a port number are both found.
            var data = DataStores.FirstOrDefault(a => a.HeaderBlock2.SourcePortNumber == port && (virtualPort ? a.HeaderBlock2.SourceType == DpiConfigSourceType.VirtualData : (a.HeaderBlock2.SourceType == DpiConfigSourceType.OriginalFormat || a.HeaderBlock2.SourceType == DpiConfigSourceType.RealData)));
            if (data.IsNotNull())
            {
                var type = data.HeaderBlock2.SourceType;
                if (virtualPort && type == DpiConfigSourceType.VirtualData || !virtualPort && (type == DpiConfigSourceType.OriginalFormat || type == DpiConfigSourceType.RealData))
                {
                    return new Response<DpiConfigParsedData>(data, DateTime.UtcNow);
                }
            }

            // Also reached when no store matches both the port and the requested kind.
            return new Response<DpiConfigParsedData>(new Result("port could not be found.", string.Empty, string.Format(CultureInfo.CurrentCulture, Properties.Resources.NoPort_Message, port)));
        }

        /// <summary>
        /// Any port that fails to parse aborts the whole set. Each successful call moves the index
        /// past at least the two header blocks. Empty block data yields an empty list, which
        /// classifies as Unknown and so fails.
        /// </summary>
        public static Response<DpiConfigParsedSet> TryParse(DpiConfigBlockData blocks, Boolean isPartialRead = false)
        {
            var index = 0;
            var list = new List<DpiConfigParsedData>();
            while (index < blocks.Blocks.Count)
            {
                var res = DpiConfigParsedData.TryParse(blocks, false, ref index, isPartialRead);
                if (!res.Result.IsSuccess())
                {
                    return new Response<DpiConfigParsedSet>(res.Result);
                }
                list.Add(res.Data);
            }
            var ret = new DpiConfigParsedSet(list);
            if (ret.LoadType == DpiConfigLoadType.Unknown)
            {
                return new Response<DpiConfigParsedSet>(new Result("Unknown type of data in blocks"));
            }
            return new Response<DpiConfigParsedSet>(ret, DateTime.UtcNow);
        }

        /// <summary>
        /// Same loop as TryParse, but no pieces are parsed, so each store holds headers only; the
        /// node-load rule that the first store has no pieces still holds.
        /// </summary>
        public static Response<DpiConfigParsedSet> TryParseHeaderOnly(DpiConfigBlockData blocks, Boolean isPartialRead = false)
        {
            var index = 0;
            var list = new List<DpiConfigParsedData>();
            while (index < blocks.Blocks.Count)
            {
                var res = DpiConfigParsedData.TryParse(blocks,true, ref index, isPartialRead);
                if (!res.Result.IsSuccess())
                {
                    return new Response<DpiConfigParsedSet>(res.Result);
                }
                list.Add(res.Data);
            }
            var ret = new DpiConfigParsedSet(list);
            if (ret.LoadType == DpiConfigLoadType.Unknown)
            {
                return new Response<DpiConfigParsedSet>(new Result("Unknown type of data in blocks"));
            }
            return new Response<DpiConfigParsedSet>(ret, DateTime.UtcNow);
        }
    }
}
