using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
/// <summary>
/// One octet box of an IPv4EditControl; Previous and Next link the boxes for keyboard navigation.
/// </summary>
internal class IPv4SegmentEditBox : TextBox
   {
   public static readonly DependencyProperty OwnerProperty =
      DependencyProperty.Register( "Owner",
                                   typeof( IPv4EditControl ),
                                   typeof( IPv4SegmentEditBox ),
                                   new FrameworkPropertyMetadata( null,
                                                                  OnOwnerChanged ) );
   private ushort m_value;
   public IPv4SegmentEditBox()
      {
      BorderThickness = new Thickness();
      AllowDrop = false;
      Cursor = Cursors.IBeam;
      // Three digits cover 0 to 255, but the length cap alone does not limit the value to 255.
      MaxLength = 3;
      Padding = new Thickness();
      }

   public IPv4EditControl Owner
      {
      [DebuggerStepThrough]
      get { return (IPv4EditControl)GetValue(OwnerProperty); }
      [DebuggerStepThrough]
      set { SetValue(OwnerProperty, value); }
      }

   private static void OnOwnerChanged(DependencyObject d, 
                                      DependencyPropertyChangedEventArgs e)
      {
      ((IPv4SegmentEditBox)d).OnOwnerChanged((IPv4EditControl)e.OldValue, 
                                             (IPv4EditControl)e.NewValue);
      }

   protected virtual void OnOwnerChanged(IPv4EditControl oldValue,
                                         IPv4EditControl newValue)
      {
      }

   public ushort Value
      {
      [DebuggerStepThrough]
      get { return this.m_value; }
      }

   public static readonly DependencyProperty PreviousProperty = DependencyProperty.Register("Previous", typeof(IPv4SegmentEditBox), typeof(IPv4SegmentEditBox), new FrameworkPropertyMetadata(null, OnPreviousChanged));


   public IPv4SegmentEditBox Previous
      {
      [DebuggerStepThrough]
      get { return (IPv4SegmentEditBox)GetValue(PreviousProperty); }
      [DebuggerStepThrough]
      set { SetValue(PreviousProperty, value); }
      }

   private static void OnPreviousChanged(DependencyObject d, 
                                         DependencyPropertyChangedEventArgs e)
      {
      ((IPv4SegmentEditBox)d).OnPreviousChanged((IPv4SegmentEditBox)e.OldValue, 
                                                (IPv4SegmentEditBox)e.NewValue);
      }

   protected virtual void OnPreviousChanged(IPv4SegmentEditBox oldValue,
                                            IPv4SegmentEditBox newValue)
      {
      }

   public static readonly DependencyProperty NextProperty =
      DependencyProperty.Register( "Next",
                                   typeof( IPv4SegmentEditBox ),
                                   typeof( IPv4SegmentEditBox ),
                                   new FrameworkPropertyMetadata( null,
                                                                  OnNextChanged ) );


   public IPv4SegmentEditBox Next
      {
      [DebuggerStepThrough]
      get { return (IPv4SegmentEditBox)GetValue(NextProperty); }
      [DebuggerStepThrough]
      set { SetValue( NextProperty, value ); }
      }

   private static void OnNextChanged(DependencyObject d, 
                                     DependencyPropertyChangedEventArgs e)
      {
      ((IPv4SegmentEditBox)d).OnNextChanged((IPv4SegmentEditBox)e.OldValue, 
                                            (IPv4SegmentEditBox)e.NewValue);
      }

   protected virtual void OnNextChanged(IPv4SegmentEditBox oldValue,
                                        IPv4SegmentEditBox newValue)
      {
      }

   protected override void OnLostFocus(RoutedEventArgs e)
      {
      base.OnLostFocus(e);

      // Clearing the selection on leave keeps a stale highlight from showing in an unfocused
      // segment.
      Select(0, 0);
      }

   protected override void OnPreviewKeyDown(KeyEventArgs e)
      {
      base.OnPreviewKeyDown(e);

      if ((e.Key == Key.LeftShift) || (e.Key == Key.RightShift) ||
        (e.Key == Key.LeftAlt) || (e.Key == Key.RightAlt) ||
        (e.Key == Key.LeftCtrl) || (e.Key == Key.RightCtrl))
         {
         // These modifiers aren't interesting by themselves.
         return;
         }

      if ((e.Key == Key.Tab) || (e.Key == Key.Return) || (e.Key == Key.Escape))
         {
         // These navigation keys don't matter either.  Tab/Enter will move focus
         // to another control, and Escape will cancel interactions.
         return;
         }

      // Only Ctrl alone jumps segments; the check below then returns for any Ctrl, Alt or Windows
      // combination.
      if (Keyboard.Modifiers == ModifierKeys.Control)
         {
         if (e.Key == Key.Left)
            {
            // Ctrl+Left moves to the previous segment.
            if (Previous.IsNotNull())
               {
               Previous.SelectAll();
               Previous.Focus();

               e.Handled = true;
               }
            }
         else if (e.Key == Key.Right)
            {
            // Ctrl+Right moves to next segment.
            if (Next.IsNotNull())
               {
               Next.SelectAll();
               Next.Focus();

               e.Handled = true;
               }
            }
         }

      if ((Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) ||
          (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)) ||
          (Keyboard.Modifiers.HasFlag(ModifierKeys.Windows)))
         {
         // Windows messes with arrow navigation keys to control focus between 
         // controls.  We want those to work normally, so if there's a modifier 
         // that might indicate that the user wants the navigation behavior, we'll
         // go with Windows.
         return;
         }

      Key k = e.Key;

      switch (k)
         {
         // Backspace at the start deletes the previous segment's last character, so it behaves
         // like one continuous field.
         case Key.Back:
            // If the last character was deleted in the segment, free focus to the
            //  previous segment.
            if (Previous.IsNotNull() && (SelectionStart == 0) && (SelectionLength == 0))
               {
               if (!string.IsNullOrEmpty(Previous.Text))
                  {
                  Previous.Text = Previous.Text.Substring(0, Previous.Text.Length - 1);
                  }

               Previous.Select(Previous.Text.Length, 0);
               Previous.Focus();

               e.Handled = true;
               }

            break;

         case Key.Home:
            // Don't intercept Home keypress unless the owning controller is able to
            // set focus to the first segment.
            if (Owner.IsNotNull() && Owner.TextBox0.IsNotNull())
               {
               // Focus has to be released manually.
               Owner.TextBox0.Select(0, 0);
               Owner.TextBox0.Focus();

               e.Handled = true;
               }

            break;

         case Key.End:
            // Don't intercept End keypress unless the owning controller is able to
            // set focus to the last segment.
            if (Owner.IsNotNull() && Owner.TextBox3.IsNotNull())
               {
               // Setting SelectionStart to the end of the string will make it clear 
               // to the user that focus has moved to the rightmost segment.
               Owner.TextBox3.Select(Owner.TextBox3.Text.Length, 0);
               Owner.TextBox3.Focus();

               e.Handled = true;
               }

            break;

         case Key.Right:
            // Translate the right arrow into a Tab press at the end of the string.
            if (Next.IsNotNull() && (SelectionStart == Text.Length))
               {
               // Focus has to be released manually.
               Next.Select(0, 0);
               Next.Focus();

               e.Handled = true;
               }

            break;

         case Key.Left:
            // Translate the Left arrow into a Shift+Tab press at the beginning of the 
            //  string.
            if (Previous.IsNotNull() && (SelectionStart == 0) && (SelectionLength == 0))
               {
               // Setting SelectionStart to the end of the string will make it clear 
               // to the user that focus has moved right to left.
               Previous.Select(Previous.Text.Length, 0);
               Previous.Focus();

               e.Handled = true;
               }
            break;

         // Translate dots and spaces to Tab key.
         // Since the destination segment will always begin empty, we don't have to 
         // ensure that SelectionStart == 0.
         case Key.Space:
         // Only moves when this segment has text and nothing is selected; the key is swallowed
         // either way so no dot or space is ever entered.
         case Key.Decimal:
         case Key.OemPeriod:
            if (Next.IsNotNull() && !string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(SelectedText))
               {
               Next.Focus();
               Next.SelectAll();
               }

            e.Handled = true;
            break;

         // Translate digits.
         case Key.D0:
         case Key.D1:
         case Key.D2:
         case Key.D3:
         case Key.D4:
         case Key.D5:
         case Key.D6:
         case Key.D7:
         case Key.D8:
         case Key.D9:
         case Key.NumPad0:
         case Key.NumPad1:
         case Key.NumPad2:
         case Key.NumPad3:
         case Key.NumPad4:
         case Key.NumPad5:
         case Key.NumPad6:
         case Key.NumPad7:
         case Key.NumPad8:
         case Key.NumPad9:
            // Typing into a full segment with the caret at the end sends focus onward and discards
            // the digit rather than overflowing.
            if ((Text.Length == 3) && (SelectionStart == 3))
               {
               // The segment is already full, so jump to the next segment box.
               if (Next.IsNotNull())
                  {
                  Next.SelectAll();
                  Next.Focus();
                  }

               e.Handled = true;
               }

            break;

         default:
            break;
         }
      }

   protected override void OnPreviewTextInput(TextCompositionEventArgs e)
      {
      // The candidate text is built as it would look after replacing the selection, then must
      // parse as a number from 0 to 255. FormKD folds full-width digits to ASCII so they parse.
      int newEnd = SelectionStart + SelectionLength;
      ushort newValueFull;

      string textFull = ( Text.Substring(0, SelectionStart) +
                          e.Text +
                          Text.Substring(newEnd, Text.Length - newEnd) ).Normalize( NormalizationForm.FormKD );
      // An empty result cannot parse, but deletions do not raise text input, so the box can still
      // become empty.
      if (!ushort.TryParse( textFull, out newValueFull ) || (newValueFull > 255))
         {
         e.Handled = true;
         }
      
      base.OnPreviewTextInput(e);
      }
   
   protected override void OnTextChanged(TextChangedEventArgs e)
      {
      base.OnTextChanged(e);

      // An empty segment counts as 0.
      if (string.IsNullOrEmpty(Text))
         {
         m_value = 0;
         }
      else
         {
         string normalizedText = Text.Normalize( NormalizationForm.FormKD );
         ushort.TryParse(normalizedText, NumberStyles.Integer, CultureInfo.InvariantCulture, out m_value);

         // Auto-advance happens when the caret reaches position 3, the full width.
         if (SelectionStart == 3)
            {
            // When the segment is full of numbers, we should jump to the next box (if
            // it exists).
            if (Next.IsNotNull())
               {
               Next.SelectAll();
               Next.Focus();
               }
            }
         }
      }

   protected override Size MeasureOverride(Size constraint)
      {
      Size baseSize = base.MeasureOverride(constraint);

      Typeface segmentTypeface =
         new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);

      // The measured width is cached on the owner and shared by all segments; a font change
      // invalidates it.
      if ( !segmentTypeface.Equals( Owner.Typeface ) )
         {
         Owner.Typeface = segmentTypeface;
         Owner.MeasuredSegmentMinWidth = null;
         }

      if ( Owner.MeasuredSegmentMinWidth.IsNull() )
         { 
         FlowDirection direction =
            CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft
            ? FlowDirection.RightToLeft
            : FlowDirection.LeftToRight;

         // Three eights are measured as a wide three-digit string, so the box does not resize as
         // digits change.
         FormattedText textBlock = new FormattedText(
            "888", // worst case scenario.
            CultureInfo.CurrentUICulture,
            direction,
            Owner.Typeface,
            this.FontSize,
            Brushes.Black);

         Owner.MeasuredSegmentMinWidth = textBlock.Width + 5; // give it a bit of wiggle room
         // regardless of the width the string is actually resolved to, we need to 
         // make sure that we can show the bounds of the element for any size.
         }
      
      baseSize.Width = Math.Max(baseSize.Width, Owner.MeasuredSegmentMinWidth.Value);
      // The constraint caps the width last, so a narrow layout can still make the box smaller than
      // the minimum.
      baseSize.Width = Math.Min(baseSize.Width, constraint.Width);

      return baseSize;
      }
   }
}
