using System;



namespace TorvaZa.FactoryTalk.FTACommon
{
   /// <summary>
   /// Carries the ValidationError that caused the failure, so callers can show its localized
   /// description.
   /// </summary>
   public class PathValidationException : Exception
   {
      private PathElement.ValidationError error;
      public PathElement.ValidationError ValidationError 
      {
         get
         {
            return error;
         }
      }
      public PathValidationException(PathElement.ValidationError error)
      {
         this.error = error;
      }
   }

   /// <summary>
   /// Defines the interface for a path element in the model, along with default implementation of some methods
   /// </summary>
   public abstract class PathElement : ICustomSort<PathElement, PathElement.SortOrder>
   {
      /// <summary>
      /// Defines selection orderings for ordering path elements when sorting.
      /// </summary>
      public enum SortOrder
      {
         None = 0
      }

      /// <summary>
      /// Specific validation messages localized through PathValidationMessages resource dictionary
      /// </summary>
      public enum ValidationError
      {
         [LocalizedDescriptionAttribute("PathValidationErrorNone")]
         None,
         [LocalizedDescriptionAttribute("PathValidationErrorNull")]
         Null,
         [LocalizedDescriptionAttribute("PathValidationOverallPathTooLong")]
         OverallPathTooLong,
         [LocalizedDescriptionAttribute("PathValidationPathElementTooLong")]
         PathElementTooLong,
         [LocalizedDescriptionAttribute("PathValidationOverallPathTooShort")]
         OverallPathTooShort,
         [LocalizedDescriptionAttribute("PathValidationPathElementTooShort")]
         PathElementTooShort,
         [LocalizedDescriptionAttribute("PathValidationIllegalCharacters")]
         IllegalCharacters,
         [LocalizedDescriptionAttribute("PathValidationIllegalPortNumber")]
         IllegalPortNumber,
         [LocalizedDescriptionAttribute("PathValidationNotRooted")]
         PathNotRooted
      }

      #region Protected fields
      protected string text = string.Empty;
      #endregion Protected fields

      #region Properties
      public virtual Boolean IsLocalDefault
      {
         get
         {
            return false;
         }
      }

      public virtual Boolean IsHiddenElement
      {
         get
         {
            return false;
         }
      }
      #endregion Properties

      #region Constructor
      public PathElement()
      {
         this.Selected = true;
      }

      /// <summary>
      /// Clean is virtual and is called before the derived constructor body runs. An override must
      /// not rely on fields set in that body.
      /// </summary>
      public PathElement(string text, Boolean selected)
      {
         this.Text = text;
         this.Selected = selected;
      }
      #endregion Constructor

      #region validation
      /// <summary>
      /// Determine if a full path is valid, and how it is invalid
      /// </summary>
      /// <param name="path">The full path to validate</param>
      /// <returns>A validation error, or ValidationError.None if there is no error</returns>
      public abstract ValidationError Validate(string path);
      #endregion validation

      #region path properties
      /// <summary>
      /// Retrieves the raw server name (if applicable).
      /// </summary>
      /// <returns>The server name encoded in a path element or an empty string</returns>
      public abstract string GetRawServerName();
      #endregion path properties

      #region cleaning and normalizing

      /// <summary>
      /// Is this path element representing the local server?
      /// </summary>
      /// <returns>True if it is the local server</returns>
      public virtual Boolean IsLocalServer()
      {
         return false; // Must defer to local and UNC object implementations
      }

      /// <summary>
      /// This setter will normalize the path before setting it into the text value
      /// </summary>
      public string Text
      {
         get
         {
            return text;
         }
         // Every assignment goes through Clean, so Text is always normalized. Clone writes the
         // field directly to skip re-cleaning an already clean value.
         set
         {
            text = Clean(value);
         }
      }

      /// <summary>
      /// Cleans the path error checking specific to the path type
      /// </summary>
      /// <param name="path">The path to clean</param>
      public abstract string Clean(string path);
      #endregion cleaning and normalizing

      #region cloning
      /// <summary>
      /// Clone this path element.
      /// </summary>
      /// <returns>A cloned copy of this element</returns>
      public abstract PathElement Clone();
      #endregion cloning

      #region comparison
      /// <summary>
      /// Determines if this path points to the same destination as the other
      /// </summary>
      /// <param name="otherPath">The path in text form to compare against</param>
      /// <returns>True if they point to the same destination</returns>
      public abstract Boolean EquivalentDestination(string otherPath);

      /// <summary>
      /// This overload will determine if the current path element is pointing at the same
      /// path and server names (if appropriate) and reports true if they are.
      /// </summary>
      /// <param name="otherElement">The element for this comparison</param>
      /// <returns>True if both paths are resolved equivalently</returns>
      public abstract Boolean EquivalentDestination(PathElement otherElement);
      #endregion comparison

      #region IListSortable Members
      /// <summary>
      /// Determines the active state of this path element
      /// </summary>
      public Boolean Selected
      {
         get;
         set;
      }

      /// <summary>
      /// Path elements are not ordered; this always reports that other comes first.
      /// </summary>
      /// <param name="item">Object other to self.</param>
      /// <param name="sortOrder">The sort order to apply.</param>
      /// <returns>Always False.</returns>
      public bool ComesBefore(PathElement item, SortOrder sortOrder)
      {
         // Always false, so no element is placed before another and sorting imposes no order.
         return false;
      }
      #endregion IListSortable Members

   }
}
