/*
 * Writes the diagnostic lines for an SFC action control. After the base output comes its name at
 * the current margin, then its qualifier and any indicator and duration one tab deeper.
 */
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcActionControlTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcActionControl ActionControl
        {
            get { return (Isa5SfcActionControl)Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Action control : {1}", Margin, ActionControl.Name);
            Writer.WriteLine("{0}Qualifier : {1}", Margin + "\t", ActionControl.Qualifier);
            // An indicator line needs an indicator object and a reference other than the empty
            // string. A missing variable shows as "(Undefined)", so the reference still prints.
            if (ActionControl.Indicator != null && ActionControl.Indicator.Reference != string.Empty)
            {
                string variableName = ActionControl.Indicator.Variable == null ? "(Undefined)" : ActionControl.Indicator.Variable.Name;
                Writer.WriteLine("{0}Indicator : {1}, Reference : {2}", Margin + "\t", variableName, ActionControl.Indicator.Reference);
            }
            if (ActionControl.Duration != null && ActionControl.Duration.Reference != string.Empty)
            {
                Writer.WriteLine("{0}Duration : {1}", Margin + "\t", ActionControl.Duration.Reference);
            }
        }
    }
}
