using ZalveLia.ObviFen.Internal.Control;
using System;
using System.ComponentModel.Composition;
using System.Linq;

using SELDALOR.TextBaseLadderEditor.Resource;

namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// Exported through MEF as the reserved word verifier for name validation.
    /// </summary>
    [Export(typeof(IIsa5ReservedWordVerifierForValidation))]
    public class ReservedWordsVerifier : IIsa5ReservedWordVerifierForValidation
    {
        /// <summary>
        /// Check if string is a reserved word
        /// </summary>
        /// <param name="nameToVerify">Name to check</param>
        /// <returns>True if string is a reserved word, False if not</returns>
        public bool VerifyIfReservedWord(string nameToVerify)
        {
            // Names are upper-cased before lookup, so the check ignores case; a null name throws.
            return TextLDReservedWords.LDReservedWords.Split(',').Contains(nameToVerify.ToUpperInvariant());
        }
    }
}
