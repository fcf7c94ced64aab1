using System;
using System.IO;
using System.Threading;
using Xunit;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace Acf.Tests
{
    /// <summary>
    /// The ACF package's file watcher: a file that an element wrote is changed outside the IDE, and its
    /// tree node updates the element from it; the IDE's own save, bracketed by Suspend and Resume, is not
    /// taken for an outside change.
    /// </summary>
    public class FileWatcherTests
    {
        private sealed class Node : NodePrograms
        {
            public readonly AutoResetEvent Updated = new AutoResetEvent(false);

            public override void UpdateElement()
            {
                Updated.Set();
            }
        }

        [Fact]
        public void AFileChangedOutsideTheIdeUpdatesItsElement()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "<a/>");
            var node = new Node();
            var watcher = new AcfFileWatcher();
            watcher.AddFileToWatch(file, node);
            try
            {
                watcher.SuspendFileToWatch(null);
                File.WriteAllText(file, "<b/>");
                File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddSeconds(2));
                watcher.ResumeFileToWatch(null);
                Assert.False(node.Updated.WaitOne(1500));

                File.WriteAllText(file, "<c/>");
                File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddSeconds(4));
                Assert.True(node.Updated.WaitOne(5000));
            }
            finally
            {
                watcher.RemoveFileToWatch(file);
                File.Delete(file);
            }
        }
    }
}
