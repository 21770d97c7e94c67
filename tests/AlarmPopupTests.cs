/*
 * Tests drive the alarm popup through its private list view and that list's context menu. List
 * reads listView1 from the one AlarmPopupForm instance, Listed returns the third column of every
 * row, Enabled refreshes each menu command and reports the enabled ones, and Run clicks a command
 * by its text. Each test checks the alarm states held by ModuleManager and what the list shows,
 * often again after a logout and login.
 */
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module;
using Xunit;

namespace AlarmPopUpConfig.Tests
{
    public class AlarmPopupTests : HostTest
    {
        private static ListView List
        {
            get { return Field<ListView>(AlarmPopupForm.Instance, "listView1"); }
        }

        private static string[] Listed()
        {
            // The name compared in the asserts sits in the third column (SubItems[2]), so rows
            // with fewer than three sub-items would throw here.
            return List.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
        }

        /// <summary>右键菜单打开时的状态：可用的菜单项</summary>
        private static string[] Enabled()
        {
            // Cast throws InvalidCastException if any context menu item is not a MenuCommand.
            MenuCommand[] items = List.ContextMenuStrip.Items.Cast<MenuCommand>().ToArray();
            foreach (MenuCommand item in items)
                item.UpdateStatus();
            return items.Where(i => i.Enabled).Select(i => i.Text).ToArray();
        }

        private static void Run(string label)
        {
            // Single throws if no command, or more than one, carries this text.
            List.ContextMenuStrip.Items.Cast<MenuCommand>().Single(i => i.Text == label).PerformClick();
        }

        [Fact]
        public void ConfirmFromContextMenu_AffirmsTheAlarm_WhichDoesNotPopUpAgain()
        {
            Assert.Equal(new[] { "编码器一", "编码器二", "编码器三" }, Listed());
            List.Items[1].Selected = true;
            // Called only for its side effect: Run does not refresh command status, so
            // UpdateStatus must run after the selection changes.
            Enabled();
            Run("告警确认");
            // Alarms[1] belongs to the second row, 编码器二, which was selected above.
            Assert.True(ModuleManager.Instance.Alarms[1].State.Affirmed);
            Assert.Equal(new[] { "编码器一", "编码器三" }, Listed());

            // The alarm list is built again at login, and the affirmed alarm stays out of it.
            Host.Logout();
            Host.Login();
            Assert.Equal(new[] { "编码器一", "编码器三" }, Listed());
        }

        [Fact]
        public void Conditions_EnableOnlyTheItemsThatFit()
        {
            // With nothing selected, only one command is enabled.
            Assert.Equal(new[] { "全部确认" }, Enabled());
            List.Items[1].Selected = true;   // 编码器二：没有关联摄像头
            Assert.Equal(new[] { "告警确认", "全部确认", "查看详细信息", "转到告警列表" }, Enabled());
            List.Items[0].Selected = true;
            // With row 0 also selected, seven commands are enabled.
            Assert.Equal(7, Enabled().Length);
            Run("全部确认");
            // Once every alarm is affirmed, no command stays enabled.
            Assert.Empty(Enabled());
            Assert.True(ModuleManager.Instance.Alarms.All(a => a.State.Affirmed));
        }

        [Fact]
        public void CameraItems_HandTheRelatedCamerasToTheClient()
        {
            List.Items[0].Selected = true;
            Enabled();
            Run("查看告警录像");
            // The playback form is taken as the last entry of Application.OpenForms, so it must be
            // the most recently opened form.
            Form playback = Application.OpenForms.Cast<Form>().Last();
            Assert.Equal("录像回放", playback.Text);
            // The first control's text joins the related camera names with ", " and adds a time
            // after " @ ".
            Assert.Equal("大门摄像头, 走廊摄像头 @ 2026-12-01 08:30:00", playback.Controls[0].Text);
            // Disposed here so the form does not stay open into the next test.
            playback.Dispose();
        }

        [Fact]
        public void OnlyFaultTypesSetToPopUp_AreListed()
        {
            // Turning off popups for the second fault type removes only 编码器二 after the next login,
            // so that encoder's alarm is of this type.
            AlarmPopupConfigService.ConfigCollection[1].IsPopup = false;
            AlarmPopupConfigService.SaveConfig();
            Host.Logout();
            Host.Login();
            Assert.Equal(new[] { "编码器一", "编码器三" }, Listed());

            // With popups off for every type, the form is not shown after login.
            AlarmPopupConfigService.ConfigCollection.ForEach(c => c.IsPopup = false);
            AlarmPopupConfigService.SaveConfig();
            Host.Logout();
            Host.Login();
            Assert.False(AlarmPopupForm.Instance.Visible);
        }
    }
}
