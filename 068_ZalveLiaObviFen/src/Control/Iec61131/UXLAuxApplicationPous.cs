namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// The POU types (POUs.RefPOUtype, see <see cref="Isa5PouType"/>) that can hold sub-POUs: a
    /// program holds its child programs, a function block its sub-blocks. Only those without a
    /// father are listed directly under a resource.
    /// </summary>
    internal static class UXLAuxApplicationPous
    {
        internal const int eXLAuxContainer = (int)Isa5PouType.Program;
        internal const int eXLFunctionBlock = (int)Isa5PouType.FunctionBlock;
    }
}
