/*
 * Tests the view that assigns a principal to each encoder in the office tree. OpenView runs the
 * main menu command and takes the private tree of the single tab's first control. Edit selects a
 * row, attaches a handler to Application.Idle that fills and confirms any open ConfigForm, then
 * calls the private double-click handler. The tests check that the edited value shows in the row,
 * is saved when the view closes and reloads after a new login, and that PUPrincipalService lookups
 * by device and by ID agree.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TORTAVIA.NetView.Module;
using TORTAVIA.NetView.Module.Entity;
using Xunit;

namespace AlarmPopUpConfig.Tests
{
    public class PUPrincipalViewTests : HostTest
    {
        private TreeListView OpenView()
        {
            RunMainMenu();
            return Field<TreeListView>(Host.TabPages.Single().Controls[0], "treeListView1");
        }

        /// <summary>双击编码器，在弹出的 ConfigForm 中填写并确定</summary>
        private static void Edit(TreeListView tree, TreeListViewItem item, string principal1)
        {
            // The open forms are copied with ToArray, because clicking OK can close a form and
            // change OpenForms during the loop.
            EventHandler fill = delegate
            {
                foreach (ConfigForm form in Application.OpenForms.OfType<ConfigForm>().ToArray())
                {
                    Field<TextBox>(form, "principal1TextBox").Text = principal1;
                    Field<Button>(form, "okButton").PerformClick();
                }
            };
            item.Selected = true;
            // Attached only around the double-click call, so it acts only on forms that call
            // opens. If the form is shown modally, the call returns only after OK has been
            // clicked.
            Application.Idle += fill;
            Call(tree.Parent, "treeListView1_DoubleClick", tree, EventArgs.Empty);
            Application.Idle -= fill;
        }

        [Fact]
        public void EditedPrincipal_ShowsInItsRow_IsSavedOnClose_AndReloads()
        {
            TreeListView tree = OpenView();
            // 根机房展开；空机房不列出，下级才有编码器的机房列出
            Assert.Equal(new[] { "总部", "一号机房", "编码器二" }, ((ListView)tree).Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { "一号机房分区", "编码器一" }, tree.Items[0].Items[0].Items.Select(i => i.Text));

            // The office must be expanded before its second child is taken as the encoder.
            tree.Items[0].Items[0].Expand();
            TreeListViewItem encoder = tree.Items[0].Items[0].Items[1];
            Edit(tree, encoder, "张三");
            Assert.Equal("张三", encoder.SubItems[1].Text);
            Edit(tree, encoder, "李四");
            // The row holds the encoder name, the latest principal and three empty columns, so the
            // second edit replaced the first.
            Assert.Equal(new[] { "编码器一", "李四", "", "", "" }, encoder.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

            // Closing the view comes before logout; the relogin check shows the value was saved
            // then.
            Host.CloseView(Host.TabPages.Single());
            Host.Logout();
            Host.Login();
            Assert.Equal("李四", OpenView().Items[0].Items[0].Items[1].SubItems[1].Text);
        }

        [Fact]
        public void Lookups_ByDeviceAndByID_FindOnlyConfiguredEncoders()
        {
            // Registers a principal for ID "E2" directly, without the view.
            PUPrincipalService.Collection.Add(new OnePUPrincipal("E2"));
            // Single requires exactly one encoder directly under the root office.
            EncoderDevice e2 = ModuleManager.Instance.RootOffice.Items.OfType<EncoderDevice>().Single();
            // Both lookups must return the same object.
            Assert.Same(PUPrincipalService.GetInstance("E2"), PUPrincipalService.GetInstance(e2));
            // No principal was added for "E1", so the lookup returns null.
            Assert.Null(PUPrincipalService.GetInstance("E1"));
        }
    }
}
