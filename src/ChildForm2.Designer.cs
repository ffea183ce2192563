namespace TianMaoTaoBao_WholePage
{
    partial class ChildForm2
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.cb_Selectiontime = new System.Windows.Forms.ComboBox();
            this.grp_status = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton27 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.radioButton24 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
            this.radioButton14 = new System.Windows.Forms.RadioButton();
            this.radioButton15 = new System.Windows.Forms.RadioButton();
            this.radioButton17 = new System.Windows.Forms.RadioButton();
            this.radioButton18 = new System.Windows.Forms.RadioButton();
            this.radioButton20 = new System.Windows.Forms.RadioButton();
            this.radioButton25 = new System.Windows.Forms.RadioButton();
            this.radioButton26 = new System.Windows.Forms.RadioButton();
            this.label20 = new System.Windows.Forms.Label();
            this.dgv_goods = new System.Windows.Forms.DataGridView();
            this.col_select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grp_status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_goods)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "开始时间";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(80, 11);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(170, 21);
            this.dateTimePicker1.TabIndex = 0;
            this.dateTimePicker1.Value = System.DateTime.Now.AddDays(-30);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(270, 15);
            this.label2.Name = "label2";
            this.label2.Text = "结束时间";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(338, 11);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(170, 21);
            this.dateTimePicker2.TabIndex = 1;
            this.dateTimePicker2.Value = System.DateTime.Now;
            // 
            // cb_Selectiontime
            // 
            this.cb_Selectiontime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Selectiontime.Items.AddRange(new object[] {
            "今天",
            "昨天",
            "近7天",
            "近30天"});
            this.cb_Selectiontime.Location = new System.Drawing.Point(530, 11);
            this.cb_Selectiontime.Name = "cb_Selectiontime";
            this.cb_Selectiontime.Size = new System.Drawing.Size(100, 21);
            this.cb_Selectiontime.TabIndex = 2;
            this.cb_Selectiontime.SelectedIndex = 3;
            // 
            // grp_status
            // 
            this.grp_status.Controls.Add(this.radioButton1);
            this.grp_status.Controls.Add(this.radioButton2);
            this.grp_status.Controls.Add(this.radioButton3);
            this.grp_status.Controls.Add(this.radioButton4);
            this.grp_status.Controls.Add(this.radioButton5);
            this.grp_status.Controls.Add(this.radioButton6);
            this.grp_status.Controls.Add(this.radioButton27);
            this.grp_status.Controls.Add(this.radioButton7);
            this.grp_status.Controls.Add(this.radioButton12);
            this.grp_status.Controls.Add(this.radioButton24);
            this.grp_status.Controls.Add(this.radioButton8);
            this.grp_status.Controls.Add(this.radioButton10);
            this.grp_status.Controls.Add(this.radioButton11);
            this.grp_status.Controls.Add(this.radioButton13);
            this.grp_status.Controls.Add(this.radioButton14);
            this.grp_status.Controls.Add(this.radioButton15);
            this.grp_status.Controls.Add(this.radioButton17);
            this.grp_status.Controls.Add(this.radioButton18);
            this.grp_status.Controls.Add(this.radioButton20);
            this.grp_status.Controls.Add(this.radioButton25);
            this.grp_status.Controls.Add(this.radioButton26);
            this.grp_status.Location = new System.Drawing.Point(12, 42);
            this.grp_status.Name = "grp_status";
            this.grp_status.Size = new System.Drawing.Size(1250, 85);
            this.grp_status.TabIndex = 3;
            this.grp_status.TabStop = false;
            this.grp_status.Text = "订单状态";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(10, 22);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "全部待发货";
            this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(122, 22);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "即将超时";
            this.radioButton2.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(234, 22);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "已超时";
            this.radioButton3.Click += new System.EventHandler(this.radioButton3_Click);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(346, 22);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "同款多单";
            this.radioButton4.Click += new System.EventHandler(this.radioButton4_Click);
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(458, 22);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.TabIndex = 4;
            this.radioButton5.Text = "无备注";
            this.radioButton5.Click += new System.EventHandler(this.radioButton5_Click);
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(570, 22);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.TabIndex = 5;
            this.radioButton6.Text = "有备注";
            this.radioButton6.Click += new System.EventHandler(this.radioButton6_Click);
            // 
            // radioButton27
            // 
            this.radioButton27.AutoSize = true;
            this.radioButton27.Location = new System.Drawing.Point(682, 22);
            this.radioButton27.Name = "radioButton27";
            this.radioButton27.TabIndex = 6;
            this.radioButton27.Text = "有留言";
            this.radioButton27.Click += new System.EventHandler(this.radioButton27_Click);
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point(794, 22);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.TabIndex = 7;
            this.radioButton7.Text = "待发货";
            this.radioButton7.Click += new System.EventHandler(this.radioButton7_Click);
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Location = new System.Drawing.Point(906, 22);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.TabIndex = 8;
            this.radioButton12.Text = "未发货";
            this.radioButton12.Click += new System.EventHandler(this.radioButton12_Click);
            // 
            // radioButton24
            // 
            this.radioButton24.AutoSize = true;
            this.radioButton24.Location = new System.Drawing.Point(1018, 22);
            this.radioButton24.Name = "radioButton24";
            this.radioButton24.TabIndex = 9;
            this.radioButton24.Text = "24小时未发货";
            this.radioButton24.Click += new System.EventHandler(this.radioButton24_Click);
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point(1130, 22);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.TabIndex = 10;
            this.radioButton8.Text = "正品库存不足";
            this.radioButton8.Click += new System.EventHandler(this.radioButton8_Click);
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Location = new System.Drawing.Point(10, 52);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.TabIndex = 11;
            this.radioButton10.Text = "待取件";
            this.radioButton10.Click += new System.EventHandler(this.radioButton10_Click);
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Location = new System.Drawing.Point(122, 52);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.TabIndex = 12;
            this.radioButton11.Text = "待揽件";
            this.radioButton11.Click += new System.EventHandler(this.radioButton11_Click);
            // 
            // radioButton13
            // 
            this.radioButton13.AutoSize = true;
            this.radioButton13.Location = new System.Drawing.Point(234, 52);
            this.radioButton13.Name = "radioButton13";
            this.radioButton13.TabIndex = 13;
            this.radioButton13.Text = "待退款";
            this.radioButton13.Click += new System.EventHandler(this.radioButton13_Click);
            // 
            // radioButton14
            // 
            this.radioButton14.AutoSize = true;
            this.radioButton14.Location = new System.Drawing.Point(346, 52);
            this.radioButton14.Name = "radioButton14";
            this.radioButton14.TabIndex = 14;
            this.radioButton14.Text = "售后中";
            this.radioButton14.Click += new System.EventHandler(this.radioButton14_Click);
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Location = new System.Drawing.Point(458, 52);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.TabIndex = 15;
            this.radioButton15.Text = "异常件";
            this.radioButton15.Click += new System.EventHandler(this.radioButton15_Click);
            // 
            // radioButton17
            // 
            this.radioButton17.AutoSize = true;
            this.radioButton17.Location = new System.Drawing.Point(570, 52);
            this.radioButton17.Name = "radioButton17";
            this.radioButton17.TabIndex = 16;
            this.radioButton17.Text = "运输中";
            this.radioButton17.Click += new System.EventHandler(this.radioButton17_Click);
            // 
            // radioButton18
            // 
            this.radioButton18.AutoSize = true;
            this.radioButton18.Location = new System.Drawing.Point(682, 52);
            this.radioButton18.Name = "radioButton18";
            this.radioButton18.TabIndex = 17;
            this.radioButton18.Text = "已取消";
            this.radioButton18.Click += new System.EventHandler(this.radioButton18_Click);
            // 
            // radioButton20
            // 
            this.radioButton20.AutoSize = true;
            this.radioButton20.Location = new System.Drawing.Point(794, 52);
            this.radioButton20.Name = "radioButton20";
            this.radioButton20.TabIndex = 18;
            this.radioButton20.Text = "已完成";
            this.radioButton20.Click += new System.EventHandler(this.radioButton20_Click);
            // 
            // radioButton25
            // 
            this.radioButton25.AutoSize = true;
            this.radioButton25.Location = new System.Drawing.Point(906, 52);
            this.radioButton25.Name = "radioButton25";
            this.radioButton25.TabIndex = 19;
            this.radioButton25.Text = "已关闭";
            this.radioButton25.Click += new System.EventHandler(this.radioButton25_Click);
            // 
            // radioButton26
            // 
            this.radioButton26.AutoSize = true;
            this.radioButton26.Location = new System.Drawing.Point(1018, 52);
            this.radioButton26.Name = "radioButton26";
            this.radioButton26.TabIndex = 20;
            this.radioButton26.Text = "未知状态";
            this.radioButton26.Click += new System.EventHandler(this.radioButton26_Click);
            this.radioButton1.Checked = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 135);
            this.label20.Name = "label20";
            this.label20.Text = "";
            // 
            // dgv_goods
            // 
            this.dgv_goods.AllowUserToAddRows = false;
            this.dgv_goods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_goods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_select});
            this.dgv_goods.Location = new System.Drawing.Point(12, 175);
            this.dgv_goods.Name = "dgv_goods";
            this.dgv_goods.Size = new System.Drawing.Size(1250, 545);
            this.dgv_goods.TabIndex = 4;
            this.dgv_goods.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_goods_CellContentClick);
            // 
            // col_select
            // 
            this.col_select.HeaderText = "选择";
            this.col_select.Name = "col_select";
            this.col_select.Width = 40;
            // 
            // ChildForm2
            // 
            this.ClientSize = new System.Drawing.Size(1274, 732);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.cb_Selectiontime);
            this.Controls.Add(this.grp_status);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.dgv_goods);
            this.Name = "ChildForm2";
            this.Text = "订单查询";
            this.Load += new System.EventHandler(this.ChildForm2_Load);
            this.grp_status.ResumeLayout(false);
            this.grp_status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_goods)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ComboBox cb_Selectiontime;
        private System.Windows.Forms.GroupBox grp_status;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton27;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.RadioButton radioButton24;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.RadioButton radioButton14;
        private System.Windows.Forms.RadioButton radioButton15;
        private System.Windows.Forms.RadioButton radioButton17;
        private System.Windows.Forms.RadioButton radioButton18;
        private System.Windows.Forms.RadioButton radioButton20;
        private System.Windows.Forms.RadioButton radioButton25;
        private System.Windows.Forms.RadioButton radioButton26;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.DataGridView dgv_goods;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_select;
    }
}
