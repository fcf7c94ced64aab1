using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcActionTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcAction Action
        {
            get { return (Isa5SfcAction)Element; }
        }

        /// <summary>
        /// Writes an SFC action: its name, an optional comment, its control, its text buffer
        /// location and its body, with every detail one tab deeper than the name.
        /// </summary>
        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Action : {1}", Margin, Action.Name);
            GenerateCommentIfRequired(Action.Comment, Margin + "\t");
            // A missing control still gets a line reading "(Undefined)"; otherwise the generator
            // chosen for the control's type writes it.
            if (Action.Control == null)
            {
                Writer.WriteLine("{0}Control : (Undefined)", Margin + "\t");
            }
            else
            {
                Generate(this, Action.Control, Writer);
            }
            GenerateTextBufferLocation(Action.TextBufferLocation, Margin + "\t");
            GenerateBody(Action, Margin + "\t");
        }
    }
}
