using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.File;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using Xunit;

namespace DriveModel.Tests
{
    /// <summary>
    /// Parameter replies and file definition records of the DPI drive model (125).
    /// </summary>
    public class DpiParametersRegressionTests
    {
        [Fact]
        public void AParameterValueIsTakenFromTheBytesAfterTheDpiHeader()
        {
            // A 16-bit parameter's reply: the three DPI header bytes, then 0x1234.
            var reply = new Response<byte[]>(new byte[] { 0, 0, 0, 0x34, 0x12 }, DateTime.UtcNow);
            int index = 0;
            Assert.True(DpiParsing.InterpretBaseDpi(reply, ref index).IsSuccess());

            Assert.True(ParametersValueDpiAdapter.TryParseData(reply.Data, (DpiParameterDescriptor)3, ref index, out DpiParameterData value).IsSuccess());

            Assert.Equal(0x1234u, value.GetUIntToWrite());
        }

        [Fact]
        public void AFilledAndFrozenFileDefinitionIsCopiedWholeAndEqualsItsCopy()
        {
            var definition = new FileDefinitionData();
            byte[] manifest = { 0x3C, 0x61, 0x2F, 0x3E };
            definition.FileManifest.Write(manifest, 0, manifest.Length);
            var item = new FileDefinitionItemData();
            item.Data.Write(new byte[] { 1, 2, 3 }, 0, 3);
            definition.Items.Add(1, item);
            definition.Freeze();

            var copy = (FileDefinitionData)definition.CloneUnfrozen();

            Assert.Equal(manifest.Length, copy.FileManifest.Length);
            Assert.Equal(3, copy.Items[1].Data.Length);
            Assert.True(copy.Equals(definition, RecordTypes.AllData));
        }
    }
}
