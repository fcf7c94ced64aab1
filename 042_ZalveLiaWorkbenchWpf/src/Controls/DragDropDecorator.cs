/*
 * Wraps an ItemsControl child and makes it both a drag source and a drop target, leaving the data
 * decisions to three direct routed events: PrepareDrag when a drag starts, CanDrop on enter, over
 * and drop, and DoDrop with a computed insert index. Mouse handlers on the child record a press on
 * an item and raise PrepareDrag once the pointer moves past the system drag distance. While a drag
 * is over the list, a DragAdorner follows the pointer when DataTemplate is set, and an
 * InsertAdorner is shown when ShowIndicator is true. Both appear only when a CanDrop handler sets
 * ItemData, and are removed on leave or drop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ZalveLia.Workbench.Wpf.Adorners;

namespace ZalveLia.Workbench.Wpf.Controls
{
	public class DragDropDecorator : Decorator
	{
		public static readonly DependencyProperty DataTemplateProperty =
			DependencyProperty.Register("DataTemplate", typeof(DataTemplate), typeof(DragDropDecorator),
										new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty ShowIndicatorProperty =
			DependencyProperty.Register("ShowIndicator", typeof(bool), typeof(DragDropDecorator),
										new FrameworkPropertyMetadata(true));

		public DragDropDecorator()
		{
			Loaded += DragDropDecorator_Loaded;
			Unloaded += DragDropDecorator_Unloaded;
			IsVisibleChanged += DragDropDecorator_IsVisibleChanged;
		}

		#region Public Properties

		/// <summary>
		/// Null when the child is not an ItemsControl; in that case no handlers are hooked.
		/// </summary>
		public ItemsControl ChildList
		{
			get { return Child as ItemsControl; }
		}

		public bool ShowIndicator
		{
			get { return (bool) GetValue(ShowIndicatorProperty); }
			set { SetValue(ShowIndicatorProperty, value); }
		}

		public DataTemplate DataTemplate
		{
			get { return (DataTemplate) GetValue(DataTemplateProperty); }
			set { SetValue(DataTemplateProperty, value); }
		}

		#endregion

		#region Public Events

		/// <summary>
		/// Direct routing means handlers must be attached to this decorator itself.
		/// </summary>
		public static readonly RoutedEvent PrepareDragEvent =
			EventManager.RegisterRoutedEvent("PrepareDrag", RoutingStrategy.Direct, typeof (DragDropEventHandler),
			                                 typeof (DragDropDecorator));

		public static readonly RoutedEvent CanDropEvent =
			EventManager.RegisterRoutedEvent("CanDrop", RoutingStrategy.Direct, typeof (DragDropEventHandler),
			                                 typeof (DragDropDecorator));

		public static readonly RoutedEvent DoDropEvent =
			EventManager.RegisterRoutedEvent("DoDrop", RoutingStrategy.Direct, typeof (DragDropEventHandler),
			                                 typeof (DragDropDecorator));

		public event DragDropEventHandler PrepareDrag
		{
			add { AddHandler(PrepareDragEvent, value); }
			remove { RemoveHandler(PrepareDragEvent, value); }
		}

		public event DragDropEventHandler CanDrop
		{
			add { AddHandler(CanDropEvent, value); }
			remove { RemoveHandler(CanDropEvent, value); }
		}

		public event DragDropEventHandler DoDrop
		{
			add { AddHandler(DoDropEvent, value); }
			remove { RemoveHandler(DoDropEvent, value); }
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Set when the press lands on an item; cleared on button release and after a drop.
		/// </summary>
		private Point? _dragStartPosition;

		/// <summary>
		/// The item under the pointer at the last press, passed as ItemData in PrepareDrag.
		/// </summary>
		private object _data;

		private DragAdorner _dragAdorner;

		private InsertAdorner _insertAdorner;

        /// <summary>
        /// Null means no drag is over the list: DragEnter acts only while it is null, and DragLeave
        /// only while it is set.
        /// </summary>
        private Point? _lastOverPoint = null;

		/// <summary>
		/// Keeps PrepareDrag from being raised more than once for one press.
		/// </summary>
		private bool _isDragging = false;

		private bool _isInitialized = false;

		private bool _isDoubleClick;

		#endregion

		#region Events

		private void DragDropDecorator_Loaded(object sender, RoutedEventArgs e)
		{
			// A decorator that is hidden when loaded defers hooking to IsVisibleChanged.
			if (!IsVisible)
			{
				return;
			}
			InitializeEvents();
		}

		private void DragDropDecorator_Unloaded(object sender, RoutedEventArgs e)
		{
		}

		private void InitializeEvents()
		{
			// Hooks the child's events at most once.
			if (_isInitialized || ChildList == null)
			{
				return;
			}

			ChildList.AllowDrop = true;
			ChildList.PreviewMouseLeftButtonDown += ChildList_PreviewMouseLeftButtonDown;
			ChildList.PreviewMouseLeftButtonUp += ChildList_PreviewMouseLeftButtonUp;
			ChildList.MouseMove += ChildList_MouseMove;
			ChildList.DragEnter += ChildList_DragEnter;
			ChildList.DragOver += ChildList_DragOver;
			ChildList.DragLeave += ChildList_DragLeave;
			ChildList.Drop += ChildList_Drop;

			_isInitialized = true;
		}

		private void DragDropDecorator_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (IsVisible && !_isInitialized)
			{
				InitializeEvents();
			}
		}

		private void ChildList_DragEnter(object sender, DragEventArgs e)
		{
			//execuated 1st
			if (_lastOverPoint == null)
			{
				_lastOverPoint = e.GetPosition(ChildList);
				DoDragEnter(e);
			}
		}

		private void DoDragEnter(DragEventArgs e)
		{
			// A CanDrop handler accepts by setting ItemData; if it stays null, the effect is None
			// and no adorner is created.
			DragDropEventArgs dragDropEventArgs = CanDropData(e);
			if (dragDropEventArgs.ItemData != null)
			{
				InitializeDragAdorner(dragDropEventArgs.ItemData, _lastOverPoint.Value);
				InitializeInsertAdorner(e);
			}
			else
			{
				e.Effects = DragDropEffects.None;
			}
			e.Handled = true;

		}

		private void ChildList_DragLeave(object sender, DragEventArgs e)
		{
			if (_lastOverPoint != null)
			{
				DetachAdorners();
				_lastOverPoint = null;
			}
		}

		private void ChildList_DragOver(object sender, DragEventArgs e)
		{
			// The point is refreshed on each move so that CanDrop's OverData is the item under the
			// pointer now.
			_lastOverPoint = e.GetPosition(ChildList);
			DragDropEventArgs dragDropEventArgs = CanDropData(e);
			if (dragDropEventArgs.ItemData != null)
			{
				UpdateDragAdorner(_lastOverPoint.Value);
				UpdateInsertAdorner(e);
			}
			else
			{
				e.Effects = DragDropEffects.None;
			}
			e.Handled = true;
		}

		private DragDropEventArgs CanDropData(DragEventArgs e)
		{
			object overData = null;
			if (_lastOverPoint.HasValue)
			{
				overData = Helper.GetDataObjectFromItemsControl(ChildList, _lastOverPoint.Value);
			}

			// ItemData starts null so that handlers can fill it in; Index is -1 because no insert
			// position is computed here.
			DragDropEventArgs arg = new DragDropEventArgs(CanDropEvent, ChildList, overData, null, e.Data, -1, e)
			{
				RoutedEvent = CanDropEvent,
				Source = ChildList,
			};
			RaiseEvent(arg);

			return arg;
		}

		private void DoDropData(DragEventArgs e)
		{
			var position = e.GetPosition(ChildList);
			var overData = Helper.GetDataObjectFromItemsControl(ChildList, position);
			// If no container matches, the drop appends after the last item.
			int insertIndex = ChildList.Items.Count; //Default to last index;

			for(int i = 0; i < ChildList.Items.Count; i++)
			{
				// A container may not exist yet, so layout is forced once; items still without one
				// are skipped.
				var container = (UIElement)ChildList.ItemContainerGenerator.ContainerFromIndex(i);
				if (container == null)
				{
					UpdateLayout(); //try update
					container = (UIElement)ChildList.ItemContainerGenerator.ContainerFromIndex(i);
					if (container == null)
					{
						continue;
					}
				}

				var containerPos = container.TranslatePoint(new Point(0, 0), ChildList);
				var bounds = new Rect(containerPos, container.RenderSize);
				// The last item is always taken, even when the pointer is below every item. With
				// three items, a pointer in the top half of item 1 gives index 1 and one in its
				// bottom half gives 2; for the last item, the top-half test picks 2 or 3.
				if(bounds.Contains(position) || i == ChildList.Items.Count -1)
				{
					insertIndex = i;
					var isTopHalf = Helper.IsPointInTopHalf(ChildList, container, position);
					if(isTopHalf)
					{
						break;
					}
					else
					{
						insertIndex = i + 1;
						break;
					}
				}
			}
			DragDropEventArgs dd = new DragDropEventArgs(DoDropEvent, ChildList, overData, null, e.Data, insertIndex, e);
			RaiseEvent(dd);
		}

		private void ChildList_Drop(object sender, DragEventArgs e)
		{
			_lastOverPoint = e.GetPosition(ChildList);
			DragDropEventArgs dragDropEventArgs = CanDropData(e);
			// CanDrop is asked again at drop time; on a refusal, the state is reset and DoDrop is
			// not raised.
			if (dragDropEventArgs.ItemData == null)
			{
				DetachAdorners();
				_lastOverPoint = null;
				_isDragging = false;
				_dragStartPosition = null;
				return;
			}
			// The adorners are removed before DoDrop is raised.
			DetachAdorners();
			_lastOverPoint = null;
			DoDropData(e);
			_isDragging = false;
			_dragStartPosition = null;
		}

		private void ChildList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A double click is recorded so that MouseMove will not start a drag.
			_isDoubleClick = e.ClickCount == 2;
			var itemsControl = (ItemsControl)sender;
			var p = e.GetPosition(itemsControl);
			_data = Helper.GetDataObjectFromItemsControl(itemsControl, p);
			if (_data != null)
			{
				_dragStartPosition = p;
			}

		}
		private void ChildList_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			_isDragging = false;
			_dragStartPosition = null;
		}

		private void ChildList_MouseMove(object sender, MouseEventArgs e)
		{
            if (e.LeftButton == MouseButtonState.Pressed && _dragStartPosition != null)
            {
                //avoid exeception m_source!=null
                if (_data == null || _isDragging || _isDoubleClick)
                {
                    return;
                }

                Point newPos = e.GetPosition(ChildList);
                Vector diff = _dragStartPosition.Value - newPos;

                if (_dragStartPosition.Value != new Point(0, 0))
                {
                    // The pointer must move past the system minimum in either axis. If the
                    // horizontal minimum were 4, moving from (10,10) to (15,11) gives diff.X = -5
                    // and starts the drag.
                    if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                         Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        _isDragging = true;
                        // PrepareDrag carries the pressed item as ItemData, with no data object,
                        // no index and no drag arguments.
                        DragDropEventArgs prepareDragEventArgs = new DragDropEventArgs(PrepareDragEvent, ChildList, null, _data, null, -1, null);
                        RaiseEvent(prepareDragEventArgs);
                    }
                }
                else
                {
                    _dragStartPosition = new Point(0, 0);
                    return;
                }
            }
			else if (e.LeftButton == MouseButtonState.Released && _isDragging)
			{
				_isDragging = false;
			}
		}

		#endregion

		#region Drag Drop Operations

		private void InitializeDragAdorner(object dragData, Point startPosition)
		{
			// Created once per entry, and only when a template exists to render the dragged data.
			if (DataTemplate != null && _dragAdorner == null)
			{
				var adornerLayer = AdornerLayer.GetAdornerLayer(ChildList);
				_dragAdorner = new DragAdorner(dragData, DataTemplate, ChildList, adornerLayer);
				_dragAdorner.UpdatePosition(startPosition.X, startPosition.Y);
			}
		}

		private void InitializeInsertAdorner(DragEventArgs e)
		{
			if (_insertAdorner == null && ShowIndicator)
			{
				var adornerLayer = AdornerLayer.GetAdornerLayer(ChildList);
				_insertAdorner = new InsertAdorner(ChildList, adornerLayer);
				// Positioned at once so that the indicator shows before the first DragOver.
				UpdateInsertAdorner(e);
			}
		}

		private void UpdateDragAdorner(Point point)
		{
			if (_dragAdorner != null)
			{
				_dragAdorner.UpdatePosition(point.X, point.Y);
			}
		}
		private void UpdateInsertAdorner(DragEventArgs e)
		{
			if (_insertAdorner != null)
			{
				_insertAdorner.UpdatePosition(e);
				// Forces a redraw at the new position.
				_insertAdorner.InvalidateVisual(); //render again
			}
		}

		/// <summary>
		/// Each adorner is destroyed and its field set to null, so the next DragEnter creates fresh
		/// ones.
		/// </summary>
		private void DetachAdorners()
		{
			if (_insertAdorner != null)
			{
				_insertAdorner.Destroy();
				_insertAdorner = null;
			}
			if (_dragAdorner != null)
			{
				_dragAdorner.Destroy();
				_dragAdorner = null;
			}
		}
		#endregion
	}

	/// <summary>
	/// Arguments shared by the three drag events; ItemData is the only settable member and is how a
	/// CanDrop handler replies.
	/// </summary>
	public class DragDropEventArgs : RoutedEventArgs
	{
		private object _itemData;
		private readonly IDataObject _data;
		private readonly int _index;
		private readonly object _overData;
		/// <summary>
		/// Null for PrepareDrag.
		/// </summary>
		public DragEventArgs DragEventArgs;

		public DragDropEventArgs(RoutedEvent routedEvent, object source, object overData, object itemData, IDataObject data, int index, DragEventArgs dragEventArgs)
			: base(routedEvent, source)
		{
			_itemData = itemData;
			_overData = overData;
			_index = index;
			_data = data;
			this.DragEventArgs = dragEventArgs;
		}

		public object OverData
		{
			get { return _overData; }
		}

		public object ItemData
		{
			get
			{
				return _itemData;
			}
			set
			{
				_itemData = value;
			}
		}

		public IDataObject Data
		{
			get { return _data; }
		}

		/// <summary>
		/// -1 for PrepareDrag and CanDrop; the insert position for DoDrop.
		/// </summary>
		public int Index
		{
			get { return _index; }
		}
	}
}
