using System;
using System.IO;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Utilities;
using Xunit;
using static DriveModel.Tests.DrivePackage;

namespace DriveModel.Tests
{
    /// <summary>
    /// The model core's module databases and node records (065), as the drive models use them.
    /// </summary>
    public class ModelCoreRegressionTests
    {
        [Fact]
        public void ReplacingAModuleDatabaseWithoutMergingDropsItsOldModuleData()
        {
            var id = new UnknownId(new[] { new ObjectCatalogIdPart('T', 9), new ObjectCatalogIdPart('S', 1), new ObjectCatalogIdPart('B', (ulong)new Random().Next(0x10000, 0x7FFFFFFF)) });
            string file = DatabasesV2.PathForDatabase(id.AllIdParts, true);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string oldData = Guid.NewGuid().ToString("D");
            File.WriteAllBytes(file, Package(
                ("_Header.xml", Text(Part("T9-S1-", "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>" + Path.GetFileName(file) + "</FileName>", ""))),
                (oldData + ".xml", Text(Part("T9-S1-", "LORLEVEX.Model.Core.ModuleData", "LORLEVEXModelCore", oldData, "", "")))));
            try
            {
                Assert.True(DatabasesV2.TryGetExistingModuleDb(id, out ModuleStore database));
                Assert.Equal(new[] { Guid.Parse(oldData) }, database.GetAllModuleData());

                Assert.True(database.LoadData(DatabasesV2.GetModuleDB(id, true), false));

                Assert.Empty(database.GetAllModuleData());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TwoNodeRecordsWithoutNodeFilesCompareEqual()
        {
            Assert.True(new NodeLiveData().Equals(new NodeLiveData(), RecordTypes.ConfigNvsData));
        }

        [Fact]
        public void BitOfAVectorTrendValueIsReadAtItsIndex()
        {
            var trendValue = new DatumVariant(new BitVector64(1UL << 9));

            new VectorToBoolChanging(new VectorSource(), 9).TryGetData(trendValue, DateTime.UtcNow, out Datum bit9);
            new VectorToBoolChanging(new VectorSource(), 0).TryGetData(trendValue, DateTime.UtcNow, out Datum bit0);

            Assert.True(((Datum<bool>)bit9).Value);
            Assert.False(((Datum<bool>)bit0).Value);
        }

        /// <summary>A 64-bit vector value to cut a bit from; only what the constructor reads is given.</summary>
        private sealed class VectorSource : ITrendData
        {
            public DatumVariantType DataUsage => DatumVariantType.BitVector64;
            public string Description => "Status";
            public IDataManager Manager => null;
            public Datum Data => null;
            public bool IsSupported => true;
            public IReadable ReadSource => null;
            public string PathId => null;
            public object SyncRoot => this;
            public Datum Minimum => null;
            public Datum Maximum => null;
            public bool SetData(Datum data, UpdatedDataSet updater) => false;
            public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data) => throw new NotSupportedException();
        }
    }
}
