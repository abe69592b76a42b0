/*
 * Drives the main window's status display and periodic housekeeping. Log lines passed to debug are
 * parsed for call, group and route fields, then coloured by their prefix and appended to rich text
 * boxes that are capped near 100 lines. The BER and link-quality helpers keep small rolling
 * counters that timer_time_Tick reads and decays on every tick. Mode buttons and frequency boxes
 * store values in opmode-keyed fields and only set doset, so the tick handler sends the
 * configuration after a short settle delay, followed later by the frequency and a reflector
 * connect. The same tick sends heartbeats and falls back to broadcast search when they time out;
 * it also ages out and syncs the discovered-device list, while a faster timer animates the scanner
 * and turns the Shift key into PTT.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Wqrz;

using System.Net;

using System.Diagnostics;

using System.Drawing;
using System.Drawing.Text;


namespace dv4mini
{
    public partial class Form1 : Form
    {


        /// <summary>
        /// Counts link-quality errors in lastqerr, which stops at 3. The red panel is shown only
        /// when the counter is already at 3 on entry. From zero, the fourth call without an
        /// intervening decrement switches to red. decInetQuality runs once per tick, so errors must
        /// arrive faster than ticks for the counter to climb.
        /// </summary>
        private void showInetQuality(byte[] b)
        {
            if (lastqerr >= 3)
            {
                panel_data_green.Visible = false;
                panel_data_red.Visible = true;
            }
            if (lastqerr < 3)
                lastqerr++;
        }

        /// <summary>
        /// Runs once per timer_time tick and undoes one error count. The green panel comes back
        /// only on the step that reaches exactly zero, so a counter at 3 needs three quiet ticks
        /// before the display recovers.
        /// </summary>
        private void decInetQuality()
        {
            if (lastqerr > 0)
            {
                lastqerr--;
                if (lastqerr == 0)
                {
                    panel_data_green.Visible = true;
                    panel_data_red.Visible = false;
                }
            }
        }

        /// <summary>
        /// Zeroes every slot of the BER ring buffer so a freshly shown bar starts from an empty
        /// average.
        /// </summary>
        private void clr_berarr()
        {
            for (int i = 0; i < maxberanz; i++)
                berarr[i] = 0;
        }

        /// <summary>
        /// Stores only the mid value in the ring buffer at berpos, then wraps berpos with the
        /// modulo so it stays in 0..maxberanz-1. The act and max arguments are not stored.
        /// </summary>
        private void showBER(byte act, byte mid, byte max)
        {

            berarr[berpos++] = mid;
            berpos = berpos % maxberanz;
        }

        /// <summary>
        /// Averages all maxberanz ring slots and scales the result by 10 for the progress bar. For
        /// example, slots averaging 2.5 give 25, which is coloured yellow. The colour is picked
        /// before the value is raised to at least 5, so very low averages still show green.
        /// </summary>
        private void doBERdisplay()
        {
            double dsm = 0;

            for (int i = 0; i < maxberanz; i++)
                dsm += berarr[i];

            dsm /= maxberanz;
            dsm = dsm * 10.0;

            // Clamps to the bar's Maximum before the assignment on the Value line, because a
            // ProgressBar throws when Value exceeds Maximum.
            if (dsm > pg_ber.Maximum) dsm = pg_ber.Maximum;

            if (dsm <= 15)
                pg_ber.ForeColor = Color.Green;
            else if (dsm <= 40)
                pg_ber.ForeColor = Color.Yellow;
            else
                pg_ber.ForeColor = Color.Red;


            // Keeps a minimum visible sliver: the bar never shows below 5 even when the average is
            // 0.
            if (dsm < 5) dsm = 5;
            pg_ber.Value = (int)dsm;

            // Pushes a zero sample on every display pass, so the average decays toward zero when
            // no new BER readings arrive. After maxberanz silent ticks the buffer is all zeros.
            showBER(0, 0, 0);
        }

        /// <summary>
        /// Shows or hides the BER bar and its label together. Showing it clears the buffer so old
        /// samples do not skew the first average.
        /// </summary>
        private void showBER(bool s)
        {
            pg_ber.Visible = s;
            label20.Visible = s;

            if (s == true)
                clr_berarr();
        }

        /// <summary>
        /// Writes to the health box with a white background instead of the default debug box.
        /// </summary>
        private void printHealth(String s, Color col)
        {
            AppendTextOnce(healthfont, col, Color.White, s, tb_health);
        }




        /// <summary>
        /// Main sink for status lines. Fixed phrases are matched in sequence, and some of them
        /// update fields or status labels. INFOWINDOW, Talk on and Stn.Callsign lines return early
        /// and never reach the debug box; every other line ends up coloured by its prefix and
        /// appended there.
        /// </summary>
        private void debug(String s)
        {
            Color ftcol=Color.White;

            if (s.Contains("GROUP="))
            {
                try
                {
                    // pos > 0 skips a GROUP= that starts the line. If fewer than four characters
                    // follow, Substring throws and the empty catch leaves scannedref unchanged.
                    int pos = s.IndexOf("GROUP=");
                    if (pos > 0)
                    {
                        String na = s.Substring(pos + 6, 4).Trim();
                        // Only a full four-character value after trimming is accepted as the
                        // scanned group.
                        if (na.Length == 4)
                        {
                            scannedref = na;
                            lb_dmrscn.Text = na;
                        }
                    }
                }
                catch 
                {
                    
                }
            }  
            
            if (s.Contains("INFOWINDOW"))
            {
                try
                {
                    int pos = s.IndexOf("INFOWINDOW");
                    // Everything after the 10-character marker goes to the info box, and
                    // AppendInfo drops it if it repeats the previous info text.
                    AppendInfo(s.Substring(pos + 10), Color.Black);
                }
                catch 
                {
                    
                }
                
                return;
            }


            if (s.Contains("Talk on"))
            {
                // Fields are picked by fixed token positions after splitting on spaces and
                // newlines, with empty entries removed. Token 4 is shown as the source and tokens
                // 7 and 8 as the target.
                String[] sa = s.Split(new Char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                String sign = sa[4];
                String from = sa[7] + " " + sa[8];
                status_activity.Text = sign + " > " + from;
                return;
            }

            if (s.Contains("Stn.Callsign"))
            {
                String[] sa = s.Split(new Char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                rxcall = sa[5];

                // Combines the callsign with depart and dest, which are kept from earlier
                // Departure and Destination lines. Those lines must arrive before this one for the
                // route to be current.
                String myrx = rxcall + " > " + depart + " > " + dest;
                myrx = myrx.Replace('\n', ' ').Replace('\r', ' ');

                // Asks wqrz to look up the heard call and shows its lastcall text. Picture results
                // are picked up later by the tick handler through the nopic and newpic flags.
                wqrz.showCall(rxcall);
                lb_picinfo.Text = wqrz.lastcall;

                status_rxtx.Text = myrx;
                return;
            }

            if (s.Contains("Departure"))
            {
                String[] sa = s.Split(new Char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // No return here, so Departure and Destination lines are also logged in the debug
                // box after their fields are saved.
                depart = sa[6];
            }
            if (s.Contains("Destination"))
            {
                String[] sa = s.Split(new Char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                dest = sa[6] + " " + sa[7];
            }

            // Only during a firmware flash: the device reporting itself again ends the boot
            // progress display and clears flashing. language '0' selects English text, anything
            // else German.
            if (s.Contains("DV4mini found") && flashing)
            {
                pb_bootload.Value = 0;

                if (language == '0')
                    lb_bootprogress.Text = "DV4mini ready";
                else
                    lb_bootprogress.Text = "DV4mini betriebsbereit";
                flashing = false;
            }

            if (s.Contains("Transmission START: "))
            {
                String[] sa = s.Split(new Char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                rxcall = sa[6];

                String myrx = rxcall;
                myrx = myrx.Replace('\n', ' ').Replace('\r', ' ');

                wqrz.showCall(rxcall);
                lb_picinfo.Text = wqrz.lastcall;

                status_rxtx.Text = myrx;

                AppendInfo("heard: " + rxcall, Color.Blue);
            }
            Color col = Color.DarkBlue;

            // The colour is chosen from the text before the first '.', so a mode name later in the
            // line does not affect it.
            String[] texti = s.Split('.');

            if (texti[0].Contains("DMR"))
            {
                col = Color.DarkGreen;
                // Only DMR lines pass through refl.InsertCall, and the text it returns is what
                // gets appended.
                s = refl.InsertCall(s);
            }
            else if (texti[0].Contains("DTMF"))
                col = Color.Red;
            else if (texti[0].Contains("MAIN"))
                col = Color.Black;
            else if (texti[0].Contains("DSTAR"))
                col = Color.DarkMagenta;
            else if (texti[0].Contains("C4FM"))
                col = Color.Green;


            // Connection-state lines override the prefix colour with red. Any line containing
            // "disconnected" also contains "connected", so the first test already catches both.
            if (s.ToLower().Contains("connected"))
                col = Color.Red;

            if (s.ToLower().Contains("disconnected"))
                col = Color.Red;

            AppendTextOnce(debugfont, col, ftcol, s);
        }

        /// <summary>
        /// Trims surrounding spaces and line breaks and ignores text of one character or less. Text
        /// equal to the last accepted info line is also ignored, so repeated INFOWINDOW or heard
        /// messages appear only once in a row.
        /// </summary>
        private void AppendInfo(string s1, Color col)
        {
            string s = s1.Trim(new Char[] { ' ', '\n', '\r' });
            if (s != null && lasttext != s)
            {
                if (s.Length > 1)
                {
                    lasttext = s;
                    AppendTextOnce(infofont, col, SystemColors.Window, s + "\n", rtb_info);
                }
            }
        }

        /// <summary>
        /// Appends one coloured, styled run to a rich text box, rtb_debug when none is given. Any
        /// exception is written to the console and the line is lost.
        /// </summary>
        private void AppendTextOnce(Font selfont, Color color, Color bcolor, String text, RichTextBox box = null)
        {
            try
            {
                if (box == null) box = rtb_debug;
                // Text that contains a newline is normalised to end with exactly one '\n', with
                // leading and trailing CR and LF stripped. Text without a newline is appended as
                // is and continues the current line.
                if (text.Contains("\n"))
                {
                   char [] c = new char[]{'\n','\r'};
                   text = text.Trim(c);
                   text += "\n";
                }

                // Keeps the box near 100 lines by deleting the first line on each append once the
                // count is over 100. Only one line is removed per call.
                if (box.Lines.Length > 100)
                {
                    box.SelectionStart = 0;
                    box.SelectionLength = box.Text.IndexOf("\n", 0) + 1;
                    box.SelectedText = "";
                }

                // The start and end text lengths bracket the new text so that only the appended
                // run receives the colour, font and background. The caret is then collapsed to the
                // end so later appends do not inherit the selection.
                int start = box.TextLength;
                box.AppendText(text);
                int stop = box.TextLength;
                box.Select(start, stop - start);

                box.SelectionColor = color;
                box.SelectionFont = selfont;
                box.SelectionBackColor = bcolor;
                box.Select(stop, 0);

                box.ScrollToCaret();
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }


        }




        /// <summary>
        /// After storing the selection through showref, flags the linked list for refresh and
        /// records which reflector was chosen.
        /// </summary>
        private void lb_refname_SelectedIndexChanged(object sender, EventArgs e)
        {

            showref();

            statics.showLinkedList = true;
            statics.linkedRef = lb_refname.Text;

        }

        private void lb_refport_SelectedIndexChanged(object sender, EventArgs e)
        {
            showref();
            statics.showLinkedList = true;
        }

        /// <summary>
        /// Fills the master combo box from refl, then shows the friendly name for dmrmasterIP. If
        /// no name is known, the raw address is shown, or "Global-Master" when the stored value is
        /// shorter than seven characters, too short for a dotted IPv4 address.
        /// </summary>
        private void setMasterListbox()
        {
            string[] ma = refl.getMasters();
            for (int i = 0; i < ma.Length; i++)
                cb_dmrmasterlist.Items.Add(ma[i]);

            string name = refl.GetMasterName(dmrmasterIP);
            if (name == null)
            {
                 if(dmrmasterIP.Length < 7)
                     cb_dmrmasterlist.Text = "Global-Master";
                 else
                     cb_dmrmasterlist.Text = dmrmasterIP;
            }
            else
            {
                cb_dmrmasterlist.Text = name;
            }

        }

        /// <summary>
        /// Restores the remembered name and port selection for the current mode and submode into
        /// the list boxes, then calls showref to write them back and refresh the description. P25
        /// and DPMR both read act_pcsname and act_pcsport, so they share one remembered selection.
        /// </summary>
        private void setRefListbox()
        {
            if (rb_mode_dstar.Checked)
            {

                if (rb_seldcs.Checked)
                {
                    lb_refname.SelectedItem = act_dcsname;
                    lb_refport.SelectedItem = act_dcsport;
                }

                else  if (rb_selxref.Checked)
                {
                    lb_refname.SelectedItem = act_xrefname;
                    lb_refport.SelectedItem = act_xrefport;
                }

                else
                {
                    lb_refname.SelectedItem = act_refname;
                    lb_refport.SelectedItem = act_refport;
                }
                
            }
            else if (rb_mode_dmr.Checked)
            {
                // DMR has no port; dmrrefmode chooses between the two remembered names. Any value
                // other than 1 or 2 leaves the selection untouched.
                if (dmrrefmode == 1)
                    lb_refname.SelectedItem = act_dmrts1name;
                if (dmrrefmode == 2)
                    lb_refname.SelectedItem = act_dmrts2name;
            }
            else if (rb_c4fm.Checked)
            {
                lb_refname.SelectedItem = act_fcsname;
                lb_refport.SelectedItem = act_fcsport;
            }
            else if (rb_p25.Checked)
            {
                lb_refname.SelectedItem = act_pcsname;
                lb_refport.SelectedItem = act_pcsport;
            }
            else if (rb_dpmr.Checked)
            {
                lb_refname.SelectedItem = act_pcsname;
                lb_refport.SelectedItem = act_pcsport;
            }

            
            showref();

        }

        /// <summary>
        /// Reverse of setRefListbox: copies the current list box selection into the act_* fields
        /// for the active mode and updates label_refDescription where refl can name it. Nothing
        /// happens without a selected name. D-STAR, C4FM, P25 and DPMR also need a selected port,
        /// while DMR does not.
        /// </summary>
        private void showref()
        {
            if (lb_refname.SelectedItem != null)
            {
                if (rb_mode_dstar.Checked && lb_refport.SelectedItem != null)
                {
               
                    if (rb_seldcs.Checked)
                    {
                        act_dcsname = (String)lb_refname.SelectedItem;
                        act_dcsport = lb_refport.SelectedItem.ToString();

                        if (act_dcsname != null && act_dcsport != null)
                            label_refDescription.Text = refl.GetDCSName(act_dcsname, act_dcsport);

                    }

                    else if (rb_selxref.Checked)
                    {
                        // XREF selections are stored without updating the description label, so it
                        // keeps its previous text.
                        act_xrefname = (String)lb_refname.SelectedItem;
                        act_xrefport = lb_refport.SelectedItem.ToString();
                    }

                    else
                    {
                        act_refname = (String)lb_refname.SelectedItem;
                        act_refport = lb_refport.SelectedItem.ToString();
                    }
                 
                }

                else if (rb_mode_dmr.Checked)
                {
                    if (dmrrefmode == 1)
                    {
                        act_dmrts1name = (String)lb_refname.SelectedItem;
                        if (act_dmrts1name != null)
                            label_refDescription.Text = refl.GetDMRTS1Name(act_dmrts1name);

                    }
                    if (dmrrefmode == 2)
                    {
                        act_dmrts2name = (String)lb_refname.SelectedItem;

                        if (act_dmrts2name != null)
                            label_refDescription.Text = refl.GetDMRName(act_dmrts2name, cb_dmrmasterlist.Text);


                    }
                }
                else if (rb_c4fm.Checked && lb_refport.SelectedItem != null)
                {
                    act_fcsname = (String)lb_refname.SelectedItem;
                    act_fcsport = (String)lb_refport.SelectedItem;

                    if (act_fcsname != null && act_fcsport != null)
                        label_refDescription.Text = refl.GetFCSName(act_fcsname, act_fcsport);

                }
                else if (rb_p25.Checked && lb_refport.SelectedItem != null)
                {
                    act_pcsname = (String)lb_refname.SelectedItem;
                    act_pcsport = (String)lb_refport.SelectedItem;

                    if (act_pcsname != null && act_pcsport != null)
                        label_refDescription.Text = refl.GetPCSName(act_pcsname, act_pcsport);

                }
                else if (rb_dpmr.Checked && lb_refport.SelectedItem != null)
                {
                    // DPMR writes the same act_pcs fields that P25 uses and leaves the description
                    // label unchanged.
                    act_pcsname = (String)lb_refname.SelectedItem;
                    act_pcsport = (String)lb_refport.SelectedItem;
                }
            }
        }


        /// <summary>
        /// Loads the receive and transmit frequency boxes from the fields of the current opmode.
        /// DMR ('M') and DPMR ('R') use a single frequency for both boxes, and any opmode not
        /// listed falls through to the P25 fields. Setting the text fires the TextChanged handlers,
        /// which write the values back and set doset.
        /// </summary>
        private void setQRGs()
        {

            if (opmode == 'D')
                tb_rxqrg.Text = dstar_RXqrg.ToString();

            else if (opmode == 'M')
                tb_rxqrg.Text = dmr_qrg.ToString();

            else if (opmode == 'R')
                tb_rxqrg.Text = dpmr_qrg.ToString();

            else if (opmode == 'F')
                tb_rxqrg.Text = c4fm_RXqrg.ToString();

            else
                tb_rxqrg.Text = p25_RXqrg.ToString();



            if (opmode == 'D')
                tb_txqrg.Text = dstar_TXqrg.ToString();

            else if (opmode == 'M')
                tb_txqrg.Text = dmr_qrg.ToString();

            else if (opmode == 'R')
                tb_txqrg.Text = dpmr_qrg.ToString();

            else if (opmode == 'F')
                tb_txqrg.Text = c4fm_TXqrg.ToString();

            else
                tb_txqrg.Text = p25_TXqrg.ToString();
           
        }

        /// <summary>
        /// Each mode handler follows the same order. opmode is changed after sendConfig but before
        /// setQRGs, because setQRGs fires the frequency TextChanged handlers, which use opmode to
        /// decide which fields to store into. doset and connectreflector let the tick handler
        /// resend the configuration and reconnect a few ticks later.
        /// </summary>
        private void rb_mode_dstar_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_mode_dstar.Checked)  // for DSTAR
            {
                populateListboxes();

                sendConfig();
                tb_txqrg.Enabled=true;

                doset = 1;
                connectreflector = true;
                status_rxtx.Text = "DSTAR mode";

                statics.showLinkedList = true;
                showShift();

                opmode = 'D';

                setQRGs();

                switchScanner(false);
            }
        }
        private void rb_mode_dmr_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_mode_dmr.Checked)  // for DMR
            {
                populateListboxes();

                sendConfig();
                // The transmit box is disabled for DMR, as for DPMR, since these modes use the
                // single frequency in dmr_qrg or dpmr_qrg.
                tb_txqrg.Enabled = false;
                doset = 1;
                connectreflector = true;
                status_rxtx.Text = "DMRPLUS mode";
                showShift();

                opmode = 'M';

                setQRGs();

                switchScanner(false);
            }
        }

        private void rb_c4fm_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_c4fm.Checked)  // for C4FM
            {
                populateListboxes();

                sendConfig();
                tb_txqrg.Enabled = true;
                doset = 1;
                connectreflector = true;
                status_rxtx.Text = "C4FM mode";
                showShift();

                opmode = 'F';

                setQRGs();

                switchScanner(false);
            }
        }

        private void rb_p25_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_p25.Checked)  // for P25
            {
                populateListboxes();

                sendConfig();
                tb_txqrg.Enabled = true;
                doset = 1;
                connectreflector = true;
                status_rxtx.Text = "P25 mode";
                showShift();

                opmode = 'P';

                setQRGs();

                switchScanner(false);
            }
        }
        private void rb_dpmr_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_dpmr.Checked)  // for DPMR
            {
                populateListboxes();

                sendConfig();
                tb_txqrg.Enabled = false;
                doset = 1;
                connectreflector = true;
                status_rxtx.Text = "DPMR mode";
                showShift();

                opmode = 'R';

                setQRGs();

                switchScanner(false);

            }
        }

        private void tb_callsign_TextChanged(object sender, EventArgs e)
        {
            entriesOK();
        }

      
        /// <summary>
        /// Resolves the typed ID to a callsign through refl. An unknown ID marks the box red, sets
        /// the callsign to "???" and does not schedule a config send. Writing tb_callsign.Text
        /// triggers tb_callsign_TextChanged, which re-runs entriesOK.
        /// </summary>
        private void tb_dmrid_TextChanged(object sender, EventArgs e)
        {
            String s = refl.GetCall(tb_dmrid.Text.Trim());
            
            if (s == null)
            {
                tb_dmrid.BackColor = Color.Red;
                tb_callsign.Text = "???";
                return;
            }

            tb_dmrid.BackColor = SystemColors.Window;
            tb_callsign.Text=s;
            doset = 1;
        }

        private void tb_city_TextChanged(object sender, EventArgs e)
        {
            if (entriesOK())
                doset = 1;
        }

        /// <summary>
        /// Only a locator of exactly six characters is accepted and schedules a config send; any
        /// other length turns the box red.
        /// </summary>
        private void tb_qthloc_TextChanged(object sender, EventArgs e)
        {

            if (tb_qthloc.Text.Length != 6)
            {
                tb_qthloc.BackColor = Color.Red;
                return;

            }
            tb_qthloc.BackColor = SystemColors.Window;

            doset = 1;
        }

        /// <summary>
        /// Parses the box with KMcalc.MyToDouble and stores the value in the field for the current
        /// opmode; DMR and DPMR share this value for both directions. The send is scheduled only if
        /// entriesOK passes.
        /// </summary>
        private void tb_rxqrg_TextChanged(object sender, EventArgs e)
        {
            double d = KMcalc.MyToDouble(tb_rxqrg.Text);

            if (opmode == 'D')
                dstar_RXqrg = d;

            else if (opmode == 'M')
                dmr_qrg = d;

            else if (opmode == 'R')
                dpmr_qrg = d;

            else if (opmode == 'F')
                c4fm_RXqrg = d;

            else
                p25_RXqrg = d;
            
            if (entriesOK())
                {
                    doset = 1;
                    showShift();
                }

        }

        private void tb_txqrg_TextChanged(object sender, EventArgs e)
        {

            double d = KMcalc.MyToDouble(tb_txqrg.Text);

            // DMR and DPMR are skipped because their transmit frequency is the one set from the
            // receive box. Every other opmode except D-STAR and C4FM writes p25_TXqrg.
            if (opmode == 'D')
                dstar_TXqrg = d;

            else if (opmode == 'F')
                c4fm_TXqrg = d;
            else if (opmode != 'M' && opmode != 'R')
                p25_TXqrg = d;

            if (entriesOK())
            {
                doset = 1;
                showShift();
            }
        }

        /// <summary>
        /// Shows the repeater shift as transmit minus receive, with differences under 0.001 MHz
        /// shown as simplex. For example, RX 439.000 and TX 431.400 give -7.6, which displays as
        /// "DUP-  7.600 MHz". DMR and DPMR always show SIMPLEX.
        /// </summary>
        private void showShift()
        {
            if (rb_mode_dmr.Checked || rb_dpmr.Checked)
            {
                lb_shift.Text = "SIMPLEX";
                return;
            }


            double rx = getRXqrg();
            double tx = getTXqrg();
            
            double s = tx - rx;
           
            if (s < 0.001 && s > -0.001)
            {
                lb_shift.Text = "SIMPLEX";
                return;
            }

            if (s < 0)
            {
                lb_shift.Text = "DUP-  " + String.Format("{0:0.000}",-s)+ " MHz";
                return;
            }

            lb_shift.Text = "DUP+  " + String.Format("{0:0.000}", s) + " MHz";
        }

     

        /// <summary>
        /// Main housekeeping tick. Ordering matters, because several countdowns are checked here
        /// and decide when config, frequency, reflector connect, device list sync and loop checks
        /// happen. The 10s and 4s counters count ticks, not measured time.
        /// </summary>
        private void timer_time_Tick(object sender, EventArgs e)
        {
            DateTime dt = DateTime.UtcNow;

            status_time.Text = dt.Hour.ToString().PadLeft(2, '0') + ":" + dt.Minute.ToString().PadLeft(2, '0') + ":" + dt.Second.ToString().PadLeft(2, '0') + " UTC";
     
            if (searchdv4mini == true)
            {
                // A RemoteAddress ending in ".255" means the broadcast address set on connection
                // loss. In that case the tick only logs scanning; otherwise config is reloaded and
                // resent to the one address on every tick, and searchcnt counts the attempts.
                if (RemoteAddress != null &&  RemoteAddress.ToString().Length >= 7)
                {
                    String last = RemoteAddress.ToString();

                    if (last.Substring(last.Length - 4) == ".255")
                    {
                         AppendTextOnce(debugfont, Color.Red, Color.White, "scanning for DV4minis ...\n");
                    }
                    else
                    {
                        AppendTextOnce(debugfont, Color.Red, Color.White, "searching DV4mini ..." + searchcnt.ToString() + " on " + RemoteAddress.ToString() + "\n");
                        loadConfig();
                        sendConfig();
                        searchcnt++;
                    }
                }
 
              
            }

            else
            {
                // While connected, a one-byte heartbeat is sent on each tick and heartbeatcnt is
                // incremented.
                byte[] b = new byte[1];
                udpSend(GUI_HEARTBEAT, b, false);

                heartbeatcnt++;

                // heartbeatcnt times Interval is milliseconds since heartbeatcnt was last reset.
                // For example, with a 1000 ms interval and timeout_dv_serial of 5000, the fifth
                // such tick declares the link lost. The device is then sought again by broadcast,
                // the CCS and title display are reset, and actSerial is cleared.
                if (heartbeatcnt * timer_time.Interval >= timeout_dv_serial)
                {
                    AppendTextOnce(debugfont, Color.Red, Color.White, "connection to  " + RemoteAddress.ToString() + " lost\n");
                    searchdv4mini = true;
                    heartbeatcnt = 0;
                    RemoteAddress = System.Net.IPAddress.Parse(KMcalc.GetMyBroadcastIP());

                    status_ccs.Text = "no CCS7";
                    status_ccs.ForeColor = Color.FromArgb(255, 192, 192);

                    button4_Click(null, null);
                    makeTitle();
                    
                    actSerial = "";
                }

            }

            // The RSSI panel is repainted only when a repaint is pending and the last CPU reading
            // was under 50 %. The pending flag stays set until then.
            if (rssiinvalidate && usage < 50)
            {
                rssiinvalidate = false;
                panel_rssi.Invalidate();

            }

          
            try
            {
                if (cpuCounter != null)
                {
                    usage = (int)cpuCounter.NextValue();
                    // The counter is disposed right after it is read; the next line replaces it
                    // with a fresh instance.
                    cpuCounter.Dispose();

                    lb_cpuusage.Text = "CPU " + cores + " cores: " + usage.ToString() + " %";
                    pg_cpu.Value = usage;
                }

                // A new counter is made on every tick and primed. Its first NextValue carries no
                // reading, so the value shown comes from the counter made on the previous tick,
                // which is disposed once read.
                cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                cpuCounter.NextValue();
            }

            catch
            {

            }

         

            // The rest of this block runs only while a device is connected.
            if (searchdv4mini == false)
            {
                // doset works as a settle delay. A change sets it to 1, each tick adds one, and
                // config is sent when it reaches 3, so further edits that reset it to 1 postpone
                // the send. tsetqrg = 3 schedules sendqrg three ticks after the config.
                if (doset > 0)
                {
                    doset++;

                    if (doset == 3)
                    {
                        sendConfig();
                        doset = 0;
                        tsetqrg = 3;
                    }
                }

                else if (connectreflector == true)
                {
                    connectreflector = false;
                    button1_Click(null, null);
                }

                
                cnt10s++;

                // Every tenth tick requests a linked list refresh.
                if (cnt10s >= 10)
                {
                    cnt10s = 0;
                    statics.showLinkedList = true;
                }

                

                // The new-list flag is consumed only in D-STAR, C4FM and P25 modes; in DMR or DPMR
                // it stays set until one of those modes is active.
                if (statics.NewDCSLinkedListAvailable)
                {
                    if (rb_mode_dstar.Checked)
                    {

                        SetDCSLinkList();
                        statics.NewDCSLinkedListAvailable = false;
                    }

                    if (rb_c4fm.Checked)
                    {

                        SetDCSLinkList();
                        statics.NewDCSLinkedListAvailable = false;
                    }

                    if (rb_p25.Checked)
                    {

                        SetDCSLinkList();
                        statics.NewDCSLinkedListAvailable = false;
                    }
                }

                

            }

            // The bootloader button is toggled only on changes of searchdv4mini, tracked through
            // oldsearchdv4mini, so other code can change its state between changes.
            if(searchdv4mini && !oldsearchdv4mini)
                button6.Enabled=false;

            if(!searchdv4mini && oldsearchdv4mini)
                button6.Enabled=true;

            oldsearchdv4mini=searchdv4mini;

            // The calls view is offered for D-STAR with DCS, C4FM and P25. On a change, the view
            // is updated only once. When it is hidden, the messages option is checked first so the
            // hidden option is not left selected.
            if ((rb_mode_dstar.Checked && rb_seldcs.Checked) || opmode == 'F' || opmode == 'P')
                ccwin = true;
            else
                ccwin = false;

            if (ccwin != lastccwin)
            {
                lastccwin = ccwin;
                if (ccwin)
                {
                    rb_info_calls.Visible = true;
                }
                else
                {
                    rb_info_msg.Checked = true;
                    rb_info_calls.Visible = false;
                }
               

            }

            // nopic is a one-shot flag from wqrz: it is cleared here after the note is added to
            // the picture label.
            if (wqrz.nopic)
            {
                wqrz.nopic = false;
                lb_picinfo.Text += ": no picture found";
            }

            // These flags are not cleared here, so the QRZ panel is repainted on every tick while
            // either is set.
            if (wqrz.newpic || wqrz.qthstringvalid)
                panel_qrz.Invalidate();




            // newDevice is a countdown set by checkLifetime. When it reaches zero the device list
            // box is brought into line with dv_slist.
            if (newDevice > 0)
            {
                newDevice--;

                if (newDevice == 0)
                {
                    bool brk;

                    // Adds one missing device per pass and restarts the scan, repeating until a
                    // full pass adds nothing.
                    do
                    {
                        brk = false;
                        foreach (var ser in dv_slist)
                        {
                            if (!inListbox(ser))
                            {
                                lb_dv4miniIPs.Items.Add(ser.getString(language, RemoteAddress, RemotePort));
                                brk = true;
                                break;
                            }

                        }

                    } while (brk);


                    // Removes stale list box entries one per pass, because removing from Items
                    // inside its foreach would invalidate the enumerator. It then restarts until
                    // every entry matches a device.
                    do
                    {
                        brk = false;

                        foreach (object s in lb_dv4miniIPs.Items)
                        {
                            if (!inListe(s.ToString()))
                            {
                                lb_dv4miniIPs.Items.Remove(s);
                                brk = true;
                                break;
                            }

                        }

                    } while (brk);
                    // Auto-connect is tried only while still searching. tloops = 6 schedules
                    // checkLoops six ticks later.
                    if (cb_autoconnect.Checked == true && searchdv4mini == true)
                    {
                        autoconnect_dv_serial();
                    }

                    tloops = 6;
                }

            }

            cnt4s++;

            // Every fourth tick starts a device search.
            if (cnt4s >= 4)
            {
                cnt4s = 0;
                bt_search();
            }


            if (tloops > 0)
            {
                tloops--;

                if (tloops == 0)
                    checkLoops();
            }

            if (tsetqrg > 0)
            {
                tsetqrg--;

                if (tsetqrg == 0)
                    sendqrg();
            }

            if (checkLinkedList > 0)
            {
                checkLinkedList--;
            }

            // Runs after the newDevice check, so a removal here sets newDevice to 2 and the list
            // box is synced two ticks later.
            checkLifetime();

            if (pg_ber.Visible == true)
                doBERdisplay();

            decInetQuality();

        }

       

        /// <summary>
        /// Faster timer for the scanner animation and keyboard PTT.
        /// </summary>
        private void timer_250ms_Tick(object sender, EventArgs e)
        {

            if (statics.scanneron == true)
            {

	            // Alternates two scanner images: phase 0 shows the first image and moves to 1, and
	            // the next tick shows the second image and resets to 0.
	            if (scanpicphase++ == 0)
		            bt_dmrscan.BackgroundImage = Properties.Resources.scanner;
	            else
                {
		            scanpicphase=0;
                    bt_dmrscan.BackgroundImage = Properties.Resources.scanner1;
	            }
                scan_chncnt++;
                // Steps through the '$'-separated scan list one entry per tick and wraps to index
                // 0 on a blank entry. For example, "A$B$" splits into A, B and an empty string, so
                // the display runs B, A, B, A from index 0.
                String[] sa = statics.DMRscanstring.Split(new Char[] { '$' });

                if (sa[scan_chncnt].Trim() == "")
                    scan_chncnt = 0;

                lb_scanrun.Text = sa[scan_chncnt];
            }
            else
            {
                lb_scanrun.Text = "";
                lb_dmrscn.Text = "";
            }

            // The exact Shift modifier acts as push-to-talk, so Shift combined with Ctrl or Alt
            // does not match. oldptt makes the handler send "1" once on press and "0" once on
            // release, never on every tick.
            if (Control.ModifierKeys == Keys.Shift)
            {
                if (oldptt == false)
                {
                    status_rxtx.BackColor = Color.DarkRed;
                    byte[] b = KMcalc.StringToByteArray("1");
                    udpSend(GUI_PTT, b, false);
                    oldptt = true;
                }
            }
            else
            {
                if (oldptt == true)
                {
                    status_rxtx.BackColor = SystemColors.Control;
                    byte[] b = KMcalc.StringToByteArray("0");
                    udpSend(GUI_PTT, b, false);
                    oldptt = false;
                }
            }
        }

        /// <summary>
        /// Ages each discovered device by one tick and removes those whose lifetime reached zero.
        /// Removal restarts the foreach because modifying dv_slist during enumeration would throw.
        /// A device already at zero is removed at once, and each removal arms newDevice for a list
        /// box resync.
        /// </summary>
        private void checkLifetime()
        {
            
            bool brk = true;

            while (brk)
            {
                brk = false;
                foreach (var ser in dv_slist)
                {
                    if (ser.lifetime > 0)
                        ser.lifetime--;

                    if (ser.lifetime <= 0)
                    {
                        dv_slist.Remove(ser);
                        brk = true;
                        newDevice = 2;
                        break;
                    }

                }
            }
            
        }

        /// <summary>
        /// Matches by the display string, which depends on language, RemoteAddress and RemotePort.
        /// A change to any of these makes existing list box entries count as stale and be rebuilt.
        /// </summary>
        private bool inListe(string s)
        {
            foreach (var ser in dv_slist)
            {
                if (ser.getString(language, RemoteAddress, RemotePort) == s)
                  return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same display string comparison as inListe, so each device appears at most once
        /// in the list box.
        /// </summary>
        private bool inListbox(dv_serials d)
        {

            String s = d.getString(language, RemoteAddress, RemotePort);

            foreach (var it in lb_dv4miniIPs.Items)
            {
                if (it.ToString() == s)
                    return true;
                
            }

            return false;

        }

        /// <summary>
        /// Builds the window title from statics.serialnumber. The version is 100 times the first
        /// two digits, plus characters 3 and 4, plus characters 6 and 7 divided by 100. For
        /// example, "15/07/03/00123" gives 1507.03 and ID "00123". A serial too short or not
        /// numeric throws, and the plain title is used.
        /// </summary>
        private void makeTitle()
        {

            try
            {
                string serial = statics.serialnumber.Substring(9);      //ID Number
                string sm = statics.serialnumber.Substring(0, 8);       //Date Year/Month
                double secdate = (100 * Convert.ToDouble(statics.serialnumber.Substring(0, 2)));     //Year

                secdate += Convert.ToDouble(statics.serialnumber.Substring(3, 2));       // month

                secdate += Convert.ToDouble(statics.serialnumber.Substring(6, 2)) / 100.0;      // release

                String myip = RemoteAddress.ToString();
                // An address that KMcalc.IsOwnIP recognises as this machine is shown as "local".
                if (KMcalc.IsOwnIP(myip))
                    myip = "local";

                String ambe="";
                if(ambe_avail==true)
                    ambe=" AMBE ";


                this.Text = "DV4mini Control Panel ("+ambe+"Stick  ID: " + serial + " V" + secdate + " @ " + myip +  ")";
            }

            catch
            {
                this.Text = "DV4mini Control Panel";
            }

        }

        /// <summary>
        /// The slider position is sent as a one-byte power level only while connected, but the
        /// label is always updated. Positions 0 to 9 have labels; any other value leaves the label
        /// as it was.
        /// </summary>
        private void tb_power_Scroll(object sender, EventArgs e)
        {
            byte[] b = new byte[1];
            b[0] = (byte)tb_power.Value;

            if(searchdv4mini==false)
                udpSend(GUI_POWER, b, false);

            switch (b[0])
            {
                case 0:
                    lb_mw.Text = "30uW";
                    break;
                case 1:
                    lb_mw.Text = "0.4mW";
                    break;
                case 2:
                    lb_mw.Text = "1.2mW";
                    break;
                case 3:
                    lb_mw.Text = "2.4mW";
                    break;
                case 4:
                    lb_mw.Text = "3.9mW";
                    break;
                case 5:
                    lb_mw.Text = "5.5mW";
                    break;
                case 6:
                    lb_mw.Text = "7.1mW";
                    break;
                case 7:
                    lb_mw.Text = "8.8mW";
                    break;
                case 8:
                    lb_mw.Text = "10.5mW";
                    break;
                case 9:
                    lb_mw.Text = "12mW";
                    break;
            }

        }

        /// <summary>
        /// Bootloader flow: confirm, choose a .fw2 file starting in the last used folder, confirm a
        /// second time, send GUI_BOOTLOAD, then record the file for upload and remember its folder.
        /// Cancelling either confirmation returns before anything is sent.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
              
            String message="Start Bootloader. Are you sure ?";
            String caption="!!! WARNING !!!";

            if (language == '1')
            {
                message = "Starte Bootloader. Sind sie sicher ?";
                caption = "!!! WARNUNG !!!";
            }

                if (MessageBox.Show(message, caption,
                                             MessageBoxButtons.OKCancel,MessageBoxIcon.Warning) != DialogResult.OK)
                    return;
  
            if(language == '0')
                lb_bootprogress.Text = "select firmware file";
            else
                lb_bootprogress.Text = "wähle Firmware Datei";

            OpenFileDialog filedialog = new OpenFileDialog();

            String directory=Application.UserAppDataPath;
            try
            {
                // The last firmware folder is kept in bootdir.cfg under the user app data path; if
                // the file is missing or unreadable, the dialog starts in that app data folder.
                StreamReader sr = new StreamReader(Application.UserAppDataPath + "//bootdir.cfg");
                directory = sr.ReadLine();
                sr.Close();
            }
            catch
            {
                directory = Application.UserAppDataPath;
            }

            
            filedialog.InitialDirectory = directory;
            filedialog.FileName = "DV4mini.fw2";
            filedialog.Filter = "DV4mini Files (*.fw2)|*.fw2";
            filedialog.RestoreDirectory = true;
            filedialog.Title = "select DV4mini Firmware";
    

            if (filedialog.ShowDialog() == DialogResult.OK)
            {
                message = "You are deleting the firmware and activating the boot loader mode. A firmware update MUST be done ! This is the last warning !";
                caption = "LAST WARNING";

                if (language == '1')
                {
                    message = "Die Firmware wird gelöscht und der Bootloader Modus aktiviert. Ein Firmware Update MUSS durchgeführt werden ! Das ist die letzte Warnung !";
                    caption = "LETZTE WARNUNG";
                }

                if (MessageBox.Show(message, caption,
                    MessageBoxButtons.OKCancel,MessageBoxIcon.Warning) != DialogResult.OK)
                    return;


                byte[] b = new byte[1];
                b[0] = 0;
                // The bootload command goes out before the file name is stored, so the device
                // switches modes before firmwarefile and bootprogress are set.
                udpSend(GUI_BOOTLOAD, b, false);

                

                if (filedialog.FileName.ToLower().EndsWith(".fw2"))
                {
                    firmwarefile = filedialog.FileName;
                    bootprogress = 0;
                    pb_bootload.Visible = true;

                    try
                    {
                        // The folder is taken up to the last slash or backslash and saved only
                        // when one is found past index 1. Save errors are ignored, and the next
                        // dialog then starts where the previous setting pointed.
                        int index = firmwarefile.LastIndexOfAny(new char[] { '\\', '/' });

                        if (index > 1)
                            directory = firmwarefile.Substring(0, index);

                        if (directory != null && directory.Length > 1)
                        {
                            StreamWriter sw = new StreamWriter(Application.UserAppDataPath + "//bootdir.cfg");
                            sw.WriteLine(directory);
                            sw.Close();
                        }
                    }
                    catch
                    {
                        ;
                    }

                }
            }
           
            if(language == '0')
                lb_bootprogress.Text = "uploading firmware, please wait ...";
            else
                lb_bootprogress.Text = "Firmware wird zum Stick gesendet, bitte warten ...";
        }


        
    }

}
