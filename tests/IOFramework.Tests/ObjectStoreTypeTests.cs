using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using Xunit;

namespace IOFramework.Tests
{
    /// <summary>
    /// An object that the object store writes as an octet-stream part reads back, and a part that
    /// holds a type the store never writes is refused.
    /// </summary>
    public class ObjectStoreTypeTests
    {
        public enum Mode { Off, Run }

        [Serializable]
        public class Channel
        {
            public string Name;
            public Mode Mode;
        }

        /// <summary>A serializable object of the program's own assemblies, as a caller of the store keeps one.</summary>
        [Serializable]
        [TypeVersion("1.0")]
        public class Stored
        {
            public int Count;
            public Guid Id;
            public List<Channel> Channels = new List<Channel>();
            public Dictionary<string, int[]> Limits = new Dictionary<string, int[]>();
            public Dictionary<Guid, Action<Stored>> Actions = new Dictionary<Guid, Action<Stored>>();

            public Stored()
            {
                Actions.Add(Guid.Empty, s => s.Count++);
            }
        }

        private const string Controller = "Controller1";

        private static string WriteStore(Stored stored)
        {
            string file = Path.Combine(Path.GetTempPath(), "ObjectStoreTypeTests.ccwsln");
            using (IObjectStore store = ObjectStore.Open(file, true))
            {
                store.Write(Controller, "2080-LC50-24QWB", 12, 0);
                store.Write(Controller, Guid.Empty, new Version(1, 0), 1, null, stored);
            }
            return file;
        }

        [Fact]
        public void OctetStreamObjectReadsBackAndAPartHoldingAForeignTypeIsRefused()
        {
            var stored = new Stored { Count = 3, Id = Guid.NewGuid() };
            stored.Channels.Add(new Channel { Name = "In0", Mode = Mode.Run });
            stored.Limits.Add("Speed", new[] { 1, 2 });
            string file = WriteStore(stored);

            using (IObjectStore store = ObjectStore.Open(file))
            {
                var read = store.Read<Stored>(Controller, new Version(1, 0), 1);
                Assert.Equal(stored.Id, read.Id);
                Assert.Equal(Mode.Run, read.Channels.Single().Mode);
                Assert.Equal(new[] { 1, 2 }, read.Limits["Speed"]);
                read.Actions[Guid.Empty](read);
                Assert.Equal(4, read.Count);
            }

            using (var package = Package.Open(file, FileMode.Open, FileAccess.ReadWrite))
            {
                var part = package.GetParts().Single(p => p.ContentType == "application/octet-stream");
                using (var stream = part.GetStream(FileMode.Create))
                    new BinaryFormatter().Serialize(stream, new Hashtable { { "Count", 3 } });
            }
            using (IObjectStore store = ObjectStore.Open(file))
            {
                var entry = store.Manifest.AllObjects.Single();
                Assert.Throws<SerializationException>(() => store.Read(entry));
            }
        }
    }
}
