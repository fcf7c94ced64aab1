namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// The source text of a new POU body, one for each language; $POUName$ stands for the POU's
    /// name. No file gives the texts: each is the frame that Isa5StfFrameGenerator writes for a
    /// program with no language container yet (prologue and epilogue).
    /// </summary>
    internal static class PouFileTemplates
    {
        private const string EmptyProgram = "PROGRAM $POUName$\r\nEND_PROGRAM";

        public static string DefaultSFC { get { return EmptyProgram; } }

        public static string DefaultST { get { return EmptyProgram; } }

        public static string DefaultIL { get { return EmptyProgram; } }

        public static string DefaultLD { get { return EmptyProgram; } }

        public static string DefaultFBD { get { return EmptyProgram; } }

        public static string DefaultFC { get { return EmptyProgram; } }
    }
}
