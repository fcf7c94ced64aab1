/*
 * A StackData that carries no values. The shared Empty instance gives a reduction a non-null
 * placeholder, so one object can serve every such case.
 */
namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public class AcfEmptyStackData
        : StackData
    {
        //------------------------------------------------------------
        // Construction:
        //------------------------------------------------------------

        public AcfEmptyStackData()
        {
        }
        
        //------------------------------------------------------------
        // Properties:
        //------------------------------------------------------------

        public static readonly AcfEmptyStackData Empty = new AcfEmptyStackData();
    }
}
