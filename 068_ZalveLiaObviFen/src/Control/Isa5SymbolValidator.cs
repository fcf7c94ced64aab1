/*
 * Adds two checks on a variable's UserAddress to the base variable validation. The address must
 * parse as hexadecimal and be at most 0xFFFF. No other variable in the same configuration may
 * carry the same trimmed address. Both checks can run during element validation, or on demand
 * through ValidateUserAddress before a new address is applied. The uniqueness check looks through
 * the variables of every resource and of Constant-category POUs. It can be skipped when a feature
 * permission obtained from the element's service provider reports that it is not allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5SymbolValidator : Isa5VariableValidator
    {
        /// <summary>
        /// The base checks run first. The cast then assumes the source is an IIsa5Variable and
        /// throws InvalidCastException for any other element.
        /// </summary>
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSourceCore(source, results);

            var variable = (IIsa5Variable)source;
            ValidateUserAddressFormat(variable, variable.UserAddress, results);
            ValidateUserAddressSingularity(variable, variable.UserAddress, results);
        }

        /// <summary>
        /// Validates a candidate address that has not yet been stored on the variable. The format
        /// check runs before the uniqueness check, so a malformed address that is also duplicated
        /// yields two results.
        /// </summary>
        public static void ValidateUserAddress(IIsa5Variable sourceVariable, string userAddress)
        {
            var results = new Isa5ValidationResultCollection();
            ValidateUserAddressFormat(sourceVariable, userAddress, results);
            ValidateUserAddressSingularity(sourceVariable, userAddress, results);

            Isa5Validator.ThrowInvalidOperationExceptionOnFirstInvalidResult(results);
        }

        private static void ValidateUserAddressFormat(
            IAcfElement sourceVariable, string userAddress, ICollection<IAcfValidationResult> results)
        {
            // A null or empty address is treated as "no address" and passes both checks.
            if (string.IsNullOrEmpty(userAddress))
                return;

            try
            {
                // Parses the address as base 16. For example, "1A2B" gives 6699 and passes, while
                // "1FFFF" gives 131071, which is above 65535 and is reported as out of range.
                int possibleUserAddress = Convert.ToInt32(userAddress, 16); // 0xFFFF = 65535 (16Bits)
                if (possibleUserAddress <= 0xFFFF)
                    return;

                results.Add(new Isa5ValidationResult(
                    sourceVariable, Validation.UserAddressOutOfRange, false, "UserAddress"));
                // The early return keeps an out-of-range address from also being reported as badly
                // formatted.
                return;
            }
            catch (FormatException) { }
            catch (OverflowException) { }
            catch (ArgumentException) { }

            // Reached only when parsing throws. "G1" throws FormatException, and a value too long
            // for Int32 throws OverflowException.
            results.Add(new Isa5ValidationResult(
                sourceVariable, Validation.InvalidUserAddressFormat, false, "UserAddress"));
        }

        private static void ValidateUserAddressSingularity(
            IAcfElement sourceVariable, string userAddress, ICollection<IAcfValidationResult> results)
        {
            if (string.IsNullOrEmpty(userAddress))
                return;

            // Priviliege to overrite duplicated user address (!).
            var sourceServiceProvider = sourceVariable as IAcfServiceProviderElement;
            // The permission lookup is attempted only when the variable can act as a service
            // provider and the feature matrix and global matrix are both available; otherwise the
            // uniqueness check always runs.
            if (sourceServiceProvider != null)
            {
                var featureMatrix = ((IServiceProvider)sourceServiceProvider)
                    .GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
                if (featureMatrix != null)
                {
                    IAcfGlobalFeatureMatrix globalFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();
                    if (globalFeatureMatrix != null)
                    {
                        IAcfFeaturePermission featurePermission = ((IAcfFeaturePermissionFactory)globalFeatureMatrix)
                            .New(((IAcfIdFactory)globalFeatureMatrix).New(
                                Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Check UserAddress Uniqueness"),
                                AcfFeaturePermissionAccess.Bypass);
                        // When a permission exists and is not allowed, the method returns without
                        // adding any result, so duplicate addresses are accepted.
                        if (featurePermission != null && !featurePermission.IsAllowed())
                            return;
                    }
                }
            }

            // The format check did not stop here, so this uniqueness check also runs for an
            // address that is badly formatted.
            if (!GetDuplicatedUserAddressVariables(sourceVariable, userAddress).Any())
                return;

            results.Add(new Isa5ValidationResult(
                sourceVariable, string.Format(Validation.DuplicatedVariableUserAddress, userAddress), false, "UserAddress"));
        }

        private static IEnumerable<IIsa5Variable> GetDuplicatedUserAddressVariables(IAcfPart sourceVariable, string userAddress)
        {
            // Without an enclosing configuration there is no scope to search, so no duplicates are
            // found.
            IAcfConfiguration configuration = AcfPart.FindSubpart<IAcfConfiguration>(sourceVariable);
            if (configuration == null)
                return Enumerable.Empty<IIsa5Variable>();

            // Collects variables declared directly on each resource, then appends the variables of
            // every POU in the Constant category of those resources.
            IEnumerable<IIsa5Variable> variables = configuration.Resources

                // Find variables

                .Cast<IIsa5Resource>()
                .SelectMany(resource => resource.Variables.BindingList.OfType<IIsa5Variable>(), (resource, variable) => variable)

                // Find variables in Const-POUs

                .Concat(
                    configuration.Resources.Cast<IIsa5Resource>()
                        .SelectMany(resource => Selectors.SelectPous(resource), (resource, pou) => new { resource, pou })
                        .Where(lambda => lambda.pou.Category == AcfPouCategory.Constant)
                        .SelectMany(lambda => lambda.pou.Variables.BindingList.OfType<IIsa5Variable>(), (lambda, variable) => variable)
                );

            // Compares trimmed strings exactly, so " 1A " matches "1A", but "ff" does not match
            // "FF" even though both parse to 255. The source variable is excluded by reference.
            return variables.Where(variable => (object)variable != sourceVariable && variable.UserAddress != null && variable.UserAddress.Trim() == userAddress.Trim());
        }
    }
}
