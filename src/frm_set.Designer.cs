namespace 批量搜索大师
{
    partial class frm_set
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label2 = new System.Windows.Forms.Label();
            this.rbt_s = new System.Windows.Forms.RadioButton();
            this.rbt_a = new System.Windows.Forms.RadioButton();
            this.ck_fw = new System.Windows.Forms.CheckBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.Text = "匹配模式";
            this.rbt_s.AutoSize = true;
            this.rbt_s.Location = new System.Drawing.Point(90, 15);
            this.rbt_s.Name = "rbt_s";
            this.rbt_s.Size = new System.Drawing.Size(47, 16);
            this.rbt_s.Text = "单一";
            this.rbt_a.AutoSize = true;
            this.rbt_a.Location = new System.Drawing.Point(160, 15);
            this.rbt_a.Name = "rbt_a";
            this.rbt_a.Size = new System.Drawing.Size(47, 16);
            this.rbt_a.Text = "全部";
            this.ck_fw.AutoSize = true;
            this.ck_fw.Location = new System.Drawing.Point(14, 48);
            this.ck_fw.Name = "ck_fw";
            this.ck_fw.Size = new System.Drawing.Size(168, 16);
            this.ck_fw.Text = "每次搜索前清除上次的结果";
            this.btn_ok.Location = new System.Drawing.Point(160, 82);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.Text = "确定";
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 117);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbt_s);
            this.Controls.Add(this.rbt_a);
            this.Controls.Add(this.ck_fw);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_set";
            this.ShowInTaskbar = false;
            this.Text = "个人习惯设置";
            this.Load += new System.EventHandler(this.frm_set_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbt_s;
        private System.Windows.Forms.RadioButton rbt_a;
        private System.Windows.Forms.CheckBox ck_fw;
        private System.Windows.Forms.Button btn_ok;
    }
}
