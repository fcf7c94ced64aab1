/*
 * Hooks into WCF user name and password authentication, where a credential is rejected only by
 * throwing from Validate.
 */
using System.IdentityModel.Selectors;

namespace Simulator.Service
{
    public class CustomValidator : UserNamePasswordValidator
    {
        public override void Validate(string userName, string password)
        {
            // Nothing to do here, validation is always succesful
        }
    }
}
