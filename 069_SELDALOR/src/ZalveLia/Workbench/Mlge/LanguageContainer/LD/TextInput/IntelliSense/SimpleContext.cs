namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
    using ActiproSoftware.Text;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

    /// <summary>
    /// What SimpleContextFactory finds at an offset of the rung text: the function called there,
    /// where its argument list starts and which argument the offset is in.
    /// </summary>
    public class SimpleContext
    {
        public SimpleContext(TextSnapshotOffset snapshotOffset)
        {
            this.SnapshotOffset = snapshotOffset;
        }

        public TextSnapshotOffset SnapshotOffset { get; private set; }

        public SimpleContextType Type { get; set; }

        public TextSnapshotRange? InitializationSnapshotRange { get; set; }

        public FunctionAstNode CurrentFunction { get; set; }

        public TextSnapshotOffset? ArgumentListSnapshotOffset { get; set; }

        public int? ArgumentIndex { get; set; }
    }
}
