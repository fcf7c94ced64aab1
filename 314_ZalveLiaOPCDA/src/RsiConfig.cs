using System.Collections.Generic;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// A configuration reached over an RSI link: what its serial thread needs, gathered while the
    /// project's resources are added (target, password, byte order and memory model, RSI address
    /// and parameters, the two request queues and the resources on that link).
    /// </summary>
    internal class RsiConfig
    {
        public RsiConfig(string theTargetName, string theProjectName, string theConfigName, string theConfigPassword, bool theTargetIsBigEndian)
        {
            TargetName = theTargetName;
            ProjectName = theProjectName;
            ConfigName = theConfigName;
            ConfigPassword = theConfigPassword;
            TargetIsBigEndian = theTargetIsBigEndian;
            ResourceList = new List<ResourceDescriptor>();
        }

        public string TargetName { get; private set; }

        public string ProjectName { get; private set; }

        public string ConfigName { get; private set; }

        public string ConfigPassword { get; private set; }

        public bool TargetIsBigEndian { get; set; }

        public bool TargetIsMemoryLarge { get; set; }

        public ushort TargetRsiAddress { get; set; }

        public netParamRSI RsiParameter { get; set; }

        public IsaComList MyRsiReadManagerQueue { get; set; }

        public IsaComList MyRsiOtherRequestQueue { get; set; }

        public List<ResourceDescriptor> ResourceList { get; private set; }
    }
}
