/*
 * A combo box that reports, through the read-only DisplayContent flag, whether its items stay
 * within a limit of one. It also carries an extra Content value that its default style can show in
 * place of the list. The flag is recomputed from Items after every collection change. It is also
 * recomputed from the new source whenever ItemsSource is replaced with a non-null value.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
	public class SingleContentComboBox : ComboBox
	{
		#region Constructors

		static SingleContentComboBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
				typeof(SingleContentComboBox), new FrameworkPropertyMetadata(typeof(SingleContentComboBox)));
		}

		#endregion

		#region Constants and Fields

		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register(
				"Content"/*name*/, typeof(object)/*propertyType*/, typeof(SingleContentComboBox)/*ownerType*/,
				new PropertyMetadata(s_DefaultContent));

		private static readonly object s_DefaultContent = null;

		/// <summary>
		/// DisplayContent starts true, which matches an empty combo box holding no items.
		/// </summary>
		private static readonly bool s_DefaultDisplayContent = true;

		private static readonly DependencyPropertyKey s_DisplayContentPropertyKey =
			DependencyProperty.RegisterReadOnly(
				"DisplayContent"/*name*/, typeof(bool)/*propertyType*/, typeof(SingleContentComboBox)/*ownerType*/,
				new PropertyMetadata(s_DefaultDisplayContent));
		public static readonly DependencyProperty DisplayContentProperty =
			s_DisplayContentPropertyKey.DependencyProperty;

		#endregion

		#region Properties

		public object Content
		{
			get { return GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}

		/// <summary>
		/// True when the item source or the items hold at most s_MaximumNumberOfElements
		/// entries; the template can use it to show Content instead.
		/// </summary>
		public bool DisplayContent
		{
			get { return (bool)GetValue(DisplayContentProperty); }
			protected set { SetValue(s_DisplayContentPropertyKey, value); }
		}

		#endregion

		#region Overrides

		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			SetDisplayContent(e);
		}

		/// <summary>
		/// The whole item collection is inspected after every change, including removals and resets.
		/// </summary>
		private void SetDisplayContent(NotifyCollectionChangedEventArgs e)
		{
			// The flag is whatever AtMostXElements returns for the full item list and the limit.
			// For example, two items give false. The event arguments are not consulted.
			DisplayContent = Items.Cast<object>().AtMostXElements(s_MaximumNumberOfElements);
		}

		protected override void OnItemsSourceChanged(
			IEnumerable oldValue, IEnumerable newValue)
		{
			base.OnItemsSourceChanged(oldValue, newValue);
			// A null new source leaves DisplayContent unchanged in this method.
			if (newValue != null)
			{
				DisplayContent = newValue.Cast<object>().AtMostXElements(s_MaximumNumberOfElements);
			}
		}

		#endregion

		#region Internals

		/// <summary>
		/// The limit both recomputations use; raising it lets DisplayContent stay true for longer
		/// lists as well.
		/// </summary>
		private const int s_MaximumNumberOfElements = 1;

		#endregion
	}
}
