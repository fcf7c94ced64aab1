using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TorvaZa.Logging;

namespace TorvaZa.Client.Services.Query
{
    //Contains post loaded column mapping configuration information
    //This information is then used to drive a fluent API display
    //that controls the configuraton of the data table.
    public class ColumnConfig
    {
        /// <summary>
        /// Shared with the builder that produced it, because Build does not copy the list.
        /// </summary>
        private List<ColumnConfigMapItem> _mapItems;

        private ColumnConfig() {}

        public IList<ColumnConfigMapItem> GetColumnMapItems
        {
            // Read-only wrapper, so consumers cannot add or remove mappings.
            get { return _mapItems.AsReadOnly(); }
        }

        /// <summary>
        /// Exact, case-sensitive match on the column name. Returns the first match when names
        /// repeat, or null when there is none.
        /// </summary>
        public ColumnConfigMapItem GetColumnMapItem(string colName)
        {
            return GetColumnMapItems.FirstOrDefault(item => item.GetColumn == colName);
        }


        //Using a Builder is one approach to solving the problem of when it is troublesome to allow all the
        //items to be defined.  The builder allows us to create an arbitrary object with as many mutators
        //as are needed.
        //For all intents and purpose this creates the ColumnConfig object like a normal factory class would do it,
        //although the configuration must be completed by hand using the supplied fluent API.
        public class CreateBuilder
        {
            public CreateBuilder()
            {
                _items = new List<ColumnConfigMapItem>();
            }

            private List<ColumnConfigMapItem> _items { get; set; }

            public CreateBuilder AddColumnMapItem(ColumnConfigMapItem columnMapItem)
            {
                _items.Add(columnMapItem);
                return this;
            }

            public ColumnConfig Build()
            {
                // Hands over the builder's own list. Items added to this builder after Build also
                // appear in the built config.
                return new ColumnConfig { _mapItems = _items };
            }
        }
    }


    //Custom exception for the fluent API validation routines
    [Serializable]
    public class ColumnConfigException : Exception
    {
        public ColumnConfigException() { }

        protected ColumnConfigException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ColumnConfigException(string message)
            : base(message)
        {
        }

        public ColumnConfigException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
