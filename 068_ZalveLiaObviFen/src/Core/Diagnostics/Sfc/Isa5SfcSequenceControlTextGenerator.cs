/*
 * Writes an SFC sequence control: its name at the margin, then its qualifier and position one tab
 * deeper.
 */
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcSequenceControlTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcSequenceControl SequenceControl
        {
            get { return (Isa5SfcSequenceControl) Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Sequence control : {1}", Margin, SequenceControl.Name);
            Writer.WriteLine("{0}Qualifier : {1}", Margin + "\t", SequenceControl.Qualifier);
            Writer.WriteLine("{0}Position : x = {1}, y = {2}", Margin + "\t", SequenceControl.Point.Pt.X, SequenceControl.Point.Pt.Y);
            // When present, the attached broken line is written by its own generator at the deeper
            // margin, so its points appear under this control.
            if (SequenceControl.BrokenLine != null)
            {
                Generate(this, SequenceControl.BrokenLine, Writer, Margin + "\t");
            }
        }
    }
}
