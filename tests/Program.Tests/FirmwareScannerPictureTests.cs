/*
 * Checks the firmware page upload, the DMR scanner and the heard-call picture loader. The form
 * tests build a Form1 through the Panel helpers, set and read its private members by name, and
 * feed it datagrams or timer ticks. The upload and scanner tests also pass packets to and from a
 * Stick opened on the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using dv4mini;
using Wqrz;
using Xunit;
using static Program.Tests.Panel;

namespace Program.Tests
{
    public class FirmwareTests
    {
        [Fact]
        public void CrcIsCcittWithInitialFFFF()
        {
            // Only the first 9 bytes count, so the trailing "xx" is ignored; 0x29B1 is the CCITT
            // check value of "123456789" with start 0xFFFF.
            Assert.Equal(0x29B1, new crc().calcCRC(Encoding.ASCII.GetBytes("123456789xx"), 9));
        }

        [Fact]
        public void PageRequestGetsAddressLengthDataAndCrc()
        {
            string fw = Path.GetTempFileName();
            // 1300 bytes whose values count 0 to 255 and wrap, so each byte's value is its offset
            // modulo 256.
            File.WriteAllBytes(fw, Enumerable.Range(0, 1300).Select(i => (byte)i).ToArray());
            Form1 f = New();
            Set(f, "firmwarefile", fw);
            Set(f, "searchdv4mini", false);
            using (Stick stick = new Stick(f))
            {
                Call(f, "bt_search");
                stick.Next(9);
                stick.Send(7, 0x00, 0x42, 0x00, 0x00);
                byte[] page = stick.Next(6).Skip(2).ToArray();
                Assert.Equal(522, page.Length);
                // After the four echoed address bytes, 0x00000514 is 1300, the length of the whole
                // file.
                Assert.Equal(new byte[] { 0, 0, 0x42, 0, 0, 0, 0x05, 0x14 }, page.Take(8));
                Assert.Equal(0, page[8]);
                // Data runs from page[8] to page[519]; 0 at 8 and 255 at 263 show it starts at an
                // offset that is a multiple of 256.
                Assert.Equal(255, page[8 + 255]);
                ushort c = new crc().calcCRC(page, 520);
                // The CRC over the 520 bytes before it is sent low byte first.
                Assert.Equal(c, page[520] | page[521] << 8);
                // The bar agrees with 512 × 100 / 1300 = 39 in integer division.
                Assert.Equal(39, Get<ProgressBar>(f, "pb_bootload").Value);
            }
            File.Delete(fw);
        }
    }

    public class ScannerTests
    {
        [Fact]
        public void MasterInfoShowsScanAndEcho()
        {
            Form1 f = New();
            f.Show();
            Get<RadioButton>(f, "rb_mode_dmr").Checked = true;
            // A kind 0x10 datagram whose two flag characters "11" show the scan and echo buttons;
            // "00" hides scan again.
            Rx(f, Bytes("\x10" + "11"));
            Assert.True(Get<Button>(f, "bt_dmrscan").Visible);
            Assert.True(Get<Button>(f, "bt_dmrecho").Visible);
            Rx(f, Bytes("\x10" + "00"));
            Assert.False(Get<Button>(f, "bt_dmrscan").Visible);
        }

        [Fact]
        public void SelectionGivesTenSlots()
        {
            Form1 f = New();
            dmrscanselection d = new dmrscanselection(Get<reflisten>(f, "refl"), '0');
            CheckedListBox list = d.Controls.OfType<CheckedListBox>().Single();
            list.SetItemChecked(0, true);
            list.SetItemChecked(2, true);
            Call(d.Controls.OfType<Button>().First(b => b.Text == "OK"), "OnClick", EventArgs.Empty);
            // Items 0 and 2 are 4001 and 4003; each of the eight unpicked slots is four blanks and
            // '$', 50 characters in all.
            Assert.Equal("4001$4003$" + string.Concat(Enumerable.Repeat("    $", 8)), d.sresult);
        }

        [Fact]
        public void ScannerRunsReportsItsGroupAndEchoStopsIt()
        {
            Form1 f = New();
            Set(f, "searchdv4mini", false);
            using (Stick stick = new Stick(f))
            {
                Call(f, "bt_search");
                stick.Next(9);
                statics.DMRscanstring = "4001$4003$" + string.Concat(Enumerable.Repeat("    $", 8));
                Call(f, "switchScanner", true);
                // Bytes 2 to 51 of the next packet carry the 50-character scan string unchanged.
                Assert.Equal(statics.DMRscanstring, Encoding.ASCII.GetString(stick.Next(11), 2, 50));
                Assert.Equal(Color.Gold, Get<Button>(f, "bt_dmrscan").BackColor);
                Event(f, "timer_250ms_Tick");
                Assert.Equal("4003", Get<Label>(f, "lb_scanrun").Text);
                stick.Send(Bytes("\0DMR scanner GROUP=4003"));
                Assert.Equal("4003", Get<Label>(f, "lb_dmrscn").Text);
                Event(f, "bt_dmrecho_Click");
                // Echo sends ten blank slots, then a packet with 4999 in bytes 2 to 5, and turns
                // the scanner off.
                Assert.Equal(string.Concat(Enumerable.Repeat("    $", 10)), Encoding.ASCII.GetString(stick.Next(11), 2, 50));
                Assert.Equal("4999", Encoding.ASCII.GetString(stick.Next(2), 2, 4));
                Assert.False(statics.scanneron);
            }
        }
    }

    public class PictureTests
    {
        static void Wait(Func<bool> done)
        {
            // Polls up to 50 times at 100 ms, about 5 s, and returns even if done never turns
            // true.
            for (int i = 0; i < 50 && !done(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void HeardCallWithPictureGetsPictureThenCaption()
        {
            qrz q = new qrz();
            // Trimmed and cut at the first blank, "DL1ABC  /ID51" becomes DL1ABC.
            q.showCall("DL1ABC  /ID51");
            Assert.Equal("DL1ABC", q.lastcall);
            Wait(() => q.newpic);
            Assert.Equal(200, q.getPic().Width);
            Assert.Equal("DL1ABC", q.piccall);
            // Clearing newpic ends the loader's wait of up to 2 s, so the caption turns valid
            // sooner.
            q.newpic = false;
            Wait(() => q.qthstringvalid);
            Assert.Equal("DL1ABC Hans&Berlin JO62QM", q.qthstring);
            q.Stop();
        }

        [Fact]
        public void HeardCallWithoutPictureSaysSo()
        {
            Form1 f = New();
            Rx(f, Bytes("\x0c" + "DL9NOP  /ID51"));
            qrz q = Get<qrz>(f, "wqrz");
            // When the picture download fails, the loader sets nopic and clears the picture.
            Wait(() => q.nopic);
            Event(f, "timer_time_Tick");
            Assert.Equal("DL9NOP: no picture found", Get<Label>(f, "lb_picinfo").Text);
            Assert.Null(q.getPic());
        }
    }
}
