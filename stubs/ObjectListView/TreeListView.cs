// Stand-in for the ObjectListView library (BrightIdeasSoftware), which no registry serves: the
// members that the tag browser calls. A TreeListView is a details ListView that shows model
// objects through their columns' aspect (property) names, as a tree whose branches the
// CanExpandGetter and ChildrenGetter give; a click on the glyph area of a row opens or closes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public StringAlignment CellVerticalAlignment { get; set; }
        public bool FillsFreeSpace { get; set; }
        public bool Groupable { get; set; }
        public HorizontalAlignment HeaderTextAlign { get; set; }

        /// <summary>A column kept in AllColumns but not shown is not in the list's Columns.</summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>The text of the model's property named by AspectName.</summary>
        public string GetStringValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName)) return "";
            var property = model.GetType().GetProperty(AspectName);
            object value = property == null ? null : property.GetValue(model, null);
            return value == null ? "" : value.ToString();
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject) { RowObject = rowObject; }
        public object RowObject { get; private set; }
        public int Depth { get; set; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public object Model { get; set; }
        public OLVListItem Item { get; set; }
        public int ColumnIndex { get; set; }
    }

    public class FormatCellEventArgs : EventArgs
    {
        public object Model { get; set; }
        public OLVListItem Item { get; set; }
        public int ColumnIndex { get; set; }
        public ListViewItem.ListViewSubItem SubItem { get; set; }
    }

    public class TreeListView : ListView
    {
        public delegate bool CanExpandGetterDelegate(object model);
        public delegate IEnumerable ChildrenGetterDelegate(object model);

        private const int IndentWidth = 16;
        private readonly List<object> roots = new List<object>();
        private readonly HashSet<object> expanded = new HashSet<object>();
        private OLVColumn sortColumn;
        private SortOrder sortOrder = SortOrder.None;

        public TreeListView()
        {
            AllColumns = new List<OLVColumn>();
            View = View.Details;
        }

        public List<OLVColumn> AllColumns { get; private set; }
        public CanExpandGetterDelegate CanExpandGetter { get; set; }
        public ChildrenGetterDelegate ChildrenGetter { get; set; }
        public bool UseCellFormatEvents { get; set; }

        /// <summary>The rows are built here, so the list's own virtual mode stays off.</summary>
        public new bool VirtualMode { get; set; }

        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<FormatCellEventArgs> FormatCell;

        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] as OLVListItem : null; }
        }

        public void SetObjects(IEnumerable models)
        {
            roots.Clear();
            if (models != null) roots.AddRange(models.Cast<object>());
            BuildList();
        }

        public void DiscardAllState()
        {
            expanded.Clear();
            BuildList();
        }

        public void Sort(OLVColumn column, SortOrder order)
        {
            sortColumn = column;
            sortOrder = order;
            BuildList();
        }

        public void ExpandAll()
        {
            foreach (object root in roots) ExpandBranch(root);
            BuildList();
        }

        public void CollapseAll()
        {
            expanded.Clear();
            BuildList();
        }

        private void ExpandBranch(object model)
        {
            if (!CanExpand(model)) return;
            expanded.Add(model);
            foreach (object child in Children(model)) ExpandBranch(child);
        }

        private bool CanExpand(object model)
        {
            return CanExpandGetter != null && CanExpandGetter(model);
        }

        private IEnumerable<object> Children(object model)
        {
            IEnumerable children = ChildrenGetter == null ? null : ChildrenGetter(model);
            return Ordered(children == null ? new object[0] : children.Cast<object>());
        }

        private IEnumerable<object> Ordered(IEnumerable<object> models)
        {
            if (sortColumn == null || sortOrder == SortOrder.None) return models;
            return sortOrder == SortOrder.Ascending
                ? models.OrderBy(m => sortColumn.GetStringValue(m), StringComparer.OrdinalIgnoreCase)
                : models.OrderByDescending(m => sortColumn.GetStringValue(m), StringComparer.OrdinalIgnoreCase);
        }

        private void BuildList()
        {
            BeginUpdate();
            Items.Clear();
            foreach (object root in Ordered(roots)) AddRow(root, 0);
            EndUpdate();
        }

        private void AddRow(object model, int depth)
        {
            bool canExpand = CanExpand(model);
            OLVListItem item = new OLVListItem(model) { Depth = depth, UseItemStyleForSubItems = false };
            List<OLVColumn> columns = Columns.OfType<OLVColumn>().ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                string text = columns[i].GetStringValue(model);
                if (i == 0)
                    text = new string(' ', depth * 3) + (canExpand ? (expanded.Contains(model) ? "- " : "+ ") : "  ") + text;
                if (i == 0) item.Text = text; else item.SubItems.Add(text);
            }
            if (UseCellFormatEvents && FormatCell != null)
                for (int i = 0; i < item.SubItems.Count; i++)
                    FormatCell(this, new FormatCellEventArgs { Model = model, Item = item, ColumnIndex = i, SubItem = item.SubItems[i] });
            Items.Add(item);
            if (canExpand && expanded.Contains(model))
                foreach (object child in Children(model)) AddRow(child, depth + 1);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            OLVListItem item = hit.Item as OLVListItem;
            if (item != null && e.X < (item.Depth + 1) * IndentWidth && CanExpand(item.RowObject))
            {
                if (!expanded.Remove(item.RowObject)) expanded.Add(item.RowObject);
                BuildList();
                return;
            }
            if (CellClick != null)
                CellClick(this, new CellClickEventArgs
                {
                    Model = item == null ? null : item.RowObject,
                    Item = item,
                    ColumnIndex = item == null || hit.SubItem == null ? -1 : item.SubItems.IndexOf(hit.SubItem)
                });
        }
    }
}
