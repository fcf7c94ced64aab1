/*
 * Holds the two tokens of one end of an SFC connection, a numeric symbol-type code and an element
 * name, and resolves that end against a parsed container. GetSymbolType turns the code into an
 * Isa5SfcSymbolType. ResolveElementName uses that type to decide whether to search the container's
 * steps or its transitions by name.
 */
using System.Linq;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcFromToStackData : StackData
    {
        private readonly ZalveLia.Acf.AcfTokenStackData _symbolTypeStackData;
        private readonly ZalveLia.Acf.AcfTokenStackData _stepTransitionNameStackData;

        #region Constructors
            
        /// <summary>
        /// Leaves both tokens null, so GetSymbolType gives SYMB_NULL and ResolveElementName gives
        /// null.
        /// </summary>
        public Isa5SfcFromToStackData()
        {
        }

        public Isa5SfcFromToStackData(ZalveLia.Acf.AcfTokenStackData symbolTypeStackData, ZalveLia.Acf.AcfTokenStackData stepTransitionNameStackData)
        {
            _symbolTypeStackData = symbolTypeStackData;
            _stepTransitionNameStackData = stepTransitionNameStackData;
        }        

        #endregion

        internal Isa5SfcSymbolType GetSymbolType()
        {
            if (_symbolTypeStackData == null)
                return Isa5SfcSymbolType.SYMB_NULL;

            // The token text is parsed as an integer and cast to the enum, and text that is not
            // numeric makes Convert.ToInt32 throw.
            return (Isa5SfcSymbolType)System.Convert.ToInt32(_symbolTypeStackData.Text);
        }

        public IAcfSfcElement ResolveElementName(Isa5SfcLanguageContainer container)
        {
            if (_stepTransitionNameStackData == null)
                return null;

            Isa5SfcSymbolType type = GetSymbolType();
            var elementName = _stepTransitionNameStackData.Text;

            // Only steps and transitions are searched, and the first statement of that kind with
            // an equal name wins; no match, like any other symbol type, yields null.
            switch (type)
            {
                case Isa5SfcSymbolType.SYMB_STP:
                    return container.SfcStatements.OfType<IAcfStep>().FirstOrDefault(step => step.Name == elementName);

                case Isa5SfcSymbolType.SYMB_TRS:
                    return container.SfcStatements.OfType<IAcfTransition>().FirstOrDefault(transition => transition.Name == elementName);

                default:
                    return null;
            }
        }
    }
}
