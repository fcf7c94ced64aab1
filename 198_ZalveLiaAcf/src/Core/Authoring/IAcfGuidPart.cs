/*
 * Gives a part a read-only Guid for its element.
 */
namespace ZalveLia.Acf.Core.Authoring
{
	public interface IAcfGuidPart : IAcfPart
    {
        System.Guid ElementGuid { get;}
    }
}
