// 替身：代替 NetView 客户端的模型和服务（只有本插件调用的成员）。模型由宿主替身从站点文件填充，
// 代替真实客户端从服务器加载的数据；告警确认、关联摄像头、告警列表和视频由宿主替身记日志并显示一个普通窗口。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module.Collection;
using TORTAVIA.NetView.Module.Entity;

namespace TORTAVIA.NetView.Module.Entity
{
    public class IDName
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public override string ToString() { return Name; }
    }

    public class FaultType : IDName { }

    public class Camera : IDName { }

    public class EncoderDevice : IDName
    {
        public readonly IDNameCollection<Camera> Cameras = new IDNameCollection<Camera>();
    }

    public class Office : IDName
    {
        public readonly IDNameCollection<IDName> Items = new IDNameCollection<IDName>();
    }

    public class AlarmState
    {
        public bool Affirmed { get; set; }
    }

    public class Alarm
    {
        /// <summary>所有告警类型</summary>
        public static readonly List<FaultType> Faults = new List<FaultType>();

        public readonly AlarmState State = new AlarmState();
        public string ID { get; set; }
        public FaultType FaultType { get; set; }
        public EncoderDevice Source { get; set; }
        public DateTime Time { get; set; }
    }
}

namespace TORTAVIA.NetView.Module.Collection
{
    public class IDNameCollection<T> : List<T>
    {
        public IDNameCollection<TItem> GetItems<TItem>()
        {
            IDNameCollection<TItem> items = new IDNameCollection<TItem>();
            foreach (T item in this)
                if (item is TItem) items.Add((TItem)(object)item);
            return items;
        }
    }
}

namespace TORTAVIA.NetView.Module
{
    public class ModuleContext
    {
        public IPrincipal User { get; set; }
    }

    public class ModuleManager
    {
        public static readonly ModuleManager Instance = new ModuleManager();

        public readonly ModuleContext Context = new ModuleContext();
        public readonly List<Alarm> Alarms = new List<Alarm>();
        public Office RootOffice { get; set; }

        public event EventHandler<EventArgs> Logouted;

        public void Logout()
        {
            if (Logouted != null) Logouted(this, EventArgs.Empty);
        }
    }
}

namespace TORTAVIA.NetView.Utility.Base
{
    public static class ModuleManagerHelper
    {
        /// <summary>机房下（含所有下级机房）的 T 类对象</summary>
        public static IDNameCollection<T> GetItems<T>(Office office)
        {
            IDNameCollection<T> items = office.Items.GetItems<T>();
            foreach (Office child in office.Items.GetItems<Office>())
                items.AddRange(GetItems<T>(child));
            return items;
        }
    }
}

namespace TORTAVIA.NetView.AddIn
{
    public interface ISetting
    {
        Control Control { get; }
        bool InitControl();
        string Title { get; }
        bool SetInformation();
        bool Inited { get; }
    }

    /// <summary>注销时由宿主关闭的视图</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LogoutClosedAttribute : Attribute { }
}

namespace TORTAVIA.NetView.Proxy
{
    public static class AlarmProxy
    {
        /// <summary>向服务器确认告警</summary>
        public static void AffirmAlarm(Alarm alarm)
        {
            alarm.State.Affirmed = true;
            LoggingService.Info("告警已确认：" + alarm.ID);
        }
    }
}

namespace TORTAVIA.NetView.RelatedAlarm.Configuration
{
    public static class RelatedAlarmConfig
    {
        /// <summary>编码器 ID 到与其告警关联的摄像头</summary>
        public static readonly Dictionary<string, List<Camera>> Relations = new Dictionary<string, List<Camera>>();

        public static List<Camera> GetRelatedCameras(Alarm alarm)
        {
            return Relations.ContainsKey(alarm.Source.ID) ? Relations[alarm.Source.ID] : new List<Camera>();
        }
    }
}

namespace TORTAVIA.NetViewSC
{
    /// <summary>客户端的告警列表、实时视频和录像回放；视频是渲染器，这里只显示一个写明内容的窗口</summary>
    public static class ClientService
    {
        public static void ShowAlarmList(Alarm alarm) { Show("告警列表", "告警 " + alarm.ID); }
        public static void ShowCameras(List<Camera> cameras) { Show("关联摄像头", Names(cameras)); }
        public static void PlayLive(List<Camera> cameras) { Show("实时视频", Names(cameras)); }
        public static void PlayBack(List<Camera> cameras, DateTime time) { Show("录像回放", Names(cameras) + " @ " + time.ToString("yyyy-MM-dd HH:mm:ss")); }

        private static string Names(List<Camera> cameras)
        {
            return string.Join(", ", cameras.ConvertAll(delegate(Camera camera) { return camera.Name; }).ToArray());
        }

        private static void Show(string title, string text)
        {
            LoggingService.Info(title + "：" + text);
            Form form = new Form();
            form.Text = title;
            form.Size = new Size(400, 120);
            form.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill });
            form.Show();
        }
    }
}
