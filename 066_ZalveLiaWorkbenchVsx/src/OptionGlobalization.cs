/*
 * Holds resource keys and three attribute types that show localized text in a property grid. Each
 * attribute passes its key to the base attribute and later swaps it for the string
 * Common.ResourceManager returns for the current UI culture. Description and display name are
 * translated on first read and kept; the category goes through the base class's localization hook.
 */
namespace ZalveLia.Workbench.Vsx
{
  using System;
  using System.ComponentModel;
  using System.Globalization;
  using System.Resources;
  using ZalveLia.Workbench.Globalization;

  public class OptionGlobalization
  {
    // OptionInterruptsPromptAssociation
    public const String OptionInterruptsPromptAssociationPropertyName = "PromptForAssociation";
    /// <summary>
    /// These hold resource keys, not visible text; the attributes below look them up.
    /// </summary>
    public const String OptionInterruptsPromptAssociationDisplayName = "OptionInterruptsPromptAssociationDisplayName";
    public const String OptionInterruptsPromptAssociationDescription = "OptionInterruptsPromptAssociationDescription";
    public const String OptionInterruptsPromptAssociationCategory = "OptionInterruptsPromptAssociationCategory";

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
      private bool _replaced;

      public DescriptionAttribute(String description) : base(description) { ; }

      public override string Description
      {
        get
        {
          // The flag makes the lookup run once per attribute instance, so the culture at first
          // read sticks; a key missing from the resources yields null, which then replaces the
          // key.
          if (!_replaced)
          {
            _replaced = true;
            DescriptionValue = Common.ResourceManager.GetString(base.Description, CultureInfo.CurrentUICulture);
          }
          return base.Description;
        }
      }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
      private bool _replaced;

      public DisplayNameAttribute(String displayName) : base(displayName) { ; }

      public override string DisplayName
      {
        get
        {
          if (!_replaced)
          {
            _replaced = true;
            DisplayNameValue = Common.ResourceManager.GetString(base.DisplayName, CultureInfo.CurrentUICulture);
          }
          return base.DisplayName;
        }
      }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
    {
      public CategoryAttribute(String category) : base(category) { ; }

      protected override string GetLocalizedString(string value)
      {
        // Called by the base CategoryAttribute to turn the key passed to the constructor into the
        // shown category name.
        return Common.ResourceManager.GetString(value, CultureInfo.CurrentUICulture);
      }
    }
  }
}
