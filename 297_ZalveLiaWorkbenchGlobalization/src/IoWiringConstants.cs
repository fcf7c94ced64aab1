/*
 * Localized property-grid labels are built from resource keys. String constants name the keys, and
 * the nested attributes subclass the System.ComponentModel description, display-name and category
 * attributes. On first read, each attribute swaps its key for the text that
 * IoWiring.ResourceManager returns for the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.Globalization
{
    public class IoWiringConstants
    {
        /// <summary>
        /// Category name ( for Property grid )
        /// </summary>
        public const string Category = "I/O Wiring";
        /// <summary>
        /// These values are resource keys, not display text, whereas Category above is a literal
        /// string.
        /// </summary>
        public const string CategoryDisplay = "CategoryDisplay";
        public const string CategoryUserInteraction = "CategoryUserInteraction";
        public const string CategoryCommon = "CategoryCommon";
        public const string CategoryInstance = "CategoryInstance";

        /// <summary>
        /// Each option has three keys: a Name key for its display name, a Description key for its
        /// description, and a bare key.
        /// </summary>
        public const string NamePromptRemoveDevice = "NamePromptRemoveDevice";
        public const string DescriptionPromptRemoveDevice = "DescriptionPromptRemoveDevice";
        public const string PromptRemoveDeviceString = "PromptRemoveDevice";
        public const string NamePromptFreeChannels = "NamePromptFreeChannels";
        public const string DescriptionPromptFreeChannels = "DescriptionPromptFreeChannels";
        public const string PromptFreeChannelsString = "PromptFreeChannels";
        public const string NameShowFullDeviceNames = "NameShowFullDeviceNames";
        public const string DescriptionShowFullDeviceName = "DescriptionShowFullDeviceName";
        public const string ShowFullDeviceNameString = "ShowFullDeviceName";
        public const string NameShowEmptySlots = "NameShowEmptySlots";
        public const string DescriptionShowEmptySlots = "DescriptionShowEmptySlots";
        public const string ShowEmptySlotsString = "ShowEmptySlots";
        public const string NameAlwaysExpandDevices = "NameAlwaysExpandDevices";
        public const string DescriptionAlwaysExpandDevices = "DescriptionAlwaysExpandDevices";
        public const string AlwaysExpandDevicesString = "AlwaysExpandDevices";

        #region DescriptionAttribute
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            /// <summary>
            /// Set on the first read of Description, so the resource lookup runs at most once per
            /// attribute instance.
            /// </summary>
            bool _replaced;

            public DescriptionAttribute(string description) : base(description)
            {
            }

            public override string Description
            {
                get
                {
                    // The base value still holds the key given to the constructor, for example
                    // "DescriptionShowEmptySlots", until this first read overwrites it with the
                    // looked-up text.
                    if (!_replaced)
                    {
                        _replaced = true;
                        // The culture is read only here, so a later change of CurrentUICulture
                        // does not alter text already fetched by this instance.
                        DescriptionValue = IoWiring.ResourceManager.GetString(base.Description, CultureInfo.CurrentUICulture);
                    }
                    return base.Description;
                }
            }
        }
        #endregion

        #region DisplayNameAttribute
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
            /// <summary>
            /// Plays the same once-only role for DisplayName as the flag in the description
            /// attribute.
            /// </summary>
            bool _replaced;

            public DisplayNameAttribute(string displayName) : base(displayName)
            {
            }

            public override string DisplayName
            {
                get
                {
                    if (!_replaced)
                    {
                        _replaced = true;
                        // For example, a key such as "NameShowEmptySlots" is replaced by its
                        // resource text for the UI culture current at this first read.
                        DisplayNameValue = IoWiring.ResourceManager.GetString(base.DisplayName, CultureInfo.CurrentUICulture);
                    }
                    return base.DisplayName;
                }
            }
        }
        #endregion

        #region CategoryAttribute
        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {
            public CategoryAttribute(string category) : base(category)
            {
            }

            /// <summary>
            /// The base CategoryAttribute calls this with the key given to the constructor, such as
            /// "CategoryDisplay", and uses the returned string as the category text.
            /// </summary>
            protected override string GetLocalizedString(string value)
            {
                return IoWiring.ResourceManager.GetString(value, CultureInfo.CurrentUICulture);
            }
        }

        #endregion
    }
}
