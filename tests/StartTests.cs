/*
 * Starts the program in normal, restarted and debug forms and checks its start state, that
 * settings changed before exit come back at the next start, and the controls only maintenance mode
 * shows. Each job makes and disposes its own App, so nothing carries over between jobs except
 * saved settings. Those are read back only by the second App of the exit job, which is made with
 * fresh: false so it starts from what the first one saved.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J1-J3: start, close with the settings kept, maintenance mode.</summary>
    public class StartTests
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        [Fact]
        public void StartOpensTheCameraAndFillsItsControls()
        {
            using (var app = new App())
            {
                app.Do(f =>
                {
                    Assert.True(C<bool>(f, "bDcamInit"));
                    Assert.EndsWith(" ver.1.0.0.0", f.Text);
                    // A normal start shows a single tab page, while a peripheral start shows at
                    // least six, since it opens tab index 5.
                    Assert.Equal(1, C<TabControl>(f, "tabControl1").TabPages.Count);
                    Assert.Equal(1, C<ComboBox>(f, "comboBox21").SelectedIndex);
                    Assert.Equal(8, C<DataGridView>(f, "dataGridView1").Rows.Count);
                    Assert.Equal(3, C<ComboBox>(f, "comboBox6").Items.Count);
                    Assert.Equal(4096, C<int>(f, "cxImage"));
                    Assert.True(Ui.Shown(C<Control>(f, "lineRate")));
                    Assert.True(C<Form>(f, "m_formEnhance").Visible);
                    // Hidden in a normal start; the maintenance job checks that debug mode shows
                    // it.
                    Assert.False(C<Button>(f, "btnCont").Visible);
                });
                // A normal start must raise no message at all.
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void ExitSavesTheSettingsThatTheNextStartShows()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    C<TextBox>(f, "textBox27").Text = "123456";
                    C<NumericUpDown>(f, "numericUpDown2").Value = 7;
                    // button90_Click ends the program and saves; the setting is read back only
                    // after the first App has been disposed.
                    Ui.Click(f, "button90_Click");
                });
            // App.Setting reads the saved value directly, so this check does not depend on the
            // next start loading it.
            Assert.Equal("123456", App.Setting("sScanRangeF"));
            using (var app = new App(fresh: false))
                app.Do(f =>
                {
                    Assert.Equal("123456", C<TextBox>(f, "textBox27").Text);
                    Assert.Equal(7, C<NumericUpDown>(f, "numericUpDown2").Value);
                    Assert.True(C<bool>(f, "bDcamInit"));   // the first run closed the camera
                });
        }

        [Fact]
        public void MaintenanceModeShowsTheContrastColumnsAndPlotButton()
        {
            using (var app = new App(debug: true))
                app.Do(f =>
                {
                    // Made with debug: true, which must turn m_bMaintenance on.
                    Assert.True(C<bool>(f, "m_bMaintenance"));
                    Assert.True(Ui.Shown(C<Button>(f, "btnCont")));
                    Assert.True(C<DataGridView>(f, "dataGridLineRate").Columns["ColumnContrast"].Visible);
                    Assert.True(C<DataGridView>(f, "dataGridLineRate").Columns["ColumnMin"].Visible);
                });
        }
    }
}
