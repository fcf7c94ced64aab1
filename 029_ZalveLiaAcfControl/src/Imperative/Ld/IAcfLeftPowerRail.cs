namespace ZalveLia.Acf.Control.Imperative.Ld
{
    /// <summary>
    /// The left power rail of a ladder diagram.
    /// </summary>
    public interface IAcfLeftPowerRail : IAcfPowerRail
    {

    }
}
