/*
 * Drives the real panel form without a stick by firing its private timer and event handlers
 * through the reflection helpers, then reading its controls and fields. The tests cover start-up,
 * entry checks, the language switch, saving and reading the config file, and the status bar. Each
 * test builds its own form with New, and handlers run only when a test calls them, in the order it
 * calls them. Two tests change process-wide state, namely the working folder and the shared
 * running flag, and restore it in finally blocks. Test parallelization is off for the assembly, so
 * those changes can't overlap another test.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using dv4mini;
using Xunit;
using static Program.Tests.Panel;

namespace Program.Tests
{
    public class PanelTests
    {
        [Fact]
        public void StartShowsSplashLoadsListsStartsServiceAndClosingStopsIt()
        {
            // The working folder is kept here because the test points it at the stubs folder and
            // must put it back for the tests that follow.
            string cwd = Environment.CurrentDirectory;
            Form1 f = New();
            try
            {
                // The panel runs in its working folder, where it finds the service.
                Environment.CurrentDirectory = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs"));
                // One tick of the start timer is enough for all three checks below: the splash
                // form is disposed, the service process is running, and the start timer is
                // switched off.
                Event(f, "timer_startsystem_Tick");
                Assert.True(Get<Form>(f, "sp").IsDisposed);
                Process service = Get<Process>(f, "cmd");
                Assert.NotNull(service);
                Assert.False(service.HasExited);
                Assert.False(Get<System.Windows.Forms.Timer>(f, "timer_startsystem").Enabled);
                // The closing handler is called with a null sender, as with every other handler
                // here; the service process must then exit within five seconds.
                Call(f, "Form1_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
                Assert.True(service.WaitForExit(5000));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                // The shared running flag is switched back on after closing, which is also what
                // New does before building a form.
                statics.running = true;
            }
        }

        [Fact]
        public void EntriesAreCheckedAndShiftShown()
        {
            Form1 f = New();
            TextBox call = Get<TextBox>(f, "tb_callsign"), city = Get<TextBox>(f, "tb_city");
            TextBox rx = Get<TextBox>(f, "tb_rxqrg"), tx = Get<TextBox>(f, "tb_txqrg");
            call.Text = "DL1ABC";
            // The callsign box turns red only while it is empty, and white again once it holds
            // text.
            Assert.Equal(Color.White, call.BackColor);
            call.Text = "";
            Assert.Equal(Color.Red, call.BackColor);
            call.Text = "DL1ABC";
            // 49 characters are one too many for the city, and 48 are accepted.
            city.Text = new string('x', 49);
            Assert.Equal(Color.Red, city.BackColor);
            city.Text = new string('x', 48);
            Assert.Equal(Color.White, city.BackColor);
            // 300 is refused for rx and 460 for tx, while 439.4 and 431.8 are accepted.
            rx.Text = "300";
            Assert.Equal(Color.Red, rx.BackColor);
            rx.Text = "439.4";
            tx.Text = "460";
            Assert.Equal(Color.Red, tx.BackColor);
            tx.Text = "431.8";
            Assert.Equal(Color.White, rx.BackColor);
            Assert.Equal(Color.White, tx.BackColor);
            // With rx 439.4 and tx 431.8, tx is 7.6 MHz below rx, shown as DUP- with three
            // decimals; equal frequencies show SIMPLEX instead.
            Assert.Equal("DUP-  7.600 MHz", Get<Label>(f, "lb_shift").Text);
            tx.Text = "439.4";
            Assert.Equal("SIMPLEX", Get<Label>(f, "lb_shift").Text);
        }

        [Fact]
        public void LanguageSwitchesTexts()
        {
            Form1 f = New();
            // Checking a language button retranslates the visible texts at once, with no restart
            // or reload.
            Get<RadioButton>(f, "rb_german").Checked = true;
            Assert.Equal("VERBINDEN", Get<Button>(f, "button1").Text);
            Assert.Equal("Hotspot Rufz.", Get<Label>(f, "label1").Text);
            Get<RadioButton>(f, "rb_english").Checked = true;
            Assert.Equal("CONNECT", Get<Button>(f, "button1").Text);
        }

        [Fact]
        public void ClosingSavesSettingsAndNextStartReadsThem()
        {
            // The config lives in the user app-data folder; the finally block deletes it and its
            // backup so no later run starts from this test's settings.
            string cfg = Application.UserAppDataPath + "//dv4mini.cfg";
            Form1 f = New();
            try
            {
                Get<TextBox>(f, "tb_callsign").Text = "DL1ABC";
                Get<TextBox>(f, "tb_city").Text = "Berlin";
                Get<TextBox>(f, "tb_qthloc").Text = "JO62QM";
                Get<RadioButton>(f, "rb_c4fm").Checked = true;
                Get<TextBox>(f, "tb_rxqrg").Text = "439.4";
                Get<TextBox>(f, "tb_txqrg").Text = "431.8";
                Get<RadioButton>(f, "rb_german").Checked = true;
                Get<CheckBox>(f, "cb_fixurl").Checked = true;
                Get<TextBox>(f, "tb_fixurl").Text = "127.0.0.1";
                Get<RadioButton>(f, "rb_network").Checked = true;
                // Closing the form is what writes the file that the second form reads.
                Call(f, "Form1_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
                statics.running = true;

                Form1 g = New();
                // Without a path, readConfig loads the file saved at closing.
                Call(g, "readConfig");
                Assert.Equal("DL1ABC", Get<TextBox>(g, "tb_callsign").Text);
                Assert.Equal("Berlin", Get<TextBox>(g, "tb_city").Text);
                Assert.Equal("JO62QM", Get<TextBox>(g, "tb_qthloc").Text);
                Assert.True(Get<RadioButton>(g, "rb_c4fm").Checked);
                Assert.Equal("439.4", Get<TextBox>(g, "tb_rxqrg").Text);
                Assert.Equal("431.8", Get<TextBox>(g, "tb_txqrg").Text);
                // German is stored as the language character '1'.
                Assert.Equal('1', Get<char>(g, "language"));
                Assert.True(Get<RadioButton>(g, "rb_network").Checked);
                Assert.True(Get<CheckBox>(g, "cb_fixurl").Checked);
                Assert.Equal("127.0.0.1", Get<TextBox>(g, "tb_fixurl").Text);

                // A file of an older version ends before the last stick's MAC lines.
                File.WriteAllLines(cfg, File.ReadAllLines(cfg).Take(39));
                // The callsign is cleared first, so finding it filled again proves the shortened
                // file was read.
                Get<TextBox>(g, "tb_callsign").Text = "";
                // The shortened file is still read, and readConfig returns true for it.
                Assert.True((bool)Call(g, "readConfig", cfg));
                Assert.Equal("DL1ABC", Get<TextBox>(g, "tb_callsign").Text);
                Assert.True(File.Exists(cfg));
            }
            finally
            {
                // Both files are deleted even when an assert fails, so the next run starts clean.
                File.Delete(cfg);
                File.Delete(Application.UserAppDataPath + "//dv4mini_backup.cfg");
                statics.running = true;
            }
        }

        [Fact]
        public void StatusBarShowsUtcTimeAndCpuLoad()
        {
            Form1 f = New();
            // The time timer is ticked twice before the checks.
            Event(f, "timer_time_Tick");
            Event(f, "timer_time_Tick");
            Assert.Matches(@"^\d\d:\d\d:\d\d UTC$", Get<ToolStripStatusLabel>(f, "status_time").Text);
            // The CPU label starts with the core count of this machine.
            Assert.StartsWith("CPU " + Environment.ProcessorCount + " cores: ", Get<Label>(f, "lb_cpuusage").Text);
        }
    }
}
