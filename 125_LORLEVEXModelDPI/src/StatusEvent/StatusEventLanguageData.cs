/*
 * A RecordInfo holding a list of per-function language texts for status events. Whether equality
 * compares the items depends on the record type asked for. Cloning deep-copies each item as an
 * unfrozen copy. ToString writes out the version and every item's texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class StatusEventLanguageData : RecordInfo
    {
        public IList<StatusEventLanguageItemData> Items
        {
            get { return m_items; }
        }
        private IList<StatusEventLanguageItemData> m_items = new List<StatusEventLanguageItemData>();


        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            if (obj.IsNull() || this.GetType() != obj.GetType()) { return false; }
            StatusEventLanguageData other = (StatusEventLanguageData)obj;

            Boolean eq = true;
            // Items are compared only when the Database flag is set. Without it, any two instances
            // of this type compare equal even if their Items differ.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                eq &= this.Items.SequenceEqual(other.Items);
            }

            return eq;
        }

        public override int GetHashCode()
        {
            // The hash depends only on Items, whatever record type a later Equals call uses.
            return IntHashAlgorithm.GetSequenceHash(this.Items);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            StatusEventLanguageData cloned = new StatusEventLanguageData();
            // Each item is cloned through CloneUnfrozen, so the copy's items can be edited without
            // touching this record's items.
            cloned.Items.AddRange(this.Items.Select(a => (StatusEventLanguageItemData)a.CloneUnfrozen()));
            return cloned;
        }

        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            b.Append("Ver: " + Version + "; ");
            foreach (var item in Items)
            {
                b.Append("{");
                b.Append(item.FunctionName);
                b.Append(" [");
                // Each dictionary entry is appended through its key/value pair text, and every
                // entry, including the last, is followed by ", ". An item renders like "{Name [[5,
                // Text], ] [Ready, ] }, ".
                foreach (var pair in item.EventText)
                {
                    b.Append(pair);
                    b.Append(", ");
                }
                b.Append("] [");
                foreach (var status in item.StatusText)
                {
                    b.Append(status);
                    b.Append(", ");
                }
                b.Append("] }, ");
            }
            return b.ToString();
        }
    }
}
