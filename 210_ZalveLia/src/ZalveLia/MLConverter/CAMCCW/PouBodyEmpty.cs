using ZalveLia.MLConverter.Mapping;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// This class contains code necessary to generate a POU identical to the one that CAM-CCW generates when one creates an empty user defined function block.
    /// </summary>
    public static class PouBodyEmpty
    {
        #region static attributes
        /// <summary>
        /// Template of an empty function block.
        /// </summary>
        private const string EmptyStf = @"#info= QLD
BOF


(*This User-Defined Function Block was created empty. You need to manually create equivalent logic for the function block.*)

SOR  [0,1] (**) (**)  OTE  [1,0] (**) (**)
EOR [2,0]
EOF
#end_info
END_FUNCTION_BLOCK";


        /// <summary>
        /// The pou body for an empty POU.
        /// </summary>
        public static readonly CondensedPouBody EmptyPouBody = new CondensedPouBody(EmptyStf);
        #endregion

    }
}
