/*
 * Represents the left power rail of a QLD diagram, supplying a QLD rectangle, an expression id
 * that wraps the rail, and a persistent id tied to its language container.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Vsc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Control;

using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    /// <summary>
    /// QLD Left Powerrail
    /// </summary>
    public class Isa5QLDLeftPowerRail : Isa5LeftPowerRail, IAcfExpressionIdProvider
    {
        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();

        }
        protected override AcfPersistId CreateIdCore()
        {
            // Uses the first language container found by GetThreadElements; if none is found, the
            // id is built with a null parent.
            IAcfLanguageContainer languageContainer = this.GetThreadElements<IAcfLanguageContainer>().FirstOrDefault();
            // The container's Id is cast explicitly, so an Id that is not an
            // IAcfLanguageContainerPersistId throws InvalidCastException.
            IAcfLanguageContainerPersistId parentId = (languageContainer != null) ? (IAcfLanguageContainerPersistId)((IAcfElement)languageContainer).Id : null;
            return new Isa5QldPowerRailPersistId(parentId, false);
        }

        public IAcfId ExpressionId
        {
            get { return new Isa5QLDExpressionId(this); }            
        }
    }
}
