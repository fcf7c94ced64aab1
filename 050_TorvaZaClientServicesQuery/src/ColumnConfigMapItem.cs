using System;
using System.Collections.Generic;
using System.Reflection;
using TorvaZa.Logging;

namespace TorvaZa.Client.Services.Query
{
    //The ColumnConfigMapItem contains the name of the column and associated display information
    //This information is used to configure the display, as well as other column specific information
    //such as whether the column has a drop down or not etc.
    public class ColumnConfigMapItem
    {
        private List<FieldConfigItem> _fieldItems = new List<FieldConfigItem>();

        private ColumnConfigMapItem() { }

        public string GetColumn { get; private set; }

        public string GetTitle { get; private set; }

        public IList<FieldConfigItem> GetFieldItems
        {
            get { return _fieldItems.AsReadOnly(); }
        }

        /// <summary>
        /// Unlike the other properties, this one stays publicly settable after the item is built.
        /// </summary>
        public bool GetPostLoad { get; set; }

        public int GetPosition { get; private set; }

        public bool GetVisible { get; private set; }

        public bool GetCanHide { get; private set; }

        public double GetMinWidth { get; private set; }

        public double GetCurrentWidth { get; private set; }

        public bool GetCanWrap { get; private set; }

        public SortDirection GetSortDirection { get; private set; }

        public int GetSortIndex { get; private set; }

        /// <summary>
        /// Fluent builder. Values that are never set keep the type defaults (0, false, None, 0.0)
        /// rather than the parameter defaults on the setters, e.g. position 0, not -1.
        /// </summary>
        public class CreateBuilder
        {
            public CreateBuilder()
            {
                _fieldItems = new List<FieldConfigItem>();
            }

            private string _column { get; set; }

            private string _title { get; set; }

            private int _position { get; set; }

            private bool _visible { get; set; }

            private bool _canHide { get; set; }

            private double _minWidth { get; set; }

            private double _currentWidth { get; set; }

            private bool _canWrap { get; set; }

            private SortDirection _sortDirection { get; set; }

            private int _sortIndex { get; set; }

            private bool _postLoad { get; set; }

            private List<FieldConfigItem> _fieldItems { get; set; }

            public CreateBuilder SetColumn(string column)
            {
                _column = column;
                return this;
            }

            public CreateBuilder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public CreateBuilder AddFieldItem(FieldConfigItem fieldConfigItem)
            {
                _fieldItems.Add(fieldConfigItem);
                return this;
            }

            //If a join query resolves to an empty object type, the entire record set is discarded (i.e. filtered out).
            //If a left join query resolves to an empty object type, the expression will return a null reference for the
            //instance of the actual record (which may or may not exist in the resultant record).
            //Those values that do resolve are simply dropped into the record.
            //A known issue occurs with a left joined query where a non-empty unison record set is discarded due
            //to a join query that resolved to an empty object.  If a simple out outer join occurs without dependencies on 
            //the results of an inner join, the data will be dropped into the record.
            //To keep compatibility with such tables, a post load query is provided.
            public CreateBuilder SetPostLoad(bool postLoad = false)
            {
                _postLoad = postLoad;
                return this;
            }
            
            /// <summary>
            /// The default of -1 applies only when SetPosition is called without an argument.
            /// </summary>
            public CreateBuilder SetPosition(int position = -1)
            {
                _position = position;
                return this;
            }

            public CreateBuilder SetVisible(bool visible = false)
            {
                _visible = visible;
                return this;
            }

            public CreateBuilder SetCanHide(bool canHide = false)
            {
                _canHide = canHide;
                return this;
            }

            /// <summary>
            /// Calling this with no argument stores NaN as the minimum width.
            /// </summary>
            public CreateBuilder SetMinWidth(double minWidth = double.NaN)
            {
                _minWidth = minWidth;
                return this;
            }

            public CreateBuilder SetCurrentWidth(double currentWidth = double.NaN)
            {
                _currentWidth = currentWidth;
                return this;
            }

            public CreateBuilder SetCanWrap(bool canWrap = false)
            {
                _canWrap = canWrap;
                return this;
            }

            public CreateBuilder SetSortDirection(SortDirection sortDirection = SortDirection.None)
            {
                _sortDirection = sortDirection;
                return this;
            }

            public CreateBuilder SetSortIndex(int sortIndex = -1)
            {
                _sortIndex = sortIndex;
                return this;
            }

            /// <summary>
            /// Requires a non-empty column name and at least one field item. Either failure is
            /// logged and thrown as ColumnConfigException.
            /// </summary>
            public ColumnConfigMapItem Build()
            {
                if (string.IsNullOrEmpty(_column))
                {
                    string message = MethodBase.GetCurrentMethod().ToString() + ": A column value must be supplied, it is a required field.";
                    LogWrapper.DibQueryGeneralLog.Error(message);
                    throw new ColumnConfigException(message, new ArgumentException());
                }

                if (_fieldItems.Count == 0)
                {
                    string message = MethodBase.GetCurrentMethod().ToString() + ": A field value must be supplied, it is a required field.";
                    LogWrapper.DibQueryGeneralLog.Error(message);
                    throw new ColumnConfigException(message, new ArgumentException());
                }

                // The field list is shared with this builder rather than copied, so further
                // AddFieldItem calls on the builder change the built item.
                ColumnConfigMapItem columnConfigMapItem =
                    new ColumnConfigMapItem
                    {
                        GetColumn = _column,
                        GetTitle = _title,
                        GetPosition = _position,
                        GetVisible = _visible,
                        GetCanHide = _canHide,
                        GetMinWidth = _minWidth,
                        GetCurrentWidth = _currentWidth,
                        GetCanWrap = _canWrap,
                        GetSortDirection = _sortDirection,
                        GetSortIndex = _sortIndex,
                        _fieldItems = _fieldItems,
                        GetPostLoad = _postLoad
                    };
                return columnConfigMapItem;
            }
        }
    }
}
