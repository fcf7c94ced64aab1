/*
 * Right power rail of a ladder rung with QLD layout and expression ids. Its persisted id is tied
 * to the enclosing language container.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	public sealed class Isa5QLDRightPowerRail : Isa5RightPowerRail, IAcfExpressionIdProvider
	{
        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }

        protected override AcfPersistId CreateIdCore()
        {
            // Takes the first language container among the thread elements. With none, the id is
            // built with a null container id.
            IAcfLanguageContainer languageContainer = this.GetThreadElements<IAcfLanguageContainer>().FirstOrDefault<IAcfLanguageContainer>();
            // This is a direct cast, so the container's Id must implement
            // IAcfLanguageContainerPersistId or an InvalidCastException is thrown.
            IAcfLanguageContainerPersistId containerID = (languageContainer != null) ? ((IAcfLanguageContainerPersistId) languageContainer.Id) : null;
            return new Isa5QldPowerRailPersistId(containerID, leftRight: true);
        }
        
        #region IAcfExpressionIdProvider

        public IAcfId ExpressionId
        {
            get
            {
                return new Isa5QLDExpressionId(this);
            }
        }

        #endregion
	}
}
