/*
 * Tests the options page that sets how alarms pop up. The constructor builds the single ISetting
 * at HostForm.OptionsPath, calls InitControl, and only then reads its private dataGridView1. Row 0
 * is the all-types row and each later row is one fault type. Column 1 is the popup checkbox, and
 * columns 2 to 4 hold the auto-fade, sound auto-stop and stop-time cells. Click calls the private
 * cell-click handler with a left-button event. SetInformation saves the grid, which the next login
 * reads back into ConfigCollection.
 */
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using TORTAVIA.NetView.AddIn;
using TORTAVIA.NetView.Host;
using Xunit;

namespace AlarmPopUpConfig.Tests
{
    public class PopUpSettingTests : HostTest
    {
        private readonly ISetting setting;
        private readonly DataGridView grid;

        public PopUpSettingTests()
        {
            setting = AddInTree.BuildItems<ISetting>(HostForm.OptionsPath).Single();
            // InitControl must run before setting.Control can be read for its grid.
            setting.InitControl();
            grid = Field<DataGridView>(setting.Control, "dataGridView1");
        }

        private void Click(int row, int column = 1)
        {
            // Calls the handler directly with a one-click left-button event for the given cell, so
            // no real mouse input is needed.
            Call(setting.Control, "dataGridView1_CellMouseClick", grid, new DataGridViewCellMouseEventArgs(column, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        private object[] Popups()
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).ToArray();
        }

        [Fact]
        public void SetInformation_SavesTheGrid_AndTheNextLoginReadsItBack()
        {
            Assert.Equal("[所有类型]", grid.Rows[0].Cells[0].Value);
            Assert.Equal("是否弹出窗口", grid.Columns[1].HeaderText);
            Click(2);
            // After one click on row 2, only that row and the all-types row read false.
            Assert.Equal(new object[] { false, true, false, true }, Popups());
            grid.Rows[1].Cells[2].Value = true;
            grid.Rows[1].Cells[3].Value = true;
            // The stop time is entered as the string "30" and comes back as the integer 30.
            grid.Rows[1].Cells[4].Value = "30";
            setting.SetInformation();

            Host.Logout();
            Host.Login();
            OneConfig[] configs = AlarmPopupConfigService.ConfigCollection.ToArray();
            // Config i belongs to grid row i + 1, because row 0 is the all-types row.
            Assert.Equal(new[] { true, false, true }, configs.Select(c => c.IsPopup));
            Assert.True(configs[0].IsAutoFade && configs[0].IsSoundAutoStop);
            Assert.Equal(30, configs[0].SoundAutoStopTime);
        }

        [Fact]
        public void AllTypesRow_SetsEveryRowToItsOwnValue()
        {
            // Each click on the all-types row sets every row, itself included, to one value: first
            // true, then false.
            Click(0);
            Assert.Equal(new object[] { true, true, true, true }, Popups());
            Click(0);
            Assert.Equal(new object[] { false, false, false, false }, Popups());
        }

        [Fact]
        public void CheckBoxes_LockOrUnlockTheCellsThatDependOnThem()
        {
            Click(1);
            // Turning off the popup for row 1 makes its auto-fade cell read-only.
            Assert.True(grid.Rows[1].Cells[2].ReadOnly);    // 不弹出：自动消失不可改
            Click(1, 3);
            // Checking sound auto-stop in row 1 makes its stop-time cell editable.
            Assert.False(grid.Rows[1].Cells[4].ReadOnly);   // 声音自动停止：停止时间可改
            Click(0);
            // Setting all types to pop up through row 0 makes row 1's auto-fade cell editable
            // again.
            Assert.False(grid.Rows[1].Cells[2].ReadOnly);
        }
    }
}
