using System.ComponentModel;
using SELDALOR.FeatureMatrix;
using Xunit;
using ZalveLia.Acf.Core.Rights;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The feature matrix service (142) as packages use it: one registers its feature, another
    /// sets and reads the feature's state through the service the package hands out.
    /// </summary>
    public class FeatureMatrixTests
    {
        /// <summary>
        /// A feature that keeps its state as an access right, as the controller features do.
        /// </summary>
        private sealed class AccessFeature : ICcwFeature
        {
            public AcfFeaturePermissionAccess Access = AcfFeaturePermissionAccess.NoAccess;
            public string LastNotice;
            public AccessFeature(string name) { FeatureName = name; }
            public string FeatureName { get; private set; }
            public FeatureState State { get { return StateAccessConverter.AccessRightToState(Access); } }
            public bool SetState(FeatureState state) { Access = StateAccessConverter.StateToAccessRight(state); return true; }
            public void Refresh(object sender, PropertyChangedEventArgs e) { LastNotice = e.PropertyName; }
        }

        private sealed class Controller : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void Change(string name) { PropertyChanged(this, new PropertyChangedEventArgs(name)); }
        }

        // The job: a feature registers, another package disables it and reads it back, and a
        // controller change reaches it through the event listener.
        [Fact]
        public void FeatureRegisteredByOnePackageIsSetAndReadByAnother()
        {
            var feature = new AccessFeature("Sample_Feature");
            Assert.True(new FeatureMatrixPackage().CcwFeatureMatrixService.Register(feature));
            ICcwFeatureMatrixService other = new FeatureMatrixPackage().CcwFeatureMatrixService;

            Assert.True(other.SetState("Sample_Feature", FeatureState.Disabled));
            Assert.Equal(FeatureState.Disabled, other.GetState("Sample_Feature"));
            Assert.Equal(AcfFeaturePermissionAccess.ReadOnly, feature.Access);

            var controller = new Controller();
            SELDALOR.EventListener.EventListener.Instance.Register(controller);
            controller.Change("ControllerMode");
            Assert.Equal("ControllerMode", feature.LastNotice);
            Assert.True(other.Unregister("Sample_Feature"));
        }

        // A name registers once; an unknown name reads Unknown and cannot be set; each state
        // maps to one access right and back, full access reading as enabled.
        [Fact]
        public void RegistryAndAccessRulesHold()
        {
            var service = new CcwFeatureMatrixService();
            Assert.True(service.Register(new AccessFeature("Io_Lock")));
            Assert.False(service.Register(new AccessFeature("Io_Lock")));
            Assert.Equal(FeatureState.Unknown, service.GetState("Laptop"));
            Assert.False(service.SetState("Laptop", FeatureState.Enabled));

            foreach (FeatureState state in new[] { FeatureState.Enabled, FeatureState.Disabled, FeatureState.Hidden })
                Assert.Equal(state, StateAccessConverter.AccessRightToState(StateAccessConverter.StateToAccessRight(state)));
            Assert.Equal(AcfFeaturePermissionAccess.NoAccess, StateAccessConverter.StateToAccessRight(FeatureState.Unknown));
            Assert.Equal(FeatureState.Enabled, StateAccessConverter.AccessRightToState(AcfFeaturePermissionAccess.AllAccess));
        }
    }
}
