/*
 * Supplies new GUIDs through IGuidService by forwarding to Guid.NewGuid.
 */
using System;
using ZalveLia.MLConverter.CAMCCW;

namespace ZalveLia.MLConverter.Vsx
{
    public class GuidService: SGuidService, IGuidService
    {
        public Guid NewGuid()
        {
            return Guid.NewGuid();
        }
    }
}
