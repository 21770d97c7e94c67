/*
 * Wraps one AlarmConfigPanel as a dialog panel: the host reaches the panel through Control and
 * drives it with dialog messages. Ok makes the panel save its data, Reset makes it reload, and
 * every other message is accepted with no action. CustomizationObject ignores writes and always
 * reads null, and EnableFinish is fixed at true.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// 对话框面板
    /// </summary>
    class DialogPanel : IDialogPanel
    {
        /// <summary>
        /// Created with the wrapper, so Control hands out this same instance every time, and
        /// SaveData and LoadData act on what the user sees.
        /// </summary>
        private AlarmConfigPanel panel = new AlarmConfigPanel();

        public DialogPanel()
        {
            LoggingService.Debug("Load config panel now.");
        }

        #region IDialogPanel Members

        public object CustomizationObject
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        public Control Control
        {
            get
            {
                return panel;
            }
        }

        public bool EnableFinish
        {
            get
            {
                return true;
            }
        }

        public bool ReceiveDialogMessage(DialogMessage message)
        {
            switch (message)
            {
                case DialogMessage.Cancel:

                    break;
                case DialogMessage.Help:

                    break;
                case DialogMessage.Info:

                    break;
                case DialogMessage.Ok:
                    // Ok is the only message that writes the panel's edits back.
                    panel.SaveData();
                    break;
                case DialogMessage.Refresh:

                    break;
                case DialogMessage.Refresh2:

                    break;
                case DialogMessage.Refresh3:

                    break;
                case DialogMessage.Reset:
                    // Reset reloads stored data into the panel; PopUpConfigSetting sends it right
                    // after construction to fill the panel.
                    panel.LoadData();
                    break;
                default:
                    break;
            }
            // Every message returns true, so PopUpConfigSetting.SetInformation, which passes this
            // result on, never reports a failure.
            return true;
        }

        private EventHandler enableFinishChanged;
        public event EventHandler EnableFinishChanged
        {
            add
            {
                this.enableFinishChanged += value;
            }
            remove
            {
                this.enableFinishChanged -= value;
            }
        }

        #endregion
    }
}
