#region 引用命名空间
using System;
using System.Windows.Forms;
using System.IO;
#endregion
namespace 批量搜索大师
{
    /// <summary>
    /// 个人习惯设置窗体
    /// </summary>
    public partial class frm_set : System.Windows.Forms.Form
    {
        #region 构造函数
        /// <summary>
        /// 初始化当前实例
        /// </summary>
        public frm_set()
        {
            InitializeComponent();//控件初始化
        }
        #endregion
        #region 窗体加载
        private void frm_set_Load(object sender, EventArgs e)
        {
            try
            {
                // The first field of setting.dll holds six option digits: f_jm, f_sf, f_yx, f_pp,
                // f_fw, f_xz. This window shows f_pp (0 is 单一, any other 全部) and f_fw (1 clears
                // the earlier results before each search).
                StreamReader sr = new StreamReader(Application.StartupPath + "\\setting.dll");
                string str = sr.ReadLine();
                sr.Close();
                if (str.Substring(3, 1) == "0")
                {
                    rbt_s.Checked = true;
                }
                else
                {
                    rbt_a.Checked = true;
                }
                ck_fw.Checked = str.Substring(4, 1) == "1";
            }
            catch { }
        }
        #endregion
        #region 确定
        /// <summary>
        /// 只改写第4、5位选项,其余选项与12个范围保持不变;下次启动时生效
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                StreamReader sr = new StreamReader(Application.StartupPath + "\\setting.dll");
                string str = sr.ReadLine();
                sr.Close();
                StreamWriter sw = new StreamWriter(Application.StartupPath + "\\setting.dll", false);
                sw.WriteLine(str.Substring(0, 3) + (rbt_s.Checked ? "0" : "1") + (ck_fw.Checked ? "1" : "0") + str.Substring(5));
                sw.Close();
            }
            catch { }
            this.Close();
        }
        #endregion
    }
}
