/*
 * After a page is loaded, walks its logical tree and adjusts each TextBox and ComboBox. Every
 * TextBox gets the numeric error tooltip style from the theme dictionary, a CCWMaskTextBox mask
 * that matches the type of the data source its Text is bound to, and a rebuilt Text binding with
 * data-error and exception validation and explicit source updates. Every ComboBox gets its
 * SelectedItem binding rebuilt with data-error validation. Bindings are cloned rather than edited
 * because WPF refuses to change a Binding once it has been used.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.MSP.XamlConfig.ViewModel;
using ModuleProfileToolBase;

namespace SELDALOR.MSP.XamlConfig
{
    internal static class XamlPageStyleHelper
    {
        /// <summary>
        /// Loaded once, when the class is first used. If the pack URI cannot be resolved, the
        /// static constructor fails and every later use of the class throws
        /// TypeInitializationException.
        /// </summary>
        private static readonly ResourceDictionary ResDictionary;

        public const string ResDictionaryUri = @"pack://application:,,,/SELDALOR.UI.Framework,PublicKeyToken=null;component/Themes/Generic.xaml";

        public const string NumericTextBoxErrorToolTipStyle = "NumericTextBoxErrorToolTipStyle";

        static XamlPageStyleHelper()
        {
            ResDictionary = new ResourceDictionary
            {
                Source = new Uri(ResDictionaryUri, UriKind.Absolute)
            };
        }

        /// <summary>
        /// A null root does nothing. A dictionary supplied by the caller replaces the theme
        /// dictionary for the style lookup; a missing key or a value that is not a Style leaves the
        /// TextBoxes' current style untouched.
        /// </summary>
        public static void UpdateXamlPageStyle(object root, IXamlMainViewModel viewModel, IDictionary resDictionary = null)
        {
            if (root == null)
            {
                return;
            }

            var errorToolTipStyle = LoadResource(resDictionary ?? ResDictionary, NumericTextBoxErrorToolTipStyle) as Style;

            // Update TextBox Style……
            UpdateXamlPageStyle<TextBox>(root, viewModel, errorToolTipStyle, TextBox.TextProperty, (binding) =>
            {
                binding.NotifyOnTargetUpdated = true;
                binding.NotifyOnValidationError = true;
                binding.ValidatesOnDataErrors = true;
                binding.ValidatesOnExceptions = true;
                // With Explicit, edits in the TextBox reach the source only when UpdateSource is
                // called on the binding expression.
                binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            });

            // Update ComboBox Style……
            UpdateXamlPageStyle<ComboBox>(root, viewModel, null, Selector.SelectedItemProperty, (binding) =>
            {
                binding.ValidatesOnDataErrors = true;
            });
        }

        /// <summary>
        /// Only descendants of root are visited, not root itself. For each element of type T the
        /// style, then the mask, then the binding are updated; a ComboBox passes through
        /// UpdateMaskProperty unchanged because it is not a TextBox.
        /// </summary>
        private static void UpdateXamlPageStyle<T>(object root, IXamlMainViewModel viewModel, Style style, DependencyProperty property, Action<Binding> updateBindingAction) where T : FrameworkElement
        {
            var frameworkElem = root as DependencyObject;
            if (frameworkElem == null)
            {
                return;
            }
            foreach (var txt in frameworkElem.GetDependencyObjects().OfType<T>())
            {
                UpdateStyle(txt, style);
                UpdateMaskProperty(txt, viewModel);
                UpdateBinding(txt, property, updateBindingAction);
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the key is absent.
        /// </summary>
        private static object LoadResource(IDictionary resDictionary, string resourceName)
        {
            if (!resDictionary.Contains(resourceName))
            {
                return null;
            }
            return resDictionary[resourceName];
        }

        private static void UpdateStyle(FrameworkElement frameworkElem, Style style)
        {
            if (frameworkElem == null || style == null)
            {
                return;
            }
            frameworkElem.Style = style;
        }

        private static void UpdateMaskProperty(FrameworkElement frameworkElem, IXamlMainViewModel viewModel)
        {
            if (frameworkElem == null)
            {
                return;
            }

            var textBox = frameworkElem as TextBox;
            if (textBox == null)
            {
                return;
            }

            var dataSource = GetBindingTarget(frameworkElem, viewModel);
            if (dataSource == null)
            {
                return;
            }

            // Types with no mask, such as String or Boolean, get MaskType.Any.
            var maskType = GetMaskType(dataSource.DataTypeCode);
            textBox.SetValue(CCWMaskTextBox.MaskProperty, maskType);
        }

        /// <summary>
        /// Finds the data source a TextBox edits by parsing the path of its Text binding. For
        /// example, the path DataSource[Speed].Value yields the key Speed and returns
        /// viewModel.DataSource["Speed"]. A path in any other form, a key with non-word characters,
        /// or a name that is not in the dictionary gives null.
        /// </summary>
        private static IXamlDataSource GetBindingTarget(FrameworkElement frameworkElem, IXamlMainViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }
            var binding = BindingOperations.GetBinding(frameworkElem, TextBox.TextProperty);
            if (binding == null || binding.Path == null || binding.Path.Path == null)
            {
                return null;
            }
            var regex = new Regex(@"^DataSource\[(?<bindingTarget>\w+)\].Value");
            var match = regex.Match(binding.Path.Path);
            if (match.Success)
            {
                var bindingTarget = match.Groups["bindingTarget"].Value;
                if (!viewModel.DataSource.Keys.Contains(bindingTarget))
                {
                    return null;
                }
                return viewModel.DataSource[bindingTarget];
            }
            return null;
        }

        /// <summary>
        /// Maps each integral and floating-point TypeCode to the mask of the same width and sign;
        /// for example, TypeCode.UInt16 gives MaskType.UShort. Decimal, Char and every other code
        /// fall through to Any.
        /// </summary>
        private static MaskType GetMaskType(TypeCode typeCode)
        {
            var result = MaskType.Any;
            switch (typeCode)
            {
                case TypeCode.SByte:
                    result = MaskType.SByte;
                    break;
                case TypeCode.Byte:
                    result = MaskType.Byte;
                    break;
                case TypeCode.Int16:
                    result = MaskType.Short;
                    break;
                case TypeCode.UInt16:
                    result = MaskType.UShort;
                    break;
                case TypeCode.Int32:
                    result = MaskType.Integer;
                    break;
                case TypeCode.UInt32:
                    result = MaskType.UInt;
                    break;
                case TypeCode.Int64:
                    result = MaskType.Int64;
                    break;
                case TypeCode.UInt64:
                    result = MaskType.UInt64;
                    break;
                case TypeCode.Single:
                    result = MaskType.Single;
                    break;
                case TypeCode.Double:
                    result = MaskType.Double;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Does nothing if the element has no binding on the property. Otherwise the caller's
        /// action adjusts the clone, which is then set in place of the old binding, replacing the
        /// old binding expression on that element.
        /// </summary>
        private static void UpdateBinding(FrameworkElement frameworkElem, DependencyProperty property, Action<Binding> updateBindingAction)
        {
            if (frameworkElem == null || property == null || updateBindingAction == null)
            {
                return;
            }
            var oldBinding = BindingOperations.GetBinding(frameworkElem, property);
            if (oldBinding == null)
            {
                return;
            }
            var newBinding = oldBinding.Clone();
            updateBindingAction(newBinding);
            frameworkElem.SetBinding(property, newBinding);
        }
    }
}
