/*
 * Provides configuration flags through one shared Current instance; UseInitialValueComplexUI reads
 * that key as a boolean, passing false as the fallback.
 */
using ZalveLia.DotNet.Util;

namespace ZalveLia.Workbench
{
    internal class WorkbenchSettings : BaseConfigSettings
    {
        public static readonly WorkbenchSettings Current = new WorkbenchSettings();

        public bool UseInitialValueComplexUI
        {
            get { return GetBoolValue("UseInitialValueComplexUI", false); }
        }
    }
}
