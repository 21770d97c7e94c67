// 替身：代替 ICSharpCode.SharpDevelop 中本插件用到的对话框面板接口和工作台视图。
using System;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop
{
    public enum DialogMessage { Ok, Cancel, Help, Info, Refresh, Refresh2, Refresh3, Reset }

    public interface IDialogPanel
    {
        object CustomizationObject { get; set; }
        Control Control { get; }
        bool EnableFinish { get; }
        bool ReceiveDialogMessage(DialogMessage message);
        event EventHandler EnableFinishChanged;
    }
}

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>工作台中的视图：宿主显示其 Control，关闭时调用 Dispose</summary>
    public abstract class AbstractViewContent : IDisposable
    {
        public string TitleName { get; set; }
        public abstract Control Control { get; }
        public virtual void Dispose() { Control.Dispose(); }
    }

    public interface IWorkbench
    {
        void ShowView(AbstractViewContent content);
    }

    public static class WorkbenchSingleton
    {
        public static IWorkbench Workbench { get; set; }
    }
}
