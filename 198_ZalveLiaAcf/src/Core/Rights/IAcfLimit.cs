/*
 * Three settable values: a limited flag, a maximum count and a current count.
 */
namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfLimit
    {
        bool IsLimited { get; set; }
        int MaxCountAllowed { get; set; }
        int CurrentCount { get; set; }
    }
}
