/*
 * Writes an SFC step: its name, position, initial flag, associated action names, activation and
 * duration references, and text buffer location. Every detail is one tab deeper than the name.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcStepTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcStep Step
        {
            get { return (Isa5SfcStep)Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Step : {1}", Margin, Step.Name);
            Writer.WriteLine("{0}Position : x = {1}, y = {2}", Margin + "\t", Step.Point.Pt.X, Step.Point.Pt.Y);
            Writer.WriteLine("{0}Is initial : {1}", Margin + "\t", Step.IsInitial);
            // The actions line is left out entirely when the step has no actions.
            if (Step.Actions.Any())
            {
                Writer.WriteLine("{0}Associated actions : ({1})", Margin + "\t", MakeActionNameList(Step.Actions));
            }
            // The pattern match also rejects null, so activation and duration print only as
            // variable accesses with a non-empty reference.
            if (Step.Activation is IAcfVariableAccess activation && !string.IsNullOrEmpty(activation.Reference))
            {
                Writer.WriteLine("{0}Activation : {1}", Margin + "\t", activation.Reference);
            }
            if (Step.Duration is IAcfVariableAccess duration && !string.IsNullOrEmpty(duration.Reference))
            {
                Writer.WriteLine("{0}Duration : {1}", Margin + "\t", duration.Reference);
            }
            GenerateTextBufferLocation(Step.TextBufferLocation, Margin + "\t");
        }

        /// <summary>
        /// Joins action names with ", ", so A1 and A2 give "A1, A2". A comma is added only once the
        /// text is non-empty, so names "" and "B" give "B".
        /// </summary>
        private static string MakeActionNameList(IEnumerable<ZalveLia.Acf.Control.Imperative.Sfc.IAcfAction> actions)
        {
            var actionList = string.Empty;
            foreach (var action in actions)
            {
                if (actionList != string.Empty)
                {
                    actionList += ", ";
                }
                actionList += action.Name;
            }
            return actionList;
        }
    }
}
