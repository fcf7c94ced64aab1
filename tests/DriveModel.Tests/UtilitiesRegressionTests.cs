using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveModel.Tests
{
    public class UtilitiesRegressionTests
    {
        [Fact]
        public async Task AsResultReportsTheFailedResponseOfAContinuation()
        {
            var failure = new Result("read failed");
            var read = Task.FromResult(0).ContinueWith(t => new Response<int>(failure));

            Assert.Same(failure, await read.AsResult(false));
        }

        [Fact]
        public void SiReferenceWithoutDigitLimitsKeepsItsFraction()
        {
            var info = new SiRefFdbkInfo(new SIReferenceAndFeedbackInformation(0, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty, string.Empty));

            Assert.Equal(12.75.ToString(CultureInfo.CurrentCulture), info.GetReferenceData(12.75, DateTime.UtcNow).String);
        }

        [Fact]
        public void OrderedDictionaryEnumeratesAsDictionaryEntries()
        {
            var ports = new BlockingOrderedDictionary<string, int>();
            ports.Add("b", 2);
            ports.Add("a", 1);

            var keys = new List<object>();
            foreach (DictionaryEntry entry in (IDictionary)ports)
            {
                keys.Add(entry.Key);
            }

            Assert.Equal(new object[] { "b", "a" }, keys);
        }

        [Fact]
        public void HostIdPublishesEachIdPartOnce()
        {
            var id = new HostId(HostType.DriveTools, new Version(1, 2));

            Assert.Equal(new[] { "H2", "M1", "m2" }, id.AllIdParts.Select(p => p.ToString()));
        }

        [Fact]
        public void CopiedManyToOneDictionaryKeepsItsOwnKeySets()
        {
            var source = new ManyToOneDictionary<byte, string>();
            source.Add(1, "port");
            var copy = new ManyToOneDictionary<byte, string>(source);

            copy.Add(2, "port");

            Assert.Equal(new byte[] { 1 }, source.ValueKeys["port"].ToArray());
        }

        [Fact]
        public void StringBuilderStreamOverwritesAfterASeekBack()
        {
            var text = new StringBuilder("abcd");
            var stream = new StringBuilderStream(text);
            stream.Seek(2, System.IO.SeekOrigin.Begin);

            var bytes = Encoding.Unicode.GetBytes("X");
            stream.Write(bytes, 0, bytes.Length);

            Assert.Equal("aXcd", text.ToString());
        }
    }
}
