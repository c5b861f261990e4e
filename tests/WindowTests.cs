/*
 * Checks the rest of the window: personal settings that rewrite two digits for the next start, the
 * About and how-to-buy messages, dragging, the list growing with the window, and the folding range
 * panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace 批量搜索大师
{
    public class WindowTests
    {
        [Fact]
        public void PersonalSettingsChangeJustTheirTwoDigitsForTheNextStart()
        {
            Ui.Run(() =>
            {
                string a = Ui.Tree();
                // In 123045 the fourth digit, 0, shows 单一 checked, and the fifth, 4, is not 1, so
                // the clear box starts unchecked.
                frm_main form = Ui.Window("123045;" + a + ";;;;;;;;;;;");
                form.Press("个人习惯设置ToolStripMenuItem");
                frm_set set = Application.OpenForms.OfType<frm_set>().Single();
                Assert.True(set.Get<RadioButton>("rbt_s").Checked);
                Assert.False(set.Get<CheckBox>("ck_fw").Checked);
                set.Get<RadioButton>("rbt_a").Checked = true;
                set.Get<CheckBox>("ck_fw").Checked = true;
                set.Press("btn_ok");
                Assert.True(set.IsDisposed);
                // Only the fourth and fifth digits change, from 0 and 4 to 1 and 1. The first
                // three digits, the sixth and the slots are kept.
                Assert.Equal("123115;" + a + ";;;;;;;;;;;", File.ReadAllText(Ui.Setting).Trim());
                form.Close();

                form = Ui.Open();
                Assert.True(form.Get<RadioButton>("rbt_a").Checked);
            });
        }

        [Fact]
        public void AboutAndHowToBuyShowTheirMessages()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000000;;;;;;;;;;;;");
                Assert.Contains("http://www.batchsearch.example", Ui.Dialog(() => form.Press("关于ToolStripMenuItem")));
                Assert.Contains("30￥", Ui.Dialog(() => form.Press("如何购买ToolStripMenuItem")));
            });
        }

        [Fact]
        public void TheWindowDragsFitsItsListAndFoldsTheRangePanel()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000000;;;;;;;;;;;;");
                // A left-button press at 5,5 starts a drag, and the test only needs it not to
                // throw.
                typeof(frm_main).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

                form.Size = new System.Drawing.Size(form.Width + 100, form.Height + 50);
                // The list keeps a 350-pixel width margin and groupBox5 a 470-pixel height margin
                // as the window grows.
                Assert.Equal(form.Width - 350, form.Get<ListView>("listView1").Width);
                Assert.Equal(form.Height - 470, form.Get<GroupBox>("groupBox5").Height);

                Panel panel = form.Get<Panel>("panel1");
                MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Each click toggles panel1: the first unfolds it past 100 pixels, and the second
                // folds it back.
                click.Invoke(panel, new object[] { EventArgs.Empty });
                Assert.True(panel.Height > 100);
                click.Invoke(panel, new object[] { EventArgs.Empty });
                Assert.True(panel.Height < 100);
            });
        }
    }
}
