/*
 * Holds one entry of the about box's component list and turns its nesting level into two kinds of
 * indentation: a margin string for the UI and space padding for the copied text.
 */
using System;
using System.Text;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.AboutBox
{
   public class Component
   {
      /// <summary>
      /// At level 2 these give a left margin of 20 in Indentation and 8 spaces of padding in
      /// ToString.
      /// </summary>
      private const int UIPaddingMultiplier = 10;
      private const int TextPaddingMultiplier = 4;

      public string Name { get; set; }

      public Uri Url { get; set; }

      public Version FullVersion { get; set; }

      public string Copyright { get; set; }

      public int ComponentLevel { get; set; }

      public bool IsUrlExist
      {
         get { return (Url != null) && (!string.IsNullOrEmpty(Url.ToString())); }
      }

      /// <summary>
      /// Formats left, top, right and bottom margin values with only the left one set, for example
      /// "20 0 0 0".
      /// </summary>
      public string Indentation
      {
         get
         {
            int paddingValue = ComponentLevel * UIPaddingMultiplier;
            return String.Format("{0} 0 0 0", paddingValue);
         }
      }

      public string Version
      {
         get { return ProductInfo.GetVerString(FullVersion); }
      }

      public override string ToString()
      {
         // add formatting with spaces
         StringBuilder txtBuilder = new StringBuilder();
         string componentPadding = new string(' ', ComponentLevel * TextPaddingMultiplier);

         txtBuilder.AppendLine(componentPadding + Name);
         // Uses FullVersion directly rather than the Version property.
         txtBuilder.AppendLine(componentPadding + FullVersion.ToString());
         // then it means this is a valid Uri
         if (IsUrlExist)
         {
            txtBuilder.AppendLine(componentPadding + Url);
         }
         txtBuilder.AppendLine(componentPadding + Copyright);

         return txtBuilder.ToString();
      }
   }
}
