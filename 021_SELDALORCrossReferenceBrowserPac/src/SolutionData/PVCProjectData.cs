/*
 * Carries the device name of a PVC project, which starts out empty.
 */
namespace SELDALOR.CrossReferenceBrowserPackage.SolutionData
{
    public sealed class PVCProjectData
    {
        public string DeviceName;

        public PVCProjectData()
        {
            DeviceName = string.Empty;
        }
    }
}
