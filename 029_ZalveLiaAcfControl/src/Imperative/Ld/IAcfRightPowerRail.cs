namespace ZalveLia.Acf.Control.Imperative.Ld
{
    /// <summary>
    /// The right power rail of a ladder diagram.
    /// </summary>
    public interface IAcfRightPowerRail : IAcfPowerRail
    {

    }
}
