using System;
using System.ComponentModel.Design;
using SELDALOR.ActivationPkg;
using SELDALOR.ActivationPkg.Resources;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.Workbench.Dictionary.GUI.Utilities;
using ZalveLia.Workbench.SpyList;
using Xunit;

namespace ActivationPackage.Tests
{
    /// <summary>
    /// The activation package's start-up (058) through its service and the feature matrix, with the
    /// licence stand-in refusing.
    /// </summary>
    public class StartupEditionTests
    {
        private static readonly Guid LicenseModule = new Guid("2851E0AB-0586-44b9-9200-3D41406E1E06");
        /// <summary>The features that the licence module sets, each under its own module.</summary>
        private static readonly Tuple<Guid, string>[] Features =
        {
            Tuple.Create(DictionaryFeatureDefinition.GuidDictionaryModule, "Structure Access"),
            Tuple.Create(SpyListFeatureDefinition.GuidSpyListModule, "SpyList Access"),
            Tuple.Create(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Password"),
        };

        private readonly IAcfFeatureMatrix _featureMatrix = new AcfFeatureMatrix(new ServiceContainer());

        private IAcfLocalFeatureMatrix LicenseMatrix
        {
            get
            {
                IAcfGlobalFeatureMatrix gfm = _featureMatrix.GetGlobalFeatureMatrix();
                return gfm.GetLocalFeatureMatrix(gfm.New(LicenseModule));
            }
        }

        private IAcfFeaturePermission Feature(Tuple<Guid, string> feature)
        {
            return LicenseMatrix[LicenseMatrix.New(feature.Item1, feature.Item2)];
        }

        /// <summary>Whether a feature may be used (read-write) once every module's say is combined.</summary>
        private bool UseAllowed(Tuple<Guid, string> feature)
        {
            IAcfId id = LicenseMatrix.New(feature.Item1, feature.Item2);
            return _featureMatrix.GetGlobalFeatureMatrix().New(id, AcfFeaturePermissionAccess.ReadWrite).IsAllowed();
        }

        /// <summary>
        /// As the package starts: the activation client refuses to start, so the package takes the
        /// standard edition; the licence check itself never passes either.
        /// </summary>
        [Fact]
        public void RefusedActivationStartsTheStandardEdition()
        {
            IActivationService service = new ActivationService(null);
            object loader;
            string message;

            Assert.False(service.FTAInit(out loader, null, out message));
            Assert.Null(loader);
            Assert.Equal(ActivationRes.ActivationLoadLibraryFailCaption, message);

            Assert.Throws<ArgumentNullException>(() => FeatureMatrix.ChangeLicenseToStandard(null));
            FeatureMatrix.ChangeLicenseToStandard(_featureMatrix);

            bool passed;
            try { passed = service.CheckActivation(); }
            catch (DllNotFoundException) { passed = false; }
            Assert.False(passed);
            Assert.False(FeatureMatrix.IsDeveloperEditionInstall);
            Assert.EndsWith("Standard Edition", service.GetProductName());
            foreach (var feature in Features)
            {
                Assert.Equal(AcfFeaturePermissionAccess.ReadOnly, Feature(feature).FeaturePermissionAccess);
                Assert.False(UseAllowed(feature));
            }
        }
    }
}
