/*
 * Edits a list of bytes as upper-case hex in a WPF TextBox, laid out as space-separated pairs with
 * 8 or 16 bytes per row, and keeps the Bytes and Text dependency properties in step. The shared
 * m_updatingInfo flag makes sure each side is rebuilt from the other only once per change. A
 * formatter object, chosen by BytesPerRow, owns every mapping between byte numbers, character
 * indices and caret positions, and the editing, selection, highlight and underline code all go
 * through it. Keyboard, mouse, clipboard and drag-drop input become whole-byte operations: typing
 * inserts digits or overwrites a byte, deleting removes whole bytes, and selections snap to byte
 * starts. Highlighted mirrors the text selection as a byte range, Underline draws coloured
 * brackets under byte ranges through the Background brush, and an extra visual child acts as a
 * blinking block caret in overwrite mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

// Note regarding behaviour differences from other textboxes and the reasons for these differences:
/*
    * A massive number of the above behaviours are determined by a LeftToRight TextAlignment. The ByteTextBox forces LeftToRight regardless of FlowDirection;
        this can even been seen in the underline indicators, which are drawn left-to-right regardless of FlowDirection.
        This is because we properly format the text according to the bytes and byte both stack left-to-right one after another, so changing the alignment of the text makes no sense.
        Normal textboxes appear to maintain a left-to-right or right-to-left ordering depending on the FlowDirection.
        RTL text changes the layout around, which is an incorrect representation of the data structure at hand.
    * This textbox is not sensitive to changes in font size; many of the layout elements assume a set size.
        If you want to change the font, edit the XAML.
    * I decided that I preferred textboxes to select their contents when they received keyboard focus.
        I would say roughly 50% of the textboxes I've used have done this as well.
    * The double-click select to select one byte at a time was something I figured was better than a word-by-word behaviour as found in normal textboxes.
    * This textbox unilaterally has the BorderThickness removed from its rendering code / measure code.
        The borders tended to offset the mouse-selection and the highlight rendering code.
        And if one wants to change the border thickness, one can simply change the XAML.
    * The Text property is coerced with formatting. It is also updated whenever the Bytes property is updated.
        The OnBytesPropertyChanged() also zeroes out the selection caret, etcetera.
        Whenever the Text is changed, the Bytes property is also updated (which also zeroes the caret et cetera).
        This triple setting of Text and Bytes, along with their various coercion expressions (that must account for the different settings) was thankfully already accounted for in the original code.
        In this particular case, the original is probably more efficient than what I would have written.
        Absent this pre-existing code, I would likely just have the Bytes property be coerced from the Text property, and not have the BytesChanged update the Text. But this is how it currently is; no reason existed to change it.
        Some behaviours may be changed as a result.
    * Keyboard selection now respects the newline characters, and will not select them.
    * Keyboard selection is limited to one UI line at a time, by design, due to the nature of the Highlighting property.
    * Highlight behaviours are specialized due to it being in bytes - and thus have to deal with non-character-length measurements.
*/
namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Only the characters 0-9 and A-F in Text are data. Spaces and newlines are layout produced by
    /// the formatter and are skipped whenever text is turned back into bytes.
    /// </summary>
    public class ByteTextBox : TextBox
    {
        /// <summary>
        /// Row width. BytesPerRow maps _08Bytes to ByteTextFormatter08 and _16Bytes to
        /// ByteTextFormatter16.
        /// </summary>
        public enum DisplayByteCount
        {
            _08Bytes,
            _16Bytes
        }
        /// <summary>
        /// Classifies a caret index against a byte's two digits. ByteStart is before the first
        /// digit, and also every row start and any index at or below 0. MidByte is between the two
        /// digits. EndByte is after the second digit, which covers the separator and both newline
        /// characters.
        /// </summary>
        private enum ByteCaretPos
        {
            ByteStart,
            MidByte,
            EndByte
        }

        // there is some behaviour which specifically desyncs the pair when throwing exceptions
        // this may cause some inefficiencies with the setting of m_updatingInfo
        // (as well as allowing silly Text/Bytes to occur before an exception is ever thrown)
        // but is a purposeful behaviour, and is thus reasonable

        #region OverwriteProperty
        public static readonly DependencyProperty OverwriteProperty = DependencyProperty.Register("Overwrite", typeof(bool), typeof(ByteTextBox), new FrameworkPropertyMetadata(false, OnOverwriteChanged));
        /// <summary>
        /// When true, and the caret sits at a byte start with nothing selected, a typed digit
        /// replaces that byte instead of being inserted before it. The Insert key toggles it.
        /// </summary>
        public bool Overwrite
        {
            // ReSharper disable once InconsistentlySynchronizedField
            [DebuggerStepThrough]
            get { return (bool)this.GetValue(OverwriteProperty); }
            [DebuggerStepThrough]
            set { this.SetValue(OverwriteProperty, value); }
        }
        /// <summary>
        /// Forwards to the virtual hook, then refreshes both carets, because
        /// IsOverwriteCursorActive depends on this value.
        /// </summary>
        private static void OnOverwriteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = (ByteTextBox)d;
            sender.OnOverwriteChanged((bool)e.OldValue, (bool)e.NewValue);
            sender.UpdateCurrentCursors();
        }
        /// <summary>
        /// Empty hook for derived classes. It runs before the carets are refreshed.
        /// </summary>
        protected virtual void OnOverwriteChanged(bool oldValue, bool newValue)
        {
        }
        #endregion
        #region IsOverwriteCursorActive
        /// <summary>
        /// True only when the block caret should be drawn. That needs focus, enabled, editable,
        /// visible and Overwrite on, with no selection, the caret not at the end of Text (there is
        /// no byte there to replace), and the caret at a byte start.
        /// </summary>
        protected bool IsOverwriteCursorActive
        {
            get
            {
                if (!this.IsKeyboardFocused) return false;
                if (!this.IsEnabled) return false;
                if (this.IsReadOnly) return false;
                if (!this.IsVisible) return false;
                if (!Overwrite) return false;
                if (SelectionLength != 0) return false;
                if (SelectionStart == Text.Length) return false;
                if (m_formatter.GetBytePos(SelectionStart) != ByteCaretPos.ByteStart) return false;
                return true;
            }
        }
        /// <summary>
        /// Call this after anything that can move the caret or change overwrite state. The block
        /// caret is placed first, then the system caret brush is set to match, so only one of the
        /// two carets is visible.
        /// </summary>
        protected void UpdateCurrentCursors(bool forceRefresh = false)
        {
            UpdateOverwriteCursor(forceRefresh);
            UpdateStandardCaret();
        }
        /// <summary>
        /// Shows the block caret over the byte at CaretIndex, or hides it. forceRefresh restarts
        /// the storyboard and re-arranges the rectangle. DoHighlight and ScrollChanged need this
        /// because the caret moved while the storyboard was already running and would otherwise
        /// keep the old rectangle.
        /// </summary>
        private void UpdateOverwriteCursor(bool forceRefresh = false)
        {
            if (IsOverwriteCursorActive)
            {
                if (forceRefresh)
                {
                    m_isOverwriteStoryboardActive = false;
                    m_overwriteCaretStoryboard.Stop();
                }
                if (!m_isOverwriteStoryboardActive)
                {
                    m_isOverwriteStoryboardActive = true;
                    // ReSharper disable once PossibleNullReferenceException
                    m_overwriteCaretStoryboard?.Begin();
                    // The width comes from layout: the X distance from CaretIndex to the next
                    // character, doubled to span both hex digits. An infinite X means the index
                    // has no layout yet, and the rectangle is then left where it was.
                    Rect charStart = GetRectFromCharacterIndex(CaretIndex);
                    if (!Double.IsInfinity(charStart.X))
                    {
                        Rect charCenterLeftEdge = GetRectFromCharacterIndex(CaretIndex + 1);
                        double charWidth = charCenterLeftEdge.X - charStart.X;
                        charWidth *= 2;
                        double charHeight = charStart.Height;
                        var charRect = new Rect(charStart.X, charStart.Y, charWidth, charHeight);
                        if (!charRect.IsEmpty)
                        {
                            m_overwriteCaretVisual.Arrange(charRect);
                            return;
                        }
                    }
                }
            }
            else
            {
                // Arranging to a zero-size rect hides the rectangle, whatever colour the stopped
                // storyboard left it in.
                if (m_isOverwriteStoryboardActive)
                {
                    m_isOverwriteStoryboardActive = false;
                    // ReSharper disable once PossibleNullReferenceException
                    m_overwriteCaretStoryboard?.Stop();
                    m_overwriteCaretVisual.Arrange(new Rect(0, 0, 0, 0));
                }
            }
        }
        /// <summary>
        /// The system caret turns transparent while the block caret shows. The ReferenceEquals
        /// check avoids re-assigning the same brush on every call.
        /// </summary>
        private void UpdateStandardCaret()
        {
            Brush newCaretBrush;
            if (IsOverwriteCursorActive)
                newCaretBrush = Brushes.Transparent;
            else
                newCaretBrush = SystemColors.WindowTextBrush;
            if (!ReferenceEquals(newCaretBrush, this.CaretBrush))
                this.CaretBrush = newCaretBrush;
        }
        /// <summary>
        /// Drawing that holds the underline brackets. It is shown through the VisualBrush set as
        /// Background in the constructor.
        /// </summary>
        private DrawingVisual m_underlineVisual;
        /// <summary>
        /// The block caret: a half-opaque rectangle added as an extra visual child in
        /// OnApplyTemplate.
        /// </summary>
        private Rectangle m_overwriteCaretVisual;
        /// <summary>
        /// Built in OnApplyTemplate, so it is null before the template is applied.
        /// </summary>
        private Storyboard m_overwriteCaretStoryboard;
        /// <summary>
        /// Records whether the storyboard was started, so UpdateOverwriteCursor starts or stops it
        /// only when the state changes.
        /// </summary>
        private bool m_isOverwriteStoryboardActive;
        #endregion

        #region MinBytes MaxBytes
        /// <summary>
        /// Lower bound on the byte count, checked by the delete and cut paths. Those paths test
        /// MinBytes &gt; 0, so both the default -1 and 0 turn the check off.
        /// </summary>
        public static readonly DependencyProperty MinBytesProperty = DependencyProperty.Register("MinBytes", typeof(int), typeof(ByteTextBox), new FrameworkPropertyMetadata(-1, OnMinBytesChanged, CoerceMinBytes));
        public int MinBytes
        {
            get { return (int)this.GetValue(MinBytesProperty); }
            set { this.SetValue(MinBytesProperty, value); }
        }
        private static void OnMinBytesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ByteTextBox)d).OnMinBytesChanged((int)e.OldValue, (int)e.NewValue);
        }
        /// <summary>
        /// Non-int values coerce to 0. Ints go through the virtual coercion, which floors them at
        /// -1.
        /// </summary>
        private static object CoerceMinBytes(DependencyObject d, object value)
        {
            if (!(value is int)) return 0;
            value = ((ByteTextBox)d).CoerceMinBytes((int)value);
            return value;
        }
        protected virtual void OnMinBytesChanged(int oldValue, int newValue)
        {
        }
        /// <summary>
        /// Anything below -1 becomes -1: for example, -7 gives -1 and 5 stays 5.
        /// </summary>
        protected virtual int CoerceMinBytes(int value)
        {
            value = Math.Max(value, -1);
            return value;
        }

        /// <summary>
        /// Upper bound on the byte count, used by InsertStringAtCaret and by the formatters'
        /// trailing-newline check. The default -1 means no limit for insertion, because the doubled
        /// negative value becomes int.MaxValue. A value of 0 leaves no room for any digit.
        /// </summary>
        public static readonly DependencyProperty MaxBytesProperty = DependencyProperty.Register("MaxBytes", typeof(int), typeof(ByteTextBox), new FrameworkPropertyMetadata(-1, OnMaxBytesChanged, CoerceMaxBytes));
        public int MaxBytes
        {
            get { return (int)this.GetValue(MaxBytesProperty); }
            set { this.SetValue(MaxBytesProperty, value); }
        }
        private static void OnMaxBytesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ByteTextBox)d).OnMaxBytesChanged((int)e.OldValue, (int)e.NewValue);
        }
        private static object CoerceMaxBytes(DependencyObject d, object value)
        {
            if (!(value is int)) return 0;
            value = ((ByteTextBox)d).CoerceMaxBytes((int)value);
            return value;
        }
        protected virtual void OnMaxBytesChanged(int oldValue, int newValue)
        {
        }
        protected virtual int CoerceMaxBytes(int value)
        {
            value = Math.Max(value, -1);
            return value;
        }
        #endregion

        #region Highlighted
        /// <summary>
        /// Byte range that mirrors the text selection. The default Start of -1 means nothing is
        /// highlighted. BytesHighlight is a value type (it is used as Nullable), so each get or set
        /// works on a copy.
        /// </summary>
        public static readonly DependencyProperty HighlightedProperty = DependencyProperty.Register("Highlighted", typeof(BytesHighlight), typeof(ByteTextBox), new FrameworkPropertyMetadata(new BytesHighlight { Start = -1 }, OnHighlightedChanged, CoerceHighlighted));
        public BytesHighlight Highlighted
        {
            // ReSharper disable once InconsistentlySynchronizedField
            get { return (BytesHighlight)this.GetValue(HighlightedProperty); }
            set { this.SetValue(HighlightedProperty, value); }
        }
        private static void OnHighlightedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ByteTextBox)d).OnHighlightedChanged((BytesHighlight)e.OldValue, (BytesHighlight)e.NewValue);
        }
        private static object CoerceHighlighted(DependencyObject d, object value)
        {
            // A value of another type becomes default(BytesHighlight) and skips the virtual
            // clamping.
            if (!(value is BytesHighlight)) return default(BytesHighlight);
            value = ((ByteTextBox)d).CoerceHighlighted((BytesHighlight)value);
            return value;
        }
        /// <summary>
        /// Maps the byte range to character indices and selects that text. This is skipped while
        /// DoHighlight holds m_highlightLock, because DoHighlight selects the exact text itself. A
        /// Start of -1 maps to a negative index in both layouts (-1/8 truncates to row 0, giving
        /// -3), so nothing is selected. The event is raised either way.
        /// </summary>
        protected virtual void OnHighlightedChanged(BytesHighlight oldValue, BytesHighlight newValue)
        {
            int txt_start = m_formatter.GetCharacterIndexFromByteIndex(newValue.Start);
            int txt_end = m_formatter.GetCharacterIndexFromByteIndex(newValue.Start + newValue.Length);
            if (m_highlightLock == 0 && txt_start >= 0)
            {
                Select(txt_start, txt_end - txt_start);
            }
            // ReSharper disable once ExplicitCallerInfoArgument
            HighlightedChanged?.Invoke(this, new EventArgs<BytesHighlight>(newValue));
        }
        /// <summary>
        /// Clamps Start to -1..Bytes.Count and trims Length so the range never runs past the end.
        /// With 10 bytes, {Start 8, Length 5} becomes {8, 2}, and {Start -4, Length 3} becomes {-1,
        /// 0}.
        /// </summary>
        protected virtual BytesHighlight CoerceHighlighted(BytesHighlight value)
        {
            value.Start = Math.Max(-1, value.Start);
            value.Start = Math.Min(value.Start, Bytes.Count);
            if (value.Start >= 0)
            {
                value.Length = Math.Max(0, value.Length);
                value.Length = Math.Min(value.Length, Bytes.Count - value.Start);
            }
            else
            {
                value.Length = 0;
            }
            return value;
        }

        /// <summary>
        /// Raised after every Highlighted change, whether it came from the user's selection or from
        /// code.
        /// </summary>
        public event EventHandler<EventArgs<BytesHighlight>> HighlightedChanged;

        /// <summary>
        /// Non-zero while DoHighlight sets Highlighted. It tells OnHighlightedChanged not to call
        /// Select.
        /// </summary>
        private int m_highlightLock;
        /// <summary>
        /// Turns a text selection (start and length in characters) into a byte range by calling
        /// GetByteNum on both ends, stores it in Highlighted, selects exactly the given text and
        /// refreshes the carets. Selections outside Text are ignored. For example, with 8 bytes per
        /// row, text 9..15 ("03 04 ") gives {Start 3, Length 2}.
        /// </summary>
        private void DoHighlight(int start, int length)
        {
            if (start < 0 || start + length > Text.Length)
                return;
            int byteStart = m_formatter.GetByteNum(start);
            int byteEnd = m_formatter.GetByteNum(start + length);
            int byteLength = byteEnd - byteStart;
            var value = new BytesHighlight { Start = byteStart, Length = byteLength };
            // The lock is cleared in finally, so an exception cannot leave Highlighted permanently
            // unable to drive the selection.
            m_highlightLock = 1;
            try
            {
                this.SetValue(HighlightedProperty, value);
                Select(start, length);
                UpdateCurrentCursors(true);
            }
            finally
            {
                m_highlightLock = 0;
            }
        }
        #endregion
        #region Underline
        /// <summary>
        /// Ranges to draw as coloured brackets under the bytes; each entry's Color picks its pen. A
        /// dependency property reports a change only when the new value differs from the old, which
        /// for a List means a different instance. So assign a new list to get a redraw.
        /// </summary>
        public static readonly DependencyProperty UnderlineProperty = DependencyProperty.Register("Underline", typeof(List<BytesHighlight>), typeof(ByteTextBox), new FrameworkPropertyMetadata(new List<BytesHighlight>(), OnUnderlineChanged, CoerceUnderline));
        public List<BytesHighlight> Underline
        {
            get { return (List<BytesHighlight>)this.GetValue(UnderlineProperty); }
            set { this.SetValue(UnderlineProperty, value); }
        }
        public event EventHandler<EventArgs<List<BytesHighlight>>> UnderlineChanged;
        /// <summary>
        /// Set while UpdateUnderlineVisual runs, so a nested call returns at once.
        /// </summary>
        private int m_underlineRecursion;
        private static void OnUnderlineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ByteTextBox)d).OnUnderlineChanged((List<BytesHighlight>)e.OldValue, (List<BytesHighlight>)e.NewValue);
        }
        private static object CoerceUnderline(DependencyObject d, object value)
        {
            if (!(value is List<BytesHighlight>)) return new List<BytesHighlight>();
            value = ((ByteTextBox)d).CoerceUnderline((List<BytesHighlight>)value);
            return value;
        }
        protected virtual List<BytesHighlight> CoerceUnderline(List<BytesHighlight> value)
        {
            return value;
        }
        /// <summary>
        /// Redraws only when the two lists differ entry by entry, but raises UnderlineChanged in
        /// every case.
        /// </summary>
        protected virtual void OnUnderlineChanged(List<BytesHighlight> oldValue, List<BytesHighlight> newValue)
        {
            if (!oldValue.SequenceEqual2(newValue, (a, b) => a.Equals(b)))
            {
                UpdateUnderlineVisual();
            }
            // ReSharper disable once ExplicitCallerInfoArgument
            UnderlineChanged?.Invoke(this, new EventArgs<List<BytesHighlight>>(newValue));
        }
        /// <summary>
        /// Rebuilds the underline drawing from scratch. Every position is derived from one
        /// character cell: width from the X distance between characters 0 and 1, height from
        /// character 0. This relies on the fixed-width Courier New font set in the constructor.
        /// Those rects follow the scroll position, so ScrollChanged calls this again.
        /// </summary>
        private void UpdateUnderlineVisual()
        {
            if (Interlocked.Exchange(ref m_underlineRecursion, 1) == 1)
                return;
            try
            {
                m_underlineVisual.Children.Clear();
                // With no text there are no character rects to measure. Opening and disposing an
                // empty context clears the old drawing.
                if (Text.Length == 0)
                {
                    m_underlineVisual.RenderOpen().Dispose();
                    return;
                }
                Rect oneCharRect = GetRectFromCharacterIndex(0);
                Rect charEnd = GetRectFromCharacterIndex(1);
                var array = Underline;
                double oneCharWidth = charEnd.X - oneCharRect.X;
                double oneCharHeight = oneCharRect.Height;
                using (DrawingContext dc = m_underlineVisual.RenderOpen())
                {
                    // clip the visual to the inner clientpart of the textbox
                    double underlineClipWidth = this.ActualWidth - this.Padding.Left - this.Padding.Right;
                    // Both clip sizes are floored at 0, so a control smaller than its padding gets
                    // an empty clip rather than a negative size.
                    underlineClipWidth = Math.Max(0, underlineClipWidth);
                    double underlineClipHeight = this.ActualHeight - Padding.Top - this.Padding.Bottom;
                    underlineClipHeight = Math.Max(0, underlineClipHeight);
                    dc.PushClip(new RectangleGeometry(new Rect(this.Padding.Left, this.Padding.Top,
                        underlineClipWidth, underlineClipHeight)));


                    // For each range: map its bytes to text, split that into one piece per row,
                    // and draw a 2-pixel line along the bottom of each piece. Then draw a vertical
                    // tick one pixel outside the start of the first piece and the end of the last,
                    // which forms a bracket. A range that has no digits after trimming draws
                    // nothing.
                    foreach (var hl in array)
                    {
                        var pen = new Pen(new SolidColorBrush(hl.Color), 2);
                        int txtStart = m_formatter.GetCharacterIndexFromByteIndex(hl.Start);
                        int txtEnd = m_formatter.GetCharacterIndexFromByteIndex(hl.Start + hl.Length);

                        List<LineSegment> segments = GetLineSegments(txtStart, txtEnd);
                        if (segments.Count == 0)
                            continue;

                        foreach (LineSegment segment in segments)
                        {
                            // x is the first cell's X plus the cell width times the column, and y
                            // is the bottom of row 0 plus the cell height times the row. The int
                            // casts put lines on whole pixels, matching the aliased edge mode set
                            // in the constructor.
                            dc.DrawLine(pen,
                                new Point(
                                        (int)(oneCharRect.X + oneCharWidth * segment.FirstCharInLine - this.BorderThickness.Left),
                                        (int)(oneCharRect.Bottom + oneCharHeight * segment.Line - this.BorderThickness.Top)
                                    ),
                                new Point(
                                        (int)(oneCharRect.X + oneCharWidth * segment.LastCharInLine - this.BorderThickness.Left),
                                        (int)(oneCharRect.Bottom + oneCharHeight * segment.Line - this.BorderThickness.Top)
                                    )
                                );
                        }

                        // The ticks run from one pixel below the underline up to the top of that
                        // row, on the outer side of the range's first and last character.
                        LineSegment bracket;
                        bracket = segments[0];
                        dc.DrawLine(pen,
                            new Point(
                                    (int)(oneCharRect.X + oneCharWidth * bracket.FirstCharInLine - 1 - this.BorderThickness.Left),
                                    (int)(oneCharRect.Bottom + oneCharHeight * bracket.Line + 1 - this.BorderThickness.Top)
                                ),
                            new Point(
                                    (int)(oneCharRect.X + oneCharWidth * bracket.FirstCharInLine - 1 - this.BorderThickness.Left),
                                    (int)(oneCharRect.Top + oneCharHeight * bracket.Line - this.BorderThickness.Top)
                                )
                            );
                        bracket = segments[segments.Count - 1];
                        dc.DrawLine(pen,
                            new Point(
                                    (int)(oneCharRect.X + oneCharWidth * bracket.LastCharInLine + 1 - this.BorderThickness.Left),
                                    (int)(oneCharRect.Bottom + oneCharHeight * bracket.Line + 1 - this.BorderThickness.Top)
                                ),
                            new Point(
                                    (int)(oneCharRect.X + oneCharWidth * bracket.LastCharInLine + 1 - this.BorderThickness.Left),
                                    (int)(oneCharRect.Top + oneCharHeight * bracket.Line - this.BorderThickness.Top)
                                )
                            );
                    }
                }
            }
            finally
            {
                m_underlineRecursion = 0;
            }
        }
        /// <summary>
        /// One underline piece on a single row. Line is the zero-based row; FirstCharInLine and
        /// LastCharInLine are columns within that row, with the last one exclusive.
        /// </summary>
        private class LineSegment
        {
            public int Line { get; set; }
            public int FirstCharInLine { get; set; }
            public int LastCharInLine { get; set; }
        }
        /// <summary>
        /// Returning null from hit testing keeps the underline drawing from taking any mouse hits.
        /// </summary>
        private class NoHitDrawingVisual : DrawingVisual
        {
            protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
            {
                return null;
            }
        }
        /// <summary>
        /// Splits the text range [start, end) into one piece per LineLength-wide row, trimming
        /// separators and newlines off each piece so underlines stop under the last digit. Example,
        /// 8 per row with a two-character newline (LineLength 25), bytes 3..12 (text 9..40): row 0
        /// gives columns 9..23 after dropping the newline at 23 and 24, and row 1 gives 0..14 after
        /// dropping the space at 39.
        /// </summary>
        private List<LineSegment> GetLineSegments(int start, int end)
        {
            var segments = new List<LineSegment>();

            start = Math.Max(0, start);
            start = Math.Min(Text.Length, start);
            end = Math.Max(0, end);
            end = Math.Min(Text.Length, end);

            // Backs end over trailing non-digits. It stops at 1, so Text[end - 1] stays inside the
            // string.
            for ( ; end > 1; --end)
            {
                if (IsValidChar(Text[end - 1]))
                    break;
            }
            if (end <= start)
                return segments;

            int segment_start = start;
            int segment_end;
            do
            {
                // segment_line is one more than the row containing segment_start, and segment_end
                // becomes the first index of the next row, capped at end. For example, with
                // LineLength 25, start 9 gives segment_line 1 and segment_end 25.
                int this_lineLength = m_formatter.LineLength;
                segment_end = segment_start + this_lineLength;
                int segment_line = segment_end / this_lineLength;
                segment_end = segment_line * this_lineLength;
                segment_end = Math.Min(end, segment_end);

                int sub_start = segment_start;
                int sub_end = segment_end;
                for ( ; sub_end > 1; --sub_end)
                {
                    if (IsValidChar(Text[sub_end - 1]))
                        break;
                }

                // A piece made only of separators is dropped.
                if (sub_end > sub_start)
                {
                    segments.Add(new LineSegment
                    {
                        Line = segment_line - 1,
                        FirstCharInLine = sub_start % this_lineLength,
                        LastCharInLine = sub_end % this_lineLength,
                    });
                }
                // After the first piece, segment_start is always a row start, so later pieces
                // begin at column 0.
                segment_start = segment_end;
            } while (segment_end < end);

            return segments;
        }
        #endregion

        #region Decorator
        /// <summary>
        /// Owns the text layout for one row width. It provides how many characters a row takes
        /// including its newline, a sample row for measuring, and conversions between byte numbers,
        /// character indices and caret classes. The rest of the control reaches layout through
        /// m_formatter.
        /// </summary>
        private abstract class ByteTextFormatter
        {
            public abstract int LineLength { get; }

            public ByteTextBox Owner { get; }
            public abstract string SampleText { get; }
            public ByteTextFormatter(ByteTextBox owner)
            {
                Owner = owner;
            }
            public abstract int GetCharacterIndexFromByteIndex(int byteIndex);
            public abstract int GetByteNum(int index);
            public abstract ByteCaretPos GetBytePos(int index);
            public abstract IEnumerable<char> FormatString(string inputChars);
        }
        /// <summary>
        /// Rows of 8 bytes. Each byte is two digits and a space, except that the eighth byte is
        /// followed by a newline instead.
        /// </summary>
        private class ByteTextFormatter08 : ByteTextFormatter
        {
            private const int s_BytesPerLine = 8;
            private static readonly int s_LineLength;
            private static readonly int s_NewLineLength;
            public override int LineLength { [DebuggerStepThrough] get { return s_LineLength; } }
            public override string SampleText { [DebuggerStepThrough] get { return "00 01 02 03 04 05 06 07"; } }
            public ByteTextFormatter08(ByteTextBox owner) : base(owner) { }
            /// <summary>
            /// LineLength is 3 per byte, minus the final space, plus the newline: 23 +
            /// Environment.NewLine.Length, which is 25 with a two-character newline.
            /// </summary>
            static ByteTextFormatter08()
            {
                s_NewLineLength = Environment.NewLine.Length;
                s_LineLength = (3 * s_BytesPerLine) - 1 + s_NewLineLength;
            }
            /// <summary>
            /// Index of a byte's first digit: 3 per byte, plus, for each earlier row, how much
            /// longer the newline is than the single space it stands in for. Byte 10 is in row 1,
            /// giving 30 + 1 = 31 with a two-character newline.
            /// </summary>
            public override int GetCharacterIndexFromByteIndex(int byteIndex)
            {
                int line = byteIndex / s_BytesPerLine;
                int textPos = (byteIndex * 3) + (line * (s_NewLineLength - 1));
                return textPos;
            }
            /// <summary>
            /// Reverse mapping: find the row, then divide the column by 3. Any index on a byte's
            /// digits or its trailing separator maps to that byte. Index 33 is row 1, column 8, so
            /// byte 8 + 2 = 10; the newline at 23 maps to byte 7.
            /// </summary>
            public override int GetByteNum(int index)
            {
                int line = index / s_LineLength;
                int byteNumBase = line * s_BytesPerLine;
                index -= (line * s_LineLength);
                index /= 3;
                int byteNum = index + byteNumBase;
                return byteNum;
            }
            /// <summary>
            /// The column is capped at the newline's start so both newline characters read as
            /// EndByte. Then column mod 3 gives 0 for ByteStart, 1 for MidByte and 2 for EndByte.
            /// For example, 31 is ByteStart, 32 is MidByte, and 24 is capped to 23 and so is
            /// EndByte.
            /// </summary>
            public override ByteCaretPos GetBytePos(int index)
            {
                if (index <= 0)
                    return ByteCaretPos.ByteStart;
                switch (Math.Min(index % s_LineLength, s_LineLength - s_NewLineLength) % 3)
                {
                    case 0: return ByteCaretPos.ByteStart;
                    case 1: return ByteCaretPos.MidByte;
                    default: return ByteCaretPos.EndByte;
                }
            }
            /// <summary>
            /// Yields the input's hex digits with layout added: a space after every second digit,
            /// or a newline after every sixteenth (the end of a row). index_A counts only the
            /// digits kept, and any other character is dropped. A trailing odd digit gets no
            /// separator, but a whole byte gets its space even at the end, so "0102A" becomes "01
            /// 02 A". The newline is left off only when a row ends exactly at MaxBytes on the
            /// input's last character.
            /// </summary>
            public override IEnumerable<char> FormatString(string inputChars)
            {
                int index_A = 0;
                for (int index_Char = 0; index_Char < inputChars.Length; index_Char++)
                {
                    char c = inputChars[index_Char];
                    if (!ByteTextBox.IsValidChar(c)) continue;
                    yield return c;
                    if ((index_A & 15) == 15)
                    {
                        if ((Owner.MaxBytes > 0) && (index_A == (Owner.MaxBytes * 2) - 1)
                            && (index_Char == (inputChars.Length - 1)))
                            // MaxBytes can be -1 so need MaxBytes > 0
                            // ReSharper disable once RedundantJumpStatement
                            yield break;
                        // Check the last index, to ensure the text doesn't have a trailing newline on MaxBytes
                        // ReSharper disable once LoopCanBeConvertedToQuery
                        foreach (var chr in Environment.NewLine)
                            yield return chr;
                    }
                    else if ((index_A & 1) == 1)
                    {
                        yield return ' ';
                    }
                    index_A++;
                }
            }
        }
        /// <summary>
        /// Rows of 16 bytes, with one extra space after the eighth byte that splits each row into
        /// two groups of eight.
        /// </summary>
        private class ByteTextFormatter16 : ByteTextFormatter
        {
            private const int s_BytesPerLine = 16;
            private static readonly int s_LineLength;
            private static readonly int s_NewLineLength;
            public override int LineLength { [DebuggerStepThrough] get { return s_LineLength; } }
            public override string SampleText { [DebuggerStepThrough] get { return "00 01 02 03 04 05 06 07  08 09 0A 0B 0C 0D 0E 0F"; } }
            public ByteTextFormatter16(ByteTextBox owner) : base(owner) { }
            /// <summary>
            /// LineLength is 3 × 16 − 1 (no trailing space) + 1 (the middle space) + the newline:
            /// 48 + Environment.NewLine.Length, which is 50 with a two-character newline.
            /// </summary>
            static ByteTextFormatter16()
            {
                s_NewLineLength = Environment.NewLine.Length;
                s_LineLength = (3 * s_BytesPerLine) - 1 + 1 + s_NewLineLength;
            }
            /// <summary>
            /// Same as the 8-byte layout, plus one for each earlier row's middle space, plus one
            /// more when the byte is in the second half of its row. Byte 8 gives 24 + 1 = 25; byte
            /// 16 gives 48 + 1 + 1 = 50.
            /// </summary>
            public override int GetCharacterIndexFromByteIndex(int byteIndex)
            {
                int line = byteIndex / s_BytesPerLine;
                int byteMid = byteIndex - (line * s_BytesPerLine);
                int textPos = (byteIndex * 3) + line + (line * (s_NewLineLength - 1));
                if (byteMid >= (s_BytesPerLine / 2)) textPos++;
                return textPos;
            }
            /// <summary>
            /// Removes the middle space from columns at or past 24 before dividing by 3. Column 25
            /// becomes 24, which is byte 8, while the second middle space at 24 becomes 23, which
            /// maps back to byte 7.
            /// </summary>
            public override int GetByteNum(int index)
            {
                int line = index / s_LineLength;
                int byteNumBase = line * s_BytesPerLine;
                index -= (line * s_LineLength);
                if (index >= (3 * s_BytesPerLine / 2)) index--;
                index /= 3;
                int byteNum = index + byteNumBase;
                return byteNum;
            }
            /// <summary>
            /// Same classification with the middle space removed, so both middle spaces read as
            /// EndByte and column 25 reads as ByteStart.
            /// </summary>
            public override ByteCaretPos GetBytePos(int index)
            {
                if (index <= 0)
                    return ByteCaretPos.ByteStart;
                int lineSubset = index % s_LineLength;
                lineSubset = Math.Min(lineSubset, s_LineLength - s_NewLineLength);
                if (lineSubset >= (3 * s_BytesPerLine / 2))
                    lineSubset--;
                switch (lineSubset % 3)
                {
                    case 0: return ByteCaretPos.ByteStart;
                    case 1: return ByteCaretPos.MidByte;
                    default: return ByteCaretPos.EndByte;
                }
            }
            /// <summary>
            /// Like the 8-byte version, but the newline comes after every 32nd digit. A second
            /// space follows the 16th digit of each row: the test (index_A + 16) &amp; 31 == 31
            /// holds when index_A is 15 mod 32.
            /// </summary>
            public override IEnumerable<char> FormatString(string inputChars)
            {
                int index_A = 0;
                for (int index_Char = 0; index_Char < inputChars.Length; index_Char++)
                {
                    char c = inputChars[index_Char];
                    if (!ByteTextBox.IsValidChar(c)) continue;
                    yield return c;
                    if ((index_A & 31) == 31)
                    {
                        if ((Owner.MaxBytes > 0) && (index_A == (Owner.MaxBytes * 2) - 1)
                            && (index_Char == (inputChars.Length - 1)))
                            // MaxBytes can be -1 so need MaxBytes > 0
                            // ReSharper disable once RedundantJumpStatement
                            yield break;
                        // Check the last index, to ensure the text doesn't have a trailing newline on MaxBytes
                        // ReSharper disable once LoopCanBeConvertedToQuery
                        foreach (var chr in Environment.NewLine)
                            yield return chr;
                    }
                    else if ((index_A & 1) == 1)
                    {
                        yield return ' ';
                        if (((index_A + s_BytesPerLine) & 31) == 31)
                        {
                            yield return ' ';
                        }
                    }
                    index_A++;
                }
            }
        }
        #endregion

        #region Bytes
        /// <summary>
        /// Bubbling routed event raised from OnBytesChanged on every Bytes change.
        /// </summary>
        public static readonly RoutedEvent BytesChangedEvent = EventManager.RegisterRoutedEvent("BytesChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ByteTextBox));

        public event RoutedEventHandler BytesChanged
        {
            add { this.AddHandler(BytesChangedEvent, value); }
            remove { this.RemoveHandler(BytesChangedEvent, value); }
        }

        /// <summary>
        /// Row width. AffectsMeasure makes MeasureOverride run again, so the new SampleText width
        /// takes effect.
        /// </summary>
        public static readonly DependencyProperty BytesPerRowProperty = DependencyProperty.Register(
                "BytesPerRow",
                typeof(DisplayByteCount),
                typeof(ByteTextBox),
                new FrameworkPropertyMetadata(DisplayByteCount._08Bytes, FrameworkPropertyMetadataOptions.AffectsMeasure, OnBytesPerRowChanged, CoerceBytesPerRow)
            );
        public DisplayByteCount BytesPerRow
        {
            // ReSharper disable once InconsistentlySynchronizedField
            get { return (DisplayByteCount)this.GetValue(BytesPerRowProperty); }
            set { this.SetValue(BytesPerRowProperty, value); }
        }
        /// <summary>
        /// Swaps in the matching formatter, then re-coerces Text so the existing digits are laid
        /// out again for the new width. CoerceText reads m_formatter, so the swap has to come
        /// first.
        /// </summary>
        private static void OnBytesPerRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = (ByteTextBox)d;
            var newValue = (DisplayByteCount)e.NewValue;
            if (newValue == DisplayByteCount._16Bytes)
                sender.m_formatter = new ByteTextFormatter16(sender);
            else
                sender.m_formatter = new ByteTextFormatter08(sender);
            sender.CoerceValue(TextProperty);
            sender.OnBytesPerRowChanged((DisplayByteCount)e.OldValue, newValue);
        }
        private static object CoerceBytesPerRow(DependencyObject d, object value)
        {
            if (!(value is DisplayByteCount)) return DisplayByteCount._08Bytes;
            value = ((ByteTextBox)d).CoerceBytesPerRow((DisplayByteCount)value);
            return value;
        }
        protected virtual DisplayByteCount CoerceBytesPerRow(DisplayByteCount value)
        {
            return value;
        }
        protected virtual void OnBytesPerRowChanged(DisplayByteCount oldValue, DisplayByteCount newValue)
        {
        }
        /// Note: don't modify this via reference; use the relevant methods instead (or change the source code)
        public List<byte> Bytes
        {
            // ReSharper disable once InconsistentlySynchronizedField
            get { return (List<byte>)this.GetValue(BytesProperty); }
            set { this.SetValue(BytesProperty, value); }
        }

        // bytes is never null; always at least a simple list
        public static readonly DependencyProperty BytesProperty = DependencyProperty.Register(
                "Bytes", typeof(List<byte>), typeof(ByteTextBox),
                new FrameworkPropertyMetadata(new List<byte>(), OnBytesChanged, CoerceBytes
            ));
        /// <summary>
        /// 1 while one side of the Text/Bytes pair is being rebuilt from the other. It stops the
        /// other side's change callback from rebuilding the first side again. Insertion and
        /// deletion set it around their own paired writes.
        /// </summary>
        private int m_updatingInfo;
        /// <summary>
        /// Raises BytesChanged first, so when Bytes is set from outside, handlers run while Text
        /// still shows the old bytes. Then, unless a Text-driven update holds the flag, it rebuilds
        /// Text from the bytes and re-clamps the highlight.
        /// </summary>
        private static void OnBytesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = (ByteTextBox)d;
            sender.OnBytesChanged((List<byte>)e.OldValue, (List<byte>)e.NewValue);
            if (Interlocked.Exchange(ref sender.m_updatingInfo, 1) == 0)
            {
                try
                {
                    sender.UpdateTextFromBytes();
                    sender.UpdateHighlightAndSuchFromBytes();
                }
                finally
                {
                    Interlocked.Exchange(ref sender.m_updatingInfo, 0);
                }
            }
        }
        /// <summary>
        /// Null, or any value that is not a List&lt;byte&gt;, becomes a new empty list. This is
        /// what keeps Bytes from ever being null.
        /// </summary>
        private static object CoerceBytes(DependencyObject d, object value)
        {
            if (!(value is List<byte>))
                value = new List<byte>();
            return value;
        }
        protected virtual void OnBytesChanged(List<byte> oldValue, List<byte> newValue)
        {
            var args = new RoutedEventArgs(BytesChangedEvent, this);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Produces bare hex digits, two per byte. CoerceText lays them out, and
        /// OnTextPropertyChanged skips the reverse update because the caller holds m_updatingInfo.
        /// </summary>
        private void UpdateTextFromBytes()
        {
            Text = string.Concat(Bytes.SelectMany(a => a.ToString("X2", CultureInfo.InvariantCulture)));
        }

        // whenever the text is changed, must call this unless chaining calls with SetText
        private void UpdateBytesFromText()
        {
            // Reads digits in pairs and skips layout characters. An odd last digit is paired with
            // '0' as its low digit, so "01 A" gives 0x01, 0xA0.
            var hex = Text.Where(IsValidChar);
            var result = new List<byte>();
            using (var enumerator = hex.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    char c1 = enumerator.Current;
                    char c2 = '0';
                    if (enumerator.MoveNext())
                        c2 = enumerator.Current;

                    var b = byte.Parse(new string(new[] { c1, c2 }, 0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    result.Add(b);
                }
            }
            // Setting Bytes runs OnBytesChanged and raises BytesChanged. The callers hold
            // m_updatingInfo, so Text is not rewritten from these bytes.
            Bytes = result;
        }

        // whenever the bytes are changed, must call this unless chaining calls with Bytes=
        private void UpdateHighlightAndSuchFromBytes(int downCaret = -1, BytesHighlight? highlighted = default(BytesHighlight?))
        {
            // A negative downCaret keeps the current anchor, and the anchor is then bounded to the
            // text. The highlight is run through CoerceHighlighted again because the byte count
            // may now be smaller than the old range.
            if (downCaret < 0)
                downCaret = m_downCaret;
            m_downCaret = downCaret.BoundTo(0, Text.Length);
            if (highlighted == null)
                highlighted = this.Highlighted;
            this.Highlighted = this.CoerceHighlighted(highlighted.Value);
            UpdateUnderlineVisual();
            UpdateCurrentCursors();
        }

        // whenever the text is changed, must call this unless chaining calls with Bytes=
        private void UpdateHighlightAndSuchFromText(int downCaret = -1, int startTextHighlight = -1, int lengthTextHighlight = -1)
        {
            // Same anchor handling. A negative start or length means "use the current text
            // selection", which DoHighlight turns into a byte range and reselects.
            if (downCaret < 0)
                downCaret = m_downCaret;
            m_downCaret = downCaret.BoundTo(0, Text.Length);
            if (startTextHighlight < 0 || lengthTextHighlight < 0)
            {
                startTextHighlight = this.SelectionStart;
                lengthTextHighlight = this.SelectionLength;
            }
            DoHighlight(startTextHighlight, lengthTextHighlight);
            UpdateUnderlineVisual();
            UpdateCurrentCursors();
        }
        #endregion
        #region Text Changes / Property Overrides

        /// <summary>
        /// Handles Text set from outside, for example by binding, drag-drop or a BytesPerRow
        /// re-layout. Unless a Bytes-driven update holds the flag, it parses the new text into
        /// Bytes and re-clamps the highlight.
        /// </summary>
        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = d as ByteTextBox;
            if (sender == null)
                return;

            if (Interlocked.Exchange(ref sender.m_updatingInfo, 1) == 0)
            {
                try
                {
                    sender.UpdateBytesFromText();
                    sender.UpdateHighlightAndSuchFromBytes();
                }
                finally
                {
                    Interlocked.Exchange(ref sender.m_updatingInfo, 0);
                }
            }
        }
        /// <summary>
        /// Every string assigned to Text is laid out again by the current formatter, which also
        /// drops every character that is not 0-9 or A-F, lower-case digits included. Null becomes
        /// an empty string. Non-string values, or an owner that is not a ByteTextBox, pass through
        /// unchanged.
        /// </summary>
        private static object CoerceText(DependencyObject d, object baseValue)
        {
            if (baseValue == null)
                return string.Empty;
            var value = baseValue as string;
            if (value == null)
                return baseValue;
            var sender = d as ByteTextBox;
            if (sender == null)
                return baseValue;
            return new string(sender.m_formatter.FormatString(value).ToArray());
        }

        /// <summary>
        /// Collects the digits of Text in [startIndex, exclusiveEnd) and drops spaces and newlines,
        /// so later arithmetic counts digits rather than characters.
        /// </summary>
        private StringBuilder GetBytesOfString(int startIndex, int exclusiveEnd)
        {
            var result = new StringBuilder();
            for (int i = startIndex; i < exclusiveEnd; i++)
            {
                char c = Text[i];
                if (IsValidChar(c))
                    result.Append(c);
            }
            return result;
        }
        // insert a string at the current caret position, taking care to handle bytes that are half-typed out appropriately and etcetera
        // validates the text first
        // also maintains the caret highlight through batch calls (so it may cause text clobbering, making it appear like the effect possibly stopped once exceeding MaxBytes or filling the box
        private void InsertStringAtCaret(string text, bool keyEntry)
        {
            // copy off the stuff before the caret
            var head = GetBytesOfString(0, this.CaretIndex);

            // Cleans and upper-cases the input; see ValidateInputText.
            text = ValidateInputText(text, false);

            // An odd number of digits before the caret means the caret is inside a byte, and only
            // a single digit may be added there.
            if (Math2.IsOdd(head.Length) && text.Length != 1)
                // only reachable through programmer error
                throw new Exception("Cannot add more than one char to partial byte");

            // Digits after the caret and after any selection are kept as the tail, so a selection
            // is replaced. In overwrite mode a typed digit also skips the two digits of the byte
            // at the caret. Example: "00 01 02 " with the caret at 3 and 'F' typed gives head "00"
            // and tail "02", so the bytes become 00 F0 02 with the caret at 4 and the filler '0'
            // selected.
            int postCaretStart = this.CaretIndex + this.SelectionLength;
            if (keyEntry && IsOverwriteCursorActive)
                postCaretStart += 2;
            var tail = GetBytesOfString(postCaretStart, Text.Length);

            // how many bytes do we have left?
            int remainingBytes = MaxBytes * 2;
            // remainingBytes counts digits, not bytes: MaxBytes × 2 minus the digits that stay,
            // with the default -1 giving -2 and so int.MaxValue. For example, MaxBytes 4 with 3
            // bytes kept leaves 2 digits, so pasting "AABBCC" inserts only "AA".
            if (remainingBytes < 0)
                remainingBytes = int.MaxValue;
            remainingBytes -= head.Length + tail.Length;
            int numValidBytes = 0;
            var textToInsert = new StringBuilder();

            // pick up as many chars as will fit, fill the space as much as possible
            // (think pasting after half-typing a byte. the remainder gets pushed forwards
            //      when we stop at max, we need the last half-chunk that would fit,
            //          so that we don't skip it and possibly push it off)
            foreach (char c in text)
            {
                if (IsValidChar(c))
                {
                    // Only hex digits count toward the limit; other characters are neither counted
                    // nor inserted.
                    numValidBytes++;
                    if (numValidBytes > remainingBytes)
                        break;
                    textToInsert.Append(c);
                }
            }

            // okay, now assemble the text parts
            var newText = new StringBuilder();
            newText.Append(head.ToString());
            newText.Append(textToInsert.ToString());
            bool doByteFill = false;

            // split off a new byte if the remaining parts of byte were somehow left thus
            int bytesLength = newText.Length / 2;
            // textLength is the character index of the byte after the inserted digits, which
            // becomes the new caret. Two whole bytes before it put it at 6.
            int textLength = m_formatter.GetCharacterIndexFromByteIndex(bytesLength);
            // An odd count means the last byte has only one digit. A '0' is appended as its low
            // digit, and the caret goes right after the high digit. doByteFill makes the later
            // highlight cover just that filler, so the next typed digit replaces it.
            if (Math2.IsOdd(newText.Length))
            {
                doByteFill = true;
                newText.Append('0');
                textLength++;
            }
            newText.Append(tail.ToString());

            // the loop above coerced it to fit, so this shouldn't happen
            if (Math2.IsOdd(newText.Length))
                throw new Exception("Typing and selection results in partial byte");

            // assign
            Interlocked.Exchange(ref m_updatingInfo, 1);
            // Text and then Bytes are written here under m_updatingInfo, so neither change
            // callback repeats the work. The caret and selection are then placed at textLength.
            try
            {
                Text = newText.ToString();
                UpdateBytesFromText();
                UpdateHighlightAndSuchFromText(textLength, textLength, doByteFill ? 1 : 0);
            }
            finally
            {
                Interlocked.Exchange(ref m_updatingInfo, 0);
            }
        }
        #endregion

        #region Text Utilities / Overrides
        // a valid char is any char in 0123456789ABCDEF
        private static bool IsValidChar(char c)
        {
            // Upper-case only, so lower-case a-f count as non-digits. Text from users is
            // upper-cased in ValidateInputText before it gets here.
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F');
        }
        // validate input text, whether from clipboard or from dropped text or typed out
        // returns the hex digits in the input, in upper case, if the entire input was valid; returns null if invalid input
        private string ValidateInputText(string text, bool exactLength)
        {
            // Removes whitespace and ':' and upper-cases, so "1f:20" and "1F 20" both become
            // "1F20". With exactLength set, an odd digit count gives null; paste and drop need
            // this, while typing passes false.
            string filteredHex = new string(text.Where(c => !char.IsWhiteSpace(c)).Where(c => c != ':').Select(c => char.ToUpperInvariant(c)).ToArray());
            if (exactLength && Math2.IsOdd(filteredHex.Length))
                return null;
            // If the input is not plain hex, groups of four like 0xHH are tried: "0x1F 0x20"
            // becomes "0X1F0X20" and then "1F20". Any other shape gives null.
            if (filteredHex.All(IsValidChar))
                return filteredHex;

            // try each line; should be like 0xHH, 0xHH, 0xHH, 0xHH
            var result = new StringBuilder();
            if (filteredHex.Length % 4 != 0)
                return null;
            for (int i = 0; i < filteredHex.Length; i += 4)
            {
                if (filteredHex[i] != '0' || filteredHex[i + 1] != 'X')
                    return null;
                string maybeHex = filteredHex.Substring(i + 2, 2);
                byte maybeByte;
                if (!Math2.TryParseHex(maybeHex, out maybeByte))
                    return null;
                result.Append(maybeHex);
            }
            return result.ToString();
        }

        /// <summary>
        /// Backspace. Removes the selection, or, when nothing is selected, the byte before the
        /// caret (the span back to the previous group boundary with Control). It never takes the
        /// count below MinBytes, and does nothing with Alt. The remaining digits are laid out
        /// again, and the caret lands where the removed range started.
        /// </summary>
        private void DeletePrevByte()
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
                return;
            int start = this.SelectionStart;
            int end = start + this.SelectionLength;
            // if we're editing partial bytes, take out the entirety of them
            if (this.SelectionLength == 1)
            {
                // A one-character selection lies inside a single byte, so it is widened to that
                // whole byte.
                start = FindByteStart_Backward(start);
                end = FindByteStart_Forward(end);
            }
            else if (start == end)
            {
                // With no selection, the start moves back from the character before the caret to a
                // byte start. With 8 bytes per row, a caret at 12 goes to 11 and then 9, removing
                // "03 ".
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                    start = Find8_ByteStart_Backward(start - 1);
                else
                    start = FindByteStart_Backward(start - 1);
            }

            // min bytes
            if (MinBytes > 0)
            {
                // If the deletion would leave fewer than MinBytes, end is pulled back so only
                // Bytes.Count − MinBytes bytes go. With 5 bytes and MinBytes 4, deleting bytes
                // 1..3 removes only byte 1.
                int numBytes = m_formatter.GetByteNum(start);
                int numDelBytes = m_formatter.GetByteNum(end) - numBytes;
                if (Bytes.Count - numDelBytes < MinBytes)
                {
                    numDelBytes = Bytes.Count - MinBytes;
                    end = m_formatter.GetCharacterIndexFromByteIndex(numBytes + numDelBytes);
                }
            }

            // Nothing to remove, for example when already at MinBytes, so Text is left untouched.
            if (start == end) return;

            // make sure they don't type a newline; we add this ourselves
            var sb = new StringBuilder();
            // Keeps only the digits outside [start, end). CoerceText lays them out again when Text
            // is set.
            for (int i = 0; i < Text.Length; i++)
            {
                if (i >= start && i < end) continue;
                char c = Text[i];
                if (IsValidChar(c))
                    sb.Append(c);
            }
            // ReSharper disable once InconsistentlySynchronizedField
            if (Interlocked.Exchange(ref m_updatingInfo, 1) == 0)
            {
                // Unlike InsertStringAtCaret, this writes only when no other Text/Bytes update
                // already holds the flag.
                try
                {
                    Text = sb.ToString();
                    UpdateBytesFromText();
                    UpdateHighlightAndSuchFromText(start, start, 0);
                }
                finally
                {
                    Interlocked.Exchange(ref m_updatingInfo, 0);
                }
            }
        }

        /// <summary>
        /// Delete key, and the removal step of Cut. Mirrors DeletePrevByte but moves the end
        /// forward, so with no selection it removes the byte at the caret (up to the next group
        /// boundary with Control).
        /// </summary>
        private void DeleteNextByte()
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
                return;
            int start = this.SelectionStart;
            int end = start + this.SelectionLength;
            // if we're editing partial bytes, take out the entirety of them
            if (this.SelectionLength == 1)
            {
                start = FindByteStart_Backward(start);
                end = FindByteStart_Forward(end);
            }
            else if (start == end)
            {
                // For example, a caret at 9 moves end from 10 to the next byte start, 12, removing
                // byte 3.
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                    end = Find8_ByteStart_Forward(end + 1);
                else
                    end = FindByteStart_Forward(end + 1);
            }

            // min bytes
            if (MinBytes > 0)
            {
                int numBytes = m_formatter.GetByteNum(start);
                int numDelBytes = m_formatter.GetByteNum(end) - numBytes;
                if (Bytes.Count - numDelBytes < MinBytes)
                {
                    numDelBytes = Bytes.Count - MinBytes;
                    end = m_formatter.GetCharacterIndexFromByteIndex(numBytes + numDelBytes);
                }
            }

            if (start == end) return;

            // make sure they don't type a newline; we add this ourselves
            var sb = new StringBuilder();
            for (int i = 0; i < Text.Length; i++)
            {
                if (i >= start && i < end) continue;
                char c = Text[i];
                if (IsValidChar(c))
                    sb.Append(c);
            }
            // ReSharper disable once InconsistentlySynchronizedField
            if (Interlocked.Exchange(ref m_updatingInfo, 1) == 0)
            {
                try
                {
                    Text = sb.ToString();
                    UpdateBytesFromText();
                    UpdateHighlightAndSuchFromText(start, start, 0);
                }
                finally
                {
                    Interlocked.Exchange(ref m_updatingInfo, 0);
                }
            }
        }
        private void UpdateTextAndBytes(StringBuilder justBytes, ref int cursorIndex)
        {
            // cursorIndex comes in as a digit count and leaves as a character index. Digit 5 is
            // byte 2, which is index 6, plus 1 for the odd digit, giving 7.
            int curBytes = cursorIndex / 2;
            bool odd = Math2.IsOdd(cursorIndex);
            cursorIndex = m_formatter.GetCharacterIndexFromByteIndex(curBytes);
            if (odd)
                cursorIndex += 1;
            var hh = new List<byte>();
            for (int i = 0; i < justBytes.Length; i += 2)
            {
                byte b = byte.Parse(new string(new[] { justBytes[i], justBytes[i + 1] }, 0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                hh.Add(b);
            }
            this.Text = new string(m_formatter.FormatString(justBytes.ToString()).ToArray());
        }

        private int Find8_ByteStart_Forward(int startIndex)
        {
            // sizeof(char) is 2, so the start is first moved back by at least two characters
            // before searching.
            startIndex -= Math.Max(Environment.NewLine.Length, sizeof(char) * 1);
            startIndex = Math.Max(startIndex, 0);
            // Returns the index just past whichever comes first, the next double-space string or
            // the next newline, or Text.Length if neither exists. The 8-per-row layout has no
            // double spaces, so there this lands on row starts.
            int nextDouble = (Text.IndexOf(sizeof(char) == 2 ? "  " : "  ", startIndex, StringComparison.Ordinal));
            int nextLine = (Text.IndexOf(Environment.NewLine, startIndex, StringComparison.Ordinal));
            if (nextDouble < 0)
            {
                if (nextLine < 0)
                    return Text.Length;
                return nextLine + Environment.NewLine.Length;
            }
            if (nextLine < 0)
                return nextDouble + 2;
            return Math.Min(nextDouble + 2, nextLine + Environment.NewLine.Length);
        }

        /// <summary>
        /// Backward counterpart of Find8_ByteStart_Forward. It returns the index just past the
        /// nearest preceding double-space string or newline, taking the later of the two, or 0 if
        /// neither exists.
        /// </summary>
        private int Find8_ByteStart_Backward(int startIndex)
        {
            startIndex -= Math.Max(Environment.NewLine.Length, sizeof(char) * 1);
            startIndex = Math.Max(startIndex, 0);
            int nextDouble = (Text.LastIndexOf(sizeof(char) == 2 ? "  " : "  ", startIndex, StringComparison.Ordinal));
            int prevLine = (Text.LastIndexOf(Environment.NewLine, startIndex, StringComparison.Ordinal));
            if (nextDouble < 0)
            {
                if (prevLine < 0)
                    return 0;
                return prevLine + Environment.NewLine.Length;
            }
            if (prevLine < 0)
                return nextDouble + 2;
            return Math.Max(nextDouble + 2, prevLine + Environment.NewLine.Length);
        }
        /// <summary>
        /// Steps forward until it reaches a byte start, returning the index unchanged if it already
        /// is one. It stops because every row start reads as ByteStart.
        /// </summary>
        private int FindByteStart_Forward(int startIndex)
        {
            while (m_formatter.GetBytePos(startIndex) != ByteCaretPos.ByteStart)
                startIndex++;
            return startIndex;
        }
        /// <summary>
        /// Steps back until it reaches a byte start. Indices at or below 0 read as ByteStart, so it
        /// stops by 0 at the latest.
        /// </summary>
        private int FindByteStart_Backward(int startIndex)
        {
            while (m_formatter.GetBytePos(startIndex) != ByteCaretPos.ByteStart)
                startIndex--;
            return startIndex;
        }
        /// <summary>
        /// Snaps a caret to the byte it belongs to. A caret before or between a byte's digits goes
        /// to that byte's start; one after the second digit, on a separator or newline, goes
        /// forward to the next byte start. With 8 bytes per row, 10 gives 9 and 11 gives 12.
        /// </summary>
        private int FindByteStart_Nearest(int startIndex)
        {
            if (m_formatter.GetBytePos(startIndex) == ByteCaretPos.EndByte)
                return FindByteStart_Forward(startIndex);
            return FindByteStart_Backward(startIndex);
        }
        /// <summary>
        /// Runs on mouse-up. Snaps the selection start to the nearest byte start and the end
        /// forward to a byte start, then re-highlights. m_selectRecursion stops OnSelectionChanged
        /// from reprocessing the Select inside DoHighlight.
        /// </summary>
        private void FixSelection()
        {
            int newStart = this.CaretIndex;
            int newLength = this.SelectionLength;
            newStart = FindByteStart_Nearest(newStart);
            if (this.SelectionLength > 0)
            {
                int newEnd = newStart + newLength;
                newEnd = FindByteStart_Forward(newEnd);
                newLength = newEnd - newStart;
            }
            m_selectRecursion = 1;
            DoHighlight(newStart, newLength);
            m_selectRecursion = 0;
        }


        /// <summary>
        /// Arrow, Home and End movement. delta is a character offset: ±1 for Left/Right and
        /// ±LineLength for Up/Down. Without Shift the selection collapses at a byte start (or group
        /// boundary with Control) and that point becomes the anchor. With Shift, whichever end is
        /// away from the m_downCaret anchor moves.
        /// </summary>
        private void SelectDir(int delta)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
                return;
            Func<int, bool> checkOutBound;
            Func<int, int> getByteStart;
            int boundIndex;
            var ctrl = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            if (delta < 0)
            {
                checkOutBound = n => n < 0;
                getByteStart = ctrl ? (Func<int, int>)Find8_ByteStart_Backward : FindByteStart_Backward;
                boundIndex = 0;
            }
            else
            {
                // Uses > rather than >=, because Text.Length itself is a valid caret position.
                checkOutBound = n => n > Text.Length;
                getByteStart = ctrl ? (Func<int, int>)Find8_ByteStart_Forward : FindByteStart_Forward;
                boundIndex = Text.Length;
            }
            // shift key selecting?
            int newStart;
            int newEnd;
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                newStart = SelectionStart;
                newEnd = newStart + SelectionLength;
                // select from outside is inward, selecting from inside [50/50] breaks early or uses inward
                if (this.SelectionLength == 1)
                {
                    // A one-character selection is collapsed to the byte boundary on the side
                    // opposite the direction of travel, and that point becomes the new anchor.
                    if (delta < 0)
                        newStart = FindByteStart_Forward(newEnd);
                    else
                        newStart = FindByteStart_Backward(newStart);
                    newEnd = newStart;
                    // if selecting in a new position from backward, allow it to be considered a down press
                    // (the user clicked in the textbox, but they might not have "entered from a direction")
                    m_downCaret = newStart;
                }
                // When the start is at the anchor's byte, the end moves; otherwise the start
                // moves. Moving past either bound pins the end to 0 or Text.Length without
                // snapping.
                if (newStart == FindByteStart_Nearest(m_downCaret))
                {
                    newEnd += delta;
                    if (checkOutBound(newEnd))
                    {
                        newEnd = boundIndex;
                    }
                    else
                    {
                        newEnd = getByteStart(newEnd);
                    }
                }
                else
                {
                    newStart += delta;
                    if (checkOutBound(newStart))
                    {
                        newStart = boundIndex;
                    }
                    else
                    {
                        newStart = getByteStart(newStart);
                    }
                }
                // allow selecting backward from a forward-pressing event
                if (newEnd < newStart)
                {
                    int tmp = newStart;
                    newStart = newEnd;
                    newEnd = tmp;
                }
                DoHighlight(newStart, newEnd - newStart);
                return;
            }

            // A plain move goes from the selection start when moving left and from its end when
            // moving right, so with a selection the caret lands one byte beyond it. With 8 bytes
            // per row, Right from 9 tries 10 and snaps to 12; Left from 12 tries 11 and snaps to
            // 9.
            if (delta < 0)
                newStart = SelectionStart + delta;
            else
                newStart = SelectionStart + SelectionLength + delta;
            if (checkOutBound(newStart))
            {
                newStart = boundIndex;
            }
            newStart = getByteStart(newStart);
            DoHighlight(newStart, 0);
            m_downCaret = newStart;
        }

        /// <summary>
        /// IsReadOnly, IsEnabled and IsVisible all feed IsOverwriteCursorActive, so each of these
        /// handlers refreshes the carets.
        /// </summary>
        private void ReadonlyNotifier_ValueChanged(object sender, EventArgs e)
        {
            UpdateCurrentCursors();
        }

        private void ByteTextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateCurrentCursors();
        }

        private void ByteTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateCurrentCursors();
        }
        #endregion

        #region Core Underlying Code
        /// <summary>
        /// Current layout. It is replaced with a new instance whenever BytesPerRow changes.
        /// </summary>
        private ByteTextFormatter m_formatter;
        /// <summary>
        /// Selection anchor as a character index. Mouse-down without Shift and plain keyboard moves
        /// set it; Shift selection and mouse dragging use it as the fixed end.
        /// </summary>
        private int m_downCaret;
        public ByteTextBox()
        {
            // Starts with the 8-per-row layout, matching BytesPerRow's default.
            m_formatter = new ByteTextFormatter08(this);

            // standard setting
            this.AcceptsReturn = false;

            // text style
            this.FontFamily = new FontFamily("Courier New");
            this.SelectionOpacity = 0.3;
            // No wrapping, so rows break only at the formatter's newlines, which the LineLength
            // row arithmetic depends on.
            this.TextWrapping = TextWrapping.NoWrap;
            this.AllowDrop = true;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            this.IsReadOnlyCaretVisible = true;

            // reduce peak memory drawing up to 32MB; really important for big textboxes
            this.ClipToBounds = true;

            // imagine having a 1MiB file; there would need to be 1.7GB ram to store undo data with this; ugh
            this.IsUndoEnabled = false;

            // have the text edges align against pixels; this prevents scaling when using non-integral display scaling
            this.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);

            // underline visual
            m_underlineVisual = new NoHitDrawingVisual();
            // The underline drawing is painted as the Background, so the underlines appear behind
            // the text.
            this.Background = new VisualBrush(m_underlineVisual)
            {
                Stretch = Stretch.None,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,
                ViewboxUnits = BrushMappingMode.Absolute
            };

            // overwrite caret visual
            m_overwriteCaretVisual = new Rectangle() { Fill = SystemColors.WindowTextBrush, IsHitTestVisible = false, Opacity = 0.5 };

            // command binds, for paste, undo
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, ExecutePaste, CanExecutePaste));
            // Paste and Cut go through the handlers below, which turn clipboard text into
            // whole-byte edits. Copy keeps the base behaviour apart from the drag check in
            // CanExecuteCopy2.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, ExecuteCut, CanExecuteCut));
            DataObject.AddCopyingHandler(this, CanExecuteCopy2);

            // event handling / etcetera
            this.AddHandler(TextBox.MouseLeftButtonUpEvent, new MouseButtonEventHandler(Self_MouseLeftButtonUp), true);
            this.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollChanged));
            this.IsVisibleChanged += ByteTextBox_IsVisibleChanged;
            this.IsEnabledChanged += ByteTextBox_IsEnabledChanged;
            // Watches IsReadOnly through a notifier so the carets refresh when it changes.
            m_readonlyNotifier = new DependencyPropertyChangeNotifier(this, TextBoxBase.IsReadOnlyProperty);
            m_readonlyNotifier.ValueChanged += ReadonlyNotifier_ValueChanged;
        }
        /// <summary>
        /// Adds the block caret as an extra visual child and builds its blink storyboard. Until
        /// this runs, the storyboard field is null.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // overwrite caret visual
            this.AddVisualChild(m_overwriteCaretVisual);

            // overwrite caret storyboard; timed to the system caret (and reversed to ensure no blinking)
            var middleColorKeyFrame = new ColorAnimationUsingKeyFrames();
            // One cycle is twice the system blink time: WindowTextColor for the first half,
            // Transparent for the second, repeating forever. A 530 ms blink time gives a 1060 ms
            // cycle.
            var caretCycle = TimeSpan.FromMilliseconds(System.Windows.Forms.SystemInformation.CaretBlinkTime * 2);
            middleColorKeyFrame.KeyFrames.Add(new DiscreteColorKeyFrame(SystemColors.WindowTextColor, KeyTime.FromTimeSpan(new TimeSpan(0))));
            middleColorKeyFrame.KeyFrames.Add(new DiscreteColorKeyFrame(Colors.Transparent, KeyTime.FromTimeSpan(new TimeSpan(caretCycle.Ticks / 2))));
            middleColorKeyFrame.Duration = new Duration(caretCycle);
            var storyboard = new Storyboard();
            storyboard.RepeatBehavior = RepeatBehavior.Forever;
            Storyboard.SetTarget(middleColorKeyFrame, m_overwriteCaretVisual);
            Storyboard.SetTargetProperty(middleColorKeyFrame, new PropertyPath("Fill.Color"));
            storyboard.Children.Add(middleColorKeyFrame);
            m_overwriteCaretStoryboard = storyboard;
        }
        /// <summary>
        /// Non-zero while selection code is changing the selection itself. It keeps
        /// OnSelectionChanged and the double-click handler from reworking their own Select calls.
        /// </summary>
        private int m_selectRecursion;

        /// <summary>
        /// Registers new Text metadata for this type with CoerceText and OnTextPropertyChanged, so
        /// every Text value is laid out by the formatter and mirrored into Bytes. Binding stays
        /// two-way and updates its source on lost focus.
        /// </summary>
        static ByteTextBox()
        {
            // when using the default TextProperty.AddOwner, for some reason uses some default ass string.Empty options (the variable, not the method!) that are only used occassionally.
            TextBox.TextProperty.AddOwner(
                            typeof(ByteTextBox), new FrameworkPropertyMetadata(string.Empty,
                            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                            OnTextPropertyChanged, CoerceText, true, UpdateSourceTrigger.LostFocus));
        }

        /// <summary>
        /// Inserts the clipboard text at the caret, replacing any selection. CanExecutePaste has
        /// already checked it.
        /// </summary>
        private void ExecutePaste(object sender, ExecutedRoutedEventArgs e)
        {
            var text = System.Windows.Clipboard.GetText();
            InsertStringAtCaret(text, false);
            e.Handled = true;
        }

        /// <summary>
        /// Paste is enabled only when the box is enabled and editable, the clipboard holds text,
        /// the caret is at a byte start, and the cleaned text is an even number of hex digits or
        /// 0xHH groups.
        /// </summary>
        private void CanExecutePaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            if (!IsEnabled || IsReadOnly)
            {
                e.CanExecute = false;
                return;
            }
            if (!System.Windows.Clipboard.ContainsText())
            {
                e.CanExecute = false;
                return;
            }
            if (m_formatter.GetBytePos(this.CaretIndex) != ByteCaretPos.ByteStart)
            {
                e.CanExecute = false;
                return;
            }
            var text = System.Windows.Clipboard.GetText();
            text = ValidateInputText(text, true);
            if (text == null)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }

        /// <summary>
        /// Copies the selected text as displayed, with spaces and newlines, then removes the
        /// selected bytes through DeleteNextByte, which still applies MinBytes.
        /// </summary>
        private void ExecuteCut(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(this.SelectedText);
            DeleteNextByte();
            e.Handled = true;
        }

        /// <summary>
        /// Cut needs at least two selected characters. If MinBytes is set, enough bytes must also
        /// remain after removing the highlighted ones.
        /// </summary>
        private void CanExecuteCut(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            if (!this.IsEnabled || this.IsReadOnly)
            {
                e.CanExecute = false;
                return;
            }
            if (MinBytes > 0)
            {
                if (Bytes.Count - Highlighted.Length < MinBytes)
                {
                    e.CanExecute = false;
                    return;
                }
            }
            if (this.SelectedText.Length < 2)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }

        /// <summary>
        /// Cancels dragging out a one-character selection, which is only half a byte.
        /// </summary>
        private void CanExecuteCopy2(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop && SelectionLength == 1)
            {
                e.CancelCommand();
                e.Handled = true;
            }
        }

        #region Control
        // these two methods reject drags that carry no valid hex text

        protected override void OnPreviewDragEnter(DragEventArgs e)
        {
            base.OnPreviewDragEnter(e);
            TestDragDrop(e);
        }

        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            base.OnPreviewDragOver(e);
            TestDragDrop(e);
        }

        // this one however is meaningless
        protected override void OnPreviewDragLeave(DragEventArgs e)
        {
            base.OnPreviewDragLeave(e);
        }

        // ReSharper disable once ParameterHidesMember
        protected override void OnPreviewDrop(DragEventArgs e)
        {
            // Lets the base run, then, when the data is valid hex, queues a step that snaps the
            // caret to a byte start. It runs later from the dispatcher queue, not inside this
            // preview handler.
            base.OnPreviewDrop(e);
            UpdateCurrentCursors();
            if (!TestDragDrop(e)) return;
            BeginUpdateTextForDropEnd();
        }
        // ReSharper disable once ParameterHidesMember
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
        }

        protected override void OnPreviewQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnPreviewQueryContinueDrag(e);
        }
        // returns whether to continue processing this drag&drop event
        private bool TestDragDrop(DragEventArgs e)
        {
            // Returns false without marking the event handled when the box is disabled or
            // read-only. Otherwise, null, empty or invalid data (odd digit counts included) is
            // refused with DragDropEffects.None.
            if (!this.IsEnabled || this.IsReadOnly)
                return false;
            var s = (string)e.Data.GetData(DataFormats.Text);
            if (s.IsNullOrEmpty())
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
                return false;
            }
            s = ValidateInputText(s, true);
            if (s.IsNullOrEmpty())
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Snaps the caret to the nearest byte start, collapses the selection there, resets the
        /// anchor and redraws the underlines.
        /// </summary>
        private void BeginUpdateTextForDropEnd()
        {
            // ReSharper disable once PossibleNullReferenceException
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                int start = FindByteStart_Nearest(this.SelectionStart);
                DoHighlight(start, 0);
                m_downCaret = start;
                UpdateUnderlineVisual();
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Runs the current selection through DoHighlight so Highlighted matches it, then shows the
        /// right caret.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            DoHighlight(this.SelectionStart, this.SelectionLength);
            UpdateCurrentCursors();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Losing focus hides the block caret, since IsOverwriteCursorActive requires keyboard
            // focus.
            base.OnLostKeyboardFocus(e);
            UpdateCurrentCursors();
        }

        /// <summary>
        /// While the left button drags with focus, rebuilds the selection from the m_downCaret
        /// anchor to the character under the mouse, widened to whole bytes. With 8 bytes per row,
        /// anchor 10 and mouse at 16 give 9..18, which is bytes 3 to 5. Without a drag, only a full
        /// select-all is passed on, so Highlighted then covers every byte.
        /// </summary>
        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Guard against re-entry: DoHighlight calls Select, which raises this method again.
            if (Interlocked.Exchange(ref m_selectRecursion, 1) == 1)
                return;
            try
            {
                if ((Mouse.LeftButton == MouseButtonState.Pressed) && this.IsKeyboardFocusWithin)
                {
                    int start;
                    int end;
                    int floatCaret = m_downCaret;
                    Point mousePosition = Mouse.GetPosition(this);
                    int charIndex = GetCharacterIndexFromPoint(mousePosition, true);
                    if (floatCaret < charIndex)
                    {
                        start = FindByteStart_Nearest(floatCaret);
                        end = FindByteStart_Forward(charIndex);
                    }
                    else if (floatCaret == charIndex)
                    {
                        start = FindByteStart_Nearest(floatCaret);
                        end = start;
                    }
                    else
                    {
                        // When the anchor is after the mouse, the range runs from the mouse's byte
                        // up to the next byte start at or after the anchor.
                        start = FindByteStart_Nearest(charIndex);
                        end = FindByteStart_Forward(floatCaret);
                    }
                    DoHighlight(start, end - start);
                }
                else
                {
                    if ((SelectionStart == 0) && SelectionLength == Text.Length)
                        DoHighlight(0, Text.Length);
                }
            }
            finally
            {
                m_selectRecursion = 0;
            }
        }
        /// <summary>
        /// Double-click selects the single byte at the current Highlighted start instead of a word.
        /// GetCharacterIndexFromPoint with snapping off returns -1 away from the text, and the
        /// event is then left to the base. Setting Highlighted makes OnHighlightedChanged call
        /// Select, which m_selectRecursion keeps OnSelectionChanged from reworking.
        /// </summary>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDoubleClick(e);
            // override double-click behaviour to select by byte
            // try to get current character index and fail if not on a valid character
            if (e.ChangedButton == MouseButton.Left)
            {
                int cp = GetCharacterIndexFromPoint(e.GetPosition(this), false);
                if (cp < 0)
                    return;
                // these have the same semantics as the normal textbox, really DON'T want to reentrantly process them, and they affect down caret
                if (Interlocked.Exchange(ref m_selectRecursion, 1) == 1)
                    return;
                try
                {
                    e.Handled = true;
                    // rather than using DoHighlight, use Highlighted {} to override. use the byte start point rather than text, but ensure 1, not 2, bytes
                    // (DoHighlight tends to do "double byte" selections at start index. That's not desirable here (and since this is a custom thing from the user, I'll let it happen)
                    var curHighlight = this.Highlighted;
                    this.Highlighted = new BytesHighlight
                    {
                        Start = curHighlight.Start,
                        Length = 1
                    };
                }
                finally
                {
                    m_selectRecursion = 0;
                }
            }
        }

        /// <summary>
        /// Records the anchor for drag selection as the character nearest the click. With Shift the
        /// old anchor is kept, so the click extends the selection.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(
            // ReSharper disable once FlagArgument
            MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            Point mousePosition = e.GetPosition(this);
            int charIndex = GetCharacterIndexFromPoint(mousePosition, true);
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                m_downCaret = charIndex;
        }

        private void Self_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Registered with handledEventsToo in the constructor, so this runs even after the
            // base TextBox has handled the mouse-up.
            FixSelection();
        }
        #region Keydown event
        /// <summary>
        /// Routes keys. Tab, Return and Escape go to the base. Every key is swallowed while a mouse
        /// button is down. Control, Alt and Windows combinations and bare Shift/Alt/Ctrl keys pass
        /// through, so shortcuts reach their commands. Every other key is marked handled, so only
        /// the keys listed below have any effect.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Tab || e.Key == Key.Return || e.Key == Key.Escape)
                return;
            if ((Mouse.LeftButton == MouseButtonState.Pressed) || (Mouse.RightButton == MouseButtonState.Pressed))
            {
                e.Handled = true;
                return;
            }
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)
                || Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)
                || Keyboard.Modifiers.HasFlag(ModifierKeys.Windows))
                return;
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift
                || e.Key == Key.LeftAlt || e.Key == Key.RightAlt
                || e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                return;
            e.Handled = true;

            var key = e.Key;
            // Under an IME the real key is in ImeProcessedKey.
            if (key == Key.ImeProcessed)
                key = e.ImeProcessedKey;

            // toggle overwrite
            if (key == Key.Insert)
            {
                // Flipping Overwrite runs OnOverwriteChanged, which shows or hides the block
                // caret.
                Overwrite = !Overwrite;
                return;
            }
            // Letter keys give upper-case digits whatever the Shift state. The key-to-char
            // arithmetic relies on A–F, D0–D9 and NumPad0–NumPad9 each being consecutive in the
            // Key enum.
            if (key >= Key.A && key <= Key.F)
            {
                if (IsReadOnly) return;
                char c = (char)(key - Key.A + 'A');
                InsertStringAtCaret(c.ToString(), true);
                return;
            }
            if (key >= Key.D0 && key <= Key.D9)
            {
                if (IsReadOnly) return;
                char c = (char)(key - Key.D0 + '0');
                InsertStringAtCaret(c.ToString(), true);
                return;
            }
            // Number-pad digits count only while NumLock is on.
            if (key >= Key.NumPad0 && key <= Key.NumPad9 && Keyboard.IsKeyToggled(Key.NumLock))
            {
                if (IsReadOnly) return;
                char c = (char)(key - Key.NumPad0 + '0');
                InsertStringAtCaret(c.ToString(), true);
                return;
            }

            // delete
            switch (key)
            {
                case Key.Back:
                    if (IsReadOnly) return;
                    DeletePrevByte();
                    break;
                case Key.Delete:
                    if (IsReadOnly) return;
                    DeleteNextByte();
                    break;
                case Key.Left:
                    SelectDir(-1);
                    break;
                case Key.Right:
                    SelectDir(+1);
                    break;
                // Up and Down move by one row's worth of characters, keeping the column. With 8
                // bytes per row, Up from 34 goes to 9.
                case Key.Up:
                    SelectDir(-m_formatter.LineLength);
                    break;
                case Key.Down:
                    SelectDir(+m_formatter.LineLength);
                    break;
                case Key.Home:
                    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        SelectDir(-this.Text.Length);
                        break;
                    }
                    // Home moves the free end of the selection (the end away from the anchor) back
                    // by its column, to its row's start.
                    int caretEnd;
                    if (this.m_downCaret == this.SelectionStart)
                        caretEnd = this.SelectionStart + this.SelectionLength;
                    else
                        caretEnd = this.SelectionStart;
                    SelectDir(-(caretEnd % m_formatter.LineLength));
                    break;
                case Key.End:
                    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        SelectDir(this.Text.Length);
                        break;
                    }
                    // End moves the free end forward by LineLength minus its column, which reaches
                    // the next row's start. From 9 with LineLength 25 the move is 16, reaching 25.
                    // A column of 0 moves nothing.
                    int lineStart;
                    if (this.m_downCaret == this.SelectionStart)
                        lineStart = this.SelectionStart + this.SelectionLength;
                    else
                        lineStart = this.SelectionStart;
                    int lineUnits = lineStart % m_formatter.LineLength;
                    if (lineUnits == 0)
                        break;
                    SelectDir(m_formatter.LineLength - lineUnits);
                    break;
            }
        }
        #endregion
        #endregion
        #region Children UIElements
        /// <summary>
        /// One extra child, the block caret, which GetVisualChild returns at the last index.
        /// </summary>
        protected override int VisualChildrenCount { get { return base.VisualChildrenCount + 1; } }

        protected override Visual GetVisualChild(int index)
        {
            // the last child is the overwrite caret, added explicitly by AddVisualChild
            if (index == base.VisualChildrenCount)
            {
                return m_overwriteCaretVisual;
            }
            return base.GetVisualChild(index);
        }
        #endregion
        #region IScrollInfo
        /// <summary>
        /// Underlines and the block caret are placed from character rects, which move on scroll, so
        /// both are redrawn and the caret storyboard is restarted.
        /// </summary>
        private void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateUnderlineVisual();
            UpdateCurrentCursors(true);
        }
        #endregion
        #region IControlledRender

        /// <summary>
        /// With no explicit Width, asks for one full SampleText row plus 10 (sizeof(char) × 5), the
        /// vertical scrollbar width and both borders. The result is capped by the constraint and
        /// never narrower than the base measurement.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size measured = base.MeasureOverride(constraint);
            if (double.IsNaN(this.Width))
            {
                var tf = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
                var ft = new FormattedText(m_formatter.SampleText, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, tf, this.FontSize, Brushes.Black);
                double width = this.BorderThickness.Left + ft.WidthIncludingTrailingWhitespace + sizeof(char) * 5 + System.Windows.Forms.SystemInformation.VerticalScrollBarWidth + this.BorderThickness.Right;
                width = Math.Min(width, constraint.Width);
                measured.Width = Math.Max(width, measured.Width);
            }
            return measured;
        }
        #endregion

        /// <summary>
        /// Keeps the IsReadOnly watcher created in the constructor referenced by the control.
        /// </summary>
        DependencyPropertyChangeNotifier m_readonlyNotifier;
        #endregion
    }
}
