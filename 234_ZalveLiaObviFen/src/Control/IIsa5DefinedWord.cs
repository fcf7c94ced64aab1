/*
 * Declares a defined word that is also ordered and a service provider element, and exposes its
 * read/write access rights.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;


namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5DefinedWord : IAcfDefinedWord, IIsa5OrderedElement, ZalveLia.Acf.IAcfServiceProviderElement
    {
        AcfReadWriteAccess AccessRights { get; }
    }
}
