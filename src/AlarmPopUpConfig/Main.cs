/*
 * Hooks the alarm pop-up feature into the host at login and supplies the menu commands and
 * conditions used by the pop-up form. The login command loads the pop-up config (seeding one entry
 * per fault type when nothing was loaded), loads the PU principal config, registers resources, and
 * pushes unacknowledged alarms into the shared AlarmPopupForm for users outside the Administrator
 * role. It then subscribes to logout, where the form instance is disposed and the handler removed.
 * Each menu command climbs the Parent chain from its Owner to the enclosing AlarmPopupForm and
 * calls one of its handlers, doing nothing if none is found. The evaluators test a ListView's item
 * or selection count, or whether the form's selected alarm has a camera.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module;
using TORTAVIA.NetView.Module.Entity;
using TORTAVIA.NetView.Module.Collection;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using TORTAVIA.NetView.Proxy;
using TORTAVIA.NetView.RelatedAlarm.Configuration;
using TORTAVIA.NetViewSC;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// 登录后，加载配置文件，初始化告警类型配置中的监视和确认标志
    /// </summary>
    class OnLoginLoadConfig : AbstractCommand
    {
        /// <summary>
        /// Resources are registered before LoadUnConfirmedAlarms, so they exist before the pop-up
        /// form receives its first alarm.
        /// </summary>
        public override void Run()
        {
            LoadAlarmPopupConfigration();

            LoadPUPrincipal();

            RegisterResources();

            LoadUnConfirmedAlarms();

            // Subscribed after all loading; the handler removes itself, so each Run/logout pair
            // leaves no handler behind.
            ModuleManager.Instance.Logouted += new EventHandler<EventArgs>(Instance_Logouted);
        }

        private void Instance_Logouted(object sender, EventArgs e)
        {
            // Releases the shared pop-up form at logout.
            AlarmPopupForm.DisposeInstance();

            // A new delegate with the same target and method compares equal to the one added in
            // Run, so this removes that subscription.
            ModuleManager.Instance.Logouted -= new EventHandler<EventArgs>(Instance_Logouted);
        }

        /// <summary>
        /// 当前用户是否为Administrator角色
        /// </summary>
        /// <returns></returns>
        private bool IsAdministrator()
        {
            return ModuleManager.Instance.Context.User.IsInRole("Administrator");
        }

        /// <summary>
        /// 登录时，加载未确认的告警，如果当前用户不是Administrator角色的话
        /// </summary>
        private void LoadUnConfirmedAlarms()
        {
            // Users in the Administrator role get no pop-ups at login.
            if (IsAdministrator())   // 是Administrator角色
                return;

            // 构造未确认的告警集合
            IList<Alarm> unconfirmedAlarms = new List<Alarm>();
            // Example: five alarms of which two have Affirmed false give a logged count of 2 and
            // two RaiseNewAlarm calls below.
            foreach (Alarm alarm in ModuleManager.Instance.Alarms)
            {
                if (!alarm.State.Affirmed)
                    unconfirmedAlarms.Add(alarm);
            }
            LoggingService.Debug("登录时未确认的告警数目：" + unconfirmedAlarms.Count.ToString());

            // 添加告警弹出显示
            if (unconfirmedAlarms.Count > 0)
            {
                foreach (Alarm item in unconfirmedAlarms)
                {
                    AlarmPopupForm.Instance.RaiseNewAlarm(item);
                }
            }
        }

        /// <summary>
        /// 注册图片、字符串资源
        /// </summary>
        private void RegisterResources()
        {
            ResourceService.RegisterImages("AlarmPopUpConfig.BitmapResources", typeof(OnLoginLoadConfig).Assembly);
            ResourceService.RegisterStrings("AlarmPopUpConfig.StringResources", typeof(OnLoginLoadConfig).Assembly);
        }

        /// <summary>
        /// 加载告警弹出配置
        /// </summary>
        private void LoadAlarmPopupConfigration()
        {
            LoggingService.Debug("正从磁盘加载告警弹出配置...");

            // LoadConfig fills ConfigCollection; the count check below relies on it having run
            // first.
            AlarmPopupConfigService.LoadConfig();

            /*** 没有，新建，第一次，添加告警类型 ***/
            if (AlarmPopupConfigService.ConfigCollection.Count <= 0)
            {
                // Seeding happens only when the loaded collection is empty; if it holds any entry,
                // fault types missing from it are not added here.
                foreach (FaultType fault in Alarm.Faults)
                {
                    AddOneAlarmType(fault);
                }
            }
        }

        /// <summary>
        /// 加载PU信息
        /// </summary>
        private void LoadPUPrincipal()
        {
            LoggingService.Debug("启动时，从磁盘加载PU负责人信息...");

            PUPrincipalService.LoadConfig();
        }

        /// <summary>
        /// 给配置集合中添加一个告警类型
        /// </summary>
        /// <param name="fault"></param>
        private void AddOneAlarmType(FaultType fault)
        {
            // Null fault types are skipped, so the seeded collection can hold fewer entries than
            // Alarm.Faults.
            if (fault == null)
                return;

            OneConfig config = new OneConfig(fault);
            // Entries are only added in memory here; nothing in this method writes them to disk.
            AlarmPopupConfigService.ConfigCollection.Add(config);
        }

    }


    /// <summary>
    /// 主菜单：打开PU负责人配置视图
    /// </summary>
    class ShowPUPrincipalViewCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            WorkbenchSingleton.Workbench.ShowView(new PUPrincipalViewContent());
        }
    }

    class ListViewNotEmptyEvaluator : IConditionEvaluator
    {
        #region IConditionEvaluator Members

        public bool IsValid(object caller, Condition condition)
        {
            // A caller that is not a ListView makes the condition false.
            ListView itemsView = caller as ListView;
            return itemsView != null && itemsView.Items.Count > 0;
        }

        #endregion
    }

    class ListViewSelectedNotNull : IConditionEvaluator
    {
        #region IConditionEvaluator Members

        public bool IsValid(object caller, Condition condition)
        {
            ListView itemsView = caller as ListView;
            // True only while at least one item is selected.
            return itemsView != null && itemsView.SelectedItems.Count > 0;
        }

        #endregion
    }

    class SelectedItemHasCamerasEvaluator : IConditionEvaluator
    {
        #region IConditionEvaluator Members

        public bool IsValid(object caller, Condition condition)
        {
            // Climbs from the caller through its Parent chain to the first AlarmPopupForm; a
            // non-control caller or a chain with no form makes the condition false.
            AlarmPopupForm form = null;
            Control ctrl = caller as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            form = ctrl as AlarmPopupForm;

            return form != null && form.IsSelectedAlarmHasCamera();
        }
        #endregion
    }


    class ConfirmAllCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Owner is the control the menu was opened from; the loop climbs its Parent chain to
            // the nearest AlarmPopupForm, ending at null if there is none.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            // With no enclosing form the command does nothing.
            if (form != null)
                form.全部确认ToolStripMenuItem_Click();
        }
    }

    class SearchRecordCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Same ancestor search as ConfirmAllCommand, then the form's own handler.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            if (form != null)
                form.查看告警录像ToolStripMenuItem_Click();
        }
    }


    class GotoAlarmListCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Same ancestor search; no form means no action.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            if(form!=null)
               form.转到告警列表ToolStripMenuItem_Click();
        }
    }

    class ConfirmOneCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Same ancestor search; no form means no action.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            if (form != null)
                form.告警确认ToolStripMenuItem_Click();
        }

    }

    class ViewDetailCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Same ancestor search; no form means no action.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            if (form != null)
                form.查看详细信息ToolStripMenuItem_Click();
        }
    }

    class ViewRelatedCameraCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Same ancestor search; no form means no action.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            if (form != null)
                form.查看关联摄像头ToolStripMenuItem_Click();
        }
    }

    class ViewPlayCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Same ancestor search; no form means no action.
            Control ctrl = Owner as Control;
            while (ctrl != null && !(ctrl is AlarmPopupForm))
            {
                ctrl = ctrl.Parent;
            }
            AlarmPopupForm form = ctrl as AlarmPopupForm;

            if (form != null)
                form.查看实时视频ToolStripMenuItem_Click();
        }
    }
}
