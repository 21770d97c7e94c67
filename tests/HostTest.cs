/*
 * Base class for every test class. The static constructor loads the add-in tree once. Each
 * instance points PropertyService at a new temporary config directory, builds a HostForm for the
 * principal read from site.xml or for the one passed in, shows it and logs in. Dispose logs out,
 * disposes the host and deletes that directory. Field and Call reach non-public instance members
 * through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using ICSharpCode.Core;
using TORTAVIA.NetView.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlarmPopUpConfig.Tests
{
    /// <summary>每个测试：新的配置目录，宿主替身读 site.xml，登录；结束时注销</summary>
    public abstract class HostTest : IDisposable
    {
        protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        protected readonly HostForm Host;

        /// <summary>
        /// Runs once, before the first test object is built, so every test shares one loaded add-in
        /// tree.
        /// </summary>
        static HostTest()
        {
            AddInTree.Load(Path.Combine(Bin, "AlarmPopUpConfig.addin"));
        }

        protected HostTest(IPrincipal user = null)
        {
            // A new GUID-named directory per test keeps settings saved by one test out of the next
            // one.
            PropertyService.ConfigDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            IPrincipal siteUser = HostForm.LoadSite(Path.Combine(Bin, "site.xml"));
            // A principal passed by a subclass replaces the one from site.xml, but site.xml is
            // still loaded.
            Host = new HostForm(user ?? siteUser);
            Host.Show();
            Host.Login();
        }

        public void Dispose()
        {
            Host.Logout();
            Host.Dispose();
            // The delete is recursive, so files saved during the test go with the directory.
            Directory.Delete(PropertyService.ConfigDirectory, true);
        }

        protected void RunMainMenu()
        {
            // Single requires exactly one menu item at the main menu path.
            MenuService.CreateMenuItems(Host, HostForm.MainMenuPath).Single().PerformClick();
        }

        protected static T Field<T>(object target, string name)
        {
            // If no such field exists, GetField returns null and the call throws
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        protected static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
