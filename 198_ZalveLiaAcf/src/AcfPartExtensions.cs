namespace ZalveLia.Acf
{
    using System;

    /// <summary>
    /// DisposePart called on a part (103's export disposes the copies it exported), as
    /// AcfElement.DisposePart does for its own parts: a disposable part is disposed.
    /// </summary>
    public static class AcfPartExtensions
    {
        public static void DisposePart(this IAcfPart part)
        {
            IDisposable disposable = part as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
