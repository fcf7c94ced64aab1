/*
 * Lets an implementer hand out the ProjectStructure it wraps through a single call.
 */
namespace ZalveLia.ObviFen
{
    internal interface IIsa5DatabaseWrapper
    {
        ProjectStructure GetDatabase();
    }
}
