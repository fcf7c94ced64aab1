namespace ZalveLia.Acf
{
    /// <summary>
    /// Marks a part that is offered as a service of the shell or of the model.
    /// </summary>
    public interface IAcfService : IAcfPart
    {
    }
}
