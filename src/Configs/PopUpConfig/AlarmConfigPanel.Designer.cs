namespace AlarmPopUpConfig
{
    partial class AlarmConfigPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle gridCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle alarmCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle soundTimeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Alarm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllowPopup = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AllowAutoFade = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsSoundAuto = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SoundTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.ColumnHeadersHeight = 40;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Alarm,
            this.AllowPopup,
            this.AllowAutoFade,
            this.IsSoundAuto,
            this.SoundTime});
            gridCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            gridCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridCellStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            gridCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            gridCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = gridCellStyle;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dataGridView1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 10;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(371, 238);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            // 
            // Alarm
            // 
            alarmCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Alarm.DefaultCellStyle = alarmCellStyle;
            this.Alarm.HeaderText = "        告警类型";
            this.Alarm.Name = "Alarm";
            this.Alarm.ReadOnly = true;
            this.Alarm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Alarm.Width = 235;
            // 
            // AllowPopup
            // 
            this.AllowPopup.HeaderText = "是否弹出窗口";
            this.AllowPopup.Name = "AllowPopup";
            this.AllowPopup.ReadOnly = true;
            this.AllowPopup.Width = 85;
            // 
            // AllowAutoFade
            // 
            this.AllowAutoFade.HeaderText = "是否自动消失";
            this.AllowAutoFade.Name = "AllowAutoFade";
            this.AllowAutoFade.Visible = false;
            this.AllowAutoFade.Width = 50;
            // 
            // IsSoundAuto
            // 
            this.IsSoundAuto.HeaderText = "声音自动停止";
            this.IsSoundAuto.Name = "IsSoundAuto";
            this.IsSoundAuto.Visible = false;
            this.IsSoundAuto.Width = 50;
            // 
            // SoundTime
            // 
            soundTimeCellStyle.Format = "N0";
            soundTimeCellStyle.NullValue = null;
            this.SoundTime.DefaultCellStyle = soundTimeCellStyle;
            this.SoundTime.HeaderText = "声音停止时间(秒)";
            this.SoundTime.Name = "SoundTime";
            this.SoundTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SoundTime.Visible = false;
            this.SoundTime.Width = 72;
            // 
            // AlarmConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Name = "AlarmConfigPanel";
            this.Size = new System.Drawing.Size(371, 238);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Alarm;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AllowPopup;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AllowAutoFade;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSoundAuto;
        private System.Windows.Forms.DataGridViewTextBoxColumn SoundTime;
    }
}
