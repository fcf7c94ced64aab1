/*
 * Opens the Import Embedded File feature only while the connected controller is uploading. Refresh
 * acts only on a change notification with the exact property name below. It then grants all access
 * when IsUploading is true and no access otherwise. Any other notification, a null event or a
 * missing local matrix leaves the access unchanged.
 */
using System;
using ZalveLia.Acf.Core.Rights;
using SELDALOR.Micro800Controller;
using ZalveLia.ObviFen.Core.Rights;

namespace SELDALOR.Micro800Feature
{
    public class LaptopFromMarsFeature : Micro800Feature
    {
        private const String RmdFeatureName = "Laptop_From_Mars";
        private IAcfLocalFeatureMatrix localFeatureMatrix;

        public LaptopFromMarsFeature(IAcfFeatureMatrix featureMatrix)
            : base(featureMatrix, RmdFeatureName)
        {
            AddFeature(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Import Embedded File");
        }

        override public void Refresh(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.LocalFeatureMatrix == null)
            {
                return;
            }

            if (null == e)
            {
                return;
            }
            if ("ConnnectedController.UploadingModeChanged" != e.PropertyName)
            {
                return;
            }
            // Example: an UploadingModeChanged notification while Uploading is false sets
            // NoAccess.
            this.LocalFeatureMatrix.FeaturePermissionAccess = this.IsUploading ? AcfFeaturePermissionAccess.AllAccess : AcfFeaturePermissionAccess.NoAccess;
        }

        /// <summary>
        /// Virtual so a subclass can supply the upload flag instead of reading the controller
        /// singleton.
        /// </summary>
        virtual protected bool IsUploading
        {
            get { return ConnectedController.Instance.Uploading; }
        }


        protected override IAcfLocalFeatureMatrix LocalFeatureMatrix
        {
            get
            {
                if (this.localFeatureMatrix == null && GlobalFeatureMatrix != null)
                {
                    localFeatureMatrix = GlobalFeatureMatrix.GetLocalFeatureMatrix(GlobalFeatureMatrix.New(Isa5VsxFeatureDefinition.FeatureImportEmbeddedFilesGuid));
                }
                return localFeatureMatrix;
            }
        }
    }
}
