/*
 * Covers start-up: the marker pair written on the first start, what happens when the pair's write
 * times differ, and how saved settings fill the range slots and are written back when the window
 * closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace 批量搜索大师
{
    public class StartTests
    {
        [Fact]
        public void FirstStartWritesTheMarkerPairAndAPairWrittenApartEndsTheProgram()
        {
            Ui.Run(() =>
            {
                frm_main form = Ui.Window("000000;;;;;;;;;;;;");
                Assert.True(form.Visible);
                Assert.NotEqual("", File.ReadAllText(Ui.Ini).Trim());
                Assert.Equal(File.ReadAllText(Ui.Ini), File.ReadAllText("/ski.del"));
                form.Close();

                form = Ui.Open();
                Assert.True(form.Visible);
                form.Close();

                // Only the .ini's write time moves back ten seconds, and its content is unchanged.
                // The next window then disposes itself instead of showing.
                File.SetLastWriteTime(Ui.Ini, DateTime.Now.AddSeconds(-10));
                form = Ui.Open();
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void SavedSettingsFillTheSlotsAndClosingWritesThemBack()
        {
            Ui.Run(() =>
            {
                string a = Ui.Tree(), b = Ui.Tree();
                // Slot 2 is empty, so lab_2 shows □. The fourth digit 1 selects rbt_a.
                frm_main form = Ui.Window("010111;" + a + ";;" + b + ";;;;;;;;;");
                Assert.Equal("■", form.Get<Label>("lab_1").Text);
                Assert.Equal("□", form.Get<Label>("lab_2").Text);
                Assert.True(form.Get<CheckBox>("ck_3").Checked);
                Assert.Equal(b, form.Get<ToolTip>("toolTip1").GetToolTip(form.Get<Button>("bt_3")));
                Assert.True(form.Get<RadioButton>("rbt_a").Checked);

                form.Get<CheckBox>("ck_1").Checked = false;
                form.Close();
                // Closing keeps the digits and writes slot 1 back as empty.
                Assert.Equal("010111;;;" + b + ";;;;;;;;;", File.ReadAllText(Ui.Setting).Trim());
            });
        }
    }
}
