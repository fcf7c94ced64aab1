using System;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Workbench.Dictionary.GUI.Utilities;
using ZalveLia.Workbench.SpyList;
using ZalveLia.ObviFen.Core.Rights;

namespace SELDALOR.ActivationPkg
{
	/// <summary>
	/// Switches the feature permissions between the Standard and the Developer edition.
	///</summary>
	public class FeatureMatrix
	{
		#region Properties
		
		/// <summary>
		/// Module id under which the local feature matrix is created on first use.
		/// </summary>
		private static readonly Guid AcfLicenseModuleGuid = new Guid("2851E0AB-0586-44b9-9200-3D41406E1E06");
		#endregion
		
		#region Fields
		private static FeatureMatrix instance;
		/// <summary>
		/// Public static flag set by the two Change methods and read without the lock.
		/// </summary>
		public static bool IsDeveloperEditionInstall = false;
		#endregion
		
		#region Constructors and destructors

		private FeatureMatrix()
		{
		}
		#endregion

		#region Properties
		private IAcfFeatureMatrix acfFeatureMatrixService;

		private IAcfGlobalFeatureMatrix acfGlobalFeatureMatrix;
		
		private IAcfLocalFeatureMatrix acfLocalFeatureMatrix;
		
		private IAcfLocalFeatureMatrix AcfLocalFeatureMatrix
		{
			get {
				// Built once, on first access; the three features are registered right after the
				// local matrix exists, because AddFeature throws while acfLocalFeatureMatrix is
				// still null.
				if (this.acfLocalFeatureMatrix == null && this.AcfGlobalFeatureMatrix != null) {
					this.acfLocalFeatureMatrix = this.AcfGlobalFeatureMatrix.GetLocalFeatureMatrix(this.AcfGlobalFeatureMatrix.New(AcfLicenseModuleGuid));

					this.AddFeature(DictionaryFeatureDefinition.GuidDictionaryModule, "Structure Access");
					this.AddFeature(SpyListFeatureDefinition.GuidSpyListModule, "SpyList Access");
					this.AddFeature(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg,"Password");
				}
				
				return this.acfLocalFeatureMatrix;
			}
		}
		
		private IAcfGlobalFeatureMatrix AcfGlobalFeatureMatrix
		{
			get {
				if (this.acfGlobalFeatureMatrix == null) {
					// Needs acfFeatureMatrixService assigned first, otherwise this throws
					// NullReferenceException. The result is cached, so a service passed in a later
					// call never replaces it.
					this.acfGlobalFeatureMatrix = this.acfFeatureMatrixService.GetGlobalFeatureMatrix();
				}
				
				return this.acfGlobalFeatureMatrix;
			}
		}
		
		#endregion

		/// <summary>
		/// Gets the single instance.
		/// </summary>
		/// <returns>The single instance.</returns>
		private static FeatureMatrix GetInstance()
		{
			// The lock only guards creating the instance; the field writes in the Change methods
			// run outside it.
			lock (syncHandle)
			{
				if (instance == null)
				{
					instance = new FeatureMatrix();
				}

				return instance;
			}
		}

		// synch must lock on a static always accessable object 
		private static object syncHandle = new object();

		/// <summary>
		/// Sets the feature permissions to the Standard edition.
		/// </summary>
		/// <param name="acfFeatureMatrixService"></param>
		public static void ChangeLicenseToStandard(IAcfFeatureMatrix acfFeatureMatrixService)
		{
			if (acfFeatureMatrixService == null) {
				throw new ArgumentNullException("acfFeatureMatrixService");
			}

			// GetInstance must run before instance is read on the next line, since instance is
			// null until the first call.
			FeatureMatrix.GetInstance().acfFeatureMatrixService = acfFeatureMatrixService;
			// Read-only is the standard level of access: the features are seen, not used.
			instance.AcfLocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadOnly;
			IsDeveloperEditionInstall = false;
		}
		
		/// <summary>
		/// Sets the feature permissions to the Developer edition.
		/// </summary>
		/// <param name="acfFeatureMatrixService"></param>
		public static void ChangeLicenseToDeveloper(IAcfFeatureMatrix acfFeatureMatrixService)
		{
			if (acfFeatureMatrixService == null) {
				throw new ArgumentNullException("acfFeatureMatrixService");
			}

			FeatureMatrix.GetInstance().acfFeatureMatrixService = acfFeatureMatrixService;
			// Read-write is the developer level of access.
			instance.AcfLocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadWrite;
			IsDeveloperEditionInstall = true;
		}

		/// <summary>
		/// Adds a feature to the local feature matrix when it is not there yet.
		/// </summary>
		/// <param name="moduleId"></param>
		/// <param name="id"></param>
		private void AddFeature(Guid moduleId, string id)
		{
			if (string.IsNullOrEmpty(id)) {
				throw new ArgumentNullException("id");
			}
			
			if (acfLocalFeatureMatrix == null) {
				throw new InvalidOperationException("acfLocalFeatureMatrix");
			}
			
			// Builds the feature key from module and name; New(_id) then adds it, and the
			// ContainsKey check prevents a duplicate entry.
			var _id = acfLocalFeatureMatrix.New(moduleId, id);
			if (!acfLocalFeatureMatrix.ContainsKey(_id))
			{
				acfLocalFeatureMatrix.New(_id);
			}
		}

	}
}
