/*
 * Exposes the alarm pop-up config panel as a settings page. InitControl must run first: it creates
 * the DialogPanel once and sends Reset so the panel loads stored data. Control then returns that
 * panel laid out to fill its host, and SetInformation sends Ok so the panel saves. Title is read
 * from the registered string resources.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TORTAVIA.NetView.AddIn;
using ICSharpCode.Core;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// 告警弹出配置界面
    /// </summary>
    public class PopUpConfigSetting : ISetting, ICommand
    {
        private DialogPanel f_DialogPanel;
        /// <summary>
        /// Guards one-time creation; later InitControl calls keep the existing panel and its
        /// unsaved edits.
        /// </summary>
        private bool m_Inited = false;

        #region ISetting Members

        public Control Control
        {
            get
            {
                // Needs InitControl to have run; before that f_DialogPanel is null and this getter
                // throws NullReferenceException.
                this.f_DialogPanel.Control.Location = new System.Drawing.Point(5, 10);
                this.f_DialogPanel.Control.BackColor = System.Drawing.Color.White;
                this.f_DialogPanel.Control.Dock = DockStyle.Fill;
                return this.f_DialogPanel.Control;
            }
        }

        public bool InitControl()
        {
            if (!m_Inited)
            {
                f_DialogPanel = new DialogPanel();
                // Reset makes the panel load stored data before it is first shown.
                f_DialogPanel.ReceiveDialogMessage(ICSharpCode.SharpDevelop.DialogMessage.Reset);

                m_Inited = true;
            }

            // Once the first call has run this is always true, so callers cannot tell a fresh
            // creation from a repeat.
            return m_Inited;

        }

        public string Title
        {
            get { return ICSharpCode.Core.ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config.Title"); }
        }

        public bool SetInformation()
        {
            // Sends Ok so the panel saves; needs InitControl first, and always returns true
            // because ReceiveDialogMessage does.
            return f_DialogPanel.ReceiveDialogMessage(ICSharpCode.SharpDevelop.DialogMessage.Ok);
        }

        public bool Inited
        {
            get { return m_Inited; }
        }

        #endregion

        #region ICommand Members

        public object Owner
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void Run()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private EventHandler ownerChanged;
        public event EventHandler OwnerChanged
        {
            add
            {
                this.ownerChanged += value;
            }
            remove
            {
                this.ownerChanged -= value;
            }
        }
        #endregion
    }
}
