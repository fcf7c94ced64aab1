using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>Attribute for a Data Grid column.</summary>
    [AttributeUsage(AttributeTargets.Property), DebuggerStepThrough]
    public class DataGridColumnPropertiesAttribute : Attribute
    {
        #region Private Fields

        /// <summary>
        /// Every setting is nullable so that "not set" differs from a default value. Only settings
        /// the attribute names are applied, and the column keeps its own defaults for the rest.
        /// </summary>
        private bool? m_isReadOnly = null;
        private int? m_displayIndex = null;
        private Visibility? m_visibility = null;
        private double? m_minWidth = null;
        private double? m_maxWidth = null;
        private DataGridLength? m_width = null;
        private ListSortDirection? m_sortDirection = null;
        private bool? m_canUserReorder = null;
        private bool? m_canUserResize = null;
        private bool? m_canUserSort = null;
        private bool m_isHeaderEmpty = false;

        #endregion

        #region Public Properties

        #region IsReadOnly

        /// <summary>Gets a value indicating whether this object has read only.</summary>
        ///
        /// <value>true if this object has read only, false if not.</value>
        public bool HasIsReadOnly
        {
            // Check this before reading IsReadOnly, whose getter throws InvalidOperationException
            // when no value was set.
            get { return m_isReadOnly.HasValue; }
        }

        /// <summary>Gets or sets a value indicating whether this object is read only.</summary>
        ///
        /// <value>true if this object is read only, false if not.</value>
        public bool IsReadOnly
        {
            // Throws when unset; callers must test HasIsReadOnly first. The same rule holds for
            // every getter that reads .Value directly.
            get { return m_isReadOnly.Value; }
            set { m_isReadOnly = value; }
        }

        #endregion End: IsReadOnly

        #region DisplayIndex

        /// <summary>Gets a value indicating whether this object has display index.</summary>
        ///
        /// <value>true if this object has display index, false if not.</value>
        public bool HasDisplayIndex
        {
            // Guards DisplayIndex, whose getter throws when the index was never set.
            get { return m_displayIndex.HasValue; }
        }

        /// <summary>Gets or sets the index of the display.</summary>
        ///
        /// <value>The index of the display.</value>
        public int DisplayIndex
        {
            get { return m_displayIndex.Value; }
            set { m_displayIndex = value; }
        }

        #endregion End: DisplayIndex

        #region Visibility

        /// <summary>Gets a value indicating whether this object has visibility.</summary>
        ///
        /// <value>true if this object has visibility, false if not.</value>
        public bool HasVisibility
        {
            // Guards Visibility, whose getter throws when unset.
            get { return m_visibility.HasValue; }
        }

        /// <summary>Gets or sets the visibility.</summary>
        ///
        /// <value>The visibility.</value>
        public Visibility Visibility
        {
            get { return m_visibility.Value; }
            set { m_visibility = value; }
        }

        #endregion End: Visibility

        #region MinWidth

        /// <summary>Gets a value indicating whether this object has minimum width.</summary>
        ///
        /// <value>true if this object has minimum width, false if not.</value>
        public bool HasMinWidth
        {
            // Guards MinWidth, whose getter throws when unset.
            get { return m_minWidth.HasValue; }
        }

        /// <summary>Gets or sets the width of the minimum.</summary>
        ///
        /// <value>The width of the minimum.</value>
        public double MinWidth
        {
            get { return m_minWidth.Value; }
            set { m_minWidth = value; }
        }

        #endregion End: MinWidth

        #region MaxWidth

        /// <summary>Gets a value indicating whether this object has maximum width.</summary>
        ///
        /// <value>true if this object has maximum width, false if not.</value>
        public bool HasMaxWidth
        {
            // Guards MaxWidth, whose getter throws when unset.
            get { return m_maxWidth.HasValue; }
        }

        /// <summary>Gets or sets the width of the maximum.</summary>
        ///
        /// <value>The width of the maximum.</value>
        public double MaxWidth
        {
            get { return m_maxWidth.Value; }
            set { m_maxWidth = value; }
        }

        #endregion End: MAxWidth

        #region Width

        /// <summary>Gets a value indicating whether this object has width.</summary>
        ///
        /// <value>true if this object has width, false if not.</value>
        public bool HasWidth
        {
            // True when either Width or WidthAsDataGridLength was set, since both write the same
            // field.
            get { return m_width.HasValue; }
        }

        /// <summary>Gets or sets the width as a data grid length.</summary>
        ///
        /// <value>The width as data grid length.</value>
        public DataGridLength WidthAsDataGridLength
        {
            // Throws when unset. Use this property for Auto or star sizing, which a plain double
            // cannot express.
            get { return m_width.Value; }
            set { m_width = value; }
        }

        /// <summary>Gets or sets the width.</summary>
        ///
        /// <value>The width.</value>
        public double Width
        {
            // Unlike the other getters, this one returns 0 when unset instead of throwing. For a
            // star width such as 2*, it returns only the numeric 2, not the unit.
            get { return ((m_width.HasValue) ? m_width.Value.Value : 0); }
            // The double is converted to a DataGridLength in pixel units. For example, 120 becomes
            // a 120-pixel width.
            set { m_width = value; }
        }

        #endregion End: Width

        #region SortDirection

        /// <summary>Gets a value indicating whether this object has sort direction.</summary>
        ///
        /// <value>true if this object has sort direction, false if not.</value>
        public bool HasSortDirection
        {
            // SortDirection never throws, so read this flag to tell an explicit Ascending from an
            // unset value.
            get { return m_sortDirection.HasValue; }
        }

        /// <summary>Gets or sets the sort direction as nullable.</summary>
        ///
        /// <value>The sort direction as nullable.</value>
        public Nullable<ListSortDirection> SortDirectionAsNullable
        {
            // Gives access to the raw nullable value. Setting null clears the direction and makes
            // HasSortDirection false again.
            get { return m_sortDirection; }
            set { m_sortDirection = value; }
        }

        /// <summary>Gets or sets the sort direction.</summary>
        ///
        /// <value>The sort direction.</value>
        public ListSortDirection SortDirection
        {
            // Falls back to Ascending when unset, so an unset value and an explicit Ascending read
            // the same.
            get { return m_sortDirection ?? ListSortDirection.Ascending; }
            set { m_sortDirection = value; }
        }

        #endregion End: SortDirection

        #region CanUserReorder

        /// <summary>Gets a value indicating whether this object has can user reorder.</summary>
        ///
        /// <value>true if this object has can user reorder, false if not.</value>
        public bool HasCanUserReorder
        {
            // Guards CanUserReorder, whose getter throws when unset.
            get { return m_canUserReorder.HasValue; }
        }

        /// <summary>Gets or sets a value indicating whether this object can user reorder.</summary>
        ///
        /// <value>true if this object can user reorder, false if not.</value>
        public bool CanUserReorder
        {
            get { return m_canUserReorder.Value; }
            set { m_canUserReorder = value; }
        }

        #endregion End: CanUserReorder

        #region CanUserResize

        /// <summary>Gets a value indicating whether this object has can user resize.</summary>
        ///
        /// <value>true if this object has can user resize, false if not.</value>
        public bool HasCanUserResize
        {
            // Guards CanUserResize, whose getter throws when unset.
            get { return m_canUserResize.HasValue; }
        }

        /// <summary>Gets or sets a value indicating whether this object can user resize.</summary>
        ///
        /// <value>true if this object can user resize, false if not.</value>
        public bool CanUserResize
        {
            get { return m_canUserResize.Value; }
            set { m_canUserResize = value; }
        }

        #endregion End: CanUserResize

        #region CanUserSort

        /// <summary>Gets a value indicating whether this object has can user sort.</summary>
        ///
        /// <value>true if this object has can user sort, false if not.</value>
        public bool HasCanUserSort
        {
            // Guards CanUserSort, whose getter throws when unset.
            get { return m_canUserSort.HasValue; }
        }

        /// <summary>Gets or sets a value indicating whether this object can user sort.</summary>
        ///
        /// <value>true if this object can user sort, false if not.</value>
        public bool CanUserSort
        {
            get { return m_canUserSort.Value; }
            set { m_canUserSort = value; }
        }

        #endregion End: CanUserSort

        /// <summary>Gets or sets a value indicating whether this object is header empty.</summary>
        ///
        /// <value>true if this object is header empty, false if not.</value>
        public bool IsHeaderEmpty
        {
            // A plain bool with no Has flag, so it always reads as false unless set.
            get { return m_isHeaderEmpty; }
            set { m_isHeaderEmpty = value; }
        }

        #endregion End: Public Properties
    }
}
