/*
 * Drives the program's stage controls in peripheral mode and checks both the form's state and the
 * lines the devices write to the device log. PeriApp starts one program for the whole StageTests
 * class, shortens both scan ranges and runs button46_Click once, so every StageTests job shares
 * that program and whatever state the others leave in it. Log checks go through Logged, which
 * notes the log length before running the steps and returns only the lines added after it.
 * StageInitTests starts programs of its own, because its jobs switch the stage on and off or
 * restart the program and must not disturb the shared one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>The program in peripheral mode on the serial stand-ins, its stage initialised once (button46) for the stage jobs.</summary>
    public class PeriApp : IDisposable
    {
        /// <summary>
        /// Created by the field initialiser, before the constructor body runs, so the constructor's
        /// catch already has a program to dispose when Init fails.
        /// </summary>
        internal readonly App App = new App(peri: true);

        public PeriApp()
        {
            // A fixture whose constructor throws never reaches xUnit, so its Dispose is never
            // called; the catch disposes the program itself and rethrows so the failure still
            // shows.
            try { Init(); }
            catch { App.Dispose(); throw; }
        }

        void Init()
        {
            App.Do(f =>
            {
                // a short scan range (7 mm, the backward image starting at its end) keeps each
                // scan around a second
                Ui.Get<TextBox>(f, "textBox27").Text = "120000";
                Ui.Get<TextBox>(f, "textBox19").Text = "120000";
                Ui.Click(f, "button46_Click");
            });
        }

        /// <summary>
        /// Runs once, after the last StageTests job, ending the program all of them shared.
        /// </summary>
        public void Dispose() { App.Dispose(); }
    }

    /// <summary>J41-J45: controller panel, Y and X stage, servo parameters, Z focus.</summary>
    public class StageTests : IClassFixture<PeriApp>
    {
        /// <summary>
        /// Shared by every job in the class in an order xUnit chooses, so the jobs compare against
        /// values read back from the form (box texts, SetupPositionY, SetupPositionX) rather than
        /// fixed start positions.
        /// </summary>
        readonly App app;

        public StageTests(PeriApp peri) { app = peri.App; }

        /// <summary>
        /// Reads a named member of the form as T, used both for controls and for plain fields such
        /// as SetupPositionY.
        /// </summary>
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        /// <summary>Log lines of the devices written while steps ran.</summary>
        string[] Logged(Action<Form1> steps)
        {
            // The length is taken before the steps so that Substring keeps only the text appended
            // while they ran; this relies on the log only growing, since a shorter log would make
            // Substring throw.
            int n = app.DeviceLog.Length;
            app.Do(steps);
            // Splitting on '\n' gives one entry per line, so Assert.Contains on the result needs a
            // whole line to match exactly, reply after the arrow included.
            return app.SettledLog().Substring(n).Split('\n');
        }

        [Fact]
        public void ControllerPanelSendsCommandsAndReadsState()
        {
            var log = Logged(f =>
            {
                // The COM9 attempt is expected to fail and leave one message; COM1 is then opened
                // so the rest of the panel has a controller to talk to.
                C<NumericUpDown>(f, "numericUpDown1").Value = 9;   // no controller on COM9
                Ui.Click(f, "button1_Click");
                C<NumericUpDown>(f, "numericUpDown1").Value = 1;
                Ui.Click(f, "button1_Click");
                C<ComboBox>(f, "comboBox1").SelectedIndex = 0;
                Ui.Click(f, "button12_Click");
                C<TextBox>(f, "textBox11").Text = "?DIR 1";
                Ui.Click(f, "button29_Click");
                // The reply to the query typed into textBox11 lands in textBox12.
                Assert.Equal("0 0", C<TextBox>(f, "textBox12").Text);
                C<TextBox>(f, "textBox1").Text = "4321";
                Ui.Click(f, "button18_Click");
                C<NumericUpDown>(f, "numericUpDown3").Value = 777;
                Ui.Click(f, "button19_Click");
                Ui.Click(f, "button22_Click");
                C<TextBox>(f, "textBox2").Text = "1000";
                Ui.Click(f, "button23_Click");
                C<TextBox>(f, "textBox3").Text = "12.5";
                Ui.Click(f, "button45_Click");
                C<TextBox>(f, "textBox4").Text = "0";
                Ui.Click(f, "button28_Click");
                // The value sent through textBox3 comes back in textBox5 after button28_Click.
                Assert.Equal("12.5", C<TextBox>(f, "textBox5").Text);
                C<ComboBox>(f, "comboBox1").SelectedIndex = 1;
                Ui.Click(f, "button12_Click");
                Ui.Click(f, "button26_Click");
                Assert.Equal("Back", C<TextBox>(f, "textBox8").Text);
                Ui.Click(f, "button25_Click");
                Assert.Equal("X=0, Y=0", C<TextBox>(f, "textBox7").Text);
                Ui.Click(f, "button24_Click");
                Ui.Click(f, "button14_Click");
                // Both boxes must show the same text after button24_Click and button14_Click,
                // whatever that text is.
                Assert.Equal(C<TextBox>(f, "textBox6").Text, C<TextBox>(f, "textBox15").Text);
                Assert.Equal("0", C<TextBox>(f, "textBox10").Text);
            });
            // The COM9 failure must be the only message; clearing it keeps it out of the checks of
            // later jobs in the same program.
            Assert.Equal(new[] { "Failed to open the serial port." }, app.Messages);
            app.Messages.Clear();
            // Each expected line is matched whole, so the command, its arguments and the reply "
            // -> 0" all have to appear exactly as written.
            Assert.Contains("controller: SETDIR 1 1 -> 0", log);
            Assert.Contains("controller: TDIRATE 4321 -> 0", log);
            Assert.Contains("controller: TDILINES 777 -> 0", log);
        }

        [Fact]
        public void YStageMovesForwardBackToAPositionAndBySteps()
        {
            app.Do(f =>
            {
                // Called again for each check, so every assertion reads the position as it is
                // after the click just made.
                Func<int> y = () => (int)Ui.Call(f, "GetYAxisPosition");
                Ui.Click(f, "button62_Click");
                // Compared with the box text, not with 120000, because another job may have
                // changed textBox27 in the shared program.
                Assert.Equal(C<TextBox>(f, "textBox27").Text, y().ToString());
                Ui.Click(f, "button50_Click");
                Assert.Equal(C<TextBox>(f, "textBox16").Text, y().ToString());
                C<TextBox>(f, "textBox28").Text = "60000";
                Ui.Click(f, "button7_Click");
                Assert.Equal(60000, y());
                C<NumericUpDown>(f, "numericUpDown19").Value = 5000;
                // Taken just before the step so the check holds from any start: from 60000, a step
                // of 5000 must give 65000 in both SetupPositionY and the axis.
                int before = C<int>(f, "SetupPositionY");
                Ui.Click(f, "button76_Click");
                Assert.Equal(before + 5000, C<int>(f, "SetupPositionY"));
                Assert.Equal(before + 5000, y());
                C<NumericUpDown>(f, "numericUpDown27").Value = 1;
                Ui.Click(f, "button44_Click");
                Assert.Equal(C<TextBox>(f, "textBox16").Text, y().ToString());
            });
            // Only this second block is logged, so the driver lines checked below come from
            // button5_Click and button6_Click alone.
            var log = Logged(f =>
            {
                C<NumericUpDown>(f, "numericUpDown2").Value = 12;
                C<NumericUpDown>(f, "numericUpDown12").Value = 14;
                Ui.Click(f, "button5_Click");
                // The box keeps 240000 afterwards in the shared program, which the later
                // box-relative checks tolerate.
                C<TextBox>(f, "textBox27").Text = "240000";
                Ui.Click(f, "button6_Click");
            });
            Assert.Contains("Y driver: sspeed0 = 12", log);
            Assert.Contains("Y driver: sspeed1 = 14", log);
            Assert.Contains("Y driver: range0 = 240000", log);
            Assert.Contains("controller: POSCLR -> 0", log);
        }

        [Fact]
        public void XStageGoesHomeToTheNextLaneAndBySteps()
        {
            var log = Logged(f =>
            {
                C<TextBox>(f, "textBox48").Text = "20";
                Ui.Click(f, "button10_Click");
                C<TextBox>(f, "textBox46").Text = "30000";
                Ui.Click(f, "button13_Click");
                C<TextBox>(f, "textBox45").Text = "50000";
                Ui.Click(f, "button47_Click");
                Ui.Click(f, "button61_Click");
                Assert.Equal("50000", C<TextBox>(f, "textBox14").Text);
                Ui.Click(f, "button60_Click");
                // Going home puts X at the 50000 shown in textBox14, and button60_Click then adds
                // one lane of 30000: 50000 + 30000 = 80000.
                Assert.Equal(80000, (int)Ui.Call(f, "GetXAxisPosition"));
                C<NumericUpDown>(f, "numericUpDown28").Value = 1000;
                // Read before the step so the check is relative: from 80000, a step of 1000 must
                // give 81000.
                int x = C<int>(f, "SetupPositionX");
                Ui.Click(f, "button33_Click");
                Assert.Equal(x + 1000, C<int>(f, "SetupPositionX"));
                Assert.Equal(x + 1000, (int)Ui.Call(f, "GetXAxisPosition"));
            });
            Assert.Contains("X driver: speed = 20", log);
            Assert.Contains("X driver: lane = 30000", log);
            Assert.Contains("X driver: home = 50000", log);
        }

        [Fact]
        public void ServoParametersAreSetAndReadBack()
        {
            app.Do(f =>
            {
                string[] boxes = { "textBox29", "textBox30", "textBox31", "textBox32", "textBox33", "textBox34" };
                string[] buttons = { "button36_Click", "button37_Click", "button38_Click", "button39_Click", "button42_Click", "button43_Click" };
                // Each box is given 200 + i, sent with its own button, then emptied, so the values
                // seen after loading can only have come back from the drives.
                for (int i = 0; i < 6; i++)
                {
                    C<TextBox>(f, boxes[i]).Text = (200 + i).ToString();
                    Ui.Click(f, buttons[i]);
                    C<TextBox>(f, boxes[i]).Text = "";
                }
                Ui.Click(f, "btnLoadXParam_Click");
                Ui.Click(f, "btnLoadYParam_Click");
                // The loads must refill all six boxes in their order, textBox29 with 200 through
                // textBox34 with 205.
                Assert.Equal(new[] { "200", "201", "202", "203", "204", "205" }, boxes.Select(b => C<TextBox>(f, b).Text));
            });
            var log = Logged(f =>
            {
                C<TextBox>(f, "textBox40").Text = "15";
                Ui.Click(f, "button53_Click");
            });
            Assert.Contains("Y driver: speed = 15", log);
        }

        [Fact]
        public void ZFocusEscapesAndReturns()
        {
            var log = Logged(f =>
            {
                Ui.Click(f, "button82_Click");
                C<NumericUpDown>(f, "numericUpDown24").Value = 1500;
                Ui.Click(f, "button84_Click");
                Ui.Click(f, "button85_Click");
                Ui.Click(f, "button83_Click");
            });
            // FindIndex returns -1 when no line matches, so a >= 0 requires the +1500 move and b >
            // a requires the -1500 move to come after it; the whole log is the failure message.
            int a = Array.FindIndex(log, l => l.StartsWith("Z: MOVREL 1500")), b = Array.FindIndex(log, l => l.StartsWith("Z: MOVREL -1500"));
            Assert.True(a >= 0 && b > a, string.Join("\n", log));
        }
    }

    /// <summary>J40, J46: stage init and exit, focus correction kept for the next start (programs of their own).</summary>
    public class StageInitTests
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        [Fact]
        public void StageInitWithZEscapeAndExit()
        {
            // A program of its own, since this job switches the stage on and then off.
            using (var peri = new App(peri: true))
            {
                peri.Do(f =>
                {
                    // A peripheral start shows bestRatePeri and opens tab index 5.
                    Assert.True(Ui.Shown(C<Control>(f, "bestRatePeri")));
                    Assert.Equal(5, C<TabControl>(f, "tabControl1").SelectedIndex);
                    C<CheckBox>(f, "checkBox8").Checked = true;
                    C<CheckBox>(f, "checkBox4").Checked = true;
                    // Both check boxes are set before button92_Click; afterwards the log must hold
                    // INIT 0, INIT 1 and a Z move of 2000 out and back to 0.
                    Ui.Click(f, "button92_Click");
                    Assert.Equal("Stage=ON", C<Label>(f, "label41").Text);
                    Assert.True(C<Button>(f, "button49").Enabled);
                    Assert.False(C<Button>(f, "button46").Enabled);
                });
                string log = peri.SettledLog();
                Assert.Contains("controller: INIT 0 -> 0", log);
                Assert.Contains("controller: INIT 1 -> 0", log);
                Assert.Contains("Z: MOVREL 2000 -> 2000", log);
                Assert.Contains("Z: MOVREL -2000 -> 0", log);
                peri.Do(f =>
                {
                    Ui.Click(f, "button48_Click");
                    Assert.Equal("Stage=OFF", C<Label>(f, "label41").Text);
                    Assert.False(C<Button>(f, "button49").Enabled);
                    // Clicked after the stage is off, so no X line may follow the stop.
                    Ui.Click(f, "button60_Click");   // the stage is off: nothing moves
                });
                log = peri.SettledLog();
                Assert.Contains("controller: STOP 1 -> 0", log);
                // Element 1 of the split is the text after the first "STOP 1"; the assertion above
                // guarantees it exists, and no "X: " in it shows button60_Click sent nothing to X.
                Assert.DoesNotContain("X: ", log.Split(new[] { "STOP 1" }, StringSplitOptions.None)[1]);
            }
        }

        [Fact]
        public void FocusCorrectionSendsTheLaneTableAndIsOnAtTheNextStart()
        {
            using (var app = new App(peri: true))
            {
                app.Do(f =>
                {
                    // The stage is initialised here, since this program is not the shared one.
                    Ui.Click(f, "button46_Click");
                    var grid = C<DataGridView>(f, "dataGridView1");
                    // The value in column 1 of row 2 shows up in the log as FY 1111 and the column
                    // 2 value as FZ 3.5.
                    grid[1, 2].Value = 1111;
                    grid[2, 2].Value = 3.5;
                    C<ComboBox>(f, "comboBox19").SelectedIndex = 2;
                    C<CheckBox>(f, "checkBox6").Checked = true;
                });
                string log = app.SettledLog();
                Assert.Contains("controller: FY 1111 -> 0", log);
                Assert.Contains("controller: FY 39800 -> 0", log);
                Assert.Contains("controller: FZ 3.5", log);
            }
            // Made with fresh: false so the settings saved by the first program are kept;
            // checkBox6 still being checked shows that focus correction was saved and is on again
            // at start.
            using (var app = new App(peri: true, fresh: false))
                app.Do(f => Assert.True(C<CheckBox>(f, "checkBox6").Checked));
        }
    }
}
