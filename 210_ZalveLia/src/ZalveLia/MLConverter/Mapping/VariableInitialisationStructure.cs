/*
 * Gives a structure initialisation an array dimension derived from its initial-value token count,
 * or none when there are too few tokens.
 */
using ZalveLia.Acf.Control;

namespace ZalveLia.MLConverter.Mapping
{
    public class VariableInitialisationStructure : VariableInitialisationBasic
    {
        public override IAcfArrayDimension Dimension
        {
            get 
            {
                IAcfArrayDimension returnValue = null;
                // With integer division, seven tokens give Upper (7-1)/3 = 2, so indices 0 to 2,
                // while three or fewer tokens give null.
                if (InitValueTokens.Count > 3)
                {
                    returnValue = new AcfArrayDimension
                    {
                        Lower = 0,
                        Upper = (InitValueTokens.Count - 1)/3
                    };
                }

                return returnValue;
            }
        }
    }
}
