/*
 * Checks how a search fills the list: keyword splitting, letter case, subfolders, both match
 * modes, the clear-before-search digit, the start-button checks and the twelve range slots. The
 * two trees are made once for the class and shared by its tests.
 */
using System.Windows.Forms;
using Xunit;

namespace 批量搜索大师
{
    public class SearchTests
    {
        static readonly string a = Ui.Tree("alpha1.txt", "Alpha2.doc", "beta.txt", "other.txt", "sub/alpha3.txt");
        static readonly string b = Ui.Tree("beta2.txt", "gamma.txt");

        [Fact]
        public void AllModeListsEveryMatchInTheFoldersAndTheirSubfoldersOnce()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000100;" + a + ";" + b + ";;;;;;;;;;");
                form.Search("alpha beta");
                // Matches are grouped by keyword, then by folder. alpha's three come first,
                // including Alpha2.doc despite its case and sub/alpha3.txt from a subfolder.
                // other.txt and gamma.txt match no keyword.
                string[] found = { a + "/alpha1.txt", a + "/Alpha2.doc", a + "/sub/alpha3.txt", a + "/beta.txt", b + "/beta2.txt" };
                Assert.Equal(found, form.Items().ToArray());
                Assert.Equal("找到 5 个文件", form.Get<ToolStripStatusLabel>("label_zd").Text);
                Assert.Equal("总计 5 个文件", form.Get<ToolStripStatusLabel>("label_zj").Text);
                ToolStripProgressBar bar = form.Get<ToolStripProgressBar>("prgBar");
                Assert.Equal(bar.Maximum, bar.Value);

                // The fifth digit is 0, so the earlier results stay. Every alpha file is already
                // listed, so none is added again and the found count is 0.
                form.Search("alpha");
                Assert.Equal(found, form.Items().ToArray());
                Assert.Equal("找到 0 个文件", form.Get<ToolStripStatusLabel>("label_zd").Text);
            });
        }

        [Fact]
        public void SingleModeListsTheFirstFileAKeywordFromTheTopFolders()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000000;" + a + ";" + b + ";;;;;;;;;;");
                // Keys also split on the fullwidth comma and the slash. alpha3 lies only in sub,
                // so it finds nothing. beta2 and then ALPHA give one file each, in key order, with
                // ALPHA taking alpha1.txt.
                form.Search("alpha3，beta2/ALPHA");
                Assert.Equal(new[] { b + "/beta2.txt", a + "/alpha1.txt" }, form.Items().ToArray());
            });
        }

        [Fact]
        public void StartChecksTheRangeAndTheKeywordsAndClearsWhenTheFifthDigitIsOne()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000000;;;;;;;;;;;;");
                form.Get<TextBox>("txt_key").Text = "alpha";
                Assert.Equal("请设定搜索范围", Ui.Dialog(() => form.Press("btn_start")));
                form.Close();

                form = Ui.Window("000110;" + a + ";;;;;;;;;;;");
                // With a range set but an empty keyword box, start opens no dialog and lists
                // nothing.
                Assert.Null(Ui.Dialog(() => form.Press("btn_start")));
                Application.DoEvents();
                Assert.Empty(form.Items());
                form.Search("alpha");
                // The fifth digit is 1, so the list is cleared first and only beta's match
                // remains.
                form.Search("beta");
                Assert.Equal(new[] { a + "/beta.txt" }, form.Items().ToArray());
            });
        }

        [Fact]
        public void BrowseFillsASlotUpToTwelveAndUncheckingEmptiesIt()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000100;;;;;;;;;;;;");
                string[] folders = { Ui.Tree("x1.txt"), Ui.Tree("x2.txt"), Ui.Tree("x3.txt"), Ui.Tree("x4.txt"), Ui.Tree("x5.txt") };
                for (int i = 1; i <= 5; i++)
                {
                    form.Browse("bt_" + i, folders[i - 1]);
                }
                Assert.Equal("■", form.Get<Label>("lab_5").Text);
                Assert.Equal(folders[4], form.Get<ToolTip>("toolTip1").GetToolTip(form.Get<Button>("bt_5")));
                for (int i = 1; i <= 4; i++)
                {
                    form.Get<CheckBox>("ck_" + i).Checked = false;
                }
                Assert.Equal("□", form.Get<Label>("lab_1").Text);
                form.Get<CheckBox>("ck_6").Checked = true;
                // Slot 6 was empty, and checking then unchecking it must keep it out of the range.
                form.Get<CheckBox>("ck_6").Checked = false;

                Assert.Null(Ui.Dialog(() => form.Search("x")));
                Assert.Equal(new[] { folders[4] + "/x5.txt" }, form.Items().ToArray());
            });
        }
    }
}
