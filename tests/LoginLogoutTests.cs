/*
 * Checks what login and logout do. Login yields one popup config per fault type, in a fixed order.
 * It also registers resource strings and bitmaps and shows the popup with three unaffirmed alarms.
 * Logout disposes the popup, closes the open view tabs and leaves ModuleManager's private Logouted
 * field null, and the next login creates a new popup. A principal in the Administrator role gets
 * no popup.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module;
using Xunit;

namespace AlarmPopUpConfig.Tests
{
    public class LoginLogoutTests : HostTest
    {
        [Fact]
        public void Login_FillsOneConfigPerFault_RegistersResources_PopsUnaffirmedAlarms()
        {
            // GetDescription gives the display name of each config, and the order follows the
            // fault types.
            Assert.Equal(new[] { "视频丢失", "移动侦测", "门禁告警" }, AlarmPopupConfigService.ConfigCollection.Select(c => c.GetDescription()));
            Assert.Equal("告警弹出配置", ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config.Title"));
            Assert.NotNull(ResourceService.GetBitmap("Icons.16x16.TORTAVIA.Device.EncoderDevice"));
            Assert.True(AlarmPopupForm.Instance.Visible);
            Assert.Equal(3, Field<ListView>(AlarmPopupForm.Instance, "listView1").Items.Count);
        }

        [Fact]
        public void Logout_DisposesPopup_RemovesHandler_ClosesLogoutClosedViews()
        {
            AlarmPopupForm form = AlarmPopupForm.Instance;
            // Opens a view tab so that logout has a tab to close.
            RunMainMenu();
            Host.Logout();
            Assert.True(form.IsDisposed);
            Assert.Empty(Host.TabPages);
            // Read by reflection because Logouted is non-public; null means nothing is left
            // attached to it after logout.
            Assert.Null(typeof(ModuleManager).GetField("Logouted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ModuleManager.Instance));

            Host.Login();
            // A new login builds a new popup instead of reusing the disposed one.
            Assert.NotSame(form, AlarmPopupForm.Instance);
            Assert.True(AlarmPopupForm.Instance.Visible);
        }
    }

    public class AdministratorLoginTest : HostTest
    {
        /// <summary>
        /// Passes an Administrator-role principal, which the base class uses instead of the
        /// site.xml user.
        /// </summary>
        public AdministratorLoginTest() : base(new GenericPrincipal(new GenericIdentity("admin"), new[] { "Administrator" })) { }

        [Fact]
        public void Login_AsAdministrator_PopsNothing()
        {
            Assert.False(AlarmPopupForm.Instance.Visible);
        }
    }
}
