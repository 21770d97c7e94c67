/*
 * Shows new alarms in one topmost list window whose right-click menu is built from an add-in tree
 * path, and acts on the selected alarm. An alarm is listed only when AlarmPopupConfigService holds
 * a setting for its fault type with IsPopup on. Each row keeps its Alarm in Tag, and the menu
 * handlers read it back through SelectedAlarm to confirm alarms, show details or open related
 * cameras. The form is a lazily built single instance: a user close only hides it, and
 * DisposeInstance releases it so the next Instance access builds a new one.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module.Entity;
using TORTAVIA.NetView.Proxy;
using TORTAVIA.NetView.RelatedAlarm.Configuration;
using TORTAVIA.NetViewSC;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// 告警弹出窗口，右键菜单由插件树生成
    /// </summary>
    class AlarmPopupForm : Form
    {
        /// <summary>
        /// 右键菜单在插件树中的路径
        /// </summary>
        const string CONTEXT_MENU_PATH = "/AlarmPopUpConfig/AlarmPopupForm/ContextMenu";

        private static AlarmPopupForm instance;
        private ListView listView1;
        private ColumnHeader timeColumnHeader;
        private ColumnHeader faultColumnHeader;
        private ColumnHeader sourceColumnHeader;

        /// <summary>
        /// 设计器代码
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.faultColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.sourceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.timeColumnHeader,
            this.faultColumnHeader,
            this.sourceColumnHeader});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // timeColumnHeader
            // 
            this.timeColumnHeader.Text = "时间";
            this.timeColumnHeader.Width = 140;
            // 
            // faultColumnHeader
            // 
            this.faultColumnHeader.Text = "告警类型";
            this.faultColumnHeader.Width = 120;
            // 
            // sourceColumnHeader
            // 
            this.sourceColumnHeader.Text = "告警源";
            this.sourceColumnHeader.Width = 120;
            // 
            // AlarmPopupForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.listView1);
            this.Name = "AlarmPopupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "告警";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private AlarmPopupForm()
        {
            InitializeComponent();

            // listView1 is passed as the owner of the menu built from CONTEXT_MENU_PATH, so the
            // menu belongs to the list rather than the whole form.
            listView1.ContextMenuStrip = MenuService.CreateContextMenu(listView1, CONTEXT_MENU_PATH);
        }

        public static AlarmPopupForm Instance
        {
            get
            {
                // The form is built on first access and again after DisposeInstance has cleared
                // the field.
                if (instance == null)
                    instance = new AlarmPopupForm();
                return instance;
            }
        }

        public static void DisposeInstance()
        {
            if (instance != null)
            {
                instance.Dispose();
                // Clearing the field stops Instance from returning a disposed form.
                instance = null;
            }
        }

        /// <summary>
        /// 用户关闭时只隐藏，窗口在注销时释放
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a user close is cancelled, so the form and its listed alarms survive being
            // hidden; other close reasons let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 新告警：其告警类型配置为弹出时，加入列表并显示窗口
        /// </summary>
        public void RaiseNewAlarm(Alarm alarm)
        {
            // The lookup matches on fault type ID, so a fault type with no setting (for example
            // when the config file was missing) never pops up, even though new settings default to
            // IsPopup true.
            OneConfig config = AlarmPopupConfigService.ConfigCollection.Find(delegate(OneConfig c) { return c.Fault.ID == alarm.FaultType.ID; });
            if (config == null || !config.IsPopup)
                return;

            // The columns are time as yyyy-MM-dd HH:mm:ss, the fault type name from the setting
            // and the source name, in header order.
            ListViewItem item = new ListViewItem(new string[] { alarm.Time.ToString("yyyy-MM-dd HH:mm:ss"), config.GetDescription(), alarm.Source.Name });
            item.Tag = alarm;
            listView1.Items.Add(item);
            // A hidden form is shown again with every row added since it was hidden still listed.
            Show();
        }

        private Alarm SelectedAlarm
        {
            // Gives null when nothing is selected; MultiSelect is off, so at most one row can be
            // selected.
            get { return listView1.SelectedItems.Count > 0 ? listView1.SelectedItems[0].Tag as Alarm : null; }
        }

        private List<Camera> SelectedAlarmCameras
        {
            // Related cameras are looked up again on every read.
            get { return RelatedAlarmConfig.GetRelatedCameras(SelectedAlarm); }
        }

        /// <summary>
        /// 选中的告警是否有关联摄像头
        /// </summary>
        public bool IsSelectedAlarmHasCamera()
        {
            // The null check runs first, so cameras are never looked up for an empty selection.
            return SelectedAlarm != null && SelectedAlarmCameras.Count > 0;
        }

        public void 告警确认ToolStripMenuItem_Click()
        {
            AlarmProxy.AffirmAlarm(SelectedAlarm);
            // Removes the row only after the alarm has been confirmed; this needs a selected row.
            listView1.Items.Remove(listView1.SelectedItems[0]);
        }

        public void 全部确认ToolStripMenuItem_Click()
        {
            // Every listed alarm is confirmed before the list is emptied.
            foreach (ListViewItem item in listView1.Items)
                AlarmProxy.AffirmAlarm(item.Tag as Alarm);
            listView1.Items.Clear();
        }

        public void 查看详细信息ToolStripMenuItem_Click()
        {
            Alarm alarm = SelectedAlarm;
            MessageBox.Show(this, "时间：" + alarm.Time.ToString("yyyy-MM-dd HH:mm:ss")
                + "\n告警类型：" + alarm.FaultType.Name
                + "\n告警源：" + alarm.Source.Name
                + "\n状态：" + (alarm.State.Affirmed ? "已确认" : "未确认"), "告警详细信息");
        }

        public void 转到告警列表ToolStripMenuItem_Click()
        {
            ClientService.ShowAlarmList(SelectedAlarm);
        }

        public void 查看告警录像ToolStripMenuItem_Click()
        {
            // Playback uses the related cameras and the time the alarm happened.
            ClientService.PlayBack(SelectedAlarmCameras, SelectedAlarm.Time);
        }

        public void 查看关联摄像头ToolStripMenuItem_Click()
        {
            ClientService.ShowCameras(SelectedAlarmCameras);
        }

        public void 查看实时视频ToolStripMenuItem_Click()
        {
            ClientService.PlayLive(SelectedAlarmCameras);
        }
    }
}
