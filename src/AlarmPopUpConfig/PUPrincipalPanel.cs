/*
 * Shows the office hierarchy under ModuleManager's root office as a tree list. Encoder devices are
 * the leaves, and the columns hold two principals and their contact numbers. The constructor adds
 * the columns and icons, then RefreshUI builds the tree with Fill and FillListViewItem and fills
 * in stored principal data through SetValue and SetValueItem. Double-clicking a device row opens
 * ConfigForm, and after OK RefreshOneItem writes that row's columns from PUPrincipalService. A
 * row's Tag changes from EncoderDevice to OnePUPrincipal once it shows data, and RefreshOneItem
 * uses that Tag to decide whether to append or overwrite sub-items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module;
using TORTAVIA.NetView.Module.Entity;
using TORTAVIA.NetView.Module.Collection;
using TORTAVIA.NetView.Utility.Base;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// PU负责人面板
    /// </summary>
    public class PUPrincipalPanel : UserControl
    {
        /// <summary>
        /// Container for the context menu and image list, so Dispose can release them together.
        /// </summary>
        private IContainer components;
        private TreeListView treeListView1;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 保存ToolStripMenuItem;


        #region 构造和初始化
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器代码
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.treeListView1 = new System.Windows.Forms.TreeListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeListView1
            // 
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeListView1.Comparer = treeListViewItemCollectionComparer1;
            this.treeListView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView1.ExpandMethod = System.Windows.Forms.TreeListViewExpandMethod.ItemOnlyDbleClick;
            this.treeListView1.GridLines = true;
            this.treeListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.treeListView1.HideSelection = false;
            this.treeListView1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.treeListView1.Location = new System.Drawing.Point(0, 0);
            this.treeListView1.MultiSelect = false;
            this.treeListView1.Name = "treeListView1";
            this.treeListView1.Size = new System.Drawing.Size(160, 150);
            this.treeListView1.SmallImageList = this.imageList1;
            this.treeListView1.Sorting = System.Windows.Forms.SortOrder.None;
            this.treeListView1.TabIndex = 0;
            this.treeListView1.UseCompatibleStateImageBehavior = false;
            this.treeListView1.DoubleClick += new System.EventHandler(this.treeListView1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(99, 26);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.保存ToolStripMenuItem.Text = "保存";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PUPrincipalPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListView1);
            this.Name = "PUPrincipalPanel";
            this.Size = new System.Drawing.Size(160, 150);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PUPrincipalPanel()
        {
            // Order matters: the designer code creates treeListView1 and imageList1, which the
            // column and image setup use. RefreshUI relies on both.
            InitializeComponent();

            InitTextLanguage();

            InitImageList();

            RefreshUI();
        }

        /// <summary>
        /// 初始化Image List
        /// </summary>
        private void InitImageList()
        {
            // Index 0 is the office icon and index 1 the encoder icon; the ImageIndex values set
            // in Fill and FillListViewItem depend on this order.
            imageList1.Images.Add(ResourceService.GetBitmap("Icons.16x16.TORTAVIA.Office.Open"));
            imageList1.Images.Add(ResourceService.GetBitmap("Icons.16x16.TORTAVIA.Device.EncoderDevice"));
        }


        /// <summary>
        /// 初始化文本语言
        /// </summary>
        private void InitTextLanguage()
        {
            // Five columns: the name is sub-item 0 and the four principal fields are sub-items 1
            // to 4, the indices RefreshOneItem writes.
            treeListView1.Columns.Add("PU名称", 300);
            treeListView1.Columns.Add("第一负责人",200);
            treeListView1.Columns.Add("第一联系方式",100);
            treeListView1.Columns.Add("第二负责人",200);
            treeListView1.Columns.Add("第二联系方式",100);
        }

        #endregion

        /// <summary>
        /// 刷新用户界面
        /// </summary>
        private void RefreshUI()
        {
            LoggingService.Debug("Load memory data of PU principal to GUI.");

            treeListView1.Items.Clear();

            Office root = ModuleManager.Instance.RootOffice;
            Fill(treeListView1, root);

            // Fill always adds the root office first, so index 0 is the root node.
            treeListView1.Items[0].Expand();

            // With no stored principal records there is nothing to fill in, so the tree keeps only
            // names.
            if (PUPrincipalService.Collection.Count <= 0)
                return;

            SetValue(treeListView1);
        }

        /// <summary>
        /// 填充
        /// </summary>
        /// <param name="tlv"></param>
        /// <param name="o"></param>
        private void Fill(TreeListView tlv, Office o)
        {
            TreeListViewItem tlvi = tlv.Items.Add(o.Name);
            tlvi.Tag = o;
            tlvi.ImageIndex = 0;

            FillListViewItem(tlvi, o);
        }

        /// <summary>
        /// 填充
        /// </summary>
        /// <param name="tlvi"></param>
        private void FillListViewItem(TreeListViewItem tlvi, Office o)
        {
            // If ModuleManagerHelper reports no encoder devices for this office, no children are
            // added, and the node stays empty.
            IDNameCollection<EncoderDevice> encoders = ModuleManagerHelper.GetItems<EncoderDevice>(o);
            if (encoders.Count <= 0)
                return;

            // 一级机房
            ICollection<Office> officeList1 = o.Items.GetItems<Office>();
            // A child office is added and descended into only when ModuleManagerHelper reports
            // encoders for it, so offices without encoders never appear.
            foreach (Office item in officeList1)
            {
                IDNameCollection<EncoderDevice> officeEncoders = ModuleManagerHelper.GetItems<EncoderDevice>(item);
                if (officeEncoders.Count > 0)
                {
                    TreeListViewItem tlvi1 = tlvi.Items.Add(item.Name);
                    tlvi1.Tag = item;
                    tlvi1.ImageIndex = 0;

                    FillListViewItem(tlvi1, item);
                }
            }

            // 采集设备
            foreach (EncoderDevice item in o.Items.GetItems<EncoderDevice>())
            {
                TreeListViewItem tlvi2 = tlvi.Items.Add(item.Name);
                tlvi2.Tag = item;
                tlvi2.ImageIndex = 1;
            }
        }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="tlv">树</param>
        private void SetValue(TreeListView tlv)
        {
            if (tlv.Items.Count <= 0)
                return;

            // The walk starts at the root node that Fill added.
            TreeListViewItem itemRoot = treeListView1.Items[0];

            SetValueItem(itemRoot, itemRoot.Tag as Office);

        }

        /// <summary>
        /// 设置节点的值
        /// </summary>
        /// <param name="o"></param>
        private void SetValueItem(TreeListViewItem tlvi, Office o)
        {
            if (tlvi.Items.Count <= 0)  // 如果没有子节点，返回
                return;

            // Office nodes are visited recursively. Encoder nodes with a stored record get their
            // columns filled, which also replaces their Tag with the record.
            foreach (TreeListViewItem node in tlvi.Items)
            {
                if (node.Tag is Office)  // 如果是机房
                {
                    SetValueItem(node, node.Tag as Office);
                }
                else if (node.Tag is EncoderDevice)  // 如果是编码器
                {
                    EncoderDevice childDev = node.Tag as EncoderDevice;
                    OnePUPrincipal oneP = PUPrincipalService.GetInstance(childDev);
                    if (oneP != null)   // 如果存在配置
                    {
                        RefreshOneItem(node, childDev.ID);
                    }
                }
            }

        }


        /// <summary>
        /// 保存配置到Config文件中
        /// </summary>
        private void SaveConfigToXML()
        {
            // Persistence is handled entirely by PUPrincipalService; edits made in ConfigForm are
            // saved only when this runs.
            PUPrincipalService.SaveConfig();
        }

        /// <summary>
        /// 右键菜单 保存
        /// </summary>
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveConfigToXML();
        }


        #region 双击修改

        /// <summary>
        /// 双击
        /// </summary>
        private void treeListView1_DoubleClick(object sender, EventArgs e)
        {
            if (treeListView1.SelectedItems.Count <= 0)
                return;

            TreeListViewItem tlvi = treeListView1.SelectedItems[0];
            if (tlvi == null)
                return;

            // 如果选中的是机房节点，返回
            if (!(tlvi.Tag is EncoderDevice) && !(tlvi.Tag is OnePUPrincipal))
                return;


            string encID = "";
            ConfigForm f = null;
            // An EncoderDevice Tag marks a row not yet shown with data, so the form is built from
            // the device. A OnePUPrincipal Tag marks a filled row, so the form is built from the
            // record's encoder ID.
            if (tlvi.Tag is EncoderDevice)
            {
                encID = (tlvi.Tag as EncoderDevice).ID;
                f = new ConfigForm(tlvi.Tag as EncoderDevice);
            }
            else if (tlvi.Tag is OnePUPrincipal)
            {
                encID = (tlvi.Tag as OnePUPrincipal).EncoderID;
                f = new ConfigForm((tlvi.Tag as OnePUPrincipal).EncoderID);
            }

            // The dialog is modal; only OK updates the row, and any other result leaves it
            // unchanged.
            DialogResult dr = f.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                RefreshOneItem(tlvi, encID);
            }
            f.Close();
        }

        /// <summary>
        /// 刷新某一项显示
        /// </summary>
        /// <param name="tlvi"></param>
        /// <param name="id"></param>
        private void RefreshOneItem(TreeListViewItem tlvi, string id)
        {
            // Example: a new device row has only sub-item 0. After its first OK, four sub-items
            // are appended and the Tag becomes the record. The next edit takes the first branch
            // and overwrites indices 1 to 4 instead of appending again.
            OnePUPrincipal one = PUPrincipalService.GetInstance(id);
            if (tlvi.Tag is OnePUPrincipal)
            {
                tlvi.SubItems[1].Text = one.Principal1;
                tlvi.SubItems[2].Text = one.PhoneNO1;
                tlvi.SubItems[3].Text = one.Principal2;
                tlvi.SubItems[4].Text = one.PhoneNO2;
            }
            else if (tlvi.Tag is EncoderDevice)
            {
                tlvi.SubItems.Add(one.Principal1);
                tlvi.SubItems.Add(one.PhoneNO1);
                tlvi.SubItems.Add(one.Principal2);
                tlvi.SubItems.Add(one.PhoneNO2);
            }

            // Replacing the Tag is what moves the row into the overwrite branch on later
            // refreshes.
            tlvi.Tag = one;
        }


        #endregion

    }
}
