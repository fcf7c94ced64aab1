/*
 * Writes an SFC transition: its name, an optional comment, its position, the names of the steps
 * before and after it, its text buffer location, any positive priority and finally its body.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcTransitionTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcTransition Transition
        {
            get { return (Isa5SfcTransition)Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Transition : {1}", Margin, Transition.Name);
            GenerateCommentIfRequired(Transition.Comment, Margin + "\t");
            Writer.WriteLine("{0}Position : x = {1}, y = {2}", Margin + "\t", Transition.Point.Pt.X, Transition.Point.Pt.Y);
            // Each step list is fetched once to test for entries and again to build the names. The
            // line is left out when the list is empty.
            if (Transition.GetPreceedingSteps().Any())
            {
                Writer.WriteLine("{0}Preceeding steps : ({1})", Margin + "\t", MakeStepNameList(Transition.GetPreceedingSteps()));
            }
            if (Transition.GetSucceedingSteps().Any())
            {
                Writer.WriteLine("{0}Succeeding steps : ({1})", Margin + "\t", MakeStepNameList(Transition.GetSucceedingSteps()));
            }
            GenerateTextBufferLocation(Transition.TextBufferLocation, Margin + "\t");
            // A priority of zero or below is left out of the output.
            if (Transition.Priority > 0)
            {
                Writer.WriteLine("{0}Priority : {1}", Margin + "\t", Transition.Priority);
            }
            GenerateBody(Transition, Margin + "\t");
        }

        /// <summary>
        /// Joins step names with ", ", so S1 and S2 give "S1, S2", and an empty sequence gives an
        /// empty string. A leading empty name adds no comma.
        /// </summary>
        private static string MakeStepNameList(IEnumerable<IAcfStep> steps)
        {
            var stepList = string.Empty;
            foreach (var step in steps)
            {
                if (stepList != string.Empty)
                {
                    stepList += ", ";
                }
                stepList += step.Name;
            }
            return stepList;
        }
    }
}
