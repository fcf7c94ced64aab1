/*
 * Copies a WPF Binding into a new Binding object so its settings can be changed and applied again.
 * XamlPageStyleHelper uses it to add validation options to bindings that page controls already
 * have.
 */
using System.Windows.Data;

namespace SELDALOR.MSP.XamlConfig
{
    public static class BindingExtension
    {
        /// <summary>
        /// Returns null for a null binding. Otherwise the result carries exactly the properties
        /// assigned below, and any Binding property not listed keeps the new object's default
        /// value.
        /// </summary>
        public static Binding Clone(this Binding binding)
        {
            if (binding == null)
            {
                return null;
            }
            var newBinding = new Binding
                             {
                                 IsAsync = binding.IsAsync,
                                 AsyncState = binding.AsyncState,
                                 BindingGroupName = binding.BindingGroupName,
                                 BindsDirectlyToSource = binding.BindsDirectlyToSource,
                                 Converter = binding.Converter,
                                 ConverterCulture = binding.ConverterCulture,
                                 ConverterParameter = binding.ConverterParameter,
                                 FallbackValue = binding.FallbackValue,
                                 Mode = binding.Mode,
                                 Path = binding.Path,
                                 NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
                                 NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
                                 NotifyOnValidationError = binding.NotifyOnValidationError,
                                 RelativeSource = binding.RelativeSource,
                                 StringFormat = binding.StringFormat,
                                 TargetNullValue = binding.TargetNullValue,
                                 UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter,
                                 UpdateSourceTrigger = binding.UpdateSourceTrigger,
                                 ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
                                 ValidatesOnExceptions = binding.ValidatesOnExceptions
                             };
            // The rule objects themselves are not duplicated: the same ValidationRule instances
            // end up in both bindings' collections, so any state held inside a rule is shared
            // between them.
            newBinding.ValidationRules.Clear();
            foreach (var item in binding.ValidationRules)
            {
                newBinding.ValidationRules.Add(item);
            }
            newBinding.XPath = binding.XPath;
            return newBinding;
        }
    }
}
