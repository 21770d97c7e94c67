/*
 * A dialog edits the two contact people and phone numbers kept for one encoder in the static list
 * that PUPrincipalService shares. The constructor looks up the encoder's entry by ID and fills the
 * four text boxes. The OK handler looks the entry up again, adds a new one if there is none, and
 * copies the boxes into it. Edits stay in memory until PUPrincipalService.SaveConfig is called.
 * Cancel has no handler, so it leaves the list unchanged.
 */
using System;
using System.Windows.Forms;
using TORTAVIA.NetView.Module.Entity;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// 编辑一个PU的负责人和联系方式
    /// </summary>
    class ConfigForm : Form
    {
        private string encoderID;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox principal1TextBox;
        private TextBox phoneNO1TextBox;
        private TextBox principal2TextBox;
        private TextBox phoneNO2TextBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// 设计器代码
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.principal1TextBox = new System.Windows.Forms.TextBox();
            this.phoneNO1TextBox = new System.Windows.Forms.TextBox();
            this.principal2TextBox = new System.Windows.Forms.TextBox();
            this.phoneNO2TextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "第一负责人";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "第一联系方式";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Size = new System.Drawing.Size(80, 20);
            this.label3.Text = "第二负责人";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 105);
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.Text = "第二联系方式";
            // 
            // principal1TextBox
            // 
            this.principal1TextBox.Location = new System.Drawing.Point(100, 12);
            this.principal1TextBox.Name = "principal1TextBox";
            this.principal1TextBox.Size = new System.Drawing.Size(180, 21);
            this.principal1TextBox.TabIndex = 0;
            // 
            // phoneNO1TextBox
            // 
            this.phoneNO1TextBox.Location = new System.Drawing.Point(100, 42);
            this.phoneNO1TextBox.Name = "phoneNO1TextBox";
            this.phoneNO1TextBox.Size = new System.Drawing.Size(180, 21);
            this.phoneNO1TextBox.TabIndex = 1;
            // 
            // principal2TextBox
            // 
            this.principal2TextBox.Location = new System.Drawing.Point(100, 72);
            this.principal2TextBox.Name = "principal2TextBox";
            this.principal2TextBox.Size = new System.Drawing.Size(180, 21);
            this.principal2TextBox.TabIndex = 2;
            // 
            // phoneNO2TextBox
            // 
            this.phoneNO2TextBox.Location = new System.Drawing.Point(100, 102);
            this.phoneNO2TextBox.Name = "phoneNO2TextBox";
            this.phoneNO2TextBox.Size = new System.Drawing.Size(180, 21);
            this.phoneNO2TextBox.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(124, 140);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "确定";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(205, 140);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "取消";
            // 
            // ConfigForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(294, 175);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label1, this.label2, this.label3, this.label4,
            this.principal1TextBox, this.phoneNO1TextBox, this.principal2TextBox, this.phoneNO2TextBox,
            this.okButton, this.cancelButton});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PU负责人";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Chains to the ID constructor first, so the designer title set there is then extended
        /// with the device name, e.g. "PU负责人 - " followed by the name.
        /// </summary>
        public ConfigForm(EncoderDevice device)
            : this(device.ID)
        {
            this.Text = "PU负责人 - " + device.Name;
        }

        public ConfigForm(string encoderID)
        {
            InitializeComponent();

            this.encoderID = encoderID;
            // A null result means no entry exists yet, and all four boxes stay empty.
            OnePUPrincipal one = PUPrincipalService.GetInstance(encoderID);
            if (one != null)
            {
                principal1TextBox.Text = one.Principal1;
                phoneNO1TextBox.Text = one.PhoneNO1;
                principal2TextBox.Text = one.Principal2;
                phoneNO2TextBox.Text = one.PhoneNO2;
            }
        }

        /// <summary>
        /// 确定：没有配置时新建，写入负责人服务
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Looks the entry up at click time rather than keeping the constructor's result, so an
            // entry added for this ID in the meantime is reused instead of duplicated.
            OnePUPrincipal one = PUPrincipalService.GetInstance(encoderID);
            if (one == null)
            {
                one = new OnePUPrincipal(encoderID);
                PUPrincipalService.Collection.Add(one);
            }
            one.Principal1 = principal1TextBox.Text;
            one.PhoneNO1 = phoneNO1TextBox.Text;
            one.Principal2 = principal2TextBox.Text;
            one.PhoneNO2 = phoneNO2TextBox.Text;

            // Setting DialogResult on a modal form closes it and returns OK to the ShowDialog
            // caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
