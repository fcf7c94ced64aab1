/*
 * Describes a command by a string name and an integer identifier.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfCommandInfo : IAcfPart
    {
        string CommandName { get; }
        int CommandID { get; }
    }
}
