/*
 * Extends the main form with firmware page transfer, interface language and help texts, reflector
 * list building, RSSI history drawing and a background query for linked-station lists. Firmware
 * flashing is request-driven: each incoming request carries a device address, SendFlashPage
 * answers with the matching 512-byte page of firmwarefile through udpSend, and emptying
 * firmwarefile after the short final page ends the exchange. The mode radio buttons and the master
 * combo box route through populateListboxes and the fill methods, which rebuild lb_refname and
 * lb_refport from refl or ReflectorIP and then call showref. Several handlers do nothing but set
 * doset to 1. udpgetcallloop runs until statics.running is false and works with opmode and statics
 * flags: showLinkedList starts a query, and DCSLinkedList with NewDCSLinkedListAvailable carry the
 * answer back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
namespace dv4mini
{
   public partial class Form1 : Form
  {
    /// <summary>
    /// Answers one bootloader page request. rx starts with a little-endian 32-bit address; its top
    /// four bits are masked off and addresses below 16384 are ignored, so address 16384 maps to
    /// file offset 0. The 522-byte reply holds the address big-endian in bytes 0–3, the file length
    /// big-endian in 4–7, 512 data bytes in 8–519 and a CRC in 520–521, low byte first. Example: rx
    /// = 00 48 00 00 gives address 18432 and offset 2048, the fifth page.
    /// </summary>
    public void SendFlashPage(byte[] rx)
    {
      bool flend = false;
      // With no firmware file, including after the final page has emptied firmwarefile, the
      // request gets no reply.
      if (!File.Exists(this.firmwarefile))
        return;
      byte[] tx = new byte[522];
      uint adr = (uint) (rx[0] + rx[1] * 256 + rx[2] * 256 * 256 + rx[3] * 256 * 256 * 256);
      // Keeps the low 28 bits; 268435455 is 0x0FFFFFFF.
      uint adrlong = adr & 268435455U;
      if (adrlong < 16384U)
        return;
      uint offset = adrlong - 16384U;
      // Echoes the requested address with the byte order reversed, most significant byte first.
      tx[3] = rx[0];
      tx[2] = rx[1];
      tx[1] = rx[2];
      tx[0] = rx[3];
      FileInfo info = new FileInfo(this.firmwarefile);
      long totallen = info.Length;
      // Total file length, most significant byte in tx[4].
      tx[7] = (byte) (totallen & byte.MaxValue);
      tx[6] = (byte) (totallen >> 8 & byte.MaxValue);
      tx[5] = (byte) (totallen >> 16 & byte.MaxValue);
      tx[4] = (byte) (totallen >> 24 & byte.MaxValue);
      // Percentage of the file already sent; offset is promoted to long for the division. Example:
      // offset 32768 of a 65536-byte file gives 50.
      this.bootprogress = (int) (offset * 100U / totallen);
      // Setting Value outside the progress bar's range throws; the exception is only logged, so
      // the page is still sent.
      try
      {
        this.pb_bootload.Value = this.bootprogress;
      }
      catch
      {
        Console.WriteLine("PG value: " + this.bootprogress.ToString());
      }
      BinaryReader br = new BinaryReader(File.Open(this.firmwarefile, FileMode.Open));
      byte[] buf = new byte[1024];
      try
      {
        // Skips to the page start one byte at a time; an offset past the end throws
        // EndOfStreamException, which the catch below logs, leaving buf all zero.
        for (int index = 0; index < offset; ++index)
          br.ReadByte();
        // A short read marks the final page: the unread tail of buf stays zero, progress resets
        // and firmwarefile is emptied so later requests return at the File.Exists check. When the
        // file length is a multiple of 512, its last full page goes out as a normal page and the
        // next request reads zero bytes and sends an all-zero final page.
        if (br.Read(buf, 0, 512) < 512)
        {
          this.bootprogress = 0;
          flend = true;
          this.firmwarefile = "";
        }
      }
      catch
      {
        Console.WriteLine("ERROR: read past end of file");
      }
      br.Close();
      // Only the first 512 bytes of buf are copied into the payload.
      for (int index = 0; index < 512; ++index)
        tx[8 + index] = buf[index];
      crc cnew = new crc();
      // The CRC covers header and payload, bytes 0 to 519.
      ushort checksum = cnew.calcCRC(tx, 520);
      tx[520] = (byte) (checksum & byte.MaxValue);
      tx[521] = (byte) (checksum >> 8 & byte.MaxValue);
      // Normal pages and the final page go out under different commands; only the final one
      // updates the status label, shows the restart message and sets flashing.
      if (!flend)
      {
        this.udpSend(GUI_FWPAGE, tx, false);
      }
      else
      {
        this.udpSend(GUI_FWLASTPAGE, tx, false);
        // language '0' selects English and any other value German, matching SetLanguage.
        this.lb_bootprogress.Text = this.language == '0' ? "firmware update finished, restart all software !!!" : "Firmwareupdate fertig, starte die Software neu !!!";
        if (this.language == '0')
          MessageBox.Show("Update finished. EXIT and RESTART SOFTWARE !!!", "PLEASE RESTART", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        else
          MessageBox.Show("Update fertig. Bitte Software beenden und neu Starten !!!", "BITTE NEU STARTEN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.flashing = true;
      }
    }

    private void cb_owncallonly_CheckedChanged(object sender, EventArgs e)
    {
      // Stores the checkbox state and sets doset, the flag several handlers in this file raise
      // after a setting changes.
      this.owncallonly = this.cb_owncallonly.Checked;
      this.doset = 1;
    }

    private void rb_english_CheckedChanged(object sender, EventArgs e)
    {
      // Maps the radio pair to language: '0' for English, '1' for German, and '0' when neither is
      // checked; the captions are then switched.
      if (this.rb_english.Checked)
        this.language = '0';
      else if (this.rb_german.Checked)
        this.language = '1';
      else
        this.language = '0';
      this.SetLanguage(this.language);
      this.doset = 1;
    }

    private void cb_dmrmasterlist_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Runs button4's click handler first; SetLanguage labels button4 DISC. or TRENNEN. A master
      // with no known IP leaves dmrmasterIP empty rather than null.
      this.button4_Click(null, null);
      string masterLinked = this.cb_dmrmasterlist.Text;
      string ip = this.refl.GetMasterIP(masterLinked);
      this.dmrmasterIP = ip == null ? "" : ip;
      // Lists are rebuilt only in DMR mode, where the list contents depend on the master name.
      if (this.rb_mode_dmr.Checked)
        this.populateListboxes();
      this.doset = 1;
    }

    /// <summary>
    /// Any value other than '0' selects German. Besides control captions it fills the message
    /// fields loopwarning, versionwarning, listload and listloadtitle in the chosen language.
    /// </summary>
    private void SetLanguage(char lng)
    {
      if (lng == '0')
      {
        this.label1.Text = "Hotspot Callsign";
        this.label8.Text = "Location (City)";
        this.groupBox2.Text = "Personal Settings";
        this.groupBox4.Text = "DV4mini Settings";
        this.groupBox3.Text = "Misc. Settings";
        this.button1.Text = "CONNECT";
        this.button4.Text = "DISC.";
        this.groupBox_network.Text = "Network Settings";
        this.tabPage3.Text = "Expert Settings";
        this.label14.Text = "choose nearest DMR Master:";
        this.cb_owncallonly.Text = "accept your own callsign only";
        this.label17.Text = "DMR - QRG Correction [HZ]:";
        this.label18.Text = "Transmit Buffer Size [s]:";
        this.cb_gateway.Text = "gateway for C4FM repeater call:";
        this.cb_fixurl.Text = "fixed IP/URL :";
        this.label21.Text = "Internet Data\r\nQuality:";
        this.loopwarning = "LOOP WARNING\r\nAt least two of your DV4minis are set to a similar Frequency\r\nDisconnecting Reflectors";
        this.rb_local.Text = "local mode (Stick on this PC)";
        this.rb_network.Text = "network mode (search for sticks in netwok)";
        this.textBox1.Text = "1. Download a new version from firmware-download.example\r\n2. Store the new file on the hard drive\r\n\r\n3. Click [Flash Firmware], see LED: first colored then permanent red. \r\n4. Open-File-Dialog: choose the firmware file on your hard drive\r\n5. wait until data are flashed into DV4mini (red progress bar)\r\n6. wait until DV4mini is restarted\r\n \r\nYou cannot destroy the DV4mini stick even if the update is interruped.\r\nIf the update fails, simply repeat it. If the bootloader does not start, refer the operating manual for instructions how to start it manually.";
        this.versionwarning = "a new firmware V1.64 is required. Please download from firmware-download.example and flash it into the DV4mini";
        this.listload = "Cannot download DCS, DMR and USer Lists from the Reflector Servers. Is your internet connection ok ? Program will exit";
        this.listloadtitle = "Cannot Load Lists";
      }
      else
      {
        this.label1.Text = "Hotspot Rufz.";
        this.label8.Text = "Standort (Stadt)";
        this.groupBox2.Text = "Persönliche Daten";
        this.groupBox4.Text = "DV4mini Einstellungen";
        this.groupBox3.Text = "Verschiedene Einstellungen";
        this.button1.Text = "VERBINDEN";
        this.button4.Text = "TRENNEN";
        this.groupBox_network.Text = "Netzwerkeinstellungen";
        this.tabPage3.Text = "Experteneinstellungen";
        this.label14.Text = "wähle nächsten DMR Master:";
        this.cb_owncallonly.Text = "akzeptiere nur eigenes Call";
        this.label17.Text = "DMR - QRG Korrektur [HZ]:";
        this.label18.Text = "TX Puffer Größe [s]:";
        this.cb_gateway.Text = "Gateway für C4FM Repeater Call:";
        this.cb_fixurl.Text = "feste IP/URL :";
        this.label21.Text = "Internet Daten-\r\nqualität:";
        this.loopwarning = "LOOP WARNUNG\r\nMindestens zwei deiner DV4minis stehen auf ähnlicher QRG\r\nVerbindung zum Reflector wird getrennt";
        this.rb_local.Text = "lokal (Stick an diesem PC)";
        this.rb_network.Text = "Netzwerk (suche Sticks im Netzwerk)";
        this.textBox1.Text = "1. Lade eine neue Version von firmware-download.example\r\n2. Speichere die neue Datei auf der Festplatte\r\n\r\n3. Klicke [Flash Firmware], die bunten LEDs flackern, dann leuchtet rot dauerhaft.\r\n4. Im Datei-Dialog: wähle die Firmwaredatei von der Festplatte aus\r\n5. warte bis der Flashvorgang beendet ist (roter Balken)\r\n6. warte bis DV4mini neu gestartet wurde\r\n\r\nFalls der Update unterbrochen wird oder fehlschlägt wiederhole ihn einfach.\r\nFalls der Bootloader nicht startet, starte ihn manuell wie im Handbuch beschrieben.";
        this.versionwarning = "Firmwareversion 1.64 erforderlich, bitte von firmware-download.example herunterladen und in den DV4mini stick flashen";
        this.listload = "Kann die DCS, DMR und USer Listen nicht vom Reflector herunterladen. Ist die Internetverbindung OK ? Das Programm wird jetzt beendet.";
        this.listloadtitle = "keine Listen verfügbar";
      }
    }

    /// <summary>
    /// Draws the RSSI history: a title, horizontal grid lines every 5 dB between mindBm and maxdBm,
    /// then a trace across rssiarr in which values equal to txdBm mark transmit periods in red
    /// along the bottom edge and all other values are drawn in green. Any exception ends drawing
    /// silently.
    /// </summary>
    private void panel_rssi_Paint(object sender, PaintEventArgs e)
    {
      int rssirange = this.tb_rssires.Value;
      Graphics g = e.Graphics;
      try
      {
        // The caption divides the trackbar value by 60 with integer division, so 90 shows as 1
        // min.
        string caption = "RSSI History " + (rssirange / 60).ToString() + " min.";
        g.DrawString(caption, this.fontbig, Brushes.Gray, this.panel_rssi.Width / 3, 0.0f);
        // Grid lines skip both limits; the top one, at maxdBm - 5, is labelled dBm instead of its
        // number. Example with mindBm -120, maxdBm -50 and height 140: line -100 gives y 20,
        // scaled to 40, drawn 100 pixels from the top.
        for (int line = this.mindBm + 5; line < this.maxdBm; line += 5)
        {
          int y = line - this.mindBm;
          int y2 = y * this.panel_rssi.Height / (this.maxdBm - this.mindBm);
          int y3 = this.panel_rssi.Height - y2;
          g.DrawLine(this.penlightgray, 0, y3, this.panel_rssi.Width - 1, y3);
          string liner = line.ToString();
          if (line == this.maxdBm - 5)
            g.DrawString("dBm", this.font, Brushes.Gray, this.panel_rssi.Width - 30, y3 - 15);
          else
            g.DrawString(liner, this.font, Brushes.Gray, this.panel_rssi.Width - 30, y3 - 15);
        }
        // Samples per pixel column, at least one: when rssirange is smaller than the panel width
        // each column shows one sample.
        int rssifac = Math.Max(1, rssirange / this.panel_rssi.Width);
        int startx = 0;
        int lasty = this.panel_rssi.Height - 1;
        int x = 0;
        int ypos = 0;
        // Each step consumes rssifac samples and advances x by one pixel, so the trace is at most
        // arrlen columns wide; averaging sums the window starting at index.
        for (int index = 0; index < arrlen; index += rssifac)
        {
          int rssival = this.rssiarr[index];
          if (rssifac > 1)
          {
            int rssisum = 0;
            for (int calcindex = index; calcindex < index + rssifac; ++calcindex)
              rssisum += this.rssiarr[calcindex];
            rssival = rssisum / rssifac;
          }
          // A transmit marker draws a red segment down to the bottom row and resets lasty so the
          // next green segment starts from the bottom.
          if (rssival == this.txdBm)
          {
            ypos = this.panel_rssi.Height - 2;
            g.DrawLine(this.penred, startx, lasty, x, ypos);
            lasty = this.panel_rssi.Height - 1;
          }
          else
          {
            // Clamps into range, then scales over a fixed 70 dB span; with height 140, a value 35
            // dB above mindBm lands at y 70.
            if (rssival > this.maxdBm)
              rssival = this.maxdBm;
            if (rssival < this.mindBm)
              rssival = this.mindBm;
            ypos = rssival - this.mindBm;
            ypos = ypos * this.panel_rssi.Height / 70;
            ypos = this.panel_rssi.Height - ypos;
            g.DrawLine(this.pengreen, startx, lasty, x, ypos);
            lasty = ypos;
          }
          startx = x;
          if (++x >= arrlen)
            break;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Only raises rssiinvalidate; repainting depends on code that reads this flag.
    /// </summary>
    private void tb_rssires_Scroll(object sender, EventArgs e) => this.rssiinvalidate = true;

    private void rb_dmr_ts1_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged fires both for the button being cleared and for the one being set; the
      // guard lets only the newly checked one rebuild the list. Mode 1 selects the TS1 list.
      if (!this.rb_dmr_ts1.Checked)
        return;
      this.dmrrefmode = 1;
      this.fillDMRrefList();
      this.setRefListbox();
    }

    private void rb_dmr_ts2_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.rb_dmr_ts2.Checked)
        return;
      // Mode 2 lists the reflectors for the selected DMR master.
      this.dmrrefmode = 2;
      this.fillDMRrefList();
      this.setRefListbox();
    }

    private void rb_seldcs_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.rb_seldcs.Checked)
        return;
      // dstarrefmode 0, 1 and 2 select the DCS, XRF and REF lists in fillDSrefList.
      this.dstarrefmode = 0;
      this.fillDSrefList();
      this.setRefListbox();
    }

    private void rb_selxref_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.rb_selxref.Checked)
        return;
      this.dstarrefmode = 1;
      this.fillDSrefList();
      this.setRefListbox();
    }

    private void rb_selref_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.rb_selref.Checked)
        return;
      this.dstarrefmode = 2;
      this.fillDSrefList();
      this.setRefListbox();
    }

    /// <summary>
    /// Rebuilds names and modules for dstarrefmode: DCS names from refl with duplicates dropped and
    /// modules A to Z; XRF and REF names from ReflectorIP with modules A to E. Any other mode
    /// leaves the lists as they are and only calls showref. Exceptions are logged and skip showref.
    /// </summary>
    private void fillDSrefList()
    {
      try
      {
        if (this.dstarrefmode == 0)
        {
          this.lb_refname.Items.Clear();
          foreach (string dcsreflectorNumber in this.refl.getDCSreflectorNumbers())
          {
            if (!this.lb_refname.Items.Contains(dcsreflectorNumber))
              this.lb_refname.Items.Add(dcsreflectorNumber);
          }
          string[] strArray = new string[26]
          {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"
          };
          this.lb_refport.Items.Clear();
          for (int index = 0; index < strArray.Length; ++index)
            this.lb_refport.Items.Add(strArray[index]);
        }
        if (this.dstarrefmode == 1)
        {
          string[] xrFnames = ReflectorIP.getXRFnames();
          // A null XRF list keeps the previous names and modules; only the description label is
          // cleared.
          if (xrFnames != null)
          {
            this.lb_refname.Items.Clear();
            for (int index = 0; index < xrFnames.Length; ++index)
              this.lb_refname.Items.Add(xrFnames[index]);
            string[] strArray = new string[5]
            {
              "A",
              "B",
              "C",
              "D",
              "E"
            };
            this.lb_refport.Items.Clear();
            for (int index = 0; index < strArray.Length; ++index)
              this.lb_refport.Items.Add(strArray[index]);
          }
          this.label_refDescription.Text = "";
        }
        if (this.dstarrefmode == 2)
        {
          string[] refNames = ReflectorIP.getREFnames();
          this.lb_refname.Items.Clear();
          for (int index = 0; index < refNames.Length; ++index)
            this.lb_refname.Items.Add(refNames[index]);
          string[] strArray = new string[5]
          {
            "A",
            "B",
            "C",
            "D",
            "E"
          };
          this.lb_refport.Items.Clear();
          for (int index = 0; index < strArray.Length; ++index)
            this.lb_refport.Items.Add(strArray[index]);
          this.label_refDescription.Text = "";
        }
        this.showref();
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
      }
    }

    /// <summary>
    /// Mode 1 lists TS1 reflectors, mode 2 those returned for the master name in cb_dmrmasterlist;
    /// other values leave lb_refname untouched. There is no try block, so exceptions reach the
    /// caller.
    /// </summary>
    private void fillDMRrefList()
    {
      if (this.dmrrefmode == 1)
      {
        this.lb_refname.Items.Clear();
        foreach (string ts1reflectorNumber in this.refl.getDMRTS1reflectorNumbers())
          this.lb_refname.Items.Add(ts1reflectorNumber);
      }
      if (this.dmrrefmode != 2)
        return;
      this.lb_refname.Items.Clear();
      foreach (string reflectorNumber in this.refl.getDMRreflectorNumbers(this.cb_dmrmasterlist.Text))
        this.lb_refname.Items.Add(reflectorNumber);
    }

    /// <summary>
    /// Names come from refl with duplicates dropped; ports are two-digit strings 00 to 99, then
    /// showref runs.
    /// </summary>
    private void fillFSrefList()
    {
      try
      {
        this.lb_refname.Items.Clear();
        foreach (string fcsreflectorNumber in this.refl.getFCSreflectorNumbers())
        {
          if (!this.lb_refname.Items.Contains(fcsreflectorNumber))
            this.lb_refname.Items.Add(fcsreflectorNumber);
        }
        string[] strArray = new string[100];
        for (int index = 0; index < 100; ++index)
          strArray[index] = index.ToString("00");
        this.lb_refport.Items.Clear();
        for (int index = 0; index < strArray.Length; ++index)
          this.lb_refport.Items.Add(strArray[index]);
        this.showref();
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
      }
    }

    /// <summary>
    /// Same steps as fillFSrefList, using the PCS names.
    /// </summary>
    private void fillPSrefList()
    {
      try
      {
        this.lb_refname.Items.Clear();
        foreach (string pcsreflectorNumber in this.refl.getPCSreflectorNumbers())
        {
          if (!this.lb_refname.Items.Contains(pcsreflectorNumber))
            this.lb_refname.Items.Add(pcsreflectorNumber);
        }
        string[] strArray = new string[100];
        for (int index = 0; index < 100; ++index)
          strArray[index] = index.ToString("00");
        this.lb_refport.Items.Clear();
        for (int index = 0; index < strArray.Length; ++index)
          this.lb_refport.Items.Add(strArray[index]);
        this.showref();
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
      }
    }

    /// <summary>
    /// Help texts follow rb_english.Checked rather than the language field; each MouseEnter
    /// highlights tb_help in yellow and the matching MouseLeave clears the text and restores the
    /// window colour.
    /// </summary>
    private void cb_txbuffer_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "Internet Speed:\r\n0.25=fast\r\n0.5=good\r\n1.0=medium\r\n1.5=slow";
      else
        this.tb_help.Text = "Internet Speed:\r\n0.25=schnell\r\n0.5=gut\r\n1.0=mittel\r\n1.5=langsam";
    }

    private void cb_autoconnect_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "automatically search the DV4mini in the local computer and the local network";
      else
        this.tb_help.Text = "automatische Suche aller DV4minis am lokalen Rechner und im lokalen Netzwerk";
    }

    private void cb_txbuffer_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    private void cb_calib_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "Frequency\r\nCalibration:\r\n\r\nEnter offset\r\n\r\n(usually -300 to +300 maximum)";
      else
        this.tb_help.Text = "Frequenz\r\nKorrektur:\r\n\r\nGebe Abweichung ein\r\n\r\n(üblich sind maximal -300 bis +300)";
    }

    private void cb_calib_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    private void cb_dmrmasterlist_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "DMR Master Server\r\n\r\nchoose a server closest to your location";
      else
        this.tb_help.Text = "DMR Master Server\r\n\r\nWähle den nächstgelegenen Server";
    }

    private void cb_dmrmasterlist_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    private void tb_c4fm_repeatercall_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "Check to use this DV4mini as a FCS-gateway for Fusion repeaters\r\n\r\nEnter the Callsign of the repeater";
      else
        this.tb_help.Text = "ankreuzen um diesen DV4mini als FCS Gateway für Fusion Repeater zu benutzen\r\n\r\nBitte das Rufzeichen des Repeaters hier eintragen";
    }

    private void tb_c4fm_repeatercall_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    private void cb_owncallonly_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "D-Star only: only routes transmission from the own callsign to the reflector";
      else
        this.tb_help.Text = "nur D-Star: nur Aussendungen des eigenen Rufzeichens werden zum Reflector gesendet";
    }

    private void cb_owncallonly_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    private void cb_hamnet_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "use HAMNET IP addresses instead of internet (if available)";
      else
        this.tb_help.Text = "benutze HAMNET IP Adressen anstelle des Internets (sofern verfügbar)";
    }

    private void cb_hamnet_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    private void tb_fixurl_MouseEnter(object sender, EventArgs e)
    {
      this.tb_help.BackColor = Color.Yellow;
      if (this.rb_english.Checked)
        this.tb_help.Text = "use a fixed IP or URL to connect the DV4mini, disable auto search";
      else
        this.tb_help.Text = "benutze eine feste IP oder URL um zum DV4mini zu verbinden, schalte die automatische Suche aus";
    }

    private void tb_fixurl_MouseLeave(object sender, EventArgs e)
    {
      this.tb_help.Text = "";
      this.tb_help.BackColor = SystemColors.Window;
    }

    /// <summary>
    /// Rebuilds both lists for the checked mode button, tested in the order D-Star, DMR, DPMR,
    /// C4FM, P25, and restores that mode's act_ name and port. The scan and echo controls are
    /// hidden first and no branch here shows them again. Errors are logged.
    /// </summary>
    private void populateListboxes()
    {
      try
      {
        this.lb_refname.Items.Clear();
        this.lb_refport.Items.Clear();
        this.lb_scanrun.Visible = this.bt_dmrscan.Visible = this.lb_dmrscn.Visible = this.bt_dmrecho.Visible = false;
        if (this.rb_mode_dstar.Checked)
        {
          this.lb_refport.Visible = true;
          this.gpbox_dstar.Visible = true;
          this.gpbox_dmr.Visible = false;
          this.fillDSrefList();
          this.lb_refname.Text = this.act_dcsname;
          this.lb_refport.Text = this.act_dcsport;
          this.gb_dstar.Text = "D-Star";
        }
        else if (this.rb_mode_dmr.Checked)
        {
          this.lb_refport.Visible = false;
          this.gpbox_dstar.Visible = false;
          this.gpbox_dmr.Visible = true;
          // A master name starting with BR: forces dmrrefmode 2 before fillDMRrefList runs and
          // hides the timeslot group, so the per-master list is shown.
          if (this.rb_mode_dmr.Checked && this.cb_dmrmasterlist.Text.StartsWith("BR:", StringComparison.Ordinal))
          {
            this.dmrrefmode = 2;
            this.gpbox_dmr.Visible = false;
          }
          this.fillDMRrefList();
          if (this.dmrrefmode == 1)
            this.lb_refname.Text = this.act_dmrts1name;
          if (this.dmrrefmode == 2)
            this.lb_refname.Text = this.act_dmrts2name;
          if (this.rb_mode_dmr.Checked && this.cb_dmrmasterlist.Text.StartsWith("BR:", StringComparison.Ordinal))
          {
            this.gb_dstar.Text = "DMR-Brandmaster";
            this.switchScanner(false);
          }
          else
          {
            // Other masters show both timeslot buttons, and dmrrefmode keeps its previous value.
            this.rb_dmr_ts1.Visible = this.rb_dmr_ts2.Visible = true;
            this.gb_dstar.Text = "DMR-PLUS";
          }
        }
        else if (this.rb_dpmr.Checked)
        {
          this.lb_refport.Visible = true;
          this.gpbox_dstar.Visible = false;
          this.gpbox_dmr.Visible = false;
          this.lb_refname.Items.Add("PCS001");
          // DPMR ports are added as plain numbers 0 to 99, unlike the padded 00 to 99 from
          // fillFSrefList and fillPSrefList.
          for (int index = 0; index < 100; ++index)
            this.lb_refport.Items.Add(index.ToString());
          this.lb_refname.Text = this.act_pcsname;
          this.lb_refport.Text = this.act_pcsport;
          this.gb_dstar.Text = "DPMR";
        }
        else if (this.rb_c4fm.Checked)
        {
          this.lb_refport.Visible = true;
          this.gpbox_dstar.Visible = false;
          this.gpbox_dmr.Visible = false;
          this.lb_refname.Items.Add("FCS001");
          this.fillFSrefList();
          this.lb_refname.Text = this.act_fcsname;
          this.lb_refport.Text = this.act_fcsport;
          this.gb_dstar.Text = "C4FM Fusion";
        }
        else
        {
          // With no mode checked the lists stay empty.
          if (!this.rb_p25.Checked)
            return;
          this.lb_refport.Visible = true;
          this.gpbox_dstar.Visible = false;
          this.gpbox_dmr.Visible = false;
          this.lb_refname.Items.Add("PCS001");
          this.fillPSrefList();
          this.lb_refname.Text = this.act_pcsname;
          this.lb_refport.Text = this.act_pcsport;
          this.gb_dstar.Text = "P25";
        }
      }
      catch
      {
        Console.WriteLine("Populate Listboxes error");
      }
    }

    private void cb_module_SelectedIndexChanged(object sender, EventArgs e) => this.doset = 1;

    private void rb_german_CheckedChanged(object sender, EventArgs e) => this.doset = 1;

    private void cb_calib_SelectedIndexChanged(object sender, EventArgs e) => this.doset = 1;

    private void cb_txbuffer_SelectedIndexChanged(object sender, EventArgs e) => this.doset = 1;

    /// <summary>
    /// Background loop that fetches linked-station lists until statics.running is false. While
    /// showLinkedList is set it sends a query, waits for a reply beginning EEEE, and stores the
    /// text after it in statics.DCSLinkedList; after each round it sleeps 2.5 s.
    /// </summary>
    private void udpgetcallloop()
    {
      UdpClient udpClient = new UdpClient();
      // This 5 s timeout is replaced by 2 s before every receive.
      udpClient.Client.ReceiveTimeout = 5000;
      IPEndPoint localEP = new IPEndPoint(IPAddress.Any, 30051);
      // Receive overwrites the endpoint passed by ref with the sender's address; localEP and fEP
      // serve as those slots.
      IPEndPoint fEP = new IPEndPoint(IPAddress.Any, statics.getC4FM_PORT());
      while (statics.running)
      {
        if (statics.showLinkedList)
        {
          try
          {
            if (this.opmode == 'D')
            {
              // For D-Star, an all-zero 15-byte datagram is sent to UDP port 30051 of
              // the active DCS reflector.
              byte[] dgram = new byte[15];
              IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(KMcalc.GetIP(statics.getactDCSrefIP())), 30051);
              udpClient.Send(dgram, dgram.Length, endPoint);
            }
            if (this.opmode == 'F' || this.opmode == 'P')
            {
              // C4FM and 'P' mode send a 10-byte query, first byte 76, to the C4FM address and
              // port.
              byte[] dgram = new byte[10];
              dgram[0] = 76;
              IPEndPoint dstfEP = new IPEndPoint(IPAddress.Parse(KMcalc.GetIP(statics.getC4FM_IP())), statics.getC4FM_PORT());
              udpClient.Send(dgram, dgram.Length, dstfEP);
            }
          }
          catch (Exception ex)
          {
            Console.WriteLine("e:" + ex.ToString());
          }
          // A receive timeout throws, clears listsread and uses one of ten tries; any datagram
          // received ends the wait, whether or not it carries a list. An opmode other than D, F or
          // P receives nothing and leaves at once.
          int retries = 10;
          while (statics.running)
          {
            try
            {
              byte[] rxdata = null;
              statics.listsread = true;
              udpClient.Client.ReceiveTimeout = 2000;
              if (this.opmode == 'D')
                rxdata = udpClient.Receive(ref localEP);
              if (this.opmode == 'F' || this.opmode == 'P')
                rxdata = udpClient.Receive(ref fEP);
              if (rxdata != null)
              {
                string rxstring = KMcalc.ByteArrayToString(rxdata);
                if (rxstring.StartsWith("EEEE"))
                {
                  // Substring(5) drops the four E characters and the one after them. An empty list
                  // becomes two spaces, and clearing showLinkedList stops further queries until
                  // the flag is set again.
                  statics.DCSLinkedList = rxstring.Substring(5);
                  if (statics.DCSLinkedList == "")
                    statics.DCSLinkedList = "  ";
                  statics.NewDCSLinkedListAvailable = true;
                  statics.showLinkedList = false;
                }
              }
              break;
            }
            catch (Exception)
            {
              statics.listsread = false;
            }
            if (--retries == 0)
              break;
          }
        }
        Thread.Sleep(2500);
      }
      udpClient.Close();
    }
  }
}
