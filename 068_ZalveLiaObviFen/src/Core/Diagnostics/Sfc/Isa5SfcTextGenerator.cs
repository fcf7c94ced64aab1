/*
 * Writes indented text descriptions of SFC links and jumps to the generator's Writer. The link
 * generator runs the base output, writes a From/To line, and, when the link has a broken line,
 * generates that object one tab deeper with itself as parent. The jump generator derives from the
 * link generator but replaces Generate entirely, writing only its target step and position.
 * Elements are identified by name, then by sequence-control qualifier, then as Jump(target)
 * through recursion, and otherwise as (Undefined).
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Control.Iec61499;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    /// <summary>
    /// ObviFen SFC Link text generator
    /// </summary>
    internal class Isa5SfcLinkTextGenerator : Isa5SfcElementTextGenerator
    {
        #region Properties
        
        /// <summary>
        /// Reference to ObviFen link
        /// </summary>
        private Isa5SfcLink Link
        {
            get
            {
                // The cast assumes the generator was given an Isa5SfcLink; any other element type
                // throws InvalidCastException here.
                return (Isa5SfcLink)this.Element;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// 
        /// </summary>
        protected override void Generate()
        {
            base.Generate();
            this.Writer.WriteLine("{0}Link : From = {1}, To = {2}", this.Margin, MakeElementIdentification(this.Link.From), MakeElementIdentification(this.Link.To));
            if (this.Link.BrokenLine != null)
            {
                // The extra tab nests the broken-line output under the link's own line.
                this.Generate(this, this.Link.BrokenLine, this.Writer, this.Margin + "\t");
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected string MakeElementIdentification(IAcfSfcElement element)
        {
            // A non-empty name always wins, even for jumps and sequence controls; a null element
            // fails both type tests and ends as (Undefined).
            if (element != null && string.IsNullOrEmpty(element.Name) == false)
            {
                return element.Name;
            }
            else if (element is IAcfSequenceControl)
            {
                return ((IAcfSequenceControl)element).Qualifier.ToString();
            }
            else if (element is IAcfSfcJump)
            {
                // Recurses on the jump target, so a target with no name that matches neither type
                // prints Jump((Undefined)).
                return string.Format("Jump({0})", MakeElementIdentification(((IAcfSfcJump)element).Step));
            }
            return "(Undefined)";
        }

        #endregion
    }

    /// <summary>
    /// ObviFen SFC Jump text generator
    /// </summary>
    internal class Isa5SfcJumpTextGenerator : Isa5SfcLinkTextGenerator
    {
        #region Properties
        /// <summary>
        /// 
        /// </summary>
        private Isa5SfcJump Jump
        {
            get
            {
                return (Isa5SfcJump)this.Element;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// 
        /// </summary>
        protected override void Generate()
        {
            // Base Generate is not called, so neither the base element output nor the From/To line
            // appears for a jump.
            this.Writer.WriteLine("{0}Jump : Step = {1}", this.Margin, MakeElementIdentification(this.Jump.Step));
            this.Writer.WriteLine("{0}Position : x = {1}, y = {2}", this.Margin + "\t", this.Jump.Point.Pt.X, this.Jump.Point.Pt.Y);
        }
        #endregion
    }

}
