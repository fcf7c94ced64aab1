/*
 * Generates source text for an element through two entry paths that meet in
 * GenerateSourceCodeCore. GenerateCore, called by the text generator framework, builds fixed
 * options and calls the core directly without taking any lock. GenerateSourceCode accepts caller
 * options and a coordinate factor, and it runs the core while holding SyncRoot. In this class the
 * core and the signature members produce nothing, so real output comes from overrides.
 * TryGetInitialValue is a static helper that resolves the text of a parameter's initial value for
 * a POU call. It checks sources in a fixed order and returns an empty string when it finds
 * nothing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Control.Imperative;
using System.Drawing;
using System.Linq;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// This class implements the public behavior of a source code generator.
    /// </summary>
    public class Isa5SourceCodeGenerator : AcfTextGenerator, IIsa5SourceCodeGenerator
    {
        protected override void GenerateCore([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Precondition checked using Code Contracts extension")]IAcfTextGenerator lastGenerator, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Precondition checked using Code Contracts extension")]IAcfElement element, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Precondition checked using Code Contracts extension")]TextWriter writer)
        {
            // The framework path always turns on both variable aliases and function block instance
            // generation.
            Isa5SourceCodeGeneratorOptions option = new Isa5SourceCodeGeneratorOptions()
            {
                GenerateVariablesAliases = true,
                GenerateFunctionBlocksInstances = true
            };
            // Passes a fixed coordinate factor of (1, 1) instead of one supplied by the caller.
            GenerateSourceCodeCore(option, new Point(1, 1), lastGenerator, element, writer);
        }

        public void GenerateSourceCode(Isa5SourceCodeGeneratorOptions options, Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            // Monitor.Enter sets lockTaken only once the lock is actually acquired, so the finally
            // block releases SyncRoot only if it was taken, even when Enter itself is interrupted.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(SyncRoot, ref lockTaken);
                GenerateSourceCodeCore(options, coordinateFactor, lastGenerator, element, writer);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(SyncRoot);
                }
            }
        }

        /// <summary>
        /// This base implementation writes nothing; derived generators override it to emit text.
        /// </summary>
        protected virtual void GenerateSourceCodeCore(Isa5SourceCodeGeneratorOptions options, Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
        }

        /// <summary>
        /// Reports no signature, which matches the empty top and bottom strings below; overrides
        /// are expected to change all three together.
        /// </summary>
        virtual public bool IsSignatureProvided
        {
            get { return false; }
        }

        virtual public string GetSignatureTop()
        {
            return string.Empty;
        }

        virtual public string GetSignatureBottom()
        {
            return string.Empty;
        }

        /// <summary>
        /// The lookup order is: the call's argument for the parameter, then the value in the call
        /// instance's initial value, then the parameter's own initial value. For example, a call
        /// with an argument for Speed set to 10 returns "10". If that argument is empty and the
        /// instance's complex value maps a field Speed to 5, the result is "5".
        /// </summary>
        public static string TryGetInitialValue(IAcfVariable parameter, IAcfPouCall pouCall)
        {
            String paramInitialValue = string.Empty;

            if (pouCall != null && parameter != null)
            {
                var arguments = pouCall.Arguments;
                // Only the first argument whose Reference equals the parameter's Name is used.
                IAcfArgument argument = arguments.FirstOrDefault(arg => arg.Reference == parameter.Name);
                if (argument != null && argument.Right != null)
                {
                    var argumentExpression = argument.Right;
                    // An argument with a null or empty value is not returned; the lookup falls
                    // through to the instance.
                    if (argumentExpression.Value != null && !String.IsNullOrEmpty(argumentExpression.Value.ToString()))
                    {
                        paramInitialValue = argumentExpression.Value.ToString();
                        return paramInitialValue;
                    }
                }

                // The result is always still empty at this point, because a non-empty argument
                // value has already returned. The test therefore depends only on the instance
                // having an initial value.
                if (String.IsNullOrEmpty(paramInitialValue) &&
                    pouCall.Instance != null && pouCall.Instance.InitialValue != null)
                {
                    //just for variable defined in function blocks

                    if (pouCall.Instance.InitialValue is Isa5ComplexBodyValue)
                    {
                        // Find out parameter initial value in the function block instance.
                        var complexValue = (Isa5ComplexBodyValue)pouCall.Instance.InitialValue;
                        IDictionary<IAcfField, IAcfValue> values = complexValue.FieldsAndValues;
                        // Fields are matched to the parameter by an exact, case-sensitive name
                        // comparison.
                        IAcfField field = values.Keys.FirstOrDefault(fld => fld.Name.Equals(parameter.Name));
                        IAcfValue value = field != null ? values[field] : null;
                        if (value != null && !String.IsNullOrEmpty(value.ToString()))
                        {
                            paramInitialValue = value.ToString();
                        }
                        else
                        {
                            // This fallback is used when no field matches the parameter or the
                            // matched value prints as empty.
                            paramInitialValue = parameter.InitialValue != null ? parameter.InitialValue.ToString() : String.Empty;
                        }

                    }
                    else if (pouCall.Instance.InitialValue is Isa5SimpleBodyValue)
                    {
                        var simpleValue = pouCall.Instance.InitialValue as Isa5SimpleBodyValue;
                        if (!String.IsNullOrEmpty(simpleValue.Value.ToString()))
                        {
                            paramInitialValue = simpleValue.Value.ToString();
                        }
                        else
                        {
                            // If the instance's initial value is neither a complex nor a simple
                            // body value, the result stays empty and the parameter's own initial
                            // value is not consulted.
                            paramInitialValue = parameter.InitialValue != null ? parameter.InitialValue.ToString() : String.Empty;
                        }
                    }

                }
                else if (!((Isa5VariableProxy)(parameter)).IsDeleted &&
                    parameter.InitialValue != null)
                {
                    // This branch is reached only when the call has no instance or the instance
                    // has no initial value. A parameter whose proxy is marked deleted leaves the
                    // result empty.
                    paramInitialValue = parameter.InitialValue.ToString();
                }
            }

            // Returns empty when either the call or the parameter is null.
            return paramInitialValue;
        }
    }
}
