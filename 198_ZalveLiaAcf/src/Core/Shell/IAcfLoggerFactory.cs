/*
 * Declares how loggers are obtained, keyed either by a type or by a name.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using ZalveLia.Acf.Core.Authoring;
    using System;

    public interface IAcfLoggerFactory : IAcfFactory, IAcfPart
    {
        IAcfLogger CreateLogger(Type type);
        IAcfLogger CreateLogger(string name);
    }
}
