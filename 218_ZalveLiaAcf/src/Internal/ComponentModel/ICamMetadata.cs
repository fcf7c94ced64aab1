/*
 * Metadata view that reads the CamIds values attached by CamIdAttribute as an array.
 */
namespace ZalveLia.Acf.Internal.ComponentModel
{
    public interface ICamMetadata
    {
        string[] CamIds { get; }
    }

}
