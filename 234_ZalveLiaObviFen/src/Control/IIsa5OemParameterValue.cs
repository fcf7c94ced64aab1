/*
 * Pairs a parameter definition with the string value set for it.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5OemParameterValue : IAcfElement
    {
        IIsa5OemParameter OemParameter { get; set; }
        string Value { get; set; }
    }
}
