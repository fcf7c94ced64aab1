/*
 * Represents a coil in a function block diagram that also carries a box number. The number is kept
 * in an Isa5BoxNumber, written into the coil's XML after the base content, and used as the text of
 * its expression id. The rectangle and persist id come from the Isa5FBD factories, and the help
 * link comes from a help link service.
 */
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.ComponentModel.Design;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
    public sealed class Isa5FBDCoil : AcfCoil, IAcfHelpLinkedPart, IIsa5BoxNumber
    {
        /// <summary>
        /// Disposal sets this to null, which is what makes ExpressionId return null afterwards.
        /// </summary>
        private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
        public Isa5FBDCoil(AcfCoilModifier modifier)
            : base(modifier)
        {
        }

        public int BoxNumber
        {
            get { return _boxNumber.BoxNumber; }
            set { _boxNumber.BoxNumber = value; }
        }

        protected override void Dispose(bool disposing)
        {
            _boxNumber = null;
            base.Dispose(disposing);
        }

        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5FBDRectangle();
        }

        protected override AcfPersistId CreateIdCore()
        {
            return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
        }

        public override XElement GetXmlElement()
        {
            // The box number element is added as the last child, after everything the base writes.
            var ele = base.GetXmlElement();
            ele.Add(_boxNumber.GetXmlElement());
            return ele;
        }

        #region IAcfHelpLinkedPart Members
        public string HelpLink
        {
            get
            {
                var links = this.GetService<IAcfHelpLinkProvider>();
                if (links == null)
                {
                    return String.Empty;
                }
                // The lookup key is the runtime type plus the coil modifier, so coils with
                // different modifiers can get different topics. A missing provider or a null link
                // both give an empty string.
                string link = links.GetHelpLink(this.GetType(), this.Modifier).HelpLink;
                return link ?? String.Empty;
            }
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get { return AcfHelpLinkFormat.Topic; }
        }
        #endregion IAcfHelpLinkedPart Members

        public IAcfId ExpressionId 
        { 
            get 
            {
                // For box number 12 this builds an id from the text "12".
                return _boxNumber == null
                ? null
                : new Isa5FBDExpressionId(_boxNumber.BoxNumber.ToString());
            }
        }
    }
}
