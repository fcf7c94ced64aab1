/*
 * Exposes one GUID identifier both as its string constant and as a parsed Guid value.
 */
using System;

namespace ZalveLia.Workbench.IoWiringTool
{
    public static class IoWiringToolIds
    {
        public const string UserControlRootString = "5F55528A-8B3E-4581-9148-21732B452A96";
        public static readonly Guid UserControlRoot = new Guid(UserControlRootString);
    }
}
