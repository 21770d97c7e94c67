/*
 * A grid control that edits the alarm popup settings held in
 * AlarmPopupConfigService.ConfigCollection. LoadData rebuilds the grid: a "[All Types]" row first,
 * then one row per OneConfig, with that object stored in the row's Tag. Clicks on checkbox cells
 * toggle values in code, and a click on the first row switches the popup flag of every row.
 * SaveData copies cell values back into the tagged objects and then asks the service to save them.
 * Column headers are reloaded whenever the language changes.
 */
using System;
using System.Text;
using System.Windows.Forms;

using ICSharpCode.Core;

namespace AlarmPopUpConfig
{
    public partial class AlarmConfigPanel : UserControl
    {
        /// <summary>
        /// These indices must follow the column order given to Columns.AddRange in the designer.
        /// </summary>
        const int COL_DESCRIPTION = 0;
        const int COL_DIALOG = 1;
        const int COL_AUTO = 2;
        const int COL_SOUND = 3;
        const int COL_TIME = 4;
      
        #region 构造析构
        public AlarmConfigPanel( )
        {

           
            InitializeComponent();
            InitTextLanguage();
            

            // This subscribes to a static event, so Dispose removes it through UnloadDelegate.
            ResourceService.LanguageChanged += new EventHandler(ResourceService_LanguageChanged);
            this.SizeChanged+= new EventHandler(AlarmConfigPanel_SizeChanged);
        }

        /// <summary>
        /// Runs only once, because the handler removes itself. Example: a width of 371 minus 85 for
        /// the dialog column minus 6 gives a description width of 280.
        /// </summary>
        void AlarmConfigPanel_SizeChanged(object sender, EventArgs e)
        {
            dataGridView1.Columns[COL_DESCRIPTION].Width = this.ClientSize.Width - dataGridView1.Columns[COL_DIALOG].Width-6;
            this.SizeChanged -= new EventHandler(AlarmConfigPanel_SizeChanged);
        }
        void ResourceService_LanguageChanged(object sender, EventArgs e)
        {
           InitTextLanguage();
        }
        void UnloadDelegate()
        {
            ResourceService.LanguageChanged -= new EventHandler(ResourceService_LanguageChanged);
        }
        void InitTextLanguage()
        {
            dataGridView1.Columns[COL_DESCRIPTION].HeaderText = ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config1");

            dataGridView1.Columns[COL_DIALOG].HeaderText = ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config2");
            dataGridView1.Columns[COL_AUTO].HeaderText = ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config3");
            dataGridView1.Columns[COL_SOUND].HeaderText = ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config4");
            dataGridView1.Columns[COL_TIME].HeaderText = ResourceService.GetString("TORTAVIA.NetView.Zxvnms.AlarmPopupConfig.Config5");

          
        }


        #endregion
        #region 数据处理
        internal void SaveData()
        {
            // Grid values must reach the config objects before SaveConfig writes them.
            GetDataFromUI();
            AlarmPopupConfigService.SaveConfig();
        }
        //页面数据放到内存

        void GetDataFromUI()
        {
            if ( dataGridView1.Rows.Count <= 0 ) return;

            OneConfig conf;
            foreach ( DataGridViewRow row in dataGridView1.Rows )
            {
                // The first row has a null Tag, so it is skipped here.
                conf = row.Tag as OneConfig;
                if ( conf != null )
                {
                    conf.IsPopup = Convert.ToBoolean(row.Cells[COL_DIALOG].Value);
                    conf.IsAutoFade = Convert.ToBoolean(row.Cells[COL_AUTO].Value);
                    conf.IsSoundAutoStop = Convert.ToBoolean(row.Cells[COL_SOUND].Value);
                    // The time cell holds text. "30" becomes 30, a null cell becomes 0, and
                    // non-numeric text makes Convert.ToInt32 throw FormatException.
                    conf.SoundAutoStopTime = Convert.ToInt32(row.Cells[COL_TIME].Value);
                }
            }
        }


        internal void LoadData()
        {
            LoggingService.Debug("配置记录条数：" + AlarmPopupConfigService.ConfigCollection.Count);
            RefreshUI( );
        }

        void RefreshUI( )
        {
            // With an empty collection this returns before Rows.Clear, so any rows already in the
            // grid stay.
            if(AlarmPopupConfigService.ConfigCollection.Count<=0) return;
            dataGridView1.Rows.Clear();
            //加一个“所有范围的记录，并且置为非弹出”的记录
            string strAll="";
            // Any language code that contains "en" gets the English label.
            if (ResourceService.Language.Trim().ToLower().Contains("en"))
            {
                strAll = "[All Types]";
            }
            else
            { strAll = "[所有类型]"; }

            DataGridViewRow firstRow = new DataGridViewRow( );
            firstRow.CreateCells(dataGridView1);
            // A null Tag marks the select-all row for GetDataFromUI and DoLinkage.
            firstRow.Tag=null;
            firstRow.Cells[COL_DESCRIPTION].Value= strAll;
            firstRow.Cells[COL_DIALOG].Value=false;
            dataGridView1.Rows.Add(firstRow);

            DataGridViewRow row;
            foreach (OneConfig conf in AlarmPopupConfigService.ConfigCollection)
            {
                row = new DataGridViewRow(  );
                row.CreateCells(dataGridView1);
                row.Tag = conf;
                row.Cells[COL_DESCRIPTION].Value = conf.GetDescription();
                row.Cells[COL_DESCRIPTION].ToolTipText = conf.GetDescription();
                row.Cells[COL_DIALOG].Value = conf.IsPopup;
                row.Cells[COL_AUTO].Value = conf.IsAutoFade;
                // Auto-fade can only be edited while popup is on. The time cell follows the sound
                // auto-stop flag in the same way.
                row.Cells[COL_AUTO].ReadOnly = !conf.IsPopup;

                row.Cells[COL_SOUND].Value = conf.IsSoundAutoStop;
                row.Cells[COL_TIME].Value = conf.SoundAutoStopTime.ToString();
                row.Cells[COL_TIME].ReadOnly = !conf.IsSoundAutoStop;
                dataGridView1.Rows.Add(row);
            }
            dataGridView1.Update();

        }

        #endregion
        #region UI 动作
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Column header clicks arrive with a row index of -1 and are ignored. Only checkbox
            // columns go on to be toggled.
            if ( e.Button == MouseButtons.Right ) return;
            if ( e.RowIndex < 0 || e.ColumnIndex < 0 ) return;
            if ( !dataGridView1.Columns[e.ColumnIndex].CellType.Equals(typeof(DataGridViewCheckBoxCell)) ) return;
            dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;

            ProcessCheckedChange(e.RowIndex, e.ColumnIndex);



        }
        /// <summary>
        /// Sets the popup flag of every config row and locks or unlocks its auto-fade cell to
        /// match.
        /// </summary>
        void DoLinkage(bool checkedFlag)
        {
            foreach ( DataGridViewRow row in dataGridView1.Rows )
            {
                if ( row == null ) break;
                if ( row.Tag == null ) continue; //第一行
                row.Cells[COL_DIALOG].Value = checkedFlag;
                row.Cells[COL_AUTO].ReadOnly = !checkedFlag;

            }
        }

        void ProcessCheckedChange(int rowIndex, int colIndex)
        {
            bool bValue;
            // On row 0, a click in any checkbox column toggles that row's dialog cell. Example:
            // false becomes true, and then every row pops up and its auto-fade cell becomes
            // editable.
            if ( rowIndex == 0 )//全选联动
            {
                bValue = !Convert.ToBoolean(GetCellValue(0, COL_DIALOG));
                SetCellValue(0, COL_DIALOG, bValue);

                DoLinkage(bValue);

                dataGridView1.Invalidate();
                dataGridView1.EndEdit();
                return;
            }
            // Convert.ToBoolean turns null into false, so the first click on an empty cell sets it
            // to true.
            bValue = !Convert.ToBoolean(GetCellValue(rowIndex, colIndex));
            SetCellValue(rowIndex, colIndex, bValue);
            if ( colIndex == COL_DIALOG ) dataGridView1.Rows[rowIndex].Cells[COL_AUTO].ReadOnly = !bValue;
            if ( colIndex == COL_SOUND ) dataGridView1.Rows[rowIndex].Cells[COL_TIME].ReadOnly = !bValue;
            dataGridView1.InvalidateRow(rowIndex); 
            // Commits any open edit so the grid keeps the value set in code.
            dataGridView1.EndEdit();

        }
       
        /// <summary>
        /// These two helpers do not check bounds. Callers pass indices that have already been
        /// checked in the click handler.
        /// </summary>
        object GetCellValue(int rowIndex, int colIndex)
        {
            return dataGridView1.Rows[rowIndex].Cells[colIndex].Value;
        }
        void SetCellValue(int rowIndex, int colIndex, object value)
        {
            dataGridView1.Rows[rowIndex].Cells[colIndex].Value = value;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The language subscription is removed before the components are disposed.
            UnloadDelegate();
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose( disposing );
        }
    }
}
