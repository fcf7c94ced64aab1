/*
 * Represents a DPI database identifier made of a brand, family, custom code, config code, custom
 * revision and normal major.minor revision, and converts it to and from catalog id parts. CreateId
 * reads an ordered part list and GetAllIdParts writes one. The static lookups walk a
 * DatabaseV2Searcher tree from the root along the fixed path T=3, S=1, B, F, C, G, R, M, m, with
 * optional H and h host levels below each minor revision. The search methods descend level by
 * level, passing down a partially filled idSoFar that gains fields at each level. At a minor
 * revision they decide whether the database is real, virtual or dual from which levels under the
 * same R node hold databases. Host ids are packed into two numbers by AssembleHostLevel and
 * unpacked by TryParseHostId, so those two must stay exact inverses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// This class represents an ID for DPI databases
    /// </summary>
    public class DpiId : DraroVioId
    {
        #region Constants

        /// <summary>
        /// Equals the header char of the custom-revision part; the part builders and lookups below
        /// write the literal 'R' rather than this constant.
        /// </summary>
        public const char CustomRevisionChar = 'R';

        #endregion

        #region Static Methods

        /// <summary>
        /// Set once by the static constructor; the setter is private and nothing else in the class
        /// writes it.
        /// </summary>
        public static DpiId EmptyABId { get; private set; }

        /// <summary>
        /// Picks the single version handed to the base class: a custom code of zero selects the
        /// normal version, and any other code selects the custom version. For example, code 0 with
        /// normal 4.5 and custom 1.2 gives 4.5, while code 0x45 gives 1.2.
        /// </summary>
        private static Version GetVersion(Version normalVersion, Version customVersion, UInt32 customCode)
        {
            if (customCode == 0)
            {
                return normalVersion;
            }
            return customVersion;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Standard major.minor revision, stored as given with no range check; the lookups and host
        /// packing cast its parts to single bytes.
        /// </summary>
        public Version NormalVersion { get; private set; }
        /// <summary>
        /// Custom revision, packed elsewhere with the major in the high byte and the minor in the
        /// low byte, so 1.2 becomes 0x0102.
        /// </summary>
        public Version CustomVersion { get; private set; }

        #endregion

        #region Constructors / Destructors

        static DpiId()
        {
            // All-zero id with version 0.0 and the Quavedex_Alvotra brand. It serves as a shared
            // empty placeholder.
            EmptyABId = new DpiId(Math2.Version0,
                DraroVioBrandCode.Quavedex_Alvotra, 0, 0, 0, Math2.Version0);
        }

        /// <summary>
        /// The base receives only the version GetVersion chooses, but both versions are kept
        /// because id parts, host packing and the tree lookups read them separately.
        /// </summary>
        public DpiId(Version normalVersion, DraroVioBrandCode brandCode, byte familyCode, byte configCode,
            UInt16 customCode, Version customVersion)
            : base(RaStandardDriveEnumType.DPI, GetVersion(normalVersion, customVersion, customCode), brandCode, familyCode, configCode, customCode)
        {
            NormalVersion = normalVersion;
            CustomVersion = customVersion;
        }

        /// <summary>
        /// Empty constructor for use by derived classes.
        /// </summary>
        protected DpiId()
            : base(RaStandardDriveEnumType.DPI, Math2.Version0, DraroVioBrandCode.Quavedex_Alvotra, 0, 0)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds an id from a part list that must hold at least nine parts in the fixed order T,
        /// S, B, F, C, G, R, M, m; any further parts are ignored. The T part's number is not
        /// checked, but the S part's number must be 1.
        /// </summary>
        public static DpiId CreateId(IList<ObjectCatalogIdPart> idParts)
        {
            // Header chars are checked by position only, so the right parts in another order are
            // rejected.
            if (idParts[0].HeaderChar != 'T' || idParts[1].HeaderChar != 'S' || idParts[2].HeaderChar != 'B'
                || idParts[3].HeaderChar != 'F' || idParts[4].HeaderChar != 'C' || idParts[5].HeaderChar != 'G'
                || idParts[6].HeaderChar != 'R' || idParts[7].HeaderChar != 'M' || idParts[8].HeaderChar != 'm')
            {
                throw new ArgumentException("Invalid parts");
            }
            if (idParts[1].Number != 1)
            {
                throw new ArgumentException("Not DPI ID");
            }
            // Parts 4 (C) and 5 (G) are passed in swapped order to match the constructor's
            // config-then-custom parameters. The R number is split into the custom version's major
            // (bits above 8) and minor (low byte), so R = 0x0203 gives custom version 2.3, and M =
            // 4 with m = 5 gives normal version 4.5.
            return new DpiId(new Version((int)idParts[7].Number, (int)idParts[8].Number),
                (DraroVioBrandCode)idParts[2].Number, (Byte)idParts[3].Number,
                (Byte)idParts[5].Number, (UInt16)idParts[4].Number, new Version(
                    (Int32)(idParts[6].Number >> 8), (Int32)(idParts[6].Number & 0xFF)));
        }

        /// <summary>
        /// Emits the parts from S onward, in the order CreateId reads them, with no T part. R is
        /// the custom version's major shifted left 8 bits OR'd with its minor's low byte, so custom
        /// version 2.3 becomes 0x0203 (515).
        /// </summary>
        protected override List<ObjectCatalogIdPart> GetAllIdParts()
        {
            List<ObjectCatalogIdPart> idParts = new List<ObjectCatalogIdPart>();
            idParts.Add(new ObjectCatalogIdPart('S', (UInt32)RaStandardDriveType));
            idParts.Add(new ObjectCatalogIdPart('B', (UInt16)BrandCode));
            idParts.Add(new ObjectCatalogIdPart('F', FamilyCode));
            idParts.Add(new ObjectCatalogIdPart('C', CustomCode));
            idParts.Add(new ObjectCatalogIdPart('G', ConfigCode));
            idParts.Add(new ObjectCatalogIdPart('R', ((UInt64)CustomVersion.Major << 8) | (Byte)CustomVersion.Minor));
            idParts.Add(new ObjectCatalogIdPart('M', (UInt64)NormalVersion.Major));
            idParts.Add(new ObjectCatalogIdPart('m', (UInt64)NormalVersion.Minor));
            return idParts;
        }

        #region ID level lookups

        /// <summary>
        /// Finds the DPI subtree. The searcher must be the root (no parent), the root must hold
        /// T=3, and that node must hold S=1. Every *ForId lookup and GetAllFamilyCustomForId starts
        /// here, so a non-root searcher makes them all find nothing.
        /// </summary>
        private static bool TryGetDpiLevel(DatabaseV2Searcher topLevel, out DatabaseV2Searcher dpiLevel)
        {
            if (topLevel.ParentLevel.IsNotNull())
            {
                dpiLevel = null;
                return false;
            }
            if (!topLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('T', 3), out dpiLevel))
            {
                dpiLevel = null;
                return false;
            }
            if (!dpiLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('S', 1), out dpiLevel))
            {
                dpiLevel = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each TryGet* step looks up one child by exact header char and number. The tree path is
        /// therefore B, F, C, G, R, M, m, with the custom code level (C) above the config level
        /// (G).
        /// </summary>
        private static bool TryGetBrand(DatabaseV2Searcher dpiLevel, DraroVioBrandCode brand,
            out DatabaseV2Searcher brandLevel)
        {
            return dpiLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('B', (UInt16)brand), out brandLevel);
        }

        /// <summary>
        /// Each GetAll* method lists the children of one level that pass the matching IsValid*
        /// filter. The filter keeps only nodes with the expected header char whose number fits the
        /// field's type, so other children at that level are skipped.
        /// </summary>
        private static IEnumerable<DatabaseV2Searcher> GetAllBrands(DatabaseV2Searcher dpiLevel)
        {
            return dpiLevel.SubLevels.Values.Where(IsValidBrand);
        }

        /// <summary>
        /// Brand codes are 16-bit, so a B node numbered above 65535 is not treated as a brand.
        /// </summary>
        private static bool IsValidBrand(DatabaseV2Searcher brandLevel)
        {
            return brandLevel.CurrentLevel.HeaderChar == 'B'
                && brandLevel.CurrentLevel.Number <= (UInt64)UInt16.MaxValue;
        }

        private static bool TryGetFamily(DatabaseV2Searcher brandLevel, Byte familyCode,
            out DatabaseV2Searcher familyLevel)
        {
            return brandLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('F', familyCode), out familyLevel);
        }

        private static IEnumerable<DatabaseV2Searcher> GetAllFamilies(DatabaseV2Searcher brandLevel)
        {
            return brandLevel.SubLevels.Values.Where(IsValidFamily);
        }

        /// <summary>
        /// Family codes are single bytes, so F nodes above 255 are skipped.
        /// </summary>
        private static bool IsValidFamily(DatabaseV2Searcher familyLevel)
        {
            return familyLevel.CurrentLevel.HeaderChar == 'F'
                && familyLevel.CurrentLevel.Number <= (UInt64)Byte.MaxValue;
        }

        private static bool TryGetCustom(DatabaseV2Searcher familyLevel, UInt16 customCode,
            out DatabaseV2Searcher customLevel)
        {
            return familyLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('C', customCode), out customLevel);
        }

        private static IEnumerable<DatabaseV2Searcher> GetAllCustom(DatabaseV2Searcher familyLevel)
        {
            return familyLevel.SubLevels.Values.Where(IsValidCustom);
        }

        /// <summary>
        /// Custom codes are 16-bit, so C nodes above 65535 are skipped.
        /// </summary>
        private static bool IsValidCustom(DatabaseV2Searcher customLevel)
        {
            return customLevel.CurrentLevel.HeaderChar == 'C'
                && customLevel.CurrentLevel.Number <= (UInt64)UInt16.MaxValue;
        }

        private static bool TryGetConfig(DatabaseV2Searcher customLevel, Byte configCode,
            out DatabaseV2Searcher configLevel)
        {
            return customLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('G', configCode), out configLevel);
        }

        private static IEnumerable<DatabaseV2Searcher> GetAllConfig(DatabaseV2Searcher customLevel)
        {
            return customLevel.SubLevels.Values.Where(IsValidConfig);
        }

        private static bool IsValidConfig(DatabaseV2Searcher configLevel)
        {
            return configLevel.CurrentLevel.HeaderChar == 'G'
                && configLevel.CurrentLevel.Number <= (UInt64)Byte.MaxValue;
        }

        /// <summary>
        /// The version is packed by GetCustomRev into the same 16-bit number an R node holds, so
        /// version 2.3 looks up R=0x0203.
        /// </summary>
        private static bool TryGetCustomRev(DatabaseV2Searcher configLevel, Version customRev, out DatabaseV2Searcher customRevLevel)
        {
            return configLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('R', GetCustomRev(customRev)),
                out customRevLevel);
        }

        private static IEnumerable<DatabaseV2Searcher> GetAllCustomRevs(DatabaseV2Searcher configLevel)
        {
            return configLevel.SubLevels.Values.Where(IsValidCustomRev);
        }

        /// <summary>
        /// An R number must fit 16 bits because GetCustomRev(UInt16) splits it into exactly two
        /// bytes.
        /// </summary>
        private static bool IsValidCustomRev(DatabaseV2Searcher customRevLevel)
        {
            return customRevLevel.CurrentLevel.HeaderChar == 'R'
                && customRevLevel.CurrentLevel.Number <= (UInt64)UInt16.MaxValue;
        }

        /// <summary>
        /// Each part is truncated to a byte before packing the major into the high byte and the
        /// minor into the low byte. So 1.2 gives 0x0102, and a major of 256 contributes 0.
        /// </summary>
        private static UInt16 GetCustomRev(Version customRev)
        {
            return (UInt16)((byte)customRev.Major << 8 | (byte)customRev.Minor);
        }

        /// <summary>
        /// Inverse of the packing above: 0x0102 splits into low byte 2 (minor) and high byte 1
        /// (major), giving version 1.2.
        /// </summary>
        private static Version GetCustomRev(UInt16 customRevNum)
        {
            byte firstNum = (byte)(customRevNum & 0xFF);
            byte secondNum = (byte)((customRevNum & 0xFF00) >> 8);

            return new Version(secondNum, firstNum);
        }

        /// <summary>
        /// Major and minor normal revisions are one byte each at the M and m levels, matching
        /// IsValidMajorRev and IsValidMinorRev.
        /// </summary>
        private static bool TryGetMajorRev(DatabaseV2Searcher customRevLevel, Byte majorRev, out DatabaseV2Searcher majorRevLevel)
        {
            return customRevLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('M', majorRev), out majorRevLevel);
        }

        private static IEnumerable<DatabaseV2Searcher> GetAllMajorRevs(DatabaseV2Searcher customRevLevel)
        {
            return customRevLevel.SubLevels.Values.Where(IsValidMajorRev);
        }

        private static bool IsValidMajorRev(DatabaseV2Searcher majorRevLevel)
        {
            return majorRevLevel.CurrentLevel.HeaderChar == 'M'
                && majorRevLevel.CurrentLevel.Number <= (UInt64)Byte.MaxValue;
        }

        public static bool TryGetMinorRev(DatabaseV2Searcher majorRevLevel, Byte minorRev, out DatabaseV2Searcher minorRevLevel)
        {
            return majorRevLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('m', minorRev), out minorRevLevel);
        }

        /// <summary>
        /// The m level is the deepest level of an id. The search methods read its HasDatabase flag,
        /// and its children are the H host levels.
        /// </summary>
        public static IEnumerable<DatabaseV2Searcher> GetAllMinorRevs(DatabaseV2Searcher majorRevLevel)
        {
            return majorRevLevel.SubLevels.Values.Where(IsValidMinorRev);
        }

        public static bool IsValidMinorRev(DatabaseV2Searcher minorRevLevel)
        {
            return minorRevLevel.CurrentLevel.HeaderChar == 'm'
                && minorRevLevel.CurrentLevel.Number <= (UInt64)Byte.MaxValue;
        }

        /// <summary>
        /// Looks up a host id under a minor revision as two nested levels: H holds the first packed
        /// number and h the second. If either is missing, both outputs are null, so callers never
        /// get an H without its h. AssembleHostLevel reads the host's members, so hostId must not
        /// be null.
        /// </summary>
        protected static bool TryGetHostId(DatabaseV2Searcher minorRevLevel, DpiId hostId,
            out DatabaseV2Searcher hostLevel1, out DatabaseV2Searcher hostLevel2)
        {
            UInt64 hostNumber1, hostNumber2;
            AssembleHostLevel(hostId, out hostNumber1, out hostNumber2);

            // try to get the host part at the first level
            if (!minorRevLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('H', hostNumber1), out hostLevel1))
            {
                hostLevel1 = null;
                hostLevel2 = null;
                return false;
            }
            // try to get the host part at the second level
            if (!hostLevel1.SubLevels.TryGetValue(new ObjectCatalogIdPart('h', hostNumber2), out hostLevel2))
            {
                hostLevel1 = null;
                hostLevel2 = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lazily yields every valid H and h pair under a minor revision, looping over H nodes and
        /// then over their h children. An H with no valid h children yields nothing.
        /// </summary>
        protected static IEnumerable<Tuple<DatabaseV2Searcher, DatabaseV2Searcher>> GetAllHostIds(DatabaseV2Searcher minorRevLevel)
        {
            foreach (DatabaseV2Searcher loopHostLevel in minorRevLevel.SubLevels.Values.Where(IsValidHostLevel1))
            {
                foreach (DatabaseV2Searcher loopHostLevel2 in loopHostLevel.SubLevels.Values.Where(IsValidHostLevel2))
                {
                    yield return new Tuple<DatabaseV2Searcher, DatabaseV2Searcher>(loopHostLevel, loopHostLevel2);
                }
            }
        }

        /// <summary>
        /// H numbers use all 64 bits, so only the header char is checked.
        /// </summary>
        protected static bool IsValidHostLevel1(DatabaseV2Searcher hostLevel1)
        {
            return hostLevel1.CurrentLevel.HeaderChar == 'H';
        }

        /// <summary>
        /// h holds the normal revision packed into 16 bits, the same limit TryParseHostId enforces.
        /// </summary>
        protected static bool IsValidHostLevel2(DatabaseV2Searcher hostLevel2)
        {
            return hostLevel2.CurrentLevel.HeaderChar == 'h'
                && hostLevel2.CurrentLevel.Number <= UInt16.MaxValue;
        }

        /// <summary>
        /// Packs a host id into the numbers stored at the H and h levels. Any change here must be
        /// mirrored in TryParseHostId.
        /// </summary>
        protected static void AssembleHostLevel(DpiId hostId, out UInt64 hostNumber1, out UInt64 hostNumber2)
        {
            // Bit layout, high to low: brand 16 bits, family 8, custom code 16, config 8, custom
            // version major 8, custom version minor 8. For brand 0x12, family 3, custom 0x45,
            // config 6 and custom version 1.2, this gives 0x0012030045060102.
            hostNumber1 =
                ((UInt64)((ushort)hostId.BrandCode) << 48)
                | ((UInt64)hostId.FamilyCode << 40)
                | ((UInt64)hostId.CustomCode << 24)
                | ((UInt64)hostId.ConfigCode << 16)
                | ((UInt64)hostId.CustomVersion.Major << 8)
                | ((UInt64)(byte)hostId.CustomVersion.Minor);
            // Normal major goes in the high byte and the minor in the low byte, so normal version
            // 4.5 gives 0x0405.
            hostNumber2 =
                ((UInt64)hostId.NormalVersion.Major << 8)
                | ((UInt64)(byte)hostId.NormalVersion.Minor);
        }

        /// <summary>
        /// Reads the numbers of an H node and its h child and decodes them with the overload below.
        /// </summary>
        protected static bool TryParseHostId(DatabaseV2Searcher hostLevel1, DatabaseV2Searcher hostLevel2, out DpiId hostId)
        {
            UInt64 hostNum = hostLevel1.CurrentLevel.Number;
            UInt64 hostNum2 = hostLevel2.CurrentLevel.Number;
            return TryParseHostId(hostNum, hostNum2, out hostId);
        }

        /// <summary>
        /// Undoes AssembleHostLevel. 0x0012030045060102 with 0x0405 decodes to brand 0x12, family
        /// 3, custom 0x45, config 6, custom version 1.2 and normal version 4.5. It fails only when
        /// the second number exceeds 16 bits; any first number is accepted.
        /// </summary>
        protected static bool TryParseHostId(UInt64 hostNum, UInt64 hostNum2, out DpiId hostId)
        {
            Byte partialModRevMinor = (byte)(hostNum & 0xFF);
            Byte partialModRevMajor = (byte)((hostNum & 0xFF00) >> 8);
            // Bits 16 to 23 are where AssembleHostLevel puts the config code, and undefinedCode is
            // passed in the constructor's config code position.
            byte undefinedCode = (byte)((hostNum & 0xFF0000) >> 16);
            UInt16 customCode = (UInt16)((hostNum & 0xFFFF000000) >> 24);
            Byte familyCode = (Byte)((hostNum & 0xFF0000000000) >> 40);
            DraroVioBrandCode brandCode = (DraroVioBrandCode)(ushort)((hostNum & 0xFFFF000000000000) >> 48);

            if (hostNum2 > UInt16.MaxValue)
            {
                hostId = null;
                return false;
            }

            Byte normalRevMinor = (byte)(hostNum2 & 0xFF);
            Byte normalRevMajor = (byte)((hostNum2 & 0xFF00) >> 8);

            hostId = new DpiId(new Version(normalRevMajor, normalRevMinor), brandCode,
                familyCode, undefinedCode, customCode, new Version(partialModRevMajor, partialModRevMinor));
            return true;
        }

        #endregion

        #region Database search methods

        /// <summary>
        /// Lists each family and custom-code pair under one brand, together with its C node. The
        /// ids carry only brand, family and custom code; config is 0 and both versions are 0.0.
        /// Because this is an iterator, the lookup runs when enumeration starts, and a missing DPI
        /// or brand level gives an empty sequence.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DatabaseV2Searcher>> GetAllFamilyCustomForId(DatabaseV2Searcher topLevel,
            DraroVioBrandCode brand)
        {
            DatabaseV2Searcher dpiLevel, brandLevel;
            if (!TryGetDpiLevel(topLevel, out dpiLevel) || !TryGetBrand(dpiLevel, brand, out brandLevel))
            {
                yield break;
            }
            foreach (DatabaseV2Searcher loopFamilyLevel in GetAllFamilies(brandLevel))
            {
                foreach (DatabaseV2Searcher loopCustomLevel in GetAllCustom(loopFamilyLevel))
                {
                    yield return new Tuple<DpiId, DatabaseV2Searcher>(
                        new DpiId(Math2.Version0, brand, (Byte)loopFamilyLevel.CurrentLevel.Number, 0,
                        (UInt16)loopCustomLevel.CurrentLevel.Number, Math2.Version0), loopCustomLevel);
                }
            }
        }

        /// <summary>
        /// Lazily searches every config below a C node. The id passed down takes its config from
        /// the G node and resets the custom version to 0.0, because the next level fills it from
        /// each R node; the normal version is replaced lower down as well.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DpiSiId>> GetAllDatabasesAtCustomLevel(DatabaseV2Searcher customLevel,
            DpiId hostId, DpiId idSoFar, DpiIdType expectedType)
        {
            foreach (DatabaseV2Searcher loopConfigLevel in GetAllConfig(customLevel))
            {
                IEnumerable<Tuple<DpiId, DpiSiId>> set = GetAllDatabasesAtConfigLevel(loopConfigLevel, hostId,
                    new DpiId(idSoFar.NormalVersion, idSoFar.BrandCode, idSoFar.FamilyCode,
                    (Byte)loopConfigLevel.CurrentLevel.Number, idSoFar.CustomCode, Math2.Version0), expectedType);
                foreach (Tuple<DpiId, DpiSiId> loopValue in set)
                {
                    yield return loopValue;
                }
            }
        }

        /// <summary>
        /// Unlike the iterators, this resolves the path to the C node at call time and returns an
        /// empty sequence if any step is missing. The search itself stays deferred.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DpiSiId>> GetAllDatabasesInCustomForId(DatabaseV2Searcher topLevel,
            DpiId hostId, DpiId idSoFar, DpiIdType expectedType)
        {
            DatabaseV2Searcher customLevel;
            if (!TryGetCustomLevelForId(topLevel, idSoFar, out customLevel))
            {
                return Enumerable.Empty<Tuple<DpiId, DpiSiId>>();
            }
            return GetAllDatabasesAtCustomLevel(customLevel, hostId, idSoFar, expectedType);
        }

        /// <summary>
        /// Walks the DPI, brand, family and custom levels in order. The &amp;&amp; chain stops at
        /// the first missing level, and the output is then set to null.
        /// </summary>
        public static bool TryGetCustomLevelForId(DatabaseV2Searcher topLevel, DpiId id, out DatabaseV2Searcher customLevel)
        {
            DatabaseV2Searcher dpiLevel, brandLevel, familyLevel;
            if (TryGetDpiLevel(topLevel, out dpiLevel)
                && TryGetBrand(dpiLevel, id.BrandCode, out brandLevel)
                && TryGetFamily(brandLevel, id.FamilyCode, out familyLevel)
                && TryGetCustom(familyLevel, id.CustomCode, out customLevel))
            {
                return true;
            }
            customLevel = null;
            return false;
        }

        /// <summary>
        /// Lists each config under a C node as a partial id (both versions 0.0) with its G node.
        /// Select defers the work, so the ids are built during enumeration.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DatabaseV2Searcher>> GetAllConfigs(DatabaseV2Searcher customLevel, DpiId idSoFar)
        {
            return GetAllConfig(customLevel).Select(configLevel => new Tuple<DpiId, DatabaseV2Searcher>(
                new DpiId(Math2.Version0, idSoFar.BrandCode, idSoFar.FamilyCode, (Byte)configLevel.CurrentLevel.Number,
                    idSoFar.CustomCode, Math2.Version0), configLevel));
        }

        /// <summary>
        /// For each R node below a G node, decodes the custom version from the node's number into
        /// the id, with the normal version still 0.0. It then yields whatever
        /// GetAllDatabasesInCustomRev finds under that node.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DpiSiId>> GetAllDatabasesAtConfigLevel(DatabaseV2Searcher configLevel,
            DpiId hostId, DpiId idSoFar, DpiIdType expectedType)
        {
            foreach (DatabaseV2Searcher loopCustomRevLevel in GetAllCustomRevs(configLevel))
            {
                if (!IsValidCustomRev(loopCustomRevLevel))
                {
                    continue;
                }
                var loopId = new DpiId(Math2.Version0, idSoFar.BrandCode, idSoFar.FamilyCode, idSoFar.ConfigCode,
                    idSoFar.CustomCode, GetCustomRev((UInt16)loopCustomRevLevel.CurrentLevel.Number));

                var test = GetAllDatabasesInCustomRev(loopCustomRevLevel,
                    hostId, loopId, expectedType);
                foreach (var loopTest in test)
                {
                    yield return loopTest;
                }
            }
        }

        /// <summary>
        /// Same pattern as GetAllDatabasesInCustomForId, one level deeper: the path to the G node
        /// is resolved immediately.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DpiSiId>> GetAllDatabasesInConfigForId(DatabaseV2Searcher topLevel,
            DpiId hostId, DpiId idSoFar, DpiIdType expectedType)
        {
            DatabaseV2Searcher configLevel;
            if (!TryGetConfigLevelForId(topLevel, idSoFar, out configLevel))
            {
                return Enumerable.Empty<Tuple<DpiId, DpiSiId>>();
            }
            return GetAllDatabasesAtConfigLevel(configLevel, hostId, idSoFar, expectedType);
        }

        public static bool TryGetConfigLevelForId(DatabaseV2Searcher topLevel, DpiId id, out DatabaseV2Searcher configLevel)
        {
            DatabaseV2Searcher dpiLevel, brandLevel, familyLevel, customLevel;
            if (TryGetDpiLevel(topLevel, out dpiLevel)
                && TryGetBrand(dpiLevel, id.BrandCode, out brandLevel)
                && TryGetFamily(brandLevel, id.FamilyCode, out familyLevel)
                && TryGetCustom(familyLevel, id.CustomCode, out customLevel)
                && TryGetConfig(customLevel, id.ConfigCode, out configLevel))
            {
                return true;
            }
            configLevel = null;
            return false;
        }

        /// <summary>
        /// Tries every M and m pair under an R node and gives the id that normal version. Only
        /// pairs where GetDatabaseInMinorRev finds a database of the expected type are yielded.
        /// </summary>
        public static IEnumerable<Tuple<DpiId, DpiSiId>> GetAllDatabasesInCustomRev(
            DatabaseV2Searcher customRevLevel, DpiId hostId, DpiId idSoFar, DpiIdType expectedType)
        {
            foreach (DatabaseV2Searcher loopMajorRevLevel in GetAllMajorRevs(customRevLevel))
            {
                foreach (DatabaseV2Searcher loopMinorRevLevel in GetAllMinorRevs(loopMajorRevLevel))
                {
                    var loopId = new DpiId(new Version((Int32)loopMajorRevLevel.CurrentLevel.Number,
                        (Int32)loopMinorRevLevel.CurrentLevel.Number), idSoFar.BrandCode, idSoFar.FamilyCode,
                        idSoFar.ConfigCode, idSoFar.CustomCode, idSoFar.CustomVersion);

                    Tuple<DpiId, DpiSiId> test = GetDatabaseInMinorRev(loopMinorRevLevel,
                       hostId, loopId, expectedType);
                    if (test.IsNotNull())
                    {
                        yield return test;
                    }
                }
            }
        }

        /// <summary>
        /// Classifies the database at one minor revision. Item1 holds a real id and Item2 a DpiSiId
        /// pairing a virtual id with its host: Real fills only Item1, Virtual only Item2, and Dual
        /// both. Null means nothing of the requested type was found.
        /// </summary>
        public static Tuple<DpiId, DpiSiId> GetDatabaseInMinorRev(DatabaseV2Searcher minorRevLevel,
            DpiId hostId, DpiId idSoFar, DpiIdType expectedType, bool matchPureVirtualIdToHost = false)
        {
            if (expectedType == DpiIdType.Real)
            {
                return GetDatabaseInMinorRev_Real(minorRevLevel, idSoFar);
            }
            else if (expectedType == DpiIdType.Virtual)
            {
                return GetDatabaseInMinorRev_Virtual(minorRevLevel, hostId, idSoFar, matchPureVirtualIdToHost);
            }
            else if (expectedType == DpiIdType.Dual)
            {
                return GetDatabaseInMinorRev_Dual(minorRevLevel, hostId, idSoFar);
            }
            else if (expectedType == DpiIdType.Unspecified)
            {
                // Unspecified tries dual, then virtual, then real, and returns the first non-null
                // result.
                var test = GetDatabaseInMinorRev_Dual(minorRevLevel, hostId, idSoFar);
                if (test.IsNotNull())
                {
                    return test;
                }
                test = GetDatabaseInMinorRev_Virtual(minorRevLevel, hostId, idSoFar, matchPureVirtualIdToHost);
                if (test.IsNotNull())
                {
                    return test;
                }
                test = GetDatabaseInMinorRev_Real(minorRevLevel, idSoFar);
                if (test.IsNotNull())
                {
                    return test;
                }
            }
            // Reached when Unspecified finds nothing and for any expectedType value not handled
            // above.
            return null;
        }

        /// <summary>
        /// Resolves a full id to its m node. The custom version is packed with GetCustomRev and the
        /// normal version's parts are cast to bytes, so components above 255 are truncated before
        /// lookup.
        /// </summary>
        public static bool TryGetMinorRevLevelForId(DatabaseV2Searcher topLevel, DpiId id, out DatabaseV2Searcher minorRevLevel)
        {
            DatabaseV2Searcher dpiLevel, brandLevel, familyLevel, customLevel, configLevel, customRevLevel, majorRevLevel;

            if (TryGetDpiLevel(topLevel, out dpiLevel)
                && TryGetBrand(dpiLevel, id.BrandCode, out brandLevel)
                && TryGetFamily(brandLevel, id.FamilyCode, out familyLevel)
                && TryGetCustom(familyLevel, id.CustomCode, out customLevel)
                && TryGetConfig(customLevel, id.ConfigCode, out configLevel)
                && TryGetCustomRev(configLevel, id.CustomVersion, out customRevLevel)
                && TryGetMajorRev(customRevLevel, (Byte)id.NormalVersion.Major, out majorRevLevel)
                && TryGetMinorRev(majorRevLevel, (Byte)id.NormalVersion.Minor, out minorRevLevel))
            {
                return true;
            }
            minorRevLevel = null;
            return false;
        }

        /// <summary>
        /// Virtual means no minor revision under the same R node holds a database itself; the
        /// database sits at an h node instead. The result is (null, DpiSiId) with the virtual id
        /// and its host.
        /// </summary>
        private static Tuple<DpiId, DpiSiId> GetDatabaseInMinorRev_Virtual(DatabaseV2Searcher minorRevLevel,
            DpiId hostId, DpiId idSoFar, bool matchPureVirtualIdToHost)
        {
            // going up to the ModRev level
            DatabaseV2Searcher modRevLevel = minorRevLevel.ParentLevel.ParentLevel;

            // if any revision below the ModRev level holds a database itself, this is not a virtual ID
            bool foundDual = GetAllMajorRevs(modRevLevel).SelectMany
                (loopMajorRevLevel => GetAllMinorRevs(loopMajorRevLevel)).Any
                (minorRevLevelLoop => minorRevLevelLoop.HasDatabase);
            if (foundDual)
            {
                return null;
            }
            // look for a virtual ID that matches the host id -- the host id ought to be fully contained
            if (matchPureVirtualIdToHost)
            {
                // Scans every revision under the R node for the given host and returns the first
                // whose h node has a database. The returned id uses that revision, which can
                // differ from the minor revision passed in. If none matches, null is returned
                // without trying the other branches.
                foreach (var loopMajorRev in GetAllMajorRevs(modRevLevel))
                {
                    foreach (var loopMinorRev in GetAllMinorRevs(loopMajorRev))
                    {
                        DatabaseV2Searcher hostLevel1, hostLevel2;
                        if (TryGetHostId(loopMinorRev, hostId, out hostLevel1, out hostLevel2) && hostLevel2.HasDatabase)
                        {
                            var test = new DpiId(new Version((Int32)loopMajorRev.CurrentLevel.Number,
                                (Int32)loopMinorRev.CurrentLevel.Number),
                                idSoFar.BrandCode, idSoFar.FamilyCode, idSoFar.ConfigCode,
                                idSoFar.CustomCode, idSoFar.CustomVersion);
                            DpiSiId tmpId = new DpiSiId(test, hostId);
                            return new Tuple<DpiId, DpiSiId>(null, tmpId);
                        }
                    }
                }
            }
            // fall back to the host ID at this minor revision
            else if (hostId.IsNotNull())
            {
                // Only the passed minor revision is checked here, so the virtual id returned is
                // idSoFar unchanged.
                DatabaseV2Searcher hostLevel1, hostLevel2;
                if (TryGetHostId(minorRevLevel, hostId, out hostLevel1, out hostLevel2) && hostLevel2.HasDatabase)
                {
                    var test = new DpiSiId(idSoFar, hostId);
                    return new Tuple<DpiId, DpiSiId>(null, test);
                }
            }
            // finally pick an ID and match it to an arbitrary host ID
            else
            {
                // With no host given, the first H/h pair in tree order whose h has a database and
                // decodes successfully supplies both the revision and the host. The hostId
                // parameter is reused to hold the decoded host.
                foreach (var loopMajorRev in GetAllMajorRevs(modRevLevel))
                {
                    foreach (var loopMinorRev in GetAllMinorRevs(loopMajorRev))
                    {
                        foreach (var loopHostId in GetAllHostIds(loopMinorRev))
                        {
                            if (loopHostId.Item2.HasDatabase && TryParseHostId(loopHostId.Item1, loopHostId.Item2, out hostId))
                            {
                                var test = new DpiId(new Version((Int32)loopMajorRev.CurrentLevel.Number,
                                    (Int32)loopMinorRev.CurrentLevel.Number),
                                    idSoFar.BrandCode, idSoFar.FamilyCode, idSoFar.ConfigCode,
                                    idSoFar.CustomCode, idSoFar.CustomVersion);
                                DpiSiId tmpId = new DpiSiId(test, hostId);
                                return new Tuple<DpiId, DpiSiId>(null, tmpId);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Real means the minor revision holds a database and no host level anywhere under the same
        /// R node does. The result is (idSoFar, null).
        /// </summary>
        private static Tuple<DpiId, DpiSiId> GetDatabaseInMinorRev_Real(DatabaseV2Searcher minorRevLevel,
            DpiId idSoFar)
        {
            // see if the database is present
            if (!minorRevLevel.HasDatabase)
            {
                return null;
            }
            // going up to the ModRev level
            DatabaseV2Searcher modRevLevel = minorRevLevel.ParentLevel.ParentLevel;
            foreach (DatabaseV2Searcher loopMajorRevLevel in GetAllMajorRevs(modRevLevel))
            {
                foreach (DatabaseV2Searcher loopMinorRevLevel in GetAllMinorRevs(loopMajorRevLevel))
                {
                    foreach (Tuple<DatabaseV2Searcher, DatabaseV2Searcher> loopHostId
                        in GetAllHostIds(loopMinorRevLevel))
                    {
                        // A host database at any revision of this R node, not only this one, rules
                        // out a real id.
                        if (loopHostId.Item2.HasDatabase)
                        {
                            return null;
                        }
                    }
                }
            }
            return new Tuple<DpiId, DpiSiId>(idSoFar, null);
        }

        /// <summary>
        /// Dual means the minor revision holds a database and a host database also exists under the
        /// same R node. idSoFar is returned as the real part, with a DpiSiId pairing the host with
        /// the revision where it was found.
        /// </summary>
        private static Tuple<DpiId, DpiSiId> GetDatabaseInMinorRev_Dual(DatabaseV2Searcher minorRevLevel,
            DpiId hostId, DpiId idSoFar)
        {
            if (!minorRevLevel.HasDatabase)
            {
                return null;
            }
            // going up to the ModRev level
            DatabaseV2Searcher modRevLevel = minorRevLevel.ParentLevel.ParentLevel;
            DpiSiId hostIdValue = null;
            if (hostId.IsNotNull())
            {
                // The loops do not stop at a match, so when the host appears under several
                // revisions, the last one in enumeration order is kept.
                foreach (DatabaseV2Searcher loopMajorRev in GetAllMajorRevs(modRevLevel))
                {
                    foreach (DatabaseV2Searcher loopMinorRev in GetAllMinorRevs(loopMajorRev))
                    {
                        DatabaseV2Searcher hostLevel1, hostLevel2;
                        if (TryGetHostId(loopMinorRev, hostId, out hostLevel1, out hostLevel2)
                            && hostLevel2.HasDatabase)
                        {
                            var test = new DpiId(new Version((Int32)loopMajorRev.CurrentLevel.Number,
                                (Int32)loopMinorRev.CurrentLevel.Number), idSoFar.BrandCode, idSoFar.FamilyCode,
                                idSoFar.ConfigCode, idSoFar.CustomCode, idSoFar.CustomVersion);
                            hostIdValue = new DpiSiId(test, hostId);
                        }
                    }
                }

                if (hostIdValue == null)
                {
                    return null;
                }
                return new Tuple<DpiId, DpiSiId>(idSoFar, hostIdValue);
            }
            // pick an arbitrary host
            else
            {
                // Without a host, this takes the first H/h pair under the R node, across all major
                // and minor revisions, whose h holds a database.
                var hostId2 = GetAllMajorRevs(modRevLevel).SelectMany(loopMajorRevLevel => GetAllMinorRevs(loopMajorRevLevel).
                    SelectMany(loopMinorRevLevel => GetAllHostIds(loopMinorRevLevel))).FirstOrDefault(hostLevel => hostLevel.Item2.HasDatabase);
                if (hostId2.IsNull())
                {
                    return null;
                }
                TryParseHostId(hostId2.Item1, hostId2.Item2, out hostId);
                // An H node's parent is an m node and its grandparent an M node, so their numbers
                // rebuild the revision where this host was found.
                var modRevId = new Version((Int32)hostId2.Item1.ParentLevel.ParentLevel.CurrentLevel.Number,
                    (Int32)hostId2.Item1.ParentLevel.CurrentLevel.Number);
                var test = new DpiId(modRevId, idSoFar.BrandCode, idSoFar.FamilyCode,
                    idSoFar.ConfigCode, idSoFar.CustomCode, idSoFar.CustomVersion);
                hostIdValue = new DpiSiId(test, hostId);
                return new Tuple<DpiId, DpiSiId>(idSoFar, hostIdValue);
            }
        }

        #endregion

        #endregion

        #region DraroVioId Members

        /// <summary>
        /// Formats with the invariant culture so the text does not vary by locale; codes are shown
        /// in hex and versions in dotted form. Ver_ shows the base class version. Brand 0x12,
        /// family 3, custom 0x45, custom version 1.2 and config 6 give text beginning "DPI B_12 F_3
        /// C_45 CRev_1.2 G_6".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "DPI B_{0:X} F_{1:X} C_{2:X} CRev_{3} G_{4:X} Ver_{5}",
                (int)BrandCode, FamilyCode, CustomCode, CustomVersion, ConfigCode, Version);
        }

        #endregion
    }
}
