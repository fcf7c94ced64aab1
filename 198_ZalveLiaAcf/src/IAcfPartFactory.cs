/*
 * Creates a part from a runtime Type, which IsAllowCreatePart can check first.
 */
using System;

namespace ZalveLia.Acf
{
    public interface IAcfPartFactory : IAcfFactory
    {
        IAcfPart CreatePart(Type objectType);
    }
}
