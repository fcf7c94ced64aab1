/*
 * Immutable flag that records whether a signature match was found, set only by the constructor.
 */
namespace LORLEVEX.OperationComponents
{
    public class SignatureMatch
    {
        public SignatureMatch( bool matchFound )
        {
            SignatureMatchFound = matchFound;            
        }

        public bool SignatureMatchFound { get; private set; }        
    }
}
