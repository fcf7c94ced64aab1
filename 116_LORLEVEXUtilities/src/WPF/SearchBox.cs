/*
 * A search text box that combines its text with a set of filter items into a TextSearcher, rebuilt
 * whenever either changes. SearchText and ItemsSearcher mirror each other: setting the text builds
 * a new searcher, and setting a searcher copies its pattern back into the text. Equality checks on
 * each side stop the two handlers from looping, and each new searcher raises the direct
 * ItemsSearcher routed event. Pressing the left button raises the read-only IsPopupOpen flag when
 * filters exist. The flag drops after five seconds, on a global press outside the control, or when
 * AddFilter appends a filter label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Utilities.Properties;
using LORLEVEX.Utilities.Search;

namespace LORLEVEX.Utilities.WPF
{
	public class SearchBox : Control
	{
		#region Constants and Fields

		public static readonly DependencyProperty IsReadOnlyProperty =
			DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(SearchBox),
			new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

		/// <summary>
		/// The default prompt is read from the library's Search resource when the class is first
		/// used.
		/// </summary>
		public static readonly DependencyProperty PromptTextProperty =
			DependencyProperty.Register("PromptText", typeof(string), typeof(SearchBox),
			new FrameworkPropertyMetadata(LORLEVEX.Utilities.Properties.Resources.Search, OnPromptTextChanged));

		public static readonly DependencyProperty SearchTextProperty =
			DependencyProperty.Register("SearchText", typeof(string), typeof(SearchBox),
			new FrameworkPropertyMetadata(string.Empty, OnSearchTextChanged));

		/* public */
		public static readonly RoutedEvent ItemsSearcherEvent =
			EventManager.RegisterRoutedEvent("ItemsSearcher",
			RoutingStrategy.Direct, typeof(ItemsSearcherEventHandler), typeof(SearchBox));

		/* private */
		private static readonly DependencyProperty ItemsSearcherProperty =
			DependencyProperty.Register("ItemsSearcher", typeof(TextSearcher), typeof(SearchBox),
			new UIPropertyMetadata(new TextSearcher(string.Empty, null), OnItemsSearcherChanged, CoerceItemsSearcher));

		/* private */
		private static readonly DependencyPropertyKey IsPopupOpenPropertyKey =
			DependencyProperty.RegisterReadOnly("IsPopupOpen", typeof(bool), typeof(SearchBox),
			new UIPropertyMetadata(false, OnIsPopupOpenChanged));

		/* public */
		public static readonly DependencyProperty IsPopupOpenProperty =
			IsPopupOpenPropertyKey.DependencyProperty;

		public static readonly DependencyProperty AvailableFiltersProperty =
			DependencyProperty.Register("AvailableFilters", typeof(IEnumerable<FilterItem>), typeof(SearchBox),
			new FrameworkPropertyMetadata(/*defaultValue*/null, OnAvailableFiltersChanged));

		/* public */
		public static readonly RoutedCommand AddFilterCommand =
			new RoutedCommand("AddFilter", typeof(SearchBox));

		/// <summary>
		/// Set when the template is applied. It stays null if the template lacks PART_TextBox, and
		/// AddFilter then skips placing the caret.
		/// </summary>
		private TextBox m_textBox;

		#endregion

		#region Constructors

		static SearchBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
				typeof(SearchBox), new FrameworkPropertyMetadata(typeof(SearchBox)));

			// A class-wide binding, so AddFilterCommand works on any SearchBox without
			// per-instance bindings.
			CommandManager.RegisterClassCommandBinding(
				typeof(SearchBox), new CommandBinding(AddFilterCommand, OnAddFilterCommand));
		}

		#endregion

		#region Public Overrides

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			m_textBox = (TextBox)Template.FindName("PART_TextBox", this);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Sets whether the text in the search box is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}

		private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SearchBox)d).OnIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		protected virtual void OnIsReadOnlyChanged(bool oldValue, bool newValue)
		{
		}

		/// <summary>
		/// Sets the text to show in the search box when no input is given by the user.
		/// </summary>
		public string PromptText
		{
			get { return (string)GetValue(PromptTextProperty); }
			set { SetValue(PromptTextProperty, value); }
		}

		private static void OnPromptTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SearchBox)d).OnPromptTextChanged((string)e.OldValue, (string)e.NewValue);
		}

		protected virtual void OnPromptTextChanged(string oldValue, string newValue)
		{
		}

		/// <summary>
		/// Sets the text to search for when the user enters a search input.
		/// </summary>
		public string SearchText
		{
			get { return (string)GetValue(SearchTextProperty); }
			set { SetValue(SearchTextProperty, value); }
		}

		private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchBox sbox = (SearchBox)d;
			string value = (string)e.NewValue;
			sbox.OnSearchTextChanged((string)e.OldValue, value);
			// A new searcher is built only when the text differs from the current pattern. This
			// ends the round trip when OnItemsSearcherChanged is the one writing SearchText.
			if (value != sbox.ItemsSearcher.SearchPattern)
			{
				// The current AvailableFilters travel with the new text, so typing changes only
				// the pattern while the filter list stays.
				sbox.SetValue(ItemsSearcherProperty, new TextSearcher((string)e.NewValue, sbox.AvailableFilters));
			}
		}

		protected virtual void OnSearchTextChanged(string oldValue, string newValue)
		{
		}

		public TextSearcher ItemsSearcher
		{
			get { return (TextSearcher)GetValue(ItemsSearcherProperty); }
			set { SetValue(ItemsSearcherProperty, value); }
		}

		public event ItemsSearcherEventHandler ItemsSearcherChanged
		{
			add { AddHandler(ItemsSearcherEvent, value); }
			remove { RemoveHandler(ItemsSearcherEvent, value); }
		}

		private static object CoerceItemsSearcher(DependencyObject d, object baseValue)
		{
			// When IsNull reports the value as null, an empty searcher with no filters is used
			// instead, so OnItemsSearcherChanged can read SearchPattern without a null check.
			if (baseValue.IsNull())
				return new TextSearcher(string.Empty, null);
			return baseValue;
		}

		private static void OnItemsSearcherChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchBox sbox = (SearchBox)d;
			TextSearcher newSearcher = (TextSearcher)e.NewValue;
			if (newSearcher.SearchPattern != sbox.SearchText)
			{
				sbox.SearchText = newSearcher.SearchPattern;
			}
			// Raised for every searcher change, whether it came from the text, the filters or a
			// direct assignment. Because the routing is Direct, only handlers on this control
			// receive it.
			sbox.RaiseEvent(new ItemsSearcherEventArgs(ItemsSearcherEvent, newSearcher));
		}

		public bool IsPopupOpen
		{
			get { return (bool)GetValue(IsPopupOpenProperty); }
		}

		private static void OnIsPopupOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchBox sbox = d as SearchBox;
			if (sbox.IsNull())
				return;
			sbox.HandlePopupChanged((bool)e.NewValue);
		}

		private void HandlePopupChanged(bool newValue)
		{
			if (newValue)
			{
				// While the popup is open, every global mouse press is watched, and a one-shot
				// timer also closes it after five seconds. The timer callback goes through the
				// dispatcher before writing the property, and closing unsubscribes the hook.
				SystemHooks.MouseDown += SystemHooks_MouseDown;
				Timer.SingleShot(
					TimeSpan.FromSeconds(5),
					(sender, args) => Dispatcher.BeginInvoke(
						new Action(ClosePopup)),
					null);
			}
			else
			{
				SystemHooks.MouseDown -= SystemHooks_MouseDown;
			}
		}

		private void SystemHooks_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// The visibility check and the close run through Dispatcher.Invoke, waiting at most
			// three seconds. Presses while the pointer is over the control leave the popup open.
			Dispatcher.Invoke(new Action(
				() =>
				{
					if (!IsMouseOver)
						ClosePopup();
				})
				, TimeSpan.FromSeconds(3));
		}

		private void OpenPopup()
		{
			// Opens only for an enabled, editable box that has at least one filter to offer.
			if (IsEnabled && !IsReadOnly && !AvailableFilters.IsNullOrEmpty())
				SetValue(IsPopupOpenPropertyKey, true);
		}

		private void ClosePopup()
		{
			SetValue(IsPopupOpenPropertyKey, false);
		}

		public IEnumerable<FilterItem> AvailableFilters
		{
			get { return (IEnumerable<FilterItem>)GetValue(AvailableFiltersProperty); }
			set { SetValue(AvailableFiltersProperty, value); }
		}

		private static void OnAvailableFiltersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchBox sbox = (SearchBox)d;
			sbox.OnAvailableFiltersChanged((IEnumerable<FilterItem>)e.OldValue, (IEnumerable<FilterItem>)e.NewValue);
			// Any filter assignment, even null or the same text, rebuilds the searcher with the
			// current text, so a new searcher and event follow each one.
			sbox.SetValue(ItemsSearcherProperty, new TextSearcher(sbox.SearchText, (IEnumerable<FilterItem>)e.NewValue));
		}

		protected virtual void OnAvailableFiltersChanged(IEnumerable<FilterItem> oldValue, IEnumerable<FilterItem> newValue)
		{
		}

		#endregion

		#region Private Methods

		private static void OnAddFilterCommand(object target, ExecutedRoutedEventArgs args)
		{
			SearchBox sbox = target as SearchBox;
			// Ignores the command unless it targets a SearchBox and its parameter is a FilterItem.
			if (sbox == null || !(args.Parameter is FilterItem))
				return;
			FilterItem item = (FilterItem)args.Parameter;
			sbox.AddFilter(item);
		}

		#endregion

		#region Public Methods

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public void AddFilter(FilterItem item)
		{
			// Appends the filter label followed by a colon and a space, separated from existing
			// text by one space. For example, text abc plus label Due Date becomes abc "Due Date":
			// with a trailing space, the label quoted because it contains whitespace. Assigning
			// SearchText then builds a new searcher.
			string searchText = SearchText;
			if (!string.IsNullOrEmpty(searchText) && !char.IsWhiteSpace(searchText[searchText.Length - 1]))
				searchText += " ";
			string text = item.DisplayText;
			if (text.Any(c => char.IsWhiteSpace(c)))
				text = "\"" + text + "\"";
			searchText += text + ": ";
			SearchText = searchText;
			if (m_textBox.IsNotNull())
			{
				// Places the caret just after the appended text.
				m_textBox.Select(searchText.Length, 0);
			}
			ClosePopup();
		}

		#endregion

		#region Overrides

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// Handled in the tunnelling preview phase, so the popup is requested before the base
			// class or any child sees the press.
			OpenPopup();
			base.OnPreviewMouseLeftButtonDown(e);
		}

		#endregion
	}
}
