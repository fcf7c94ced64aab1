namespace ZalveLia.Acf.VsxBase.Project
{
    public partial class ProjectConfiguration
    {
        /// <summary>
        /// Asks the project (and through it the controller project) for its factory of build
        /// configurations; without one the plain build configuration is used.
        /// </summary>
        partial void CreateBuildable(ref BuildableProjectConfiguration buildable)
        {
            IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration> factory =
                ProjectMgr.GetService(typeof(IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration>))
                as IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration>;
            if (factory != null)
            {
                buildable = factory.CreatePart(this);
            }
        }
    }
}
