/*
 * Validates elements, with or without a context element, and collects results into a
 * caller-supplied or newly created collection. Each public Validate overload goes to a private
 * ValidateSource that rejects null arguments and then calls a virtual Core hook, which does
 * nothing in the base. Derived validators override those hooks to add results. A static helper
 * extracts the first failing message from any result set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Class responsible for validating <see cref="IAcfElement"/> 
    /// instances and retrieving a <see cref="IAcfValidationResult"/> 
    /// with the results of the validation.
    /// </summary>
    public class AcfValidator : IAcfValidator, ICloneable
    {
        protected virtual void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
        }

        protected virtual void ValidateSourceCore(IAcfElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
        }

        private void ValidateSource(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            // Argument checks run here so overriding hooks can assume non-null inputs.
            if (source == null)
                throw new ArgumentNullException("source");

            if (results == null)
                throw new ArgumentNullException("results");

            ValidateSourceCore(source, results);
        }

        private void ValidateSource(IAcfElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            if (context == null)
                throw new ArgumentNullException("context");

            if (results == null)
                throw new ArgumentNullException("results");

            ValidateSourceCore(source, context, results);
        }

        /// <summary>
        /// Overloads without a results argument create a new AcfValidationResultCollection for each
        /// call and return it.
        /// </summary>
        private ICollection<IAcfValidationResult> ValidateSource(IAcfElement source)
        {
            var validationResults = new AcfValidationResultCollection();
            ValidateSource(source, validationResults);
            return validationResults;
        }

        private ICollection<IAcfValidationResult> ValidateSource(IAcfElement source, IAcfElement context)
        {
            var validationResults = new AcfValidationResultCollection();
            ValidateSource(source, context, validationResults);
            return validationResults;
        }

        #region IAcfValidator Members

        public ICollection<IAcfValidationResult> Validate(IAcfElement source)
        {
            return ValidateSource(source);
        }

        public ICollection<IAcfValidationResult> Validate(IAcfElement source, IAcfElement context)
        {
            return ValidateSource(source, context);
        }

        public void Validate(IAcfElement source, ICollection<IAcfValidationResult> validationResults)
        {
            ValidateSource(source, validationResults);
        }

        #endregion

        #region ICloneable Members

        private object CloneCore()
        {
            // Shallow copy: any fields added by derived validators are shared with the clone, not
            // duplicated.
            return MemberwiseClone();
        }

        public object Clone()
        {
            return CloneCore();
        }

        #endregion

        #region Static Helper
        /// <summary>
        /// Returns the message of the first result whose IsValid is false in enumeration order. It
        /// returns an empty string when every result is valid or the sequence is empty, and throws
        /// on null.
        /// </summary>
        public static string RetrieveFirstErrorMessage(IEnumerable<IAcfValidationResult> results)
        {
            if (results == null)
                throw new ArgumentNullException("results");

            IAcfValidationResult result =
                results
                    .Where(r => !r.IsValid)
                    .FirstOrDefault();

            if (result != null)
                return result.Message;

            return string.Empty;
        }

        #endregion
    }
}
