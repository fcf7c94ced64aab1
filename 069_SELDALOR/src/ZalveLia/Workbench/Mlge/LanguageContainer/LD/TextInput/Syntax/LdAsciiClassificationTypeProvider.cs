using System;
using System.Windows.Media;

using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;
using ActiproSoftware.Text;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    /// <summary>
    /// Hands out Actipro classification types for the ladder-logic text editor, each paired with a
    /// highlighting style. Every property does the same thing: it returns the cached field if it
    /// has one, otherwise it looks the key up in the registry, and only if nothing is registered
    /// under that key does it create and register the type. Because of that, a style set here takes
    /// effect only the first time a key is registered in the registry. If something else registered
    /// the key first, its style wins, and the constructor arguments below are ignored.
    /// </summary>
    public class LdAsciiClassificationTypeProvider
    {
        private IClassificationType identifierValue;
        private IClassificationType functionValue;
        private IClassificationType operatorValue;
        private IClassificationType operatorPlusValue;
        private IClassificationType branchValue;
        private IClassificationType booleanValue;
        private IClassificationType questionValue;
        private IClassificationType unkFunctionValue;
        private IClassificationType constantStringValue;
        private IClassificationType optionalParameterValue;
        /// <summary>
        /// Every lookup and registration goes through this one registry. Other instances that use
        /// the ambient registry therefore get back the same classification type objects, not
        /// duplicates.
        /// </summary>
        private readonly IHighlightingStyleRegistry registryValue;

        /// <summary>
        /// Initializes a new instance that uses the ambient <see cref="AmbientHighlightingStyleRegistry.Instance" />.
        /// </summary>
        public LdAsciiClassificationTypeProvider()
        {
            // The ambient registry is process-wide, so the key strings used below must stay unique
            // across all languages that share it. Renaming a key registers a new type, and the
            // style that was registered under the old key is no longer used.
            registryValue = AmbientHighlightingStyleRegistry.Instance;
        }

        /// <summary>
        /// Gets the classification type for identifiers.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType Identifier
        {
            get
            {
                // The field is filled at most once per instance. After the first non-null result,
                // later reads never touch the registry again.
                if (identifierValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    identifierValue = registryValue.GetClassificationType("Identifier");
                    // A null here means no one has registered "Identifier" yet. The key string and
                    // the key passed to the new type must match, or the next lookup will miss this
                    // registration.
                    if (identifierValue == null)
                    {
                        identifierValue = new ActiproSoftware.Text.Implementation.ClassificationType("Identifier", "Identifier");
                        // Foreground and background are null, so the editor's default colours
                        // apply; only italic is switched on.
                        registryValue.Register(
                            identifierValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(null, null, false, true, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return identifierValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for question marks.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType Question
        {
            get
            {
                if (questionValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    questionValue = registryValue.GetClassificationType("Question");
                    if (questionValue == null)
                    {
                        questionValue = new ActiproSoftware.Text.Implementation.ClassificationType("Question", "Question");
                        registryValue.Register(
                            questionValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Red, null, false, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return questionValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for operator.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType Operator
        {
            get
            {
                if (operatorValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    operatorValue = registryValue.GetClassificationType("Operator");
                    // The style is built with no arguments, so Operator is registered with the
                    // default style.
                    if (operatorValue == null)
                    {
                        operatorValue = new ActiproSoftware.Text.Implementation.ClassificationType("Operator", "Operator");
                        registryValue.Register(
                            operatorValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle()
                        );
                    }
                }

                return operatorValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for operator.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType OperatorPlus
        {
            get
            {
                if (operatorPlusValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    operatorPlusValue = registryValue.GetClassificationType("OperatorPlus");
                    // OperatorPlus and Operator are separate keys, so each can be styled on its
                    // own. This one is green and bold; plain Operator has the default style.
                    if (operatorPlusValue == null)
                    {
                        operatorPlusValue = new ActiproSoftware.Text.Implementation.ClassificationType("OperatorPlus", "OperatorPlus");
                        registryValue.Register(
                            operatorPlusValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Green, null, true, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return operatorPlusValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for function.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType Function
        {
            get
            {
                if (functionValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    functionValue = registryValue.GetClassificationType("Function");
                    if (functionValue == null)
                    {
                        functionValue = new ActiproSoftware.Text.Implementation.ClassificationType("Function", "Function");
                        // Function and Boolean both use blue, and only bold tells them apart. If
                        // you change one colour, check that the two kinds stay distinguishable.
                        registryValue.Register(
                            functionValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Blue, null, true, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return functionValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for branch.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType Branch
        {
            get
            {
                if (branchValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    branchValue = registryValue.GetClassificationType("Branch");
                    if (branchValue == null)
                    {
                        branchValue = new ActiproSoftware.Text.Implementation.ClassificationType("Branch", "Branch");
                        // Branch and ConstantString share maroon, and Branch is told apart by
                        // bold.
                        registryValue.Register(
                            branchValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Maroon, null, true, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return branchValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for boolean.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType Boolean
        {
            get
            {
                if (booleanValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    booleanValue = registryValue.GetClassificationType("Boolean");
                    if (booleanValue == null)
                    {
                        booleanValue = new ActiproSoftware.Text.Implementation.ClassificationType("Boolean", "Boolean");
                        registryValue.Register(
                            booleanValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Blue, null, false, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return booleanValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for unknown function.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType UnknownFunctionValue
        {
            get
            {
                if (unkFunctionValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    unkFunctionValue = registryValue.GetClassificationType("UnknownFunc");
                    if (unkFunctionValue == null)
                    {
                        unkFunctionValue = new ActiproSoftware.Text.Implementation.ClassificationType("UnknownFunc", "UnknownFunc");
                        // This constructor takes only foreground and background: opaque red
                        // (A=255, R=255) on a light grey of 200,200,200. Unlike the other styles,
                        // it sets a background, so unknown functions stand out as a filled span.
                        registryValue.Register(
                            unkFunctionValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(new SolidColorBrush(Color.FromArgb(255, 255, 0, 0)), new SolidColorBrush(Color.FromArgb(255, 200, 200, 200)))
                        );
                    }
                }

                return unkFunctionValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for string constant.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType ConstantString
        {
            get
            {
                if (constantStringValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    constantStringValue = registryValue.GetClassificationType("ConstantString");
                    if (constantStringValue == null)
                    {
                        constantStringValue = new ActiproSoftware.Text.Implementation.ClassificationType("ConstantString", "ConstantString");
                        registryValue.Register(
                            constantStringValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Maroon, null, false, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return constantStringValue;
            }//get
        }

        /// <summary>
        /// Gets the classification type for optional parameter.
        /// </summary>
        /// <returns>The classification type.</returns>
        public IClassificationType OptionalParameter
        {
            get
            {
                if (optionalParameterValue == null)
                {
                    // Get the shared classification type.  Create it if it doesn't already exist.
                    optionalParameterValue = registryValue.GetClassificationType("OptionalParameter");
                    if (optionalParameterValue == null)
                    {
                        optionalParameterValue = new ActiproSoftware.Text.Implementation.ClassificationType("OptionalParameter", "OptionalParameter");
                        registryValue.Register(
                            optionalParameterValue,
                            new ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation.HighlightingStyle(System.Windows.Media.Brushes.Purple, null, false, false, HighlightingStyleLineStyle.Default)
                        );
                    }
                }

                return optionalParameterValue;
            }//get
        }
    }
}
