/*
 * Restricts what can be typed or pasted into a TextBox by two independent filters. The first is a
 * regular expression built from the Regex property plus optional culture-specific decimal
 * separator and negative sign. The second is a predicate applied to each text element. Typed input
 * is checked in the preview stage and rejected by marking the event handled, while pasted text is
 * rewritten with the disallowed parts removed. With CompareToFullString, typed input is instead
 * judged by matching the whole resulting text against Regex.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
public class FilteredInputTextBox : TextBox
   {
   public static readonly DependencyProperty AllowableElementProperty =
      DependencyProperty.Register( "AllowableElement",
                                   typeof( Predicate<String> ),
                                   typeof( FilteredInputTextBox ),
                                   new PropertyMetadata() );

   /// <summary>
   /// Changing Regex, AllowNumberDecimalSeparator or AllowNegativeSign rebuilds m_allowedRegex
   /// through the same callback.
   /// </summary>
   public static readonly DependencyProperty RegexProperty =
      DependencyProperty.Register( "Regex",
                                   typeof( String ),
                                   typeof( FilteredInputTextBox ),
                                   new PropertyMetadata( null,
                                                         UpdateAllowedRegex ) );
   public static readonly DependencyProperty CompareToFullStringProperty =
      DependencyProperty.Register( "CompareToFullString",
                                   typeof( Boolean ),
                                   typeof( FilteredInputTextBox ),
                                   new PropertyMetadata() );
   /// <summary>
   /// Read once when the type is first used, so a later change of the current culture is not seen.
   /// Convert.ToChar throws unless the separator is exactly one character.
   /// </summary>
   private static readonly Char s_UserDecimalCharacter = Convert.ToChar( CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,
                                                                         CultureInfo.CurrentCulture );
   public static readonly DependencyProperty AllowNumberDecimalSeparatorProperty =
      DependencyProperty.Register( "AllowNumberDecimalSeparator",
                                   typeof( Boolean ),
                                   typeof( FilteredInputTextBox ),
                                   new PropertyMetadata( false,
                                                         UpdateAllowedRegex ) );
   /// <summary>
   /// The last character of the culture's negative sign is used, so a sign of "-" gives '-'.
   /// </summary>
   private static readonly Char s_UserNegativeCharacter = CultureInfo.CurrentCulture.NumberFormat.NegativeSign[
                                                             CultureInfo.CurrentCulture.NumberFormat.NegativeSign.Length - 1 ];
   public static readonly DependencyProperty AllowNegativeSignProperty =
      DependencyProperty.Register( "AllowNegativeSign",
                                   typeof( Boolean ),
                                   typeof( FilteredInputTextBox ),
                                   new PropertyMetadata( false,
                                                         UpdateAllowedRegex ) );

   /// <summary>
   /// Null means no per-character regex filtering is applied.
   /// </summary>
   private Regex m_allowedRegex;

   public FilteredInputTextBox()
      {
      // Pasted text does not go through OnPreviewTextInput, so it is filtered separately in
      // OnPaste.
      DataObject.AddPastingHandler( this,
                                    OnPaste );
      }

   protected override void OnPreviewTextInput( TextCompositionEventArgs e )
      {
      // Both filters run, and either one can set Handled, which discards the whole input.
      FilterInput( e );

      if ( AllowableElement.IsNotNull() )
         FilterInputPredicate( e );
      }

   protected override void OnPreviewKeyDown( KeyEventArgs e )
      {
      // The space key is tested at key-down against the single-character regex. If " " has no
      // match, the key is swallowed.
      if ( ( m_allowedRegex != null )
        && ( e.Key == Key.Space )
        && ( m_allowedRegex.Matches(" ").Count == 0 ) )
         {
         e.Handled = true;
         }
      }

   protected void OnPaste( object sender,
                           DataObjectPastingEventArgs e )
      {
      // The regex pass runs first, so the predicate pass sees the already reduced text.
      if ( m_allowedRegex != null )
         FilterPasteInput( e );

      if ( AllowableElement.IsNotNull() )
         FilterPasteInputPredicate( e );
      }
   public Predicate<String> AllowableElement
      {
      get { return (Predicate<String>)GetValue( AllowableElementProperty ); }
      set { SetValue( AllowableElementProperty, value ); }
      }
   public String Regex
      {
      get { return (String)GetValue( RegexProperty ); }
      set { SetValue( RegexProperty, value ); }
      }
   public Boolean CompareToFullString
      {
      get { return (Boolean)GetValue( CompareToFullStringProperty ); }
      set { SetValue( CompareToFullStringProperty, value ); }
      }
   public Boolean AllowNumberDecimalSeparator
      {
      get { return (Boolean)GetValue( AllowNumberDecimalSeparatorProperty ); }
      set { SetValue( AllowNumberDecimalSeparatorProperty, value ); }
      }
   public Boolean AllowNegativeSign
      {
      get { return (Boolean)GetValue( AllowNegativeSignProperty ); }
      set { SetValue( AllowNegativeSignProperty, value ); }
      }

   private void FilterPasteInput( DataObjectPastingEventArgs e )
      {
      if ( e.DataObject.GetDataPresent( typeof( string ) ) )
         {
         String pasteText = e.DataObject.GetData(typeof(string)) as String;

         // Each character is tested alone. After a removal, i is decremented so the character that
         // shifts into slot i is checked next: "1a2" with [0-9] removes 'a' at i=1, then tests '2'
         // at i=1.
         for ( Int32 i = 0; i < pasteText.Length; i++ )
            {
            if ( m_allowedRegex.Matches( pasteText[ i ].ToString() ).Count == 0 )
               {
               pasteText = pasteText.Remove( i,
                                             1 );
               i--;
               }
            }


         // The replacement data object carries only the filtered text, so other clipboard formats
         // are dropped.
         DataObject dataObject = new DataObject();
         dataObject.SetData( DataFormats.Text,
                             pasteText );
         e.DataObject = dataObject;
         }
      }

   private void FilterPasteInputPredicate( DataObjectPastingEventArgs e )
      {
      if ( e.DataObject.GetDataPresent( typeof( string ) ) )
         {
         String pasteText = e.DataObject.GetData( typeof( String ) ) as String;
         StringBuilder sb = new StringBuilder();

         // Text elements keep a surrogate pair or combining sequence together, so each one is
         // judged as a single unit.
         foreach ( String pasteElement in pasteText.EnumerateTextElements() )
            {
            if ( AllowableElement( pasteElement ) )
               {
               sb.Append( pasteElement );
               }
            }

         DataObject dataObject = new DataObject();
         dataObject.SetData( DataFormats.Text,
                             sb.ToString() );
         e.DataObject = dataObject;
         }
      }

   private void FilterInput( TextCompositionEventArgs e )
      {
      if ( CompareToFullString && ( !string.IsNullOrEmpty( Regex ) ) )
         {
         FilteredInputTextBox tb = e.Source as FilteredInputTextBox;

         // Rebuilds the text as it will look once the input replaces the selection. For Text
         // "12345", SelectionStart 1, SelectionLength 2 and typed "9", this gives "1" + "9" + "45"
         // = "1945".
         String text = tb.Text.Substring( 0, tb.SelectionStart );
         String after = String.Empty;
         if ( text.Length < tb.Text.Length )
            {
            Int32 cnt = tb.Text.Length - ( tb.SelectionStart + tb.SelectionLength );
            after = tb.Text.Substring( tb.SelectionStart + tb.SelectionLength, cnt );
            }

         String checkString = text;
         checkString += e.Text;
         checkString += after;
         // This uses the Regex property directly, so the decimal and negative allowances do not
         // apply here. IsMatch succeeds if the pattern matches anywhere in checkString, so only an
         // anchored pattern constrains the whole text.
         if ( !System.Text.RegularExpressions.Regex.IsMatch( checkString, Regex ) )
            {
            e.Handled = true;
            }
         }
      else if ( m_allowedRegex.IsNotNull() )
         {
         // Every typed character must match on its own, and one failing character rejects the
         // entire input.
         for ( int i = 0; i < e.Text.Length; i++ )
            {
            if ( m_allowedRegex.Matches( e.Text[ i ].ToString() ).Count == 0 )
               {
               e.Handled = true;
               }
            }
         }
      }

   private void FilterInputPredicate( TextCompositionEventArgs e )
      {
      foreach ( String element in e.Text.EnumerateTextElements() )
         {
         // One rejected element rejects the whole composition, not just that element.
         if ( !AllowableElement( element ) )
            {
            e.Handled = true;
            }
         }
      }

   private static void UpdateAllowedRegex( DependencyObject d,
                                           DependencyPropertyChangedEventArgs e )
      {
      // Shared by three properties, it always rebuilds from the current Regex value plus both
      // Allow flags.
      FilteredInputTextBox obj = (FilteredInputTextBox)d;
      obj.CreateAllowedRegex( obj.Regex );
      }

   private void CreateAllowedRegex( String addToAllowed )
      {
      if ( AllowNumberDecimalSeparator )
         {
         // Allowances are added as bracketed alternatives so the characters are matched literally.
         // For example, "[0-9]" with both flags becomes "[0-9]|[.]|[-]" in a culture using "." and
         // "-".
         addToAllowed += @"|[" + s_UserDecimalCharacter + "]";
         }

      if ( AllowNegativeSign )
         {
         addToAllowed += @"|[" + s_UserNegativeCharacter + "]";
         }

      // An empty result turns regex filtering off instead of compiling an empty pattern.
      if ( ( addToAllowed != null ) && ( addToAllowed != String.Empty ) )
         {
         m_allowedRegex = new Regex( addToAllowed );
         }
      else
         {
         m_allowedRegex = null;
         }
      }
   }
}
