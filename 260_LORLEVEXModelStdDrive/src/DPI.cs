using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;


// ReSharper disable StringLiteralTypo
namespace LORLEVEX.Model.StdDrive
{
    #region DPI SI ID

    /// <summary>
    /// ModuleId for DPI SI Modules.
    /// </summary>
    public class DpiSiId : DpiId
    {
        /// <summary>
        /// Character for the ModuleId's HostId (referred to as Host, Embedded, SI).
        /// </summary>
        public const char HostDriveChar1 = 'H';
        /// <summary>
        /// Character for the ModuleId's HostId (referred to as Host, Embedded, SI).
        /// </summary>
        public const char HostDriveChar2 = 'h';
        /// <summary>
        /// The Embedded ID is the real device, not the embedded device.
        /// </summary>
        public DpiId HostId { get; private set; }
        /// <summary>
        /// Hidden initializer for derived classes.
        /// </summary>
        protected DpiSiId() { }
        /// <summary>
        /// Create a new DPI SI ID.
        /// </summary>
        /// <param name="portId">The DPI ID to start with; this is the DPI real device.</param>
        /// <param name="hostId">The host of the DPI module.</param>
        /// <exception cref="ArgumentException">ModuleID of HostId must be normal.</exception>
        public DpiSiId(DpiId portId, DpiId hostId) : base(portId.NormalVersion, portId.BrandCode, portId.FamilyCode, portId.ConfigCode, portId.CustomCode, portId.CustomVersion)
        {
            // The check is for the exact type, so any subclass of DpiId, including DpiSiId itself,
            // is rejected; this keeps an SI id from nesting another SI host.
            if (hostId.GetType() != typeof(DpiId)) throw new ArgumentException("Host must be a normal device, not an SI device");
            HostId = hostId;
        }

        /// <summary>
        /// Determines if the specified lest of parts is a valid DPI SI Id.
        /// </summary>
        /// <param name="idParts">The list of parts to check.</param>
        public static new bool IsSiId(IList<ObjectCatalogIdPart> idParts)
        {
            // Only the count is checked here; a plain DPI id has fewer parts, and the H and h
            // headers at indexes 9 and 10 are verified later by CreateId.
            return idParts.Count > 9;
        }
        /// <summary>
        /// Creates a DpiSiId from a list of parts.
        /// </summary>
        /// <returns>A new DpiSiId.</returns>
        /// <exception cref="ArgumentException">Invalid idParts.</exception>
        public static DpiSiId CreateId(IList<ObjectCatalogIdPart> idParts)
        {
            // The first parts are parsed as a normal DPI id, so a malformed prefix throws there
            // before the host parts are looked at.
            var portId = DpiId.CreateId(idParts);
            if (idParts[9].HeaderChar != 'H' ||
                idParts[10].HeaderChar != 'h')
                throw new ArgumentException("Invalid parts");
            // The two host numbers together encode one whole DPI id; TryParseHostId is the reverse
            // of AssembleHostLevel, and both must agree on that packing.
            if (!TryParseHostId(idParts[9].Number, idParts[10].Number, out DpiId portHostId))
                throw new ArgumentException("Not DPI SI ID");

            // The port id supplies the real device fields, and the host id is kept separately.
            return new DpiSiId(portId, portHostId);
        }

        /// <summary>
        /// Add the DPI fields for this type of id to the base module ID.
        /// </summary>
        protected override List<ObjectCatalogIdPart> GetAllIdParts()
        {
            var ret = base.GetAllIdParts();
            // The host id is packed into two numbers so it fits the flat part list; CreateId reads
            // them back from indexes 9 and 10.
            AssembleHostLevel(HostId, out ulong level1, out ulong level2);

            // Order matters: H must come before h, directly after the base parts, or IsSiId and
            // CreateId will misread the id.
            ret.Add(new ObjectCatalogIdPart(HostDriveChar1, level1));
            ret.Add(new ObjectCatalogIdPart(HostDriveChar2, level2));


            return ret;
        }

        /// <summary>
        /// Gets the DPI Id without the embedded parts.
        /// </summary>
        public DpiId GetMainId()
        {
            // Copies every field except HostId, so the result compares and prints as a plain DPI
            // id.
            return new DpiId(NormalVersion, BrandCode, FamilyCode, ConfigCode, CustomCode, CustomVersion);
        }

        /// <summary>
        /// Prints the DPI SI ID.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "DPI SI Real: \"{0}\" Host: \"{1}\"", base.ToString(), HostId.ToString()); ;
        }
    }

    #endregion

    #region DSI ID

    /// <summary>
    /// ModuleId for DSI Modules.
    /// </summary>
    public class DsiId : DraroVioId
    {
        /// <summary>
        /// The ModuleId for the 'empty' database.
        /// </summary>
        public static DsiId EmptyABId { get; } = new DsiId(Math2.Version0, DraroVioBrandCode.AB, 0x00,0x00);

        /// <summary>
        /// Creates a new DSI ID.
        /// </summary>
        /// <param name="version">The version of the module; this field is completely ignored for Standard Drives.</param>
        /// <param name="brandCode">The drive's brand.</param>
        /// <param name="familyCode">The family code for the drive.</param>
        /// <param name="configCode">The configCode for the family.</param>
        public DsiId(Version version, DraroVioBrandCode brandCode, byte familyCode, byte configCode) : base(RaStandardDriveEnumType.DSI, version, brandCode, familyCode, configCode, 0){}
        /// <summary>
        /// Hidden constructor; only custom serializers should call this.
        /// </summary>
        private DsiId() : base(RaStandardDriveEnumType.DSI, Math2.Version0, DraroVioBrandCode.AB, 0, 0) { }

        /// <summary>
        /// Creates a DSIModuleId from a list of 7 parts.
        /// </summary>
        /// <param name="idParts">The 7 parts; they must have the following header types in order: T,S,B,F,G,M,m</param>
        /// <returns>A new DSIModuleId.</returns>
        /// <exception cref="ArgumentException">Invalid idParts or idParts[1].Number != 2.</exception>
        public static DsiId CreateId(IList<ObjectCatalogIdPart> idParts)
        {
            // Parts must arrive in the fixed order T,S,B,F,G,M,m; headers are checked before any
            // number is used so that a wrong layout fails with ArgumentException.
            if (idParts[0].HeaderChar != 'T' ||
                idParts[1].HeaderChar != 'S' ||
                idParts[2].HeaderChar != 'B' ||
                idParts[3].HeaderChar != 'F' ||
                idParts[4].HeaderChar != 'G' ||
                idParts[5].HeaderChar != 'M' ||
                idParts[6].HeaderChar != 'm') throw new ArgumentException("Invalid parts");

            // S=2 marks a DSI; the same value is used when looking up the 'S' level in
            // TryGetBrand.
            if (idParts[1].Number != 2) throw new ArgumentException("Not DSI ID");

            // The M and m numbers become Version major and minor; the casts truncate without
            // checking, so out-of-range numbers wrap rather than throw.
            return new DsiId(new Version((int)idParts[5].Number, (int)idParts[6].Number), (DraroVioBrandCode)idParts[2].Number, (byte)idParts[3].Number, (byte)idParts[4].Number);
        }
        /// <summary>
        /// Adds the version parts to the results.
        /// </summary>
        protected override List<ObjectCatalogIdPart> GetAllIdParts()
        {
            // The T part is not added here, unlike the seven parts CreateId expects; the S, B, F
            // and G parts are followed by whatever VersionParts supplies.
            var  ret = new List<ObjectCatalogIdPart>();

            ret.Add(new ObjectCatalogIdPart(StdDriveTypeChar, (uint)RaStandardDriveType));
            ret.Add(new ObjectCatalogIdPart(BrandCodeChar, (ushort)BrandCode));
            ret.Add(new ObjectCatalogIdPart(FamilyCodeChar, FamilyCode));
            ret.Add(new ObjectCatalogIdPart(ConfigCodeChar, ConfigCode));
            ret.AddRange(VersionParts);

            return ret;
        }
        /// <summary>
        /// Given a family level, find the last entry.
        /// </summary>
        /// <param name="familyLevel">Should have a HeaderChar type of 'F'.</param>
        /// <returns>DSi Id of the last database, or null if not found.</returns>
        public static DsiId GetLastDatabase(DatabaseV2Searcher familyLevel)
        {
            // Each ancestor is checked for its header and range before it is cast, so a searcher
            // placed at the wrong depth returns null rather than a wrong id.
            if (familyLevel == null || 
                familyLevel.CurrentLevel.HeaderChar != 'F' || 
                familyLevel.CurrentLevel.Number > uint.MaxValue) return null;
            var brandLevel = familyLevel.ParentLevel;
            if (brandLevel == null || 
                brandLevel.CurrentLevel.HeaderChar != 'B' || 
                brandLevel.CurrentLevel.Number > ushort.MaxValue) return null;

            // The walk goes through G, M and m, so the m node is the database, its parent is M and
            // its grandparent is G.
            var databaseBase = ModuleId.GetLastDatabase(familyLevel, new[] { 'G', 'M', 'm' });
            if (databaseBase == null) return null;
            var minorLevel = databaseBase.ParentLevel;
            var majorLevel = minorLevel.ParentLevel;

            // The variable named majorLevel holds the G (config) node and minorLevel holds the M
            // node; the version is built from M and m, and the config from G.
            if (majorLevel.CurrentLevel.Number > uint.MaxValue ||
                minorLevel.CurrentLevel.Number > int.MaxValue ||
                databaseBase.CurrentLevel.Number > int.MaxValue) return null;

            // Example: G=3, M=2, m=15 gives config 3 and Version 2.15.
            return new DsiId(new Version((int)minorLevel.CurrentLevel.Number, (int)databaseBase.CurrentLevel.Number), (DraroVioBrandCode)brandLevel.CurrentLevel.Number, (byte)familyLevel.CurrentLevel.Number, (byte)majorLevel.CurrentLevel.Number);
        }
        /// <summary>
        /// Given a config level, find the first entry.
        /// </summary>
        /// <param name="configLevel">Should have a HeaderChar type of 'G'.</param>
        /// <returns>DSi Id of the first major database, or null if not found.</returns>
        public static DsiId GetFirstRev(DatabaseV2Searcher configLevel)
        {
            if (configLevel == null || 
                configLevel.CurrentLevel.HeaderChar != 'G' || 
                configLevel.CurrentLevel.Number > uint.MaxValue) return null;
            var familyLevel = configLevel.ParentLevel;
            if (familyLevel == null || 
                familyLevel.CurrentLevel.HeaderChar != 'F' || 
                familyLevel.CurrentLevel.Number > uint.MaxValue) return null;
            var brandLevel = familyLevel.ParentLevel;
            if (brandLevel == null || 
                brandLevel.CurrentLevel.HeaderChar != 'B' || 
                brandLevel.CurrentLevel.Number > ushort.MaxValue) return null;

            // Starting at a config node, only M and m remain, so the parent of the result is the
            // major revision.
            var databaseBase = ModuleId.GetFirstDatabase(configLevel, new[] { 'M', 'm' });
            if (databaseBase == null) return null;
            var majorLevel = databaseBase.ParentLevel;

            if (majorLevel.CurrentLevel.Number > int.MaxValue ||
                databaseBase.CurrentLevel.Number > int.MaxValue) return null;

            return new DsiId(new Version((int)majorLevel.CurrentLevel.Number, (int)databaseBase.CurrentLevel.Number), (DraroVioBrandCode)brandLevel.CurrentLevel.Number, (byte)familyLevel.CurrentLevel.Number, (byte)configLevel.CurrentLevel.Number);
        }
        /// <summary>
        /// Given a family level, find the first databse.
        /// </summary>
        /// <param name="familyLevel">Should have a HeaderChar type of 'F'.</param>
        /// <returns>DSi Id of the first database, or null if not found.</returns>
        public static DsiId GetFirstDatabase(DatabaseV2Searcher familyLevel)
        {
            if (familyLevel == null || 
                familyLevel.CurrentLevel.HeaderChar != 'F' || 
                familyLevel.CurrentLevel.Number > uint.MaxValue) return null;
            var brandLevel = familyLevel.ParentLevel;
            if (brandLevel == null || 
                brandLevel.CurrentLevel.HeaderChar != 'B' || 
                brandLevel.CurrentLevel.Number > ushort.MaxValue) return null;

            // Same walk as GetLastDatabase but picking the first entry; the same level naming
            // applies, with majorLevel being G.
            var databaseBase = ModuleId.GetFirstDatabase(familyLevel, new[] { 'G', 'M', 'm' });
            if (databaseBase == null) return null;
            var minorLevel = databaseBase.ParentLevel;
            var majorLevel = minorLevel.ParentLevel;

            if (majorLevel.CurrentLevel.Number > uint.MaxValue ||
                minorLevel.CurrentLevel.Number > int.MaxValue ||
                databaseBase.CurrentLevel.Number > int.MaxValue) return null;

            return new DsiId(new Version((int)minorLevel.CurrentLevel.Number, (int)databaseBase.CurrentLevel.Number), (DraroVioBrandCode)brandLevel.CurrentLevel.Number, (byte)familyLevel.CurrentLevel.Number, (byte)majorLevel.CurrentLevel.Number);
        }

        /// <summary>
        /// Returns the level at which the given brand is located.
        /// </summary>
        /// <param name="topLevel">The top level (where BF will be used) from which to search.</param>
        /// <param name="brand">The brand to search for.</param>
        /// <param name="brandLevel">Will be set to the level at which the brand is located, or null if false.</param>
        public static bool TryGetBrand(DatabaseV2Searcher topLevel, DraroVioBrandCode brand, out DatabaseV2Searcher brandLevel)
        {
            // The path is fixed as T=3, then S=2, then the brand; the out variable is reused at
            // each step to hold the current node.
            if (!topLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('T', 3), out brandLevel))
            {
                brandLevel = null;
                return false;
            }

            if (!brandLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('S', 2), out brandLevel))
            {
                brandLevel = null;
                return false;
            }

            if (!brandLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('B', (uint)brand), out brandLevel))
            {
                brandLevel = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Gets all available brands in the given database.
        /// </summary>
        /// <param name="topLevel">The top level (where BF will be used) from which to search.</param>
        /// <returns> Returns all available brands in the given database.</returns>
        public static List<DatabaseV2Searcher> GetAllBrands(DatabaseV2Searcher topLevel)
        {
            var ret = new List<DatabaseV2Searcher>();

            // The top level variable is reused to step down; if T or S is missing the list stays
            // empty.
            if (!topLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('T', 3), out topLevel))
                return ret;
            if (!topLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('S', 2), out topLevel))
                return ret; 

            // Only B entries are kept, because other header kinds may share this level.
            foreach (var searcher in topLevel.SubLevels.Values)
            {
                if (searcher.CurrentLevel.HeaderChar != 'B') continue;
                ret.Add(searcher);
            }

            return ret;
        }
        /// <summary>
        /// Gets the family level from the given brand.
        /// </summary>
        /// <param name="brandLevel">The brand level from which to search.</param>
        /// <param name="familyCode">The familyCode to search for.</param>
        /// <param name="familyLevel">Set to null if the family is not found.</param>
        /// <returns>True if a valid family was specified; otherwise, false.</returns>
        public static bool TryGetFamily(DatabaseV2Searcher brandLevel, uint familyCode, out DatabaseV2Searcher familyLevel)
        {
            if (!brandLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('F', familyCode), out familyLevel))
            {
                familyLevel = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Gets all available families in the given brand.
        /// </summary>
        /// <param name="brandLevel">The brand level from which to search.</param>
        /// <returns>Returns all available families in the given brand.</returns>
        public static List<DatabaseV2Searcher> GetAllFamilies(DatabaseV2Searcher brandLevel)
        {
            var ret = new List<DatabaseV2Searcher>();

            foreach (var searcher in brandLevel.SubLevels.Values)
            {
                if (searcher.CurrentLevel.HeaderChar != 'F') continue;
                ret.Add(searcher);
            }

            return ret;
        }
        /// <summary>
        /// Gets the config level from the given family.
        /// </summary>
        /// <param name="familyLevel">The family from which to search.</param>
        /// <param name="configCode">The configCode to search for.</param>
        /// <param name="configLevel">Set to null if the config is not found.</param>
        /// <returns>True if a valid config was specified; otherwise, false.</returns>
        public static bool TryGetConfig(DatabaseV2Searcher familyLevel, uint configCode, out DatabaseV2Searcher configLevel)
        {
            if (!familyLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('G', configCode), out configLevel))
            {
                configLevel = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Gets all available configCodes for the given family.
        /// </summary>
        /// <param name="familyLevel">The family level to search from.</param>
        /// <returns>Returns all available configs in the given family.</returns>
        public static List<DatabaseV2Searcher> GetAllConfigs(DatabaseV2Searcher familyLevel)
        {
            var ret = new List<DatabaseV2Searcher>();

            foreach (var searcher in familyLevel.SubLevels.Values)
            {
                if (searcher.CurrentLevel.HeaderChar != 'G') continue;
                ret.Add(searcher);
            }

            return ret;
        }
        /// <summary>
        /// Gets the major revision level from the given config.
        /// Return false if not specified.
        /// </summary>
        /// <param name="configLevel">The config from which to search.</param>
        /// <param name="majorRev">The major revision to look for; negative values are never found.</param>
        /// <param name="majorRevLevel">Set to the node of major revision.</param>
        /// <returns>True if a valid major revision was specified; otherwise, false.</returns>
        public static bool TryGetMajorRev(DatabaseV2Searcher configLevel, int majorRev, out DatabaseV2Searcher majorRevLevel)
        {
            // Checked first because a negative value cast to ulong would become a huge key rather
            // than a miss.
            if (majorRev < 0)
            {
                majorRevLevel = null;
                return false;
            }

            if (!configLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('M', (ulong)majorRev), out majorRevLevel))
            {
                majorRevLevel = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Tries to Gets the most advanced revision number from the given config.
        /// </summary>
        /// <param name="configLevel">The config from which to search.</param>
        /// <param name="minorRevLevel">Will be set to the highest version.</param>
        /// <param name="version">Will be set to the highest version.</param>
        public static bool TryGetBestVersion(DatabaseV2Searcher configLevel, out DatabaseV2Searcher minorRevLevel, out Version version)
        {
            // The reverse comparer sorts majors in descending order, so the first major that has
            // any database wins. A duplicate major number overwrites an earlier entry.
            var sortedMajorRevs = new SortedDictionary<int, DatabaseV2Searcher>(ReverseComparer<int>.Default);
            foreach (var majorRevs in configLevel.SubLevels.Values)
            {
                if (majorRevs.CurrentLevel.HeaderChar != 'M') continue;
                sortedMajorRevs[(int) majorRevs.CurrentLevel.Number] = majorRevs;
            }

            // Loop in reverse order through major revs, which also sorted by descending order.
            foreach (var bestMajor in sortedMajorRevs)
            {
                // Key -1 means no minor found yet; valid minors are never negative after the cast,
                // so 0 still replaces it.
                var minorRevs = new KeyValuePair<int, DatabaseV2Searcher>(-1, null);
                foreach (var searcher in bestMajor.Value.SubLevels.Values)
                {
                    // Nodes without a database are skipped, so a major with only empty minors
                    // falls through to the next lower major.
                    if (searcher.CurrentLevel.HeaderChar != 'm' || !searcher.HasDatabase)
                        continue;
                    var rev = (int)searcher.CurrentLevel.Number;
                    if (rev < minorRevs.Key) continue;
                    minorRevs = new KeyValuePair<int, DatabaseV2Searcher>(rev, searcher);
                }

                // Example: majors 3 and 2, where 3 has no database: the result comes from major 2,
                // for instance 2.007.
                if (minorRevs.Key < 0) continue;
                minorRevLevel = minorRevs.Value;
                version = new Version(bestMajor.Key, minorRevs.Key);
                return true;
            }

            minorRevLevel = null;
            version = null;
            return false;
        }
        /// <summary>
        /// Gets all the versions available from the config.
        /// </summary>
        /// <param name="configLevel">The config from which to search.</param>
        /// <returns>Returns all available versions in the given config.</returns>
        public static List<Tuple<DatabaseV2Searcher, Version>> GetAllVersions(DatabaseV2Searcher configLevel)
        {
            var ret = new List<Tuple<DatabaseV2Searcher, Version>>();

            // All M/m pairs are listed, whether or not the node has a database, and in dictionary
            // order rather than sorted.
            foreach (var majorSearcher in configLevel.SubLevels.Values)
            {
                if (majorSearcher.CurrentLevel.HeaderChar != 'M') continue;
                var major = (int) majorSearcher.CurrentLevel.Number;
                foreach (var minorSearcher in majorSearcher.SubLevels.Values)
                {
                    if (minorSearcher.CurrentLevel.HeaderChar != 'm') continue;
                    var minor = (int) minorSearcher.CurrentLevel.Number;

                    ret.Add(new Tuple<DatabaseV2Searcher, Version>(minorSearcher, new Version(major, minor)));
                }
            }

            return ret;
        }
        /// <summary>
        /// Gets all available major revisions for the given config.
        /// </summary>
        /// <param name="configLevel">The config from which to search.</param>
        /// <returns>Returns all available major revisions in the given config.</returns>
        public static List<DatabaseV2Searcher> GetAllMajorRevs(DatabaseV2Searcher configLevel)
        {
            var ret = new List<DatabaseV2Searcher>();

            foreach (var searcher in configLevel.SubLevels.Values)
            {
                if (searcher.CurrentLevel.HeaderChar != 'M') continue;
                ret.Add(searcher);
            }

            return ret;
        }
        /// <summary>
        /// Gets the minor revision level from the given major rev.
        /// Return false if not specified.
        /// </summary>
        /// <param name="majorRevLevel">The major revision from which to search.</param>
        /// <param name="minorRev">The minor revision to look for; negative values are never found.</param>
        /// <param name="minorRevLevel">Set to the node of minor revision.</param>
        /// <returns>True if a valid minor revision was specified; otherwise, false.</returns>
        public static bool TryGetMinorRev(DatabaseV2Searcher majorRevLevel, int minorRev, out DatabaseV2Searcher minorRevLevel)
        {
            if (minorRev < 0)
            {
                minorRevLevel = null;
                return false;
            }

            if (!majorRevLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('m', (uint)minorRev), out minorRevLevel))
            {
                minorRevLevel = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Gets all available minor revisions for the given major rev.
        /// </summary>
        /// <param name="majorRevLevel">The major revision level to search from.</param>
        public static List<DatabaseV2Searcher> GetAllMinorRevs(DatabaseV2Searcher majorRevLevel)
        {
            var ret = new List<DatabaseV2Searcher>();

            foreach (var searcher in majorRevLevel.SubLevels.Values)
            {
                if (searcher.CurrentLevel.HeaderChar != 'm') continue;
                ret.Add(searcher);
            }

            return ret;
        }
        /// <summary>
        /// Gets the minor revision level for the given version.
        /// Return false if not specified.
        /// </summary>
        /// <param name="configLevel">The config from which to search.</param>
        /// <param name="version">The version to look for.</param>
        /// <param name="minorRevLevel">Set to the node of minor revision.</param>
        /// <returns>True if a valid version was specified; otherwise, false.</returns>
        public static bool TryGetVersion(DatabaseV2Searcher configLevel, Version version, out DatabaseV2Searcher minorRevLevel)
        {
            // The out variable is reused: it first holds the M node, then the m node; on failure
            // it is null.
            return (TryGetMajorRev(configLevel, version.Major, out minorRevLevel) &&
                    TryGetMinorRev(minorRevLevel, version.Minor, out minorRevLevel));
        }
        /// <summary>
        /// Gets all available revisions for the given brand, family and config.
        /// </summary>
        /// <param name="searcher">The row from which to search.</param>
        /// <param name="id">Provides the brand, family, and configurations from which to search; all revs will be searched.</param>
        /// <returns>If none could be found, returns an empty List; otherwise, has populated results.</returns>
        public static List<DsiId> GetAllRev(DatabaseV2Searcher searcher, DsiId id)
        {
            var ret = new List<DsiId>();
            if (!TryGetBrand(searcher, id.BrandCode, out searcher) ||
                !TryGetFamily(searcher, id.FamilyCode, out searcher) ||
                !TryGetConfig(searcher, id.ConfigCode, out searcher))
                return ret;

            var allDatabases = ModuleId.GetAllDatabases(searcher, new[] { 'M', 'm' });
            foreach (var branchTry in allDatabases)
            {
                var branch = branchTry;
                // Numbers above int.MaxValue are skipped rather than wrapped by the cast.
                if (branch.CurrentLevel.Number > int.MaxValue) continue;
                var minor = (int) branch.CurrentLevel.Number;

                branch = branch.ParentLevel;
                if (branch.CurrentLevel.Number > int.MaxValue) continue;
                var major = (int) branch.CurrentLevel.Number;

                ret.Add(new DsiId(new Version(major, minor), id.BrandCode, id.FamilyCode, id.ConfigCode));
            }

            return ret;
        }
        /// <summary>
        /// Gets all available revisions and configurations for the given brand and family.
        /// </summary>
        /// <param name="searcher">The row from which to search.</param>
        /// <param name="id">Provides the brand, family, and configurations from which to search; all major and minor revisions with that configCode will be changed; revision fields may be any number.</param>
        public static List<DsiId> GetAllRevCfg(DatabaseV2Searcher searcher, DsiId id)
        {
            var ret = new List<DsiId>();
            if (!TryGetBrand(searcher, id.BrandCode, out searcher) ||
                !TryGetFamily(searcher, id.FamilyCode, out searcher))
                return ret;

            var allDatabases = ModuleId.GetAllDatabases(searcher, new[] { 'G', 'M', 'm' });
            foreach (var branchTry in allDatabases)
            {
                var branch = branchTry;
                if (branch.CurrentLevel.Number > int.MaxValue) continue;
                var minor = (int)branch.CurrentLevel.Number;

                branch = branch.ParentLevel;
                if (branch.CurrentLevel.Number > int.MaxValue) continue;
                var major = (int)branch.CurrentLevel.Number;

                branch = branch.ParentLevel;
                // The bound is uint but the cast is to byte, so config numbers from 256 up to
                // uint.MaxValue are truncated.
                if (branch.CurrentLevel.Number > uint.MaxValue) continue;
                var config = (byte) branch.CurrentLevel.Number;

                ret.Add(new DsiId(new Version(major, minor), id.BrandCode, id.FamilyCode, config));
            }

            return ret;
        }
        /// <summary>
        /// Gets all ConfigCodes for a given revision.
        /// </summary>
        /// <param name="searcher">The row from which to search.</param>
        /// <param name="id">Provides the brand, family, and configurations from which to search; all configCodes used; all other fields may be any number.</param>
        public static List<DsiId> GetAllCfgForRev(DatabaseV2Searcher searcher, DsiId id)
        {
            var ret = new List<DsiId>();
            DatabaseV2Searcher family;
            if (!TryGetBrand(searcher, id.BrandCode, out searcher) ||
                !TryGetFamily(searcher, id.FamilyCode, out family)) 
                return ret;

            // The version parts are built once and reused as dictionary keys for every config.
            var major = new ObjectCatalogIdPart('M', (uint) id.Version.Major);
            var minor = new ObjectCatalogIdPart('m', (uint)id.Version.Minor);

            foreach (var configLevel in family.SubLevels.Values)
            {
                if (configLevel.CurrentLevel.HeaderChar != 'G') continue;
                if (!configLevel.SubLevels.TryGetValue(major, out DatabaseV2Searcher majorLevel))
                    continue;
                if (!majorLevel.SubLevels.TryGetValue(minor, out DatabaseV2Searcher minorLevel))
                    continue;
                // A config counts only when the exact version node holds a database.
                if (!minorLevel.HasDatabase)
                    continue;

                ret.Add(new DsiId(id.Version, id.BrandCode, id.FamilyCode, (byte)configLevel.CurrentLevel.Number));
            }

            return ret;
        }

        /// <summary>
        /// Returns the instance in readable form.
        /// </summary>
        public override string ToString()
        {
            // Minor is padded to three digits, so 2.5 prints as 2.005.
            return string.Format(CultureInfo.InvariantCulture, "B={0} F={1:X} G={2:X} V={3}", BrandCode, FamilyCode, ConfigCode, Math2.ToString(Version, "{0}.{1:000}"));
        }

        /// <summary>
        /// Checks if the specified codes make a known DSI.
        /// DTAC is not DSI; it has CID ID Serial number.
        /// This method is meant only for forward/backward compatibility.
        /// </summary>
        /// <param name="familyCode">Family code to check.</param>
        /// <param name="configCode">Configuration code to check.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsKnownDsiCode(uint familyCode, uint configCode)
        {
            switch (familyCode)
            {
                case 0:
                    // Family 0 accepts config 38 or the range 128 to 254; 255 is excluded.
                    return configCode == 38 || (configCode >= 128 && configCode <= 254);
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 31:
                case 39:
                case 40:
                case 41:
                case 128:
                case 129:
                case 130:
                case 131:
                case 132:
                case 133:
                    return true;
                case 30:
                    return configCode < 64;
                case 255:
                    return configCode >= 128;
                default:
                    return false;
            }
        }
    }


    #endregion
}
