/*
 * Checks the list loading, and how the panel's lists follow the chosen mode, reflector kind, DMR
 * master and time slot. It also checks callsign lookup for DMR IDs. The names, counts and
 * descriptions checked are those of the list files the tests run with.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dv4mini;
using Xunit;
using static Program.Tests.Panel;

namespace Program.Tests
{
    public class ListTests
    {
        /// <summary>
        /// Item texts in display order.
        /// </summary>
        static string[] Items(ListBox l) { return l.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

        [Fact]
        public void ListsLoadAndSavedCopiesServeWhenTheServiceIsDown()
        {
            Form1 f = New();
            reflisten refl = Get<reflisten>(f, "refl");
            Assert.True(refl.ListsAvailable());
            Assert.True(refl.fcsloaded && refl.pcsloaded && refl.dmrts1loaded && refl.masterloaded && refl.branddmrloaded && refl.brandmasterloaded);
            System.Threading.Thread.Sleep(500);  // copies written by the other panels' loads
            // The private static dictionary is shared by every reflisten, so clearing it empties
            // the lists for all panels at once.
            var lists = (Dictionary<string, List<string[]>>)typeof(reflisten).GetField("lists", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            lock (lists) lists.Clear();
            Assert.False(refl.ListsAvailable());
            // The copies in the user app data folder bring back the three lists ListsAvailable
            // needs.
            Assert.True(refl.LoadBackupLists());
            Assert.Equal(new[] { "DCS001", "DCS002" }, refl.getDCSreflectorNumbers());
        }

        [Fact]
        public void DstarListsFillPerReflectorKind()
        {
            Form1 f = New();
            ListBox names = Get<ListBox>(f, "lb_refname"), modules = Get<ListBox>(f, "lb_refport");
            Get<RadioButton>(f, "rb_selxref").Checked = true;
            Assert.Equal(new[] { "XRF001", "XRF002" }, Items(names));
            Assert.Equal(5, modules.Items.Count);
            Get<RadioButton>(f, "rb_selref").Checked = true;
            Assert.Equal(new[] { "REF001", "REF002" }, Items(names));
            Get<RadioButton>(f, "rb_seldcs").Checked = true;
            Assert.Equal(new[] { "DCS001", "DCS002" }, Items(names));
            // DCS reflectors offer 26 modules, against 5 for XRF.
            Assert.Equal(26, modules.Items.Count);
            names.SelectedItem = "DCS001";
            modules.SelectedItem = "C";
            // The description is the third field of the dcs.txt entry for DCS001, module C.
            Assert.Equal("Germany Chat", Get<Label>(f, "label_refDescription").Text);
        }

        [Fact]
        public void DmrMastersTimeslotsAndBrandmasterTalkgroups()
        {
            Form1 f = New();
            Call(f, "readConfig");
            ComboBox masters = Get<ComboBox>(f, "cb_dmrmasterlist");
            ListBox names = Get<ListBox>(f, "lb_refname");
            // The DMR-plus masters come first; the BR: masters follow because brandmaster.txt has
            // loaded.
            Assert.Equal(new[] { "DMRplus-Germany", "DMRplus-Europe", "BR:Germany", "BR:Europe" }, masters.Items.Cast<string>());
            masters.SelectedItem = "DMRplus-Europe";
            Get<RadioButton>(f, "rb_mode_dmr").Checked = true;
            Get<RadioButton>(f, "rb_dmr_ts1").Checked = true;
            // Time slot 1 matches dmrts1.txt, and time slot 2 matches the DMR-plus reflectors of
            // dmr.txt.
            Assert.Equal(new[] { "8", "9" }, Items(names));
            Get<RadioButton>(f, "rb_dmr_ts2").Checked = true;
            Assert.Equal(new[] { "4001", "4002", "4003" }, Items(names));
            names.SelectedItem = "4002";
            Assert.Equal("Europe", Get<Label>(f, "label_refDescription").Text);
            masters.SelectedItem = "BR:Germany";
            // A master named "BR:…" switches the names to the talk groups of branddmr.txt.
            Assert.Equal(new[] { "2621", "2622" }, Items(names));
            Assert.False(Get<GroupBox>(f, "gpbox_dmr").Visible);
            // The master's address is the second field of its list entry.
            Assert.Equal("127.0.0.1", Get<string>(f, "dmrmasterIP"));
        }

        [Fact]
        public void C4fmP25AndDpmrLists()
        {
            Form1 f = New();
            ListBox names = Get<ListBox>(f, "lb_refname"), modules = Get<ListBox>(f, "lb_refport");
            Get<RadioButton>(f, "rb_c4fm").Checked = true;
            Assert.Equal(new[] { "FCS001", "FCS002" }, Items(names));
            // Module numbers are two-digit text, so index 5 reads "05".
            Assert.Equal("05", modules.Items[5]);
            names.SelectedItem = "FCS001";
            modules.SelectedItem = "05";
            Assert.Equal("Test Room 5", Get<Label>(f, "label_refDescription").Text);
            Get<RadioButton>(f, "rb_p25").Checked = true;
            Assert.Equal(new[] { "PCS001", "PCS002" }, Items(names));
            names.SelectedItem = "PCS002";
            modules.SelectedItem = "20";
            Assert.Equal("P25 Europe", Get<Label>(f, "label_refDescription").Text);
            Get<RadioButton>(f, "rb_dpmr").Checked = true;
            // dPMR shows only PCS001 of the two PCS reflectors.
            Assert.Equal(new[] { "PCS001" }, Items(names));
        }

        [Fact]
        public void DmrIdGivesCallsignOrMarksUnknown()
        {
            Form1 f = New();
            TextBox id = Get<TextBox>(f, "tb_dmrid"), call = Get<TextBox>(f, "tb_callsign");
            id.Text = "2621002";
            // A known ID fills in the callsign and keeps the normal background.
            Assert.Equal("DL2XYZ", call.Text);
            Assert.Equal(SystemColors.Window, id.BackColor);
            id.Text = "2629999";
            // An unknown ID shows "???" and turns the ID box red.
            Assert.Equal("???", call.Text);
            Assert.Equal(Color.Red, id.BackColor);
        }

        [Fact]
        public void DmrIdsInDebugLinesAndTalkersShowCallsigns()
        {
            Form1 f = New();
            Rx(f, Bytes("\0DMR. voice from 2621001 to 4001"));
            // Six- or seven-digit IDs in debug lines get their callsign in brackets.
            Assert.Contains("2621001 (DL1ABC) to 4001", Get<RichTextBox>(f, "rtb_debug").Text);
            Rx(f, Bytes("\x0b" + "2621002"));
            // A kind 0x0b datagram with an ID puts the ID and the call, split by '/', in the
            // status strip.
            Assert.StartsWith("2621002/DL2XYZ > ", Get<ToolStripStatusLabel>(f, "status_rxtx").Text);
        }
    }
}
