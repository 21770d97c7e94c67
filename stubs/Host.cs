// 宿主替身：代替 NetView 客户端程序本身。读站点文件，按 .addin 加载插件，以站点的用户登录并运行登录路径上的命令；
// 主窗口有插件的主菜单项、选项对话框（ISetting 页）、注销和重新登录，视图显示在标签页中。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;
using TORTAVIA.NetView.AddIn;
using TORTAVIA.NetView.Module;
using TORTAVIA.NetView.Module.Entity;
using TORTAVIA.NetView.RelatedAlarm.Configuration;
using TORTAVIA.NetView.Utility.Base;

namespace TORTAVIA.NetView.Host
{
    public class HostForm : Form, IWorkbench
    {
        public const string LoginPath = "/NetView/Workbench/Login";
        public const string MainMenuPath = "/NetView/Workbench/MainMenu";
        public const string OptionsPath = "/NetView/Dialogs/Options";

        private readonly IPrincipal user;
        private readonly TabControl views = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolStripItem loginItem, logoutItem;

        /// <summary>用法：NetView.exe 插件.addin 站点.xml</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Directory.CreateDirectory(PropertyService.ConfigDirectory);
            AddInTree.Load(args[0]);
            HostForm host = new HostForm(LoadSite(args[1]));
            host.Shown += delegate { host.Login(); };
            Application.Run(host);
        }

        public HostForm(IPrincipal user)
        {
            this.user = user;
            WorkbenchSingleton.Workbench = this;
            Text = "NetView（宿主替身）";
            Size = new Size(900, 600);
            ToolStripMenuItem system = new ToolStripMenuItem("系统");
            system.DropDownItems.Add("选项...", null, delegate { ShowOptions(); });
            loginItem = system.DropDownItems.Add("登录", null, delegate { Login(); });
            logoutItem = system.DropDownItems.Add("注销", null, delegate { Logout(); });
            system.DropDownItems.Add("关闭视图", null, delegate { if (views.SelectedTab != null) CloseView(views.SelectedTab); });
            ToolStripMenuItem tools = new ToolStripMenuItem("工具");
            tools.DropDownItems.AddRange(MenuService.CreateMenuItems(this, MainMenuPath));
            MenuStrip menu = new MenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { system, tools });
            Controls.Add(views);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        /// <summary>读站点文件：用户、告警类型、机房树、告警关联的摄像头和告警</summary>
        public static IPrincipal LoadSite(string siteFile)
        {
            XmlDocument site = new XmlDocument();
            site.Load(siteFile);
            Alarm.Faults.Clear();
            foreach (XmlElement e in site.SelectNodes("/Site/Fault"))
                Alarm.Faults.Add(new FaultType { ID = e.GetAttribute("id"), Name = e.GetAttribute("name") });
            Office root = LoadOffice((XmlElement)site.SelectSingleNode("/Site/Office"));
            ModuleManager.Instance.RootOffice = root;
            List<EncoderDevice> encoders = ModuleManagerHelper.GetItems<EncoderDevice>(root);
            List<Camera> cameras = new List<Camera>();
            encoders.ForEach(delegate(EncoderDevice encoder) { cameras.AddRange(encoder.Cameras); });
            RelatedAlarmConfig.Relations.Clear();
            foreach (XmlElement e in site.SelectNodes("/Site/Relation"))
                RelatedAlarmConfig.Relations[e.GetAttribute("encoder")] = new List<string>(e.GetAttribute("cameras").Split(' ')).ConvertAll(id => cameras.Find(c => c.ID == id));
            ModuleManager.Instance.Alarms.Clear();
            foreach (XmlElement e in site.SelectNodes("/Site/Alarm"))
            {
                Alarm alarm = new Alarm { ID = e.GetAttribute("id"), Time = DateTime.Parse(e.GetAttribute("time")) };
                alarm.FaultType = Alarm.Faults.Find(f => f.ID == e.GetAttribute("fault"));
                alarm.Source = encoders.Find(d => d.ID == e.GetAttribute("source"));
                alarm.State.Affirmed = e.GetAttribute("affirmed") == "true";
                ModuleManager.Instance.Alarms.Add(alarm);
            }
            XmlElement u = (XmlElement)site.SelectSingleNode("/Site/User");
            return new GenericPrincipal(new GenericIdentity(u.GetAttribute("name")), u.GetAttribute("roles").Split(' '));
        }

        private static Office LoadOffice(XmlElement e)
        {
            Office office = new Office { ID = e.GetAttribute("id"), Name = e.GetAttribute("name") };
            foreach (XmlElement child in e.SelectNodes("Office"))
                office.Items.Add(LoadOffice(child));
            foreach (XmlElement child in e.SelectNodes("Encoder"))
            {
                EncoderDevice encoder = new EncoderDevice { ID = child.GetAttribute("id"), Name = child.GetAttribute("name") };
                foreach (XmlElement camera in child.SelectNodes("Camera"))
                    encoder.Cameras.Add(new Camera { ID = camera.GetAttribute("id"), Name = camera.GetAttribute("name") });
                office.Items.Add(encoder);
            }
            return office;
        }

        public void Login()
        {
            ModuleManager.Instance.Context.User = user;
            LoggingService.Info("登录：" + user.Identity.Name);
            foreach (ICommand command in AddInTree.BuildItems<ICommand>(LoginPath))
                command.Run();
            loginItem.Enabled = false;
            logoutItem.Enabled = true;
        }

        /// <summary>关闭标记为 [LogoutClosed] 的视图，再通知注销</summary>
        public void Logout()
        {
            foreach (TabPage page in new List<TabPage>(TabPages))
                if (page.Tag.GetType().IsDefined(typeof(LogoutClosedAttribute), false))
                    CloseView(page);
            ModuleManager.Instance.Logout();
            LoggingService.Info("注销：" + user.Identity.Name);
            loginItem.Enabled = true;
            logoutItem.Enabled = false;
        }

        public IEnumerable<TabPage> TabPages
        {
            get { foreach (TabPage page in views.TabPages) yield return page; }
        }

        public void ShowView(AbstractViewContent content)
        {
            TabPage page = new TabPage(content.TitleName) { Tag = content };
            content.Control.Dock = DockStyle.Fill;
            page.Controls.Add(content.Control);
            views.TabPages.Add(page);
            views.SelectedTab = page;
        }

        public void CloseView(TabPage page)
        {
            page.Controls.Clear();   // 先移走视图：Mono 移除含焦点的最后一页时出错
            views.TabPages.Remove(page);
            ((AbstractViewContent)page.Tag).Dispose();
            page.Dispose();
        }

        /// <summary>选项对话框：每个 ISetting 一页，确定时调用 SetInformation</summary>
        private void ShowOptions()
        {
            List<ISetting> settings = AddInTree.BuildItems<ISetting>(OptionsPath);
            using (Form dialog = new Form { Text = "选项", Size = new Size(600, 450) })
            {
                TabControl pages = new TabControl { Dock = DockStyle.Fill };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
                Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                dialog.Controls.Add(pages);
                dialog.Controls.Add(buttons);
                foreach (ISetting setting in settings)
                {
                    setting.InitControl();
                    TabPage page = new TabPage(setting.Title);
                    pages.TabPages.Add(page);
                    page.Controls.Add(setting.Control);
                }
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    settings.ForEach(delegate(ISetting setting) { setting.SetInformation(); });
            }
        }
    }
}
