/*
 * Builds project configurations: each CreatePart call wraps the given configuration in a new
 * CCWBuildableProjectConfiguration, and Micro800CamLibrary creates one factory lazily and hands it
 * out as a service.
 */
using TorvaZa.ConnectedComponentsWorkbench;

namespace SELDALOR.Micro800CamLibrary
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.VsxBase.Project;
	using ZalveLia.JALRITO.RMD.Vsx;

	internal class Micro800Factory : IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration>, IAcfPart
	{
		public BuildableProjectConfiguration CreatePart(ProjectConfiguration param)
		{
			return new CCWBuildableProjectConfiguration(param);
		}

		public object SyncRoot
		{
			get { return _syncRoot; }
		}

		/// <summary>
		/// Created once per factory and never replaced, so every SyncRoot caller locks the same
		/// object.
		/// </summary>
		private readonly object _syncRoot = new object();
	}
}
