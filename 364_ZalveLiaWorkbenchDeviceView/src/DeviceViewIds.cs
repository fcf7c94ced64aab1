/*
 * Fixed identifiers for the device view root, the resources group, a single resource and the
 * variables node. Each is given both as a const string, usable where a constant is required, and
 * as a Guid parsed from that string.
 */
using System;

namespace ZalveLia.Workbench.DeviceView
{
    public static class DeviceViewIds
    {
        public const string DeviceViewRootString = "4b949293-ff2f-42d1-a350-31dcbf515578";
        public static readonly Guid DeviceViewRoot = new Guid(DeviceViewRootString);

        public const string ResourcesString = "ff280b57-86f8-4cc6-84bd-c40bfbd421b5";
        public static readonly Guid Resources = new Guid(ResourcesString);

        public const string ResourceString = "1ba11695-7c76-4fa2-81c3-213dbd56bbfa";
        public static readonly Guid Resource = new Guid(ResourceString);

        public const string VariablesString = "fbb2904f-dceb-41cf-b2f7-f2c6f24a4fcb";
        public static readonly Guid Variables = new Guid(VariablesString);
    }
}
