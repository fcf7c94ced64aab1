using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DriveStandIn;
using LORLEVEX.PresentationModels.Repository;
using ValnoZa;
using ZenmeTro;
using Xunit;

namespace DriveAccess.Tests
{
    /// <summary>The diagram set's notice of removed diagrams (part 342), kept by a subscriber.</summary>
    [Collection("stand-in network")]
    public class DiagramSetRegressionTests
    {
        [Fact]
        public void TheRemovedNoticeStillNamesTheRemovedDriveAfterTheRemove()
        {
            // The set raises its notices through the thread that made it, as on the program's UI
            // thread; a thread of its own keeps the test runner's workers, which an earlier window
            // test may have used, out of it.
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try { RemoveAndReadTheNotice(); }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            if (failure != null) throw failure;
        }

        private static void RemoveAndReadTheNotice()
        {
            string diagrams = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../342_ValnoZa/Diagrams"));
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fenlevio Automation\Common", "Diagrams Path", diagrams);
            StandInDrive drive = new StandInDrive { FamilyCode = 6, ConfigCode = 1 };
            drive.Add(25, "Motor NP Volts", "VAC", 4000, 100, 6900, 1);
            using (DiagramSet set = new DiagramSet(new Container()))
            {
                Assert.True(set.DiagramRoots.Add(drive, 0));
                DiagramSetCollectionChange removed = null;
                set.DiagramsRemoved += (sender, e) => removed = e;

                Assert.True(set.DiagramRoots.Remove(new DiagramRootID(drive, 0)));

                Assert.Equal(new[] { new DiagramRootID(drive, 0) }, removed.RootIDs.ToArray());
            }
        }
    }

    /// <summary>The presentation models of part 343: the submit bracket of a model made outside a
    /// model repository, as the peripheral list makes the revision and rating models.</summary>
    public class PresentationModelRegressionTests
    {
        [Fact]
        public void AModelOutsideARepositoryEndsItsCommitWithoutThrowing()
        {
            var item = new SubmitEventItem();
            item.CommittingData();

            Assert.Null(Record.Exception(() => item.DataCommitted()));
        }
    }
}
