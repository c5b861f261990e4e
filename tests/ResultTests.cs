/*
 * Exercises the result list after a search in 全部 mode. It covers the list menu's check, count,
 * remove and reset items, opening with nothing checked, and copying or moving checked files into a
 * target folder. Each test builds folders with Ui.Tree and drives the window through its private
 * controls.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace 批量搜索大师
{
    public class ResultTests
    {
        /// <summary>
        /// Adds the folders and pads to twelve slots: two folders give "000100;a;b" plus ten more
        /// semicolons. More than twelve folders makes the padding count negative, so the string
        /// constructor throws.
        /// </summary>
        static frm_main Searched(string keys, params string[] folders)
        {
            frm_main form = Ui.Window("000100;" + string.Join(";", folders) + new string(';', 12 - folders.Length));
            form.Search(keys);
            return form;
        }

        static void Check(frm_main form, params int[] items)
        {
            foreach (int i in items)
            {
                form.Get<ListView>("listView1").Items[i].Checked = true;
            }
        }

        [Fact]
        public void TheListMenuChecksCountsRemovesAndResets()
        {
            Ui.Run(() =>
            {
                string a = Ui.Tree("a.txt", "b.txt", "c.txt");
                frm_main form = Searched("txt", a);
                form.Press("全部选中ToolStripMenuItem");
                form.Press("查看已选项数ToolStripMenuItem");
                Assert.Equal("已选择 3 个文件", form.Get<ToolStripStatusLabel>("label_xz").Text);
                form.Press("取消全选ToolStripMenuItem");
                form.Press("查看已选项数ToolStripMenuItem");
                Assert.Equal("已选择 0 个文件", form.Get<ToolStripStatusLabel>("label_xz").Text);

                Check(form, 0, 2);
                // Items 0 and 2 are a.txt and c.txt. b.txt stays listed and a.txt stays on disk,
                // so 删除 only drops list entries.
                form.Press("删除ToolStripMenuItem");
                Assert.Equal(new[] { a + "/b.txt" }, form.Items().ToArray());
                Assert.True(File.Exists(a + "/a.txt"));

                form.Press("复位ToolStripMenuItem");
                Assert.Empty(form.Items());
                Assert.Equal("", form.Get<ToolStripStatusLabel>("label_zj").Text);
            });
        }

        [Fact]
        public void OpeningWithNothingSelectedShowsTheError()
        {
            Ui.Run(() =>
            {
                frm_main form = Searched("txt", Ui.Tree("a.txt"));
                Assert.NotEmpty(Ui.Dialog(() => form.Press("播放ToolStripMenuItem")));
            });
        }

        [Fact]
        public void CopyPutsEveryCheckedFileIntoTheTargetAndNamesAClash()
        {
            Ui.Run(() =>
            {
                string a = Ui.Tree("a.txt", "b.txt"), b = Ui.Tree("a.txt", "c.txt"), target = Ui.Tree();
                frm_main form = Searched("txt", a, b);
                Assert.Equal("请选择目标", Ui.Dialog(() => form.Press("复制到ToolStripMenuItem")));
                form.Browse("btn_mub", target);
                Assert.Equal(target, form.Get<TextBox>("txt_mub").Text);
                Check(form, 0, 1, 2, 3);
                // Both sources hold a.txt, so the second copy clashes and the dialog names the
                // target's a.txt. The target ends with three files, and the sources keep theirs.
                Assert.Contains(target + "/a.txt", Ui.Dialog(() => form.Press("btn_copy")));
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                Assert.True(File.Exists(a + "/a.txt"));

                // After the reset the target is still set, so the empty list is reported. Once
                // unchecking check_mub clears the target, the target message comes first, which
                // shows the target is tested before the list.
                form.Press("btn_reset");
                Assert.Equal("当前没有要操作的文件", Ui.Dialog(() => form.Press("btn_copy")));
                form.Get<CheckBox>("check_mub").Checked = false;
                Assert.Equal("", form.Get<TextBox>("txt_mub").Text);
                Assert.Equal("请选择目标", Ui.Dialog(() => form.Press("btn_copy")));
            });
        }

        [Fact]
        public void CutMovesTheCheckedFilesIntoTheTarget()
        {
            Ui.Run(() =>
            {
                string a = Ui.Tree("a.txt", "b.txt"), b = Ui.Tree("b.txt"), target = Ui.Tree();
                frm_main form = Searched("txt", a, b);
                form.Browse("btn_mub", target);
                // Items 1 and 2 are the two b.txt files. The first one moves, the second clashes
                // and stays where it is, and the unchecked a.txt is not touched.
                Check(form, 1, 2);
                Assert.NotNull(Ui.Dialog(() => form.Press("btn_clip")));
                Assert.Equal("b.txt", File.ReadAllText(target + "/b.txt"));
                Assert.False(File.Exists(a + "/b.txt"));
                Assert.True(File.Exists(b + "/b.txt"));
                Assert.True(File.Exists(a + "/a.txt"));
                Assert.False(File.Exists(target + "/a.txt"));
            });
        }
    }
}
