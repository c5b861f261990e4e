/*
 * Main window of a batch file-name search. Up to twelve folder slots (fw_1 to fw_12) are filled by
 * the browse buttons or loaded from the first line of setting.dll at load, and that line is
 * written back when the form closes. Start posts Search to the UI thread through a short-lived
 * background thread; Search splits the keyword box on ge, gathers files from every filled slot
 * through ListFiles, and adds each path whose file name contains a keyword to listView1, skipping
 * paths already listed. Checked rows can then be copied or moved to a chosen folder, dropped from
 * the list, or opened. A search runs only while rank is nonzero, and option digits read at load
 * set the default search mode and whether Start clears old results; load also checks two marker
 * files and can close the application.
 */
#region 引用命名空间
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
#endregion
namespace 批量搜索大师
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class frm_main : System.Windows.Forms.Form
    {
        #region win32声明
        /// <summary>
        /// PROCESSENTRY32
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PROCESSENTRY32
        {
            private int dwSize;
            private int cntUsage;
            private int th32ProcessID;
            private uint th32DefaultHeapID;
            private Int32 th32ModuleID;
            private int cntThreads;
            private int th32ParentProcessID;
            private int pcPriClassBase;
            private int dwFlags;
            private string szExeFile;
        }
        /// <summary>
        /// Toolhelp process walk: Process32First starts the walk over a snapshot, Process32Next
        /// advances it until it returns false, and the snapshot handle goes back through
        /// CloseHandle.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern IntPtr CreateToolhelp32SnapShot(int dwFlags, int th32ProcessID);
        [DllImport("Kernel32.dll")]
        public static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);
        [DllImport("Kernel32.dll")]
        public static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);
        [DllImport("Kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        [DllImport("Kernel32.dll")]
        public static extern int GetCurrentProcessId();
        [DllImport("Kernel32.dll")]
        public static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("Psapi.dll")]
        public static extern IntPtr GetModuleFileNameEx(IntPtr hProcess, IntPtr hModule, ref string lpFilename, int nSize);
        /// <summary>
        /// Mirrors a token privilege list holding one entry: Count, then an 8-byte LUID and its
        /// attribute flags. Pack = 1 keeps the 4 + 8 + 4 = 16 bytes contiguous with no padding
        /// before Luid.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GetCurrentProcess();
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
        /// <summary>
        /// With a length of 0 and null pointers for the previous state, the call does not report
        /// the privilege state it replaced.
        /// </summary>
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool ExitWindowsEx(int DoFlag, int rea);
        [DllImport("Kernel32.dll")]
        public static extern uint GetWindowsDirectory(ref string lpBuffer, uint uSize);
        /// <summary>
        /// The two TOKEN_ rights are ORed into one access mask in btn_start_Click: 0x20 | 0x08 =
        /// 0x28.
        /// </summary>
        internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
        internal const int TOKEN_QUERY = 0x00000008;
        internal const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        /// <summary>
        /// ExitWindowsEx option flags; each is a separate bit, so a force flag can be ORed onto one
        /// of the action values.
        /// </summary>
        internal const int EWX_LOGOFF = 0x00000000;
        internal const int EWX_SHUTDOWN = 0x00000001;
        internal const int EWX_REBOOT = 0x00000002;
        internal const int EWX_FORCE = 0x00000004;
        internal const int EWX_POWEROFF = 0x00000008;
        internal const int EWX_FORCEIFHUNG = 0x00000010;
        #region 文件结构体
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// OnMouseDown sends WM_SYSCOMMAND with SC_MOVE + HTCAPTION, that is 0xF010 + 2 = 0xF012.
        /// </summary>
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_MOVE = 0xF010;
        const int HTCAPTION = 0x0002;
        const int WM_NCHITTEST = 0x0084;
        const int HTCLIENT = 0x0001;
        const int SC_MAXIMIZE = 0xF030;
        const int SC_MINIMIZE = 0xF020;
        const int WM_LBUTTONDOWN = 0x0201; //按下鼠标左键
        const int WM_RBUTTONDOWN = 0x0204; //按下鼠标右键
        const int WM_MOUSEMOVE = 0x0200; //鼠标移动

        [DllImport("winmm", CharSet = CharSet.Ansi)]
        public static extern bool PlaySound(string szSound, IntPtr hMod, int i);
        /// <summary>
        /// Each native time stamp and the file size are split into a pair of 32-bit ints; ToLong
        /// can join such a high and low pair into one 64-bit value. The two names are fixed inline
        /// buffers of 260 and 14 characters, marshalled by ByValTStr under CharSet.Auto.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto), BestFitMapping(false)]
        private struct WIN32_FIND_DATA
        {
            public int dwFileAttributes;
            public int ftCreationTime_dwLowDateTime;
            public int ftCreationTime_dwHighDateTime;
            public int ftLastAccessTime_dwLowDateTime;
            public int ftLastAccessTime_dwHighDateTime;
            public int ftLastWriteTime_dwLowDateTime;
            public int ftLastWriteTime_dwHighDateTime;
            public int nFileSizeHigh;
            public int nFileSizeLow;
            public int dwReserved0;
            public int dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        /// <summary>
        /// A handle from FindFirstFile is advanced with FindNextFile until it returns false and
        /// released with FindClose. SetLastError lets Marshal.GetLastWin32Error report why a call
        /// failed, a code WinIOError can turn into an exception.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr FindFirstFile(string pFileName, ref WIN32_FIND_DATA pFindFileData);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool FindNextFile(IntPtr hndFindFile, ref WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FindClose(IntPtr hndFindFile);
        #endregion


        #endregion
        #region 变量声明
        /// <summary>
        /// Separators for the keyword box: full-width comma, ideographic full stop, full-width
        /// semicolon, slash, ASCII comma, full stop, semicolon and space. Because '.' is among
        /// them, typing report.doc yields the two keywords report and doc.
        /// </summary>
        private char[] ge = new char[] { '，', '。', '；', '/', ',', '.', ';', ' ' };
        private IntPtr handle = IntPtr.Zero;
        /// <summary>
        /// Twelve folder slots; null marks an empty slot. Search walks them in order 1 to 12, and
        /// FormClosing writes them back as the twelve fields after the option digits.
        /// </summary>
        private string fw_1=null;
        private string fw_2=null;
        private string fw_3=null;
        private string fw_4=null;
        private string fw_5=null;
        private string fw_6=null;
        private string fw_7=null;
        private string fw_8=null;
        private string fw_9=null;
        private string fw_10=null;
        private string fw_11=null;
        private string fw_12=null;
        /// <summary>
        /// Target folder for copy and cut; null or empty makes 复制到 stop with a prompt. Set by
        /// btn_mub_Click and cleared when check_mub is unticked.
        /// </summary>
        private string copy;
        /// <summary>
        /// Raised when a slot is given a folder, up to 12, and lowered when a filled slot is
        /// unticked, never below 0; btn_start_Click refuses to search while it is 0.
        /// </summary>
        private Int32 rank = 0;
        /// <summary>
        /// Count of checked rows, rebuilt from zero each time 查看已选项数 runs.
        /// </summary>
        private int secount = 0;
        /// <summary>
        /// Option digits read at load from the first six characters of the settings line, in the
        /// order f_jm, f_sf, f_yx, f_pp, f_fw, f_xz. f_pp 0 makes rbt_s the default mode and any
        /// other value rbt_a; f_fw 1 makes Start clear earlier results.
        /// </summary>
        private int f_jm;
        private int f_sf;
        private int f_yx;
        private int f_pp;
        private int f_fw;
        private int f_xz = 0;

        #endregion
        #region 构造函数
        /// <summary>
        /// 初始化当前实例
        /// </summary>
        public frm_main()
        {
            InitializeComponent();//控件初始化            
        }
        #endregion
        #region 开始与停止
        /// <summary>
        /// 搜索开始钮
        /// </summary>
       private void btn_start_Click(object sender, System.EventArgs e)
        {
            // With f_fw 1 each search starts from an empty list; otherwise new matches are
            // appended, Search skips paths already listed, and label_zd reports only the ones
            // added.
            if (f_fw == 1)
            {
                try
                {
                    listView1.Items.Clear();
                    label_zd.Text = "";
                    label_zj.Text = "";
                    label_xz.Text = "";
                }
                catch { }
                prgBar.Value = 0;
                this.txt_key.Focus();
            }
            // Reset in every case, before either early return below.
            prgBar.Value = 0;
            // While rank is 0 the search is refused with a prompt and no thread starts.
            if (rank == 0)
            {
                MessageBox.Show("请设定搜索范围",  "您好"); 
                return;
            }
            // An empty keyword box returns silently. Text made only of separators passes this
            // test; Search then gets no keywords, adds nothing and leaves the bar at 0.
            if (txt_key.Text == "")
            {
                return;
            }
            #region //权限申明
            ///权限申明
            TokPriv1Luid tp;
            // This enables the shutdown privilege on this process's token, then closes the token.
            // None of the API return values is checked, so a failure continues silently into the
            // search.
            IntPtr hproc = GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
            tp.Count = 1;
            tp.Luid = 0;
            tp.Attr = SE_PRIVILEGE_ENABLED;
            LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
            AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            CloseHandle(htok);
            #endregion
            /*********************************************************************************************************
             * 线程
            *********************************************************************************************************/
            Thread th = new Thread(new ThreadStart(ThreadFun));//实例化线程
            // The thread only posts Search back to the UI thread (see ThreadFun), so it ends
            // almost at once; being a background thread, it cannot keep the process alive after
            // the form closes.
            th.Priority = ThreadPriority.Lowest;
            th.IsBackground = true;
            th.Start();            
        }
        /// <summary>
        /// 搜索停止钮
        /// </summary>
        private void btn_stop_Click(object sender, System.EventArgs e)
        {
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
        }
        #endregion
        #region 复位键
        /// <summary>
        /// 复位,以实现清除当前结果,以便下一次搜索
        /// </summary>
        private void btn_reset_Click(object sender, System.EventArgs e)
        {
            // Clears the results and the three count labels; the folder slots, their tick boxes
            // and the copy target are kept.
            try
            {
                listView1.Items.Clear();
                label_zd.Text = "";
                label_zj.Text = "";
                label_xz.Text = "";
            }
            catch { }
            prgBar.Value = 0;
            this.txt_key.Focus();
        }
        #endregion
        #region 拖动窗体
        /// <summary>
        /// Releasing mouse capture and then sending WM_SYSCOMMAND with 0xF012 makes Windows run its
        /// move loop as if the title bar were being dragged, so pressing on the form itself, not on
        /// a child control, drags the window.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            base.OnMouseDown(e);
        }
        #endregion
        #region 取消全选
        /// <summary>
        /// Unticks every row; 取消全选ToolStripMenuItem_Click does the same from the context menu.
        /// </summary>
        private void btn_cancel_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                listView1.Items[i].Checked = false;
            }
        }
        #endregion
        #region 右键菜单
        /// <summary>
        /// Shows the about text; which button is pressed is not read.
        /// </summary>
        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("作者:张三 http://www.batchsearch.example \n 电话 000 0000 000 长途请加拔 0", "《批量搜索大师》V3.1", MessageBoxButtons.OKCancel);
        }

        /// <summary>
        /// Process.Start with a web address hands it to the default handler; any failure is
        /// swallowed.
        /// </summary>
        private void 访问ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.batchsearch.example");//默认Ie打开
            }
            catch { }
        }

        private void 如何购买ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("您可以通过中国共享软件注册中心或软行天下进行购买,也可以直接与作者联系\n终端零售价每套:中国 30￥ 其它国家和地区 30＄", "您好", MessageBoxButtons.OKCancel);
        }
        /// <summary>
        /// Opens the same address as 访问, the same way.
        /// </summary>
        private void 帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.batchsearch.example");//默认Ie打开
            }
            catch { }
        }

        #endregion
        #region 窗体大小改变
        /// <summary>
        /// Keeps the list 60 pixels shorter and 350 narrower than the form and groupBox5 470
        /// shorter: an 800 x 600 form gives a 450 x 540 list and a groupBox5 130 high.
        /// </summary>
        private void frm_main_SizeChanged(object sender, EventArgs e)
        {
            listView1.Height = this.Height - 60;
            listView1.Width = this.Width - 350;
            groupBox5.Height = this.Height - 470;
        }
        #endregion
        #region 查看已有选中项
        private void 查看已选项数ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Counting restarts at 0, so repeated clicks do not add up.
            secount = 0;
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].Checked)
                {
                    secount++;
                }
            }
            // Only the label changes; the checks themselves are untouched.
            label_xz.Text = "已选择 " + secount.ToString()+ " 个文件";
        }
        #endregion
        #region 全选
        /// <summary>
        /// Ticks every row; 全部选中ToolStripMenuItem_Click does the same from the context menu.
        /// </summary>
        private void btn_select_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                listView1.Items[i].Checked = true;
            }
        }

        private void 全部选中ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                listView1.Items[i].Checked = true;
            }
        }
        #endregion
        #region 取消全选
        private void 取消全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                listView1.Items[i].Checked = false;
            }
        }
        #endregion
        #region 尝试打开文件
        /// <summary>
        /// Opens the first selected row's path with the program the shell associates with it. With
        /// no selection SelectedItems[0] throws, and that message, like any failure to start, is
        /// shown in a box.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Process.Start(listView1.SelectedItems[0].Text);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "您好");
            }
        }
        #endregion
        #region 复制功能

        private void check_mub_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking clears the target, so 复制到 refuses until a folder is chosen again; ticking
            // the box by hand restores nothing.
            if (!check_mub.Checked)
            {
                copy = null;
                this.txt_mub.Text = "";
            }
        }
         private void btn_mub_Click(object sender, System.EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder becomes both the visible text and copy. Ticking check_mub
                // raises CheckedChanged, which acts only on unticking, so copy keeps the new path.
                this.txt_mub.Text = copy = folderBrowserDialog1.SelectedPath;
                this.check_mub.Checked = true;
            }
        }

        /// <summary>
        /// Copies each checked row's file into copy under its own file name; called with btn_clip
        /// as sender it also deletes the source. Rows stay in the list either way, and per-file
        /// failures are gathered into one message at the end. Errors outside the per-file try are
        /// swallowed by the outer catch.
        /// </summary>
        private void 复制到ToolStripMenuItem_Click(object sender, EventArgs e)
        {           
             try
            {
                // Checked before anything is copied, so nothing happens without a target.
                if (copy == null || copy == "")
                {
                     MessageBox.Show("请选择目标", "您好");
                    return;
                }

                if(listView1.Items.Count==0)
                {
                   MessageBox.Show("当前没有要操作的文件", "您好");
                    return; 
                }
                // Collects one line per failed file, so a batch of twenty with two failures still
                // copies the other eighteen and then shows two lines.
                string err = "";
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    if (listView1.Items[i].Checked)
                    {
                        // DirectoryInfo is used only for Name, the last path segment: for
                        // D:\docs\a.txt it gives a.txt, so m becomes copy + \a.txt.
                        DirectoryInfo di = new DirectoryInfo(listView1.Items[i].SubItems[0].Text);

                        string m = copy +"\\"+di.Name ;
                        // Overwrite is false, so a file of the same name in the target is kept.
                        // A file that fails is named in the message at the end and the loop goes
                        // on. 剪切到 deletes an original only after its copy succeeded.
                        try
                        {
                            File.Copy(listView1.Items[i].SubItems[0].Text, m, false);
                            // This test works because btn_clip_Click forwards its own sender; when
                            // the menu item is the sender, nothing is deleted.
                            if (sender == btn_clip)
                            {
                                File.Delete(listView1.Items[i].SubItems[0].Text);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            err += ex.Message + "\n";
                        }
                    }
                }
                if (err != "")
                {
                    MessageBox.Show(err, "您好");
                }
            }
             catch { }
        }
        /// <summary>
        /// 剪切到:与复制到相同,复制后删除原文件
        /// </summary>
        private void btn_clip_Click(object sender, EventArgs e)
        {
            复制到ToolStripMenuItem_Click(sender, e);
        }
        #endregion
        #region 删除选中项
        /// <summary>
        /// 从结果列表中删除选中的项,磁盘上的文件不动
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Walks backwards so RemoveAt shifts only rows already visited: with rows 0 to 3 and
            // rows 1 and 2 checked, removing 2 and then 1 leaves rows 0 and 3. A forward walk
            // would skip the row that slides into a removed index.
            for (int i = listView1.Items.Count - 1; i >= 0; i--)
            {
                if (listView1.Items[i].Checked)
                {
                    listView1.Items.RemoveAt(i);
                }
            }
        }
        #endregion
        #region 线程内容（搜索）
        /// <summary>
        /// 线程内部函数
        /// </summary>
        private void ThreadFun()
        {
 
                #region //主要内容
                ///搜索
                System.Windows.Forms.MethodInvoker Myinvoke = new System.Windows.Forms.MethodInvoker(this.Search);//声明委托变量，将事件方法赋值给委托
                // BeginInvoke queues Search on the thread that owns the form and returns at once,
                // so Search reads txt_key and fills listView1 on the UI thread; this worker ends
                // right after posting.
                this.BeginInvoke(Myinvoke); //委托接管线程
                #endregion
        }
        /// <summary>
        /// 搜索:在各个范围内找出文件名含有关键字的文件,以完整路径列出
        /// </summary>
        private void Search()
        {
            // Keeps duplicate keywords and their order; RemoveEmptyEntries drops the gaps between
            // adjacent separators, so a,,b gives a and b.
            string[] keys = txt_key.Text.Split(ge, StringSplitOptions.RemoveEmptyEntries);
            // 全部 lists the subfolders too, 单一 only the top folders, in slot order.
            List<string> files = new List<string>();
            foreach (string fw in new string[] { fw_1, fw_2, fw_3, fw_4, fw_5, fw_6, fw_7, fw_8, fw_9, fw_10, fw_11, fw_12 })
            {
                // A null slot is skipped; a slot whose folder is gone or unreadable adds nothing,
                // through ListFiles' catch.
                if (fw != null)
                {
                    ListFiles(fw, rbt_a.Checked, files);
                }
            }
            // Seeded with the paths already shown, so a file is added once even when several
            // keywords match it or overlapping slots, such as a folder and its subfolder under 全部,
            // list it twice.
            HashSet<string> listed = new HashSet<string>();
            foreach (ListViewItem item in listView1.Items)
            {
                listed.Add(item.Text);
            }
            // Taken before adding, so label_zd shows only this run's additions.
            int before = listView1.Items.Count;
            // Keywords form the outer loop, so results are grouped by keyword in the order typed,
            // each group in listing order.
            for (int k = 0; k < keys.Length; k++)
            {
                foreach (string file in files)
                {
                    // Names compare with case ignored, as Windows names do.
                    if (Path.GetFileName(file).IndexOf(keys[k], StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // A path already in the list is not added again.
                        if (listed.Add(file))
                        {
                            listView1.Items.Add(file);
                        }
                        // 单一 takes the first file found for each keyword.
                        if (!rbt_a.Checked)
                        {
                            break;
                        }
                    }
                }
                // Advances after each keyword: with Maximum 100 and three keywords the bar reads
                // 33, 66 and then 100. Multiplying before dividing makes the last step land
                // exactly on Maximum.
                prgBar.Value = (k + 1) * prgBar.Maximum / keys.Length;
            }
            // 找到 counts the rows added by this run; 总计 counts every row now in the list.
            label_zd.Text = "找到 " + (listView1.Items.Count - before).ToString() + " 个文件";
            label_zj.Text = "总计 " + listView1.Items.Count.ToString() + " 个文件";
        }
        /// <summary>
        /// 列出文件夹内的文件,sub为真时包含子文件夹
        /// </summary>
        private void ListFiles(string path, bool sub, List<string> files)
        {
            // A folder that can't be read is passed over, and the search goes on.
            try
            {
                // A folder's own files are added before any of its subfolders is entered.
                string[] names = Directory.GetFiles(path);
                // Sorted by name, the order in which Windows lists a folder.
                Array.Sort(names, StringComparer.OrdinalIgnoreCase);
                files.AddRange(names);
                if (sub)
                {
                    foreach (string dir in Directory.GetDirectories(path))
                    {
                        // Depth-first: a subfolder's whole tree is listed before its next sibling.
                        // An unreadable subfolder fails inside its own call, so its siblings are
                        // still listed.
                        ListFiles(dir, sub, files);
                    }
                }
            }
            catch { }
        }
        #endregion
        #region //panel单击函数
        private void panel1_Click(object sender, EventArgs e)
        {
            // Toggles the options area between compact (panel 60, group box 80) and expanded
            // (panel 220, group box 240); any panel height under 100 counts as compact.
            if (panel1.Height < 100)
            {
                groupBox1.Height = 240;
                panel1.Height =220;
            }
            else
            {
                groupBox1.Height = 80;
                panel1.Height = 60;
            }        
        }
        #endregion
        #region 个人习惯设置
        private void 个人习惯设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opened modeless and owned by this window, so this handler returns at once and the
            // settings form stays above its owner.
            frm_set frm = new frm_set();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.Owner = this;
            frm.Show();
        }
        #endregion
        #region 设置窗体关闭时执行
        /// <summary>
        /// 设置窗体关闭时执行
        /// </summary>
        private void frm_main_FormClosing(object sender, FormClosingEventArgs e)
        {
            StreamReader sr = new StreamReader(Application.StartupPath + "\\setting.dll");
            string str = sr.ReadLine();
            sr.Close();
            StreamWriter sw = new StreamWriter(Application.StartupPath + "\\setting.dll", false);
            // The settings line is rebuilt from the first six characters of the old first line
            // plus the twelve current folders. A null folder concatenates as an empty string, so
            // an emptied slot loads back as "" and is skipped. The file is read first so the
            // option flags survive the rewrite. An empty or short first line is filled up with
            // the default digit 0, so the folders are still written. A missing file throws at
            // the reader above, before anything is written.
            sw.WriteLine((str + "000000").Substring(0,6)+";"
            + fw_1+";"+ fw_2+";"+ fw_3+";"+ fw_4+";"+ fw_5+";"+ fw_6+";"+ fw_7+";"+ fw_8+";"
            + fw_9+";"+ fw_10+";"+ fw_11+";"+ fw_12
            );
            // Close flushes the new line to disk; since the writer was opened without append, only
            // this one line remains in the file.
            sw.Close();
        }
        #endregion
     

        #region 搜索范围选择
        /// <summary>
        /// Fills slot 1 from the folder dialog. Setting CheckState raises ck_1_CheckedChanged,
        /// which acts only on unticking, so the new path stands; cancelling the dialog changes
        /// nothing. bt_2_Click to bt_12_Click repeat these steps for their own slots.
        /// </summary>
        private void btn_1_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_1 = folderBrowserDialog1.SelectedPath;
                ck_1.CheckState = CheckState.Checked;
                lab_1.Text = "■";
                // Choosing a folder raises rank up to the twelve slots. rank serves only as a
                // nonzero test before searching.
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_1, fw_1);
                // The nested test reduces to one rule: f_pp 0 picks rbt_s, any other value picks
                // rbt_a. Choosing a folder thus puts the mode back to the saved default.
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }              
            }
        }
        /// <summary>
        /// Same steps as btn_1_Click, for slot 2.
        /// </summary>
        private void bt_2_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_2 = folderBrowserDialog1.SelectedPath;
                ck_2.CheckState = CheckState.Checked;
                lab_2.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_2, fw_2);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }            
            }
        }

        private void bt_3_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_3 = folderBrowserDialog1.SelectedPath;
                ck_3.CheckState = CheckState.Checked;
                lab_3.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_3, fw_3);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_4_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_4 = folderBrowserDialog1.SelectedPath;
                ck_4.CheckState = CheckState.Checked;
                lab_4.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_4, fw_4);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_5_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_5 = folderBrowserDialog1.SelectedPath;
                ck_5.CheckState = CheckState.Checked;
                lab_5.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_5, fw_5);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_6_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_6 = folderBrowserDialog1.SelectedPath;
                ck_6.CheckState = CheckState.Checked;
                lab_6.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_6, fw_6);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_7_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_7 = folderBrowserDialog1.SelectedPath;
                ck_7.CheckState = CheckState.Checked;
                lab_7.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_7, fw_7);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_8_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_8 = folderBrowserDialog1.SelectedPath;
                ck_8.CheckState = CheckState.Checked;
                lab_8.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_8, fw_8);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_9_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_9 = folderBrowserDialog1.SelectedPath;
                ck_9.CheckState = CheckState.Checked;
                lab_9.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_9, fw_9);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_10_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_10 = folderBrowserDialog1.SelectedPath;
                ck_10.CheckState = CheckState.Checked;
                lab_10.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_10, fw_10);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_11_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_11 = folderBrowserDialog1.SelectedPath;
                ck_11.CheckState = CheckState.Checked;
                lab_11.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_11, fw_11);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }

        private void bt_12_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "选择搜索范围,为了以最快的速度进行搜索，请精确定位范围";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                fw_12 = folderBrowserDialog1.SelectedPath;
                ck_12.CheckState = CheckState.Checked;
                lab_12.Text = "■";
                if (rank < 12)
                {
                    rank++;
                }
                this.txt_key.Focus();
                this.toolTip1.SetToolTip(this.bt_12, fw_12);
                if (f_pp != 1)
                {
                    if (f_pp == 0)
                    {
                        rbt_s.Checked = true;
                    }
                    else
                    {
                        rbt_a.Checked = true;
                    }
                }
                else
                {
                    rbt_a.Checked = true;
                }     
            }
        }
        #endregion
        #region 取消选择
        private void ck_1_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking a slot that holds a folder acts here: the slot is cleared, its
            // tooltip reset and rank lowered, never below 0. Checking the box by hand does not
            // restore a folder, and unchecking an empty slot leaves rank as it is.
            if (!ck_1.Checked && fw_1 != null)
            {
                fw_1 = null;
                this.toolTip1.SetToolTip(this.bt_1, "最多同时支持12个文件夹搜索");
                lab_1.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        /// <summary>
        /// Same as ck_1_CheckedChanged, for slot 2; ck_3 to ck_12 follow the same pattern for their
        /// slots.
        /// </summary>
        private void ck_2_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_2.Checked && fw_2 != null)
            {
                fw_2 = null;
                this.toolTip1.SetToolTip(this.bt_2, "最多同时支持12个文件夹搜索");
                lab_2.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_3_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_3.Checked && fw_3 != null)
            {
                fw_3 = null;
                this.toolTip1.SetToolTip(this.bt_3, "最多同时支持12个文件夹搜索");
                lab_3.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_4_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_4.Checked && fw_4 != null)
            {
                fw_4 = null;
                this.toolTip1.SetToolTip(this.bt_4, "最多同时支持12个文件夹搜索");
                lab_4.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_5_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_5.Checked && fw_5 != null)
            {
                fw_5 = null;
                this.toolTip1.SetToolTip(this.bt_5, "最多同时支持12个文件夹搜索");
                lab_5.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_6_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_6.Checked && fw_6 != null)
            {
                fw_6 = null;
                this.toolTip1.SetToolTip(this.bt_6, "最多同时支持12个文件夹搜索");
                lab_6.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_7_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_7.Checked && fw_7 != null)
            {
                fw_7 = null;
                this.toolTip1.SetToolTip(this.bt_7, "最多同时支持12个文件夹搜索");
                lab_7.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_8_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_8.Checked && fw_8 != null)
            {
                fw_8 = null;
                this.toolTip1.SetToolTip(this.bt_8, "最多同时支持12个文件夹搜索");
                lab_8.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_9_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_9.Checked && fw_9 != null)
            {
                fw_9 = null;
                this.toolTip1.SetToolTip(this.bt_9, "最多同时支持12个文件夹搜索");
                lab_9.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_10_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_10.Checked && fw_10 != null)
            {
                fw_10 = null;
                this.toolTip1.SetToolTip(this.bt_10, "最多同时支持12个文件夹搜索");
                lab_10.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_11_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_11.Checked && fw_11 != null)
            {
                fw_11 = null;
                this.toolTip1.SetToolTip(this.bt_11, "最多同时支持12个文件夹搜索");
                lab_11.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }

        private void ck_12_CheckedChanged(object sender, EventArgs e)
        {
            if (!ck_12.Checked && fw_12 != null)
            {
                fw_12 = null;
                this.toolTip1.SetToolTip(this.bt_12, "最多同时支持12个文件夹搜索");
                lab_12.Text = "□";
                if (rank > 0)
                {
                    rank--;
                }
            }
        }
        #endregion
        #region//返回句柄
        /// <summary>
        /// 返回窗体句柄
        /// </summary>
        /// <returns></returns>
        IntPtr GetFormHandle()
        {
            return handle;
        }
        #endregion

        /// <summary>
        /// Joins two 32-bit halves into one 64-bit value. Casting each half to uint first stops
        /// sign extension: high 1 and low -1 give 0x1FFFFFFFF (8589934591) rather than -1.
        /// </summary>
        private static long ToLong(int high, int low)
        {
            long l = (uint)high;
            l <<= 32;
            l = l | (uint)low;
            return l;
        }

        /// <summary>
        /// Always throws. Codes 80, 206, 2, 3, 5 and 32 map to the exception types shown with str
        /// appended; 87 and any other code give an IOException carrying the HRESULT from
        /// MakeHRFromErrorCode.
        /// </summary>
        private static void WinIOError(int errorCode, String str)
        {
            switch (errorCode)
            {
                case 80:
                    throw new System.IO.IOException("IO_FileExists :" + str);

                case 87:
                    throw new System.IO.IOException("IOError:" + MakeHRFromErrorCode(errorCode));

                case 206:
                    throw new System.IO.PathTooLongException("PathTooLong:" + str);

                case 2:
                    throw new System.IO.FileNotFoundException("FileNotFound:" + str);

                case 3:
                    throw new System.IO.DirectoryNotFoundException("PathNotFound:" + str);

                case 5:
                    throw new System.UnauthorizedAccessException("UnauthorizedAccess:" + str);

                case 32:
                    throw new System.IO.IOException("IO_SharingViolation:" + str);

                default:
                    throw new System.IO.IOException("IOError:" + MakeHRFromErrorCode(errorCode));
            }
        }


        /// <summary>
        /// Puts a Win32 error code into the low word of 0x80070000: for 5 the result is 0x80070005,
        /// a negative int. unchecked is needed because 0x80070000 does not fit an int constant.
        /// </summary>
        private static int MakeHRFromErrorCode(int errorCode)
        {
            return unchecked(((int)0x80070000) | errorCode);
        }

        #region 窗体加载
        /// <summary>
        /// Marks every slot empty, then restores the flags and folders from setting.dll, then runs
        /// the marker-file check, which may close the application.
        /// </summary>
        private void frm_main_Load(object sender, EventArgs e)
        {
            try
            {
                lab_1.Text = "□";
                lab_2.Text = "□";
                lab_3.Text = "□";
                lab_4.Text = "□";
                lab_5.Text = "□";
                lab_6.Text = "□";
                lab_7.Text = "□";
                lab_8.Text = "□";
                lab_9.Text = "□";
                lab_10.Text = "□";
                lab_11.Text = "□";
                lab_12.Text = "□";
                /************已知范围读取************/
                StreamReader sr = new StreamReader(Application.StartupPath + "\\setting.dll");
                // Only the first line is used: six digits, then twelve ';'-separated folder paths.
                // A missing file, a short first field or fewer than thirteen fields throws, and
                // the catch below skips the remaining slots while those already set stay set.
                string str = sr.ReadLine();
                sr.Close();
                // This local ge splits only on ';' and hides the field of the same name used for
                // keywords.
                char[] ge={';'};
                string[] f = str.Split(ge);
                // Each flag is one character of the first field: for 001110, f_jm 0, f_sf 0, f_yx
                // 1, f_pp 1, f_fw 1 and f_xz 0. A non-digit makes Convert.ToInt32 throw, which
                // skips every folder slot.
                f_jm =Convert.ToInt32(f[0].Substring(0, 1));
                f_sf = Convert.ToInt32(f[0].Substring(1, 1));
                f_yx = Convert.ToInt32(f[0].Substring(2, 1));
                f_pp = Convert.ToInt32(f[0].Substring(3, 1));
                f_fw = Convert.ToInt32(f[0].Substring(4, 1));
                f_xz = Convert.ToInt32(f[0].Substring(5, 1));
      
                // An empty field means the slot was unset when the line was saved. Every slot here
                // increments rank, as the browse buttons do.
                if (f[1] != "")
                {
                    fw_1 = f[1];
                    this.lab_1.Text = "■";
                    toolTip1.SetToolTip(this.bt_1, fw_1);
                    // Ticking the box raises CheckedChanged, which ignores ticks, so fw_1 keeps
                    // the loaded path.
                    this.ck_1.Checked = true;
                    rank++;
                    // Picks rbt_s only when f_pp is 0, as the browse handlers do; slots 2 to 12
                    // test f_pp == 0 directly and reach the same choice.
                    if(f_pp !=1)
                    {
                       if (f_pp == 0)
                       {
                        this.rbt_s.Checked = true;
                       }
                       else
                       {
                        this.rbt_a.Checked = true;
                       }
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[2] != "")
                {
                    fw_2 = f[2];
                    this.lab_2.Text = "■";
                    toolTip1.SetToolTip(this.bt_2, fw_2);
                    this.ck_2.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[3] != "")
                {
                    fw_3 = f[3];
                    this.lab_3.Text = "■";
                    toolTip1.SetToolTip(this.bt_3, fw_3);
                    this.ck_3.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[4] != "")
                {
                    fw_4 = f[4];
                    this.lab_4.Text = "■";
                    toolTip1.SetToolTip(this.bt_4, fw_4);
                    this.ck_4.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[5] != "")
                {
                    fw_5 = f[5];
                    this.lab_5.Text = "■";
                    toolTip1.SetToolTip(this.bt_5, fw_5);
                    this.ck_5.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[6] != "")
                {
                    fw_6 = f[6];
                    this.lab_6.Text = "■";
                    toolTip1.SetToolTip(this.bt_6, fw_6);
                    this.ck_6.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[7] != "")
                {
                    fw_7 = f[7];
                    this.lab_7.Text = "■";
                    toolTip1.SetToolTip(this.bt_7, fw_7);
                    this.ck_7.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[8] != "")
                {
                    fw_8 = f[8];
                    this.lab_8.Text = "■";
                    toolTip1.SetToolTip(this.bt_8, fw_8);
                    this.ck_8.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[9] != "")
                {
                    fw_9 = f[9];
                    this.lab_9.Text = "■";
                    toolTip1.SetToolTip(this.bt_9, fw_9);
                    this.ck_9.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[10] != "")
                {
                    fw_10 = f[10];
                    this.lab_10.Text = "■";
                    toolTip1.SetToolTip(this.bt_10, fw_10);
                    this.ck_10.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[11] != "")
                {
                    fw_11 = f[11];
                    this.lab_11.Text = "■";
                    toolTip1.SetToolTip(this.bt_11, fw_11);
                    this.ck_11.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
               
                if (f[12] != "")
                {
                    fw_12 = f[12];
                    this.lab_12.Text = "■";
                    toolTip1.SetToolTip(this.bt_12, fw_12);
                    this.ck_12.Checked = true;
                    rank++;
                    if(f_pp ==0)
                    {
                     this.rbt_s.Checked = true;
                    }
                    else
                    {
                     this.rbt_a.Checked = true;
                    }
                }
                
            }
            catch { }            
            // Runs whether or not the settings block failed, so the count labels always start
            // blank.
            label_zd.Text="";
            label_zj.Text="";
            label_xz.Text="";
            // comboBox1 starts on its first entry.
            this.comboBox1.SelectedIndex = 0;  
                /******最终解决时间口令*****/
                FileInfo file_name_f=new FileInfo(Application.StartupPath + "\\《批量搜索大师》用户序号.ini");//过渡
                // Two marker files: file_name_f beside the program and file_name_b in the system
                // directory. Both are written below, one right after the other, with the same
                // content.
                FileInfo file_name_b = new FileInfo(Environment.SystemDirectory + "\\ski.del");
            // When both exist, their write times must lie within 3 seconds of each other: 1 s
            // apart returns and the form opens, while 10 s apart calls Application.Exit.
            if (file_name_f.Exists && file_name_b.Exists)
         {
             TimeSpan ts = file_name_b.LastWriteTime - file_name_f.LastWriteTime;
             if (Math.Abs(ts.TotalSeconds) <=3)
             {
                 return;
             }
             else
             {
                 Application.Exit();
             }
         }
            //获得硬件信息
            if (!file_name_f.Exists)
            {
                // At most 15 serial characters reach the loop below, well inside these 100-entry
                // buffers.
                int[] intcode = new int[100];
                char[] charcode = new char[100];
                double[] doublecode = new double[100];
                string msg = "";
                // Drive 0's serial string seeds the code; a null or one-character serial is
                // replaced by eight drawn characters.
                HardDiskInfo hdiHardDiskInfo = AtapiDevice.GetHddInfo(0);
                string serial = hdiHardDiskInfo.SerialNumber;
                if (serial == null || serial.Length == 1)
                {
                    serial = null;
                    // Next(48, 122) yields 48 to 121. The thirteen listed codes step j back so
                    // that pass is drawn again; any other code is appended as a character, so the
                    // loop ends with exactly eight appended. serial starts as null, and null plus
                    // text is just the text.
                    for (byte j = 0; j < 8; j++)
                    {
                        Random no = new Random();
                        byte noo = (byte)no.Next(48, 122);
                        switch (noo)
                        {
                            case 58:
                                j--;
                                break;
                            case 59:
                                j--;
                                break;
                            case 60:
                                j--;
                                break;
                            case 61:
                                j--;
                                break;
                            case 62:
                                j--;
                                break;
                            case 63:
                                j--;
                                break;
                            case 64:
                                j--;
                                break;
                            case 91:
                                j--;
                                break;
                            case 92:
                                j--;
                                break;
                            case 93:
                                j--;
                                break;
                            case 94:
                                j--;
                                break;
                            case 95:
                                j--;
                                break;
                            case 96:
                                j--;
                                break;
                            default:
                                char cod = (char)noo;
                                serial += cod.ToString();
                                break;
                        }
                        Thread.Sleep(10);
                    }


                }
                // A serial of 2 to 4 characters or more than 15 is replaced the same way, with
                // eight drawn characters.
                if ((1 < serial.Length && serial.Length < 5) || serial.Length > 15)
                {
                    serial = null;
                    for (byte i = 0; i < 8; i++)
                    {
                        Random no = new Random();
                        byte noo = (byte)no.Next(48, 122);
                        switch (noo)
                        {
                            case 58:
                                i--;
                                break;
                            case 59:
                                i--;
                                break;
                            case 60:
                                i--;
                                break;
                            case 61:
                                i--;
                                break;
                            case 62:
                                i--;
                                break;
                            case 63:
                                i--;
                                break;
                            case 64:
                                i--;
                                break;
                            case 91:
                                i--;
                                break;
                            case 92:
                                i--;
                                break;
                            case 93:
                                i--;
                                break;
                            case 94:
                                i--;
                                break;
                            case 95:
                                i--;
                                break;
                            case 96:
                                i--;
                                break;
                            default:
                                char cod = (char)noo;
                                serial += cod.ToString();
                                break;
                        }
                        Thread.Sleep(10);
                    }


                }
                //计算硬件信息
                for (int i = 0; i <= serial.Length - 1; i++)
                {
                    // Each character's code, scaled by 0.1, goes through a fixed power, sine and
                    // cosine formula. Five characters of the result's default text, from index 9,
                    // are appended, so an 8-character serial yields a 40-character msg.
                    double p = 0;
                    charcode[i] = Convert.ToChar(serial.Substring(i, 1));
                    intcode[i] = Convert.ToInt32(charcode[i]);
                    p = intcode[i] * 0.1;
                    doublecode[i] = ((Math.Pow(0.75 * p, Math.Sin(0.7 * p + 5)) + 0.3) + Math.Cos(Math.Pow(p, Math.Cos(p))));
                    msg += doublecode[i].ToString().Substring(9, 5);
                }
//*//*//*存储至文档*//*//*//*//*//*//*
                try
                {

                    // The same msg goes to both markers, the system-directory one last, so their
                    // write times end up close enough for the 3-second test on later starts. If
                    // either write fails the error is swallowed.
                    StreamWriter s4 = new StreamWriter(Application.StartupPath + "\\《批量搜索大师》用户序号.ini", false);
                    s4.WriteLine(msg);
                    s4.Close();
                    StreamWriter s5 = new StreamWriter(Environment.SystemDirectory + "\\ski.del");
                    s5.WriteLine(msg);
                    s5.Close();
                }
                catch { }
            }
            // FileInfo reads the disk on first use of Exists. When file_name_f was missing, this
            // is the first use for file_name_b, so it sees the file just written; if that file is
            // still absent, the form is hidden and the application closed.
            if (!file_name_b.Exists)
            {
                this.Hide();
                Application.Exit();
            }
        }
        #endregion
    }
  
}
