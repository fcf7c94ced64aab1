namespace TORLELIX.Main
{
    /// <summary>
    /// The context of the GSR application: the root of its device tree.
    /// </summary>
    public class GSRContext
    {
    }
}
