/*
 * Plays a stick against the real panel form: the Stick helper receives the panel's datagrams on
 * loopback port 13920 and answers them, and the static helpers build found packets and stored
 * configs. The network tests go through Connect, which searches, answers with a found packet, lets
 * the time timer auto-connect and answers the first config request, so the steps after it run
 * against a connected panel. The other tests skip the socket and feed packets through stick_found,
 * loadConfig or Rx, the way the receive path would. In panel datagrams byte 1 is the command and
 * the payload starts at byte 2, which is why the reads below use offset 2.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using dv4mini;
using Xunit;
using static Program.Tests.Panel;

namespace Program.Tests
{
    public class StickTests
    {
        /// <summary>
        /// These are the trailing bytes of the report packet; the test checks only the title text
        /// the panel builds from them.
        /// </summary>
        static readonly byte[] Serial = { 0x15, 0x03, 0x02, 0x00, 0x12, 0x34 };

        /// <summary>
        /// A found packet: state, version and, when given, the stored config.
        /// </summary>
        static byte[] Found(byte state, string version, byte m2 = 0x34, byte[] cfg = null)
        {
            // The layout is a leading 13, two zero bytes, the address bytes 00 12 m2, the state
            // byte, a 16-character version and an optional config. Changing m2 gives a second
            // stick its own address, and with 0x34 the list shows 001234.
            return new byte[] { 13, 0, 0, 0x00, 0x12, m2, state }.Concat(Bytes(version.PadRight(16))).Concat(cfg ?? new byte[0]).ToArray();
        }

        static byte[] Config(string call, string rxHz, string txHz, string dmrid = "2621002")
        {
            // The 250-byte config holds the callsign at offset 0, the DMR ID at 8, a mode letter
            // at 15, rx and tx frequency in Hz as nine digits at 16 and 25, and the city at 77. A
            // stored rx of 145500000 Hz comes back in the entry box as 145.5.
            byte[] c = new byte[250];
            KMcalc.InsertStringToByteArray(c, 0, 7, call);
            KMcalc.InsertStringToByteArray(c, 8, 7, dmrid);
            KMcalc.InsertStringToByteArray(c, 77, 49, "Potsdam");
            KMcalc.InsertStringToByteArray(c, 15, 1, "D");
            KMcalc.InsertStringToByteArray(c, 16, 9, rxHz);
            KMcalc.InsertStringToByteArray(c, 25, 9, txHz);
            return c;
        }

        static Form1 WithEntries()
        {
            Form1 f = New();
            // The saved config is read first, and then valid callsign and frequency entries are
            // set on top of it before connecting.
            Call(f, "readConfig");
            Get<TextBox>(f, "tb_callsign").Text = "DL1ABC";
            Get<TextBox>(f, "tb_rxqrg").Text = "439.4";
            Get<TextBox>(f, "tb_txqrg").Text = "431.8";
            return f;
        }

        /// <summary>
        /// Search, find, auto-connect and the answers to the first config.
        /// </summary>
        static void Connect(Form1 f, Stick stick, byte[] cfg = null)
        {
            Call(f, "bt_search");
            // Waiting for the search command also records the panel's endpoint and starts its
            // receive thread.
            stick.Next(9);
            stick.Send(Found(0, "fw V1.70", 0x34, cfg));
            // The first two ticks choose the found stick as the remote address, and the third tick
            // sends the config request, command 0.
            Event(f, "timer_time_Tick");
            Event(f, "timer_time_Tick");
            Assert.Equal("127.0.0.1", Get<IPAddress>(f, "RemoteAddress").ToString());
            Event(f, "timer_time_Tick");
            stick.Next(0);
            // This answer carries the stick's address and firmware version, and once it arrives
            // the panel stops searching.
            stick.Send(new byte[] { 2, 0x00, 0x12, 0x34 }.Concat(Bytes("V1.70 ")).ToArray());
            Assert.False(Get<bool>(f, "searchdv4mini"));
        }

        [Fact]
        public void FindConnectReportAndLoseTheStick()
        {
            Form1 f = WithEntries();
            using (Stick stick = new Stick(f))
            {
                Connect(f, stick, Config("DL2XYZ", "145500000", "145500000"));
                // The stick's stored config replaces the entries, so DL1ABC becomes DL2XYZ.
                Assert.Equal("DL2XYZ", Get<TextBox>(f, "tb_callsign").Text);
                Assert.Equal("Potsdam", Get<TextBox>(f, "tb_city").Text);
                Assert.Equal("145.5", Get<TextBox>(f, "tb_rxqrg").Text);
                Assert.Contains("127.0.0.1:13920[free]fw V1.70 001234", Get<ListBox>(f, "lb_dv4miniIPs").Items.Cast<string>());
                Assert.Contains("Stick-ID: 001234", Get<Label>(f, "lb_version").Text);
                stick.Send(new byte[] { 6 });
                Assert.Equal("CCS7", Get<ToolStripStatusLabel>(f, "status_ccs").Text);
                // The bytes 0xFF 0xB0 read as a signed big-endian 16-bit value give -80, which
                // appears as the dBm label and the first RSSI sample.
                stick.Send(new byte[] { 3, 0xFF, 0xB0 }.Concat(Serial).ToArray());
                Assert.Contains("ID: 00-12-34 V1503.02 @ local", f.Text);
                Assert.Equal("-80 dBm", Get<Label>(f, "lb_dbm").Text);
                Assert.Equal(45, Get<ProgressBar>(f, "pb_rssi").Value);
                Assert.Equal(-80, Get<short[]>(f, "rssiarr")[0]);
                stick.Send(1, 0x4B, 0, 0, 0);
                string health = Get<RichTextBox>(f, "tb_health").Text;
                Assert.Contains("DCS-Refl :  OK", health);
                Assert.Contains("DMR-Refl :  ?", health);
                Assert.Contains("USER data:  OK", health);
                // Five ticks with no answer make the panel log the lost connection and start
                // searching again.
                for (int i = 0; i < 5; i++) Event(f, "timer_time_Tick");
                Assert.Contains("connection to  127.0.0.1 lost", Get<RichTextBox>(f, "rtb_debug").Text);
                Assert.True(Get<bool>(f, "searchdv4mini"));
            }
        }

        [Fact]
        public void StoredC4fmConfigGivesReflectorAndRoom()
        {
            Form1 f = New();
            byte[] c = Config("DL2XYZ", "439400000", "431800000");
            // Mode letter F together with FCS00105 at offset 40 is split into reflector FCS001 and
            // room 05.
            KMcalc.InsertStringToByteArray(c, 15, 1, "F");
            KMcalc.InsertStringToByteArray(c, 40, 8, "FCS00105");
            Call(f, "stick_found", new rx_data(IPAddress.Loopback, 13920, Found(0, "fw V1.70", 0x34, c)));
            Call(f, "loadConfig", (byte)0x00, (byte)0x12, (byte)0x34);
            Assert.Equal("FCS001", Get<ListBox>(f, "lb_refname").Text);
            Assert.Equal("05", Get<ListBox>(f, "lb_refport").Text);
        }

        [Fact]
        public void EditsPowerAndLinkGoToTheStick()
        {
            Form1 f = WithEntries();
            using (Stick stick = new Stick(f))
            {
                Connect(f, stick);
                // Drain drops what Connect left unread, so the next Next call sees only datagrams
                // caused by the city edit.
                stick.Drain();
                Get<TextBox>(f, "tb_city").Text = "Hamburg";
                Event(f, "timer_time_Tick");
                Event(f, "timer_time_Tick");
                // The edited city goes out in a new config at payload offset 77, the same offset
                // Config uses.
                Assert.Equal("Hamburg", Encoding.ASCII.GetString(stick.Next(0), 2 + 77, 7));
                stick.Send(1, 1, 0, 0, 0);
                for (int i = 0; i < 3; i++) Event(f, "timer_time_Tick");
                // After the stick's answer and three ticks, the frequencies are sent in Hz as 18
                // digits: 439.4 becomes 439400000, then 431.8 becomes 431800000.
                Assert.Equal("439400000431800000", Encoding.ASCII.GetString(stick.Next(10), 2, 18));

                Get<TrackBar>(f, "tb_power").Value = 3;
                Event(f, "tb_power_Scroll");
                // Power level 3 is sent as payload byte 0 of command 3, and the label shows 2.4mW.
                Assert.Equal(3, stick.Next(3)[2]);
                Assert.Equal("2.4mW", Get<Label>(f, "lb_mw").Text);

                Get<ListBox>(f, "lb_refname").SelectedItem = "DCS001";
                Get<ListBox>(f, "lb_refport").SelectedItem = "C";
                Event(f, "button1_Click");
                // Linking sends reflector name and port run together; the stick's echo is shown
                // with a dash between them.
                Assert.Equal("DCS001C", Encoding.ASCII.GetString(stick.Next(2), 2, 7));
                stick.Send(Bytes("\x05" + "DCS001C"));
                Assert.Equal("connected to DCS001-C", Get<ToolStripStatusLabel>(f, "status_connstatus").Text);
                Event(f, "button4_Click");
                // Disconnect goes out as the text disconnect on the same command 2.
                Assert.Equal("disconnect", Encoding.ASCII.GetString(stick.Next(2), 2, 10));
                stick.Send(9);
                Assert.Equal("disconnected", Get<ToolStripStatusLabel>(f, "status_connstatus").Text);
            }
        }

        [Fact]
        public void RadioSideReportsShowWhereTheCodePutsThem()
        {
            Form1 f = New();
            // The form is shown so that the Visible checks below can return true.
            f.Show();
            Rx(f, 4, 1, 0);
            Assert.Equal(Color.Red, Get<ToolStripStatusLabel>(f, "status_rxtx").BackColor);
            Rx(f, 4, 0, 0);
            Assert.Equal(SystemColors.Control, Get<ToolStripStatusLabel>(f, "status_rxtx").BackColor);
            Rx(f, Bytes("\x0c" + "DL2XYZ  /ID51"));
            Assert.Contains("DL2XYZ  /ID51", Get<RichTextBox>(f, "rtb_info").Text);
            Get<RadioButton>(f, "rb_mode_dmr").Checked = true;
            // In DMR mode this report makes the BER bar visible.
            Rx(f, 4, 0, 1);
            Assert.True(Get<KMProgressBar>(f, "pg_ber").Visible);
            for (int i = 0; i < 10; i++) Rx(f, 14, 1, 5, 9);
            // After ten of these reports, the BER display turns the bar red.
            Call(f, "doBERdisplay");
            Assert.Equal(Color.Red, Get<KMProgressBar>(f, "pg_ber").ForeColor);
            for (int i = 0; i < 4; i++) Rx(f, 15);
            Assert.True(Get<System.Windows.Forms.Panel>(f, "panel_data_red").Visible);
            Rx(f, Bytes("\0MAIN. stick says hello"));
            Assert.Contains("MAIN. stick says hello", Get<RichTextBox>(f, "rtb_debug").Text);
        }

        [Fact]
        public void SticksOnNearFrequenciesRaiseTheLoopWarning()
        {
            Form1 f = New();
            Call(f, "stick_found", new rx_data(IPAddress.Loopback, 13920, Found(0, "fw V1.70", 0x34, Config("DL1ABC", "439400000", "431800000"))));
            // The second stick receives on 431.82 MHz, only 20 kHz from the first stick's 431.8
            // transmit frequency.
            Call(f, "stick_found", new rx_data(IPAddress.Loopback, 13921, Found(0, "fw V1.70", 0x78, Config("DL1ABC", "431820000", "439000000"))));
            Assert.True((bool)Call(f, "checkLoops"));
            Assert.Contains("LOOP WARNING", Get<RichTextBox>(f, "rtb_debug").Text);
            // Besides returning true and writing the warning, the loop check leaves the status at
            // disconnected.
            Assert.Equal("disconnected", Get<ToolStripStatusLabel>(f, "status_connstatus").Text);
        }

        [Fact]
        public void AutoConnectTakesTheBootloaderFirst()
        {
            Form1 f = New();
            Call(f, "stick_found", new rx_data(IPAddress.Loopback, 13920, Found(0, "fw V1.70", 0x34)));
            // The bootloader stick has state 3 and is found after the firmware stick on port
            // 13920.
            Call(f, "stick_found", new rx_data(IPAddress.Loopback, 13921, Found(3, "bootloader", 0x78)));
            Event(f, "timer_time_Tick");
            Event(f, "timer_time_Tick");
            // After two ticks the panel has connected to port 13921, the bootloader, even though
            // it was found second.
            Assert.Equal(13921, Get<int>(f, "RemotePort"));
        }
    }
}
