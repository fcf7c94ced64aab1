namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Values of a POU's CustomFBD column (<see cref="Isa5Pou.CustomFBD"/>): 0 is no custom FBD; 1 is the SAMA
    /// style.
    /// </summary>
    public static class Isa5CustomFBD
    {
        public const int None = 0;
    }
}
