using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using TorvaZa.ActivationNotifier;
using TorvaZa.EasyActivate;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;
using TorvaZa.FactoryTalk.FTAManager.View;

namespace Activation.Tests
{
    /// <summary>
    /// The activation manager (190), the activation client (108) and the notifier (036) on the
    /// activation core's stand-in, whose web service knows no serial number.
    /// </summary>
    [TestFixture]
    public class ActivationManagerTests
    {
        private static string EAText(string name)
        {
            return new System.Resources.ResourceManager("TorvaZa.EasyActivate.Properties.EAResources", typeof(EAModel).Assembly).GetString(name);
        }

        /// <summary>A view that keeps what the presenter reports and runs its progress window at once.</summary>
        private class RecordingView : IView
        {
            public readonly List<string> Results = new List<string>();
            public Control InvocationControl { get { return null; } }
            public IListFacade<FeatureInfo> ListBorrow { get; } = new ListFacade<FeatureInfo>();
            public IListFacade<FeatureInfo> ListFindActivations { get; } = new ListFacade<FeatureInfo>();
            public void SetRefreshFeaturesEnabled(bool shouldEnable) { }
            public void SetBorrowedFeatures(List<FeatureInfo> features) { }
            public void ProgressFormCreate(string caption) { }
            public void ProgressFormIndeterminateCreate(string caption, string initialStatus) { }
            public void ProgressFormShowModal() { }
            public void ProgressFormWaitForLoad() { }
            public bool ProgressFormUserCanceled { get { return false; } }
            public void ProgressFormReportProgress(string message, int percentDone) { }
            public void ProgressFormUpdateProgress(string message) { }
            public void ProgressFormAddResult(string result) { lock (this.Results) this.Results.Add(result); }
            public void ProgressFormClose() { }
            public void NavigateToPage(PageID page) { }
            public void ShowHelp(string helpFile) { }
        }

        /// <summary>
        /// FTAManager -snpk:SERIAL,KEY then Next: the presenter asks the web service, which refuses;
        /// the request carries the refusal and the progress window lists it.
        /// </summary>
        [Test]
        public void ManagerQueryOfASerialNumberIsRefused()
        {
            var view = new RecordingView();
            var presenter = new Presenter();
            presenter.SetModel(new Model());
            presenter.SetView(view);
            var request = new ActRequest("AB12345678", "ABCDE23467", (BindingInfo)null);
            presenter.SetInitialActivationItems(new ActRequestList { request });

            Assert.IsFalse(presenter.OnQueryWebService());
            Assert.AreEqual(eActReqSuccess.Failure, request.success);
            StringAssert.Contains("not known", request.queryErrorMessage);
            Assert.AreEqual(1, view.Results.Count);
            StringAssert.StartsWith("AB12345678 / ABCDE23467: ", view.Results[0]);
        }

        /// <summary>EasyActivate: the service is reachable, the version query is refused, no version is offered.</summary>
        [Test]
        public void EasyActivateQueryIsRefused()
        {
            using (var model = new EAModel("AB12345678", "ABCDE23467", null))
            {
                Assert.IsTrue(model.IsWebServiceReachable());
                string error = null;
                var done = new ManualResetEvent(false);
                model.StartQuery(e => { error = e; done.Set(); });
                Assert.IsTrue(done.WaitOne(10000));
                Assert.AreEqual(EAText("GeneralQueryFailure"), error);
                Assert.IsNull(model.ProductVersions);
                Assert.IsFalse(model.ProductVersionLooksValid());
            }
        }

        /// <summary>EasyActivate: an activation for this computer is refused, since the runtime knows no host of it.</summary>
        [Test]
        public void EasyActivateActivationIsRefused()
        {
            using (var model = new EAModel("AB12345678", "ABCDE23467", "1.0"))
            {
                model.ProductVersion.TechSupported = TechSupportedFlags.FlexNet;
                string error = null;
                var done = new ManualResetEvent(false);
                model.StartFetch(e => { error = e; done.Set(); });
                Assert.IsTrue(done.WaitOne(10000));
                Assert.AreEqual(EAText("FetchHostIdMissing"), error);
                Assert.IsNull(model.DownloadedFileSpec);
            }
        }

        /// <summary>Serial numbers: ten letters or digits, upper-cased and cut to ten when set.</summary>
        [Test]
        public void SerialNumberFormat()
        {
            Assert.IsTrue(EAModel.SerialNumberLooksValid("AB12345678"));
            Assert.IsFalse(EAModel.SerialNumberLooksValid("AB1234567"));
            Assert.IsFalse(EAModel.SerialNumberLooksValid("AB1234567-"));
            Assert.IsFalse(EAModel.SerialNumberLooksValid(null));
            using (var model = new EAModel("ab-12345678xyz", "abcde-23467", null))
            {
                Assert.AreEqual("AB12345678", model.SerialNumber);
                Assert.AreEqual(string.Empty, model["SerialNumber"]);
                model.SerialNumber = "AB12";
                Assert.AreEqual(EAText("ErrorSerialNumberBadLength"), model["SerialNumber"]);
            }
        }

        /// <summary>Product keys leave out letters and digits that look alike (0, 1, 5, I, O, S).</summary>
        [Test]
        public void ProductKeyFormat()
        {
            Assert.IsTrue(EAModel.ProductKeyLooksValid("ABCDE23467"));
            Assert.IsFalse(EAModel.ProductKeyLooksValid("ABCDE23450"));
            using (var model = new EAModel("AB12345678", "abcde-2346o", null))
            {
                Assert.AreEqual("ABCDE2346", model.ProductKey);
                Assert.AreEqual(EAText("ErrorProductKeyBadLength"), model["ProductKey"]);
            }
        }

        /// <summary>The notifier's renewal check: the service is reachable, and with no activation on this computer nothing is to renew.</summary>
        [Test]
        public void NotifierFindsNoRenewals()
        {
            var model = new Model(false);
            var query = new RenewQuery(model);
            var done = new ManualResetEvent(false);
            query.PropertyChanged += (s, e) =>
            {
                if (query.OperationState != RenewQuery.OpState.CheckingPending)
                    done.Set();
            };
            query.BeginCheckRenewals(false);
            Assert.IsTrue(done.WaitOne(10000));
            Assert.AreEqual(RenewQuery.OpState.NoRenewals, query.OperationState);
            Assert.AreEqual(0, query.RenewStatus.Count);
        }
    }
}
