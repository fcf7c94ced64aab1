/*
 * Represents a ladder sub-branch bound to a context element. It supplies its own statement
 * collection with relayed events switched off, an Isa5QLDRungFactory for child parts, and an
 * Isa5QLDRectangle. Its persist id combines the id of the first enclosing language container with
 * SubBranchCore. FillStatementCore writes position data into SubBranchCore, and the help link is
 * looked up through a service.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.DataImport;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	public sealed class Isa5QLDSubBranch :
        AcfSubBranch,
        IAcfHelpLinkedPart
	{
		public Acf.IAcfElement Context {get; private set;}
        
        /// <summary>
        /// The same instance is passed into the persist id, so coordinates written later by
        /// FillStatementCore are visible through that id object.
        /// </summary>
        internal readonly Isa5QLDBranchCore SubBranchCore = new Isa5QLDBranchCore();

		public Isa5QLDSubBranch(Acf.IAcfElement context)
		{
            Context = context;
        }

		public override Boolean RaiseRelayedEvents
		{
            get { return false; }
		}

		protected override Acf.IAcfCollection<IAcfExpression> CreateStatements()
		{
            return new Isa5StatementCollection { RaiseRelayedEvents = false };
        }

        protected override Acf.IAcfPartFactory CreateFactoryCore()
        {
            return new Isa5QLDRungFactory(Context);
        }

        protected override Acf.Core.Graphical.IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }


        protected override Acf.AcfPersistId CreateIdCore()
        {
            // Only the first language container among the thread elements is used. If there is
            // none, the persist id gets a null container id.
            var ld = GetThreadElements<IAcfLanguageContainer>().FirstOrDefault();

            var ldpId =
                ld != null ?
                    (IAcfLanguageContainerPersistId)ld.Id :
                    null;

            return new Isa5QLDSubBranchPersistId(ldpId, SubBranchCore);
        }

        internal void FillStatementCore(Point pt)
        {
            // RungY is updated only when an enclosing rung is found; otherwise it keeps its
            // previous value while X and Y are always overwritten. For example, point (40, 12)
            // sets X=40 and Y=12.
            var rung = FindSubpart<Isa5QLDRung>(this);
            if (rung != null)
                SubBranchCore.RungY = rung.TextBufferLocation.TextBufferLine;
            SubBranchCore.X = pt.X;
            SubBranchCore.Y = pt.Y;
        }
        #region HelpLink

        public String HelpLink
        {
            get
            {
                // With no help-link provider registered, the link is an empty string.
                Acf.Core.Authoring.IAcfHelpLinkProvider p = (IAcfHelpLinkProvider)this.GetService(typeof(IAcfHelpLinkProvider));
                if (p == null)
                {
                    return String.Empty;
                }
                // The lookup is keyed by this runtime type; a null link from the provider is
                // turned into an empty string.
                String link = (String)p.GetHelpLink(this.GetType(), null).HelpLink;
                return link ?? String.Empty;
            }
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get { return AcfHelpLinkFormat.Plain; }
        }
        #endregion
	}
}
