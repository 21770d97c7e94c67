// 替身：代替第三方控件 System.Windows.Forms.TreeListView：一个显示树的 ListView
// （展开的节点下显示子节点并缩进，双击节点展开或折叠），只有 PUPrincipalPanel 用到的成员。
using System.Collections.Generic;

namespace System.Windows.Forms
{
    public enum TreeListViewExpandMethod { None, ItemOnlyDbleClick }

    public class TreeListViewItemCollection : List<TreeListViewItem>
    {
        private readonly TreeListView treeListView;
        private readonly TreeListViewItem parent;

        internal TreeListViewItemCollection(TreeListView treeListView, TreeListViewItem parent)
        {
            this.treeListView = treeListView;
            this.parent = parent;
        }

        public TreeListViewItem Add(string text)
        {
            TreeListViewItem item = new TreeListViewItem(text, treeListView, parent);
            Add(item);
            treeListView.RefreshRows();
            return item;
        }

        public new void Clear()
        {
            base.Clear();
            treeListView.RefreshRows();
        }

        public class TreeListViewItemCollectionComparer
        {
            public int Column { get; set; }
            public SortOrder SortOrder { get; set; }
        }
    }

    public class TreeListViewItem : ListViewItem
    {
        private readonly TreeListView treeListView;

        internal TreeListViewItem(string text, TreeListView treeListView, TreeListViewItem parent) : base(text)
        {
            this.treeListView = treeListView;
            Items = new TreeListViewItemCollection(treeListView, this);
            IndentCount = parent == null ? 0 : parent.IndentCount + 1;
        }

        public TreeListViewItemCollection Items { get; private set; }
        public bool IsExpanded { get; private set; }

        public void Expand() { IsExpanded = true; treeListView.RefreshRows(); }
        public void Collapse() { IsExpanded = false; treeListView.RefreshRows(); }
    }

    public class TreeListView : ListView
    {
        public TreeListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Items = new TreeListViewItemCollection(this, null);
        }

        public new TreeListViewItemCollection Items { get; private set; }
        public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; }
        public TreeListViewExpandMethod ExpandMethod { get; set; }

        public new List<TreeListViewItem> SelectedItems
        {
            get
            {
                List<TreeListViewItem> selected = new List<TreeListViewItem>();
                foreach (TreeListViewItem item in base.SelectedItems) selected.Add(item);
                return selected;
            }
        }

        /// <summary>按展开状态重新排出可见的行</summary>
        internal void RefreshRows()
        {
            if (Items == null) return;
            BeginUpdate();
            base.Items.Clear();
            AddRows(Items);
            EndUpdate();
        }

        private void AddRows(TreeListViewItemCollection items)
        {
            foreach (TreeListViewItem item in items)
            {
                base.Items.Add(item);
                if (item.IsExpanded) AddRows(item.Items);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (ExpandMethod == TreeListViewExpandMethod.ItemOnlyDbleClick && SelectedItems.Count > 0 && SelectedItems[0].Items.Count > 0)
            {
                TreeListViewItem item = SelectedItems[0];
                if (item.IsExpanded) item.Collapse(); else item.Expand();
                item.Selected = true;
            }
            base.OnDoubleClick(e);
        }
    }
}
