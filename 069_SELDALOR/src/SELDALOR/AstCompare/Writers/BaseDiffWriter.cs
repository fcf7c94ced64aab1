/*
 * Subclasses implement WriteDiff to write a compared XTree to the given file.
 */
using ActiproSoftware.Text.Parsing;

namespace SELDALOR.AstCompare.Writers {
    public abstract class BaseDiffWriter {
        public abstract void WriteDiff(XTree tree, string file);
    }
}
