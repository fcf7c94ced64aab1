/*
 * Swaps the text given to the standard Description, DisplayName and Category attributes for a
 * string looked up in the ResCrossReference resource manager under the current UI culture. The
 * constants below are lookup keys for that table. Description and DisplayName do the lookup lazily
 * on their first read and keep the result through a per-instance flag. Category instead relies on
 * the base class's localization hook.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Globalization;

namespace ZalveLia.Workbench.Globalization
{
    #region CrossReferenceConstant
    /// <summary>
    /// CrossReferenceConstant.
    /// </summary>
    public class CrossReferenceConstant
    {
        #region Attribute override
        /// <summary>
        /// Override super class Description attribute.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
	        #region Variables
            /// <summary>
            /// Records whether DescriptionValue already holds the looked-up text, so the lookup
            /// runs at most once per attribute instance.
            /// </summary>
            bool _replaced = false;
	        #endregion

	        /// <summary>
	        /// CrossReferenceConstant - DescriptionAttribute.
	        /// </summary>
            public DescriptionAttribute(string description)
                : base(description)
            {
	        }

	        /// <summary>
	        /// Overrides Description.
	        /// </summary>
	        public override string Description
	        {
		        get
		        {
			        // The culture is read only on this first access, so a later change of
			        // CurrentUICulture leaves this instance's text as it was.
			        if (_replaced == false)
			        {	
                        // The flag is set before the lookup, so if GetString throws, later reads
                        // skip the lookup and return the unchanged key.
                        _replaced = true;
                        // The key is the string passed to the constructor, such as
                        // "Function_Blocks", and the result overwrites the stored value that
                        // base.Description returns.
                        DescriptionValue = ResCrossReference.ResourceManager.GetString(base.Description, CultureInfo.CurrentUICulture);
			        }

			        // After the first read, this returns the stored lookup result without another
			        // resource access.
			        return base.Description;
		        }
	        }
        }
        #endregion

        #region DescriptionAttribute
        /// <summary>
        /// Description.
        /// </summary>
        public const string DescriptionVariables = "Variables";
        /// <summary>
        /// Description.
        /// </summary>
        public const string DescriptionPrograms = "Programs";
        /// <summary>
        /// Description.
        /// </summary>
        public const string DescriptionFunctions = "Functions";
        /// <summary>
        /// Description.
        /// </summary>
        public const string DescriptionFunctionBlocks = "Function_Blocks";
        /// <summary>
        /// Description.
        /// </summary>
        public const string DescriptionDefinedWord = "Defined_Word";
        /// <summary>
        /// Description.
        /// </summary>
        public const string DescriptionOperator = "Operator";
        #endregion

        #region Attribute override
        /// <summary>
        /// Override super class DisplayName attribute.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
	        #region Variables
            /// <summary>
            /// Plays the same role for DisplayNameValue as the flag in the Description override.
            /// </summary>
            bool _replaced = false;
	        #endregion

	        /// <summary>
	        /// CrossReferenceConstant - DisplayNameAttribute.
	        /// </summary>
            public DisplayNameAttribute(string displayName)
                : base(displayName)
            {
	        }

	        /// <summary>
	        /// Overrides DisplayName.
	        /// </summary>
	        public override string DisplayName
	        {
		        get
		        {
			        // Localizes the display name on first access, following the same pattern as
			        // Description.
			        if (_replaced == false)
			        {	
                        _replaced = true;
                        // The constructor argument serves as the resource key, and the found text
                        // replaces the stored display name.
                        DisplayNameValue = ResCrossReference.ResourceManager.GetString(base.DisplayName, CultureInfo.CurrentUICulture);
			        }

			        return base.DisplayName;
		        }
	        }
        }
        #endregion

        #region Attribute override
        /// <summary>
        /// Override super class Category attribute.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {
            /// <summary>
            /// CrossReferenceConstant - CategoryAttribute.
            /// </summary>
            public CategoryAttribute(string category)
                : base(category)
            {
            }

            /// <summary>
            /// Overrides GetLocalizedString()
            /// </summary>
            protected override string GetLocalizedString(string value)
            {
                // The base CategoryAttribute calls this hook with the constructor's category
                // string when its Category value is first read.
                return ResCrossReference.ResourceManager.GetString(value, CultureInfo.CurrentUICulture);	
			}
		}
        #endregion
	}
    #endregion
}
