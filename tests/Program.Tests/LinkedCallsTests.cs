/*
 * Checks how SetDCSLinkList turns the shared linked-list string into the calls box and the
 * reflector info box, for D-Star and C4FM, and how statics finds reflector hosts and ports in the
 * loaded lists.
 */
using System.Windows.Forms;
using dv4mini;
using Xunit;
using static Program.Tests.Panel;

namespace Program.Tests
{
    public class LinkedCallsTests
    {
        /// <summary>
        /// Sets statics.DCSLinkedList first, since that is the string SetDCSLinkList works from,
        /// and returns the calls box text.
        /// </summary>
        static string Show(Form1 f, string list)
        {
            statics.DCSLinkedList = list;
            Call(f, "SetDCSLinkList");
            return Get<RichTextBox>(f, "rtb_conncalls").Text;
        }

        [Fact]
        public void DstarModuleListAndReflectorInfo()
        {
            Form1 f = New();
            Call(f, "readConfig");
            Get<ListBox>(f, "lb_refname").SelectedItem = "DCS001";
            Get<ListBox>(f, "lb_refport").SelectedItem = "C";
            // Four stations in all, three on module C; calls are laid out in 15-character columns.
            string calls = Show(f, "DCS001;C,DL1ABC\nA,DB0XYZ\nC,DL2XYZ\nC,DL3QQQ");
            Assert.Contains("DCS001 total: 4 Stations", calls);
            Assert.Contains("Module C linked: 3 Stations", calls);
            Assert.Contains("DL1ABC".PadRight(15) + "DL2XYZ", calls);
            string info = Get<RichTextBox>(f, "rtb_refinfo").Text;
            Assert.Contains("Module: A\nDB0XYZ", info);
            Assert.Contains("Module: C\nDL1ABC , DL2XYZ , DL3QQQ", info);
        }

        [Fact]
        public void C4fmModulesAreNumeric()
        {
            Form1 f = New();
            Get<RadioButton>(f, "rb_c4fm").Checked = true;
            Get<ListBox>(f, "lb_refname").SelectedItem = "FCS001";
            Get<ListBox>(f, "lb_refport").SelectedItem = "05";
            string calls = Show(f, "FCS001;0,DL1ABC-05\n1,DL2XYZ-01");
            Assert.Contains("Module 05 linked: 1 Stations", calls);
            Assert.Contains("Module: 1\nDL2XYZ", Get<RichTextBox>(f, "rtb_refinfo").Text);
        }

        [Fact]
        public void AnUnlinkedReflectorShowsNoCalls()
        {
            Form1 f = New();
            // A blank list gives no stations.
            Assert.Contains("0 calls", Show(f, "  "));
        }

        [Fact]
        public void ReflectorAddressesComeFromTheLists()
        {
            New();
            statics.linkedRef = "DCS002";
            Assert.Equal("127.0.0.1", statics.getactDCSrefIP());
            statics.linkedRef = "PCS002";
            // PCS002 is found once fcs.txt has no match, and its port comes from the fifth field.
            Assert.Equal(42102, statics.getC4FM_PORT());
            statics.linkedRef = "XYZ999";
            // An unknown reflector gives port 0 and no host.
            Assert.Equal(0, statics.getC4FM_PORT());
            Assert.Null(statics.getactDCSrefIP());
        }
    }
}
