/*
 * Shows a PUPrincipalPanel as a workbench view and writes the PU principal config back to disk
 * when the view is disposed.
 */
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using TORTAVIA.NetView.AddIn;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// PU责任人视图
    /// </summary>
    [LogoutClosed]
    class PUPrincipalViewContent : AbstractViewContent
    {
        /// <summary>
        /// One panel per view; Control returns this same instance every time.
        /// </summary>
        private PUPrincipalPanel control = new PUPrincipalPanel();

        /// <summary>
        /// 构造函数
        /// </summary>
        internal PUPrincipalViewContent()
        {
            this.TitleName = "PU负责人配置";
        }

        /// <summary>
        /// 获取视图控件
        /// </summary>
        public override Control Control
        {
            get
            {
                return control;
            }
        }

        /// <summary>
        /// 释放视图
        /// </summary>
        public override void Dispose()
        {
            // Saved before base.Dispose, so changes held by PUPrincipalService are written
            // whenever the view closes.
            PUPrincipalService.SaveConfig();

            base.Dispose();
        }
    }
}
