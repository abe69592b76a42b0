/*
 * Drives the reflector link-list views, the station picture panel, device discovery and
 * connection, and DMR scanner control on the main window. SetDCSLinkList parses a
 * semicolon-separated reflector string from statics into station records. It skips the redraw when
 * nothing changed since the last pass, and otherwise fills two rich text boxes. Discovery sends
 * short UDP search packets, and autoconnect_dv_serial or the selection handler of lb_dv4miniIPs
 * then picks a list item and calls newstick. Several handlers only set shared flags such as doset,
 * newDevice and localmode, or fields of statics; bt_search reads localmode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace dv4mini
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the linked-calls and reflector-info views from statics.DCSLinkedList, read as
        /// "name;list" with one station per line of the list. Each line becomes a refinfo holding
        /// the reflector name, call and port. The views are redrawn only when the station count,
        /// reflector name, module label or raw text differ from the cached last* fields. An
        /// exception stops the redraw where it was thrown and is logged to the console.
        /// </summary>
        void SetDCSLinkList()
        {
            int cnt = 0;
            string text = statics.DCSLinkedList;
            try
            {
                int[] cntrs = new int[100];
                                
                // A null string, or one of two characters or fewer, is shown as an empty
                // reflector.
                if (text == null || text.Length <= 2)
                {
                    AppendTextOnce(new System.Drawing.Font("Courier New", 8), Color.Black, System.Drawing.SystemColors.Window, "0 calls\n", rtb_conncalls);
                    return;                    
                }

                string[] fields = text.Split(';');

                string linkedtext = "";
                string reflistSTR = "";

                // Without a ';' there is no station list; for example, a bare reflector name gives
                // one field.
                if (fields.Length == 1)
                {
                    AppendTextOnce(new System.Drawing.Font("Courier New", 8), Color.Black, System.Drawing.SystemColors.Window, "???\n", rtb_conncalls);
                    return;
                }
                linkedtext = fields[0].Trim();     //ref name
                reflistSTR = fields[1];

                // A trailing '\n' yields an empty last line; its split has no second part, so the
                // index throws and the inner catch drops that line.
                string[] lines = reflistSTR.Split('\n');//all stations

                List<refinfo> refil = new List<refinfo>();

                foreach (string line in lines)
                {
                    try
                    {
                        string xport = "";
                        string xcall = "";

                        //port and call are revesed in DCS
                        if (opmode == 'D')//DCS
                        {
                            // DCS lines carry the module first, so "A,DL1ABC" gives port "A" and
                            // call "DL1ABC".
                            string[] parts = line.Split(',');
                            xport = parts[0].Trim();
                            xcall = parts[1].Trim();
                        }
                        // XRF-style lines are split on both ',' and '-', and the first piece is
                        // ignored. The call is the second piece and the port the third, so
                        // "?,DL1ABC-05" gives call "DL1ABC" and port "05".
                        if (opmode == 'F' || opmode == 'P')//XRF
                        {

                            string[] parts = line.Split(new Char[] { ',', '-' }); 
                            xcall = parts[1].Trim();
                            xport = parts[2].Trim();
                            try
                            {
                                // Round-tripping through int normalises the port, so "05" becomes
                                // "5", which lets the numeric module loop below match it against
                                // the decimal text of cnt1. A non-numeric port skips the whole
                                // line.
                                int x = Convert.ToInt32(xport);
                                xport = x.ToString();
                            }
                            catch
                            {
                                continue;
                            } 
                        }

                        // In an opmode other than D, F or P, the record is still added, with an
                        // empty call and port.
                        refinfo ref1 = new refinfo();
                        ref1.refname = linkedtext;
                        ref1.call = xcall;
                        ref1.port = xport;
                        refil.Add(ref1);
                    }
                    catch { }
                }

                // Set before the unchanged check, so it is refreshed even when the views are not
                // redrawn.
                checkLinkedList = 15;
                // All four values must match the previous pass for the redraw to be skipped.
                // Because lb_refport.Text is compared, switching module redraws even when the
                // reflector data is identical.
                if (Enumerable.Count(refil) == lasttotal && linkedtext == lastref && lb_refport.Text == lastport && text == lastrefstring)
                {
                    //equal no refresh
                    return;
                }
                // The cache is updated before drawing, so an identical string on the next pass
                // returns here even if this drawing pass threw.
                lastrefstring = text;
                lasttotal = Enumerable.Count(refil);
                lastref = linkedtext;
                lastport = lb_refport.Text;

                int curport = 0;
                try
                {
                    // A non-numeric module label leaves curport at 0, so in F/P mode only stations
                    // on port 0 count as linked.
                    curport = Convert.ToInt32(lb_refport.Text);
                }
                catch { }

                foreach (refinfo ref1 in refil)
                {
                    if (opmode == 'D' && ref1.port == lb_refport.Text)
                    {
                        cnt++;
                    }
                    if (opmode == 'F' || opmode == 'P')
                    {
                        try
                        {
                            if (Convert.ToInt32(ref1.port) ==  curport)
                            {
                                cnt++;
                            }
                        }
                        catch { }
                    }
                }
                // Holds the calls on the current module. After each add, the next slot is set to "
                // ", so the pairing loop below always has a partner for the last call.
                string[] linkl = new string[1000];
                int link_i = 0;
                //first sorting
                string aline = "";
                foreach (refinfo station in refil)
                {
                    // In DCS mode a station is linked when its port text equals the module label
                    // exactly, e.g. "B".
                    if (opmode == 'D')
                    {
                        if (station.port == lb_refport.Text)
                        {
                            linkl[link_i++] = station.call;
                            linkl[link_i] = " ";
                            aline+=station.call;
                        }
                        try
                        {
                            int z = Convert.ToInt32(station.port[0]) - 65;
                            cntrs[z]++;
                        }
                        catch
                        {
                            Console.WriteLine("2a: illegal number:<" + station.port[0].ToString() + ">");
                        }
                    }
                    // XRF ports are compared numerically with curport, so a label of "05" and a
                    // port of "5" match.
                    if (opmode == 'F' || opmode == 'P')
                    {
                        // Unlike the guarded counting code, this conversion has no local try.
                        // The parsing above already ensured every XRF port is numeric.
                        if (Convert.ToInt32(station.port) == curport)
                        {
                            linkl[link_i++] = station.call;
                            linkl[link_i] = " ";
                            aline+=station.call;
                        }
                        try
                        {
                            int z = Convert.ToInt32(station.port);
                            cntrs[z]++;
                        }
                        catch
                        {
                            Console.WriteLine("3a: illegal number:<" + station.port + ">" );
                        }
                    }
                }
                // Sorting only indices 0 to link_i-1 leaves the parked blank at link_i in place
                // for an odd-count last row.
                Array.Sort(linkl, 0, link_i);

                rtb_conncalls.Clear();
                // This total counts every parsed station on all modules; the next line counts only
                // the stations on the current module.
                AppendTextOnce(new System.Drawing.Font("Courier New", 8), Color.Black, System.Drawing.SystemColors.Window,  linkedtext + " total: " + Enumerable.Count(refil) + " Stations" + "\n", rtb_conncalls);

                AppendTextOnce(new System.Drawing.Font("Courier New", 8), Color.Black, System.Drawing.SystemColors.Window,  "Module " + lb_refport.Text + " linked: " + link_i + " Stations" + "\n", rtb_conncalls);
                // Walks the calls two per row, padding the first to 15 columns.
                // With an odd count, linkl[link_i] is the parked blank, so the last row still pads
                // correctly.
                for (int i = 0; i < link_i; i += 2)
                {
                    string row = linkl[i].PadRight(15) + linkl[i + 1];
                    AppendTextOnce(new System.Drawing.Font("Courier New", 8), Color.Blue, System.Drawing.SystemColors.Window, row + "\n", rtb_conncalls);
                }
                rtb_conncalls.Invalidate();
                //--end linked list

                rtb_refinfo.Clear();
                //refname
                AppendTextOnce(new System.Drawing.Font("Courier New", 12, FontStyle.Bold), Color.Black, System.Drawing.SystemColors.Window, "Reflector: " + linkedtext + "\n", rtb_refinfo);
                AppendTextOnce(new System.Drawing.Font("Courier New", 10), Color.Black, System.Drawing.SystemColors.Window,  linkedtext + " total: " + Enumerable.Count(refil) + " Stations" + "\n", rtb_refinfo);
                // Each letter becomes a one-character string compared with the port, so only
                // DCS-style ports such as "C" match here; normalised numeric ports never do.
                for (char cnt1 = 'A'; cnt1 <= 'Z'; cnt1++)
                {
                    // fdone makes the red module header appear once, just before the first call of
                    // that module, and only for modules that have stations.
                    bool fdone = true;
                    string modulemap = "";
                    modulemap += cnt1;
                    string s = "";

                    int ccc = 0;
                  
                        foreach (refinfo ref1 in refil)
                        {
                            if (ref1.port == modulemap)
                            {
                                if (fdone)
                                {
                                    AppendTextOnce(new System.Drawing.Font("Courier New", 10), Color.Red, System.Drawing.SystemColors.Window, 
                                        "-----------------\r\nModule: " + ref1.port + "\n", rtb_refinfo);
                                    fdone = false;
                                }
                                s += ref1.call;

                                // Calls are joined with " , ", and every eighth call is followed
                                // by a newline instead. Ten calls therefore give a line of eight,
                                // then a line of two ending in " , ".
                                if ((++ccc % 8) == 0)
                                {
                                    s+="\n"; }
                                else
                                {   s += " , ";
                                }
                            }
                        }
                    if(s.Length>0)
                        AppendTextOnce(new System.Drawing.Font("Courier New", 10), Color.Blue, System.Drawing.SystemColors.Window, s + "\n", rtb_refinfo);
                }

                //numbers
                for (int cnt1 = 0; cnt1 <=99; cnt1++)
                {
                    // Numeric modules 0 to 99 are matched by decimal text, so cnt1 = 5 gives "5".
                    // This is why XRF ports were normalised. A port above 99 counts in the total
                    // but appears in no module section, and calls here are not wrapped.
                    bool fdone = true;
                    string modulemap = "";
                    modulemap += cnt1;
                    string s = "";
                    foreach (refinfo ref1 in refil)
                    {
                        if (ref1.port == modulemap)
                        {
                            if (fdone)
                            {
                                AppendTextOnce(new System.Drawing.Font("Courier New", 10), Color.Red, System.Drawing.SystemColors.Window,
                                    "-----------------\r\nModule: " + ref1.port + "\n", rtb_refinfo);
                                fdone = false;
                            }
                            s += (ref1.call + " , ");
                        }
                    }
                    if (s.Length > 0)
                        AppendTextOnce(new System.Drawing.Font("Courier New", 10), Color.Blue, System.Drawing.SystemColors.Window, s + "\n", rtb_refinfo);
                 }
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Shows the message box and hides the linked-calls box and the picture panel; the caption
        /// of gb_info follows the active view.
        /// </summary>
        private void rb_info_msg_CheckedChanged(object sender, System.EventArgs e)
        {
            rtb_info.Visible = true;
            rtb_conncalls.Visible = false;
            lb_picinfo.Visible = panel_qrz.Visible = false;
            gb_info.Text = "Messages"; 
        }
        /// <summary>
        /// Also sets statics.showLinkedList when the linked-calls view is shown.
        /// </summary>
        private void rb_info_calls_CheckedChanged(object sender, System.EventArgs e)
        {
            rtb_info.Visible = false;
            lb_picinfo.Visible = panel_qrz.Visible = false;
            rtb_conncalls.Visible = true;
            statics.showLinkedList = true;
            gb_info.Text = "Linked Calls"; 
        }
        private void rb_info_pic_CheckedChanged(object sender, System.EventArgs e)
        {
            rtb_info.Visible = false;
            rtb_conncalls.Visible = false;
            lb_picinfo.Visible = panel_qrz.Visible = true;
            gb_info.Text = "Web Browser http://www.qrz.com"; 
        }

        /// <summary>
        /// Draws the station picture scaled into panel_qrz with a text overlay. The overlay is
        /// wqrz.qthstring when wqrz.qthstringvalid is set, otherwise wqrz.piccall. Both flags are
        /// cleared after every paint, including failed ones, so a QTH overlay lasts one paint and
        /// later repaints fall back to piccall unless the flag is set again.
        /// </summary>
        private void panel_qrz_Paint(object sender, PaintEventArgs e)
        {
            Graphics graph = e.Graphics;

            try
            {
                Bitmap resizedBitmap = wqrz.getPic();
                if (resizedBitmap == null)
                {
                    // With no picture yet, the tab page is invalidated and nothing is drawn on the
                    // panel.
                    tabPage1.Invalidate();
                    resizedBitmap = new Bitmap(panel_qrz.Width, panel_qrz.Height);
                }
                else
                {
                    if (wqrz.qthstringvalid)
                    {
                        // The scaled copy is disposed right after drawing, because ScaleBitmap
                        // hands ownership of its result to the caller.
                        using (Bitmap b=ScaleBitmap(resizedBitmap, panel_qrz.Width, panel_qrz.Height,wqrz.qthstring))
                            graph.DrawImage(b, 0, 0);
                    }
                    else
                    {
                        using (Bitmap b=ScaleBitmap(resizedBitmap, panel_qrz.Width, panel_qrz.Height,wqrz.piccall))
                            graph.DrawImage(b, 0, 0);
                    }
                }
            }
            catch (Exception)
            {
            }
            wqrz.newpic = false;
            wqrz.qthstringvalid = false;
        }
        /// <summary>
        /// Returns a new bitmap with bm fitted into w by h and call drawn on top; the caller must
        /// dispose it. When both sides are smaller or both are larger, it scales by the smaller
        /// factor to keep the aspect ratio. For example, 400x300 into 200x200 gives fxw 0.5 and fxh
        /// 0.667, so the result is 200x150.
        /// </summary>
        Bitmap ScaleBitmap(Bitmap bm,int w,int h, string call)
        {
            // The size starts at the full panel, which is the result when no branch below matches.
            // That happens when a side equals the panel exactly, so 200x100 into 200x200 is
            // stretched to 200x200.
            double newhh = h;
            double newww = w;
            double oldw = bm.Width;
            double oldh = bm.Height;
            double fxh = h / oldh;
            double fxw = w / oldw;

            // Only too wide: the width becomes w and the height shrinks by the same factor.
            if (oldw > w && oldh <= h)
            {
                newww = w;
                newhh = oldh * fxw;
            }
            else
                if (oldh > h && oldw <= w)
                {
                    newhh = h;
                    newww = oldw * fxh;
                }
                else
                    if (oldh < h && oldw < w)
                    {
                        // fxh > fxw means the width is the tighter side, so both sides are scaled
                        // by fxw.
                        if (fxh > fxw)
                        {
                            newww = w;
                            newhh = oldh * fxw;
                        }
                        else
                        {
                            newhh = h;
                            newww = oldw * fxh;
                        }
                    }
                    else
                        if (oldh > h && oldw > w)
                        {
                            // Same choice as the too-small case, but here the factors are below 1
                            // and the image shrinks.
                            if (fxh > fxw)
                            {
                                newww = w;
                                newhh = oldh * fxw;
                            }
                            else
                            {
                                newhh = h;
                                newww = oldw * fxh;
                            }
                        }

            // Values are truncated to whole pixels.
            int height = (int)newhh;
            int width = (int)newww;
            Bitmap resizedBitmap = new Bitmap(width, height);
            using (Graphics gra1 = Graphics.FromImage(resizedBitmap))
            {
                gra1.DrawImage(bm, 0, 0,width,height);
                // '&' separates overlay lines, set 15 pixels apart. Each line is drawn in white
                // and then in blue 2 pixels right and down, which gives a shadow.
                string[] parts=call.Split('&');

                for (int i = 0; i < parts.Length; i++)
                {
                    gra1.DrawString(parts[i], picfont, Brushes.White, 10, 10 + i * 15);
                    gra1.DrawString(parts[i], picfont, Brushes.Blue, 12, 12 + i * 15);
                }
            }
            return resizedBitmap;
        }

        /// <summary>
        /// Raises doset, the same flag the repeater call handler raises for an accepted call.
        /// </summary>
        private void cb_gateway_CheckedChanged(object sender, System.EventArgs e)
        {
            doset = 1;
        }

        /// <summary>
        /// Text that fails KMcalc.CheckCallsign turns the box pink and does not raise doset; only
        /// an accepted call raises it.
        /// </summary>
        private void tb_c4fm_repeatercall_TextChanged(object sender, System.EventArgs e)
        {
            if (!KMcalc.CheckCallsign(tb_c4fm_repeatercall.Text))
            {
                tb_c4fm_repeatercall.BackColor = System.Drawing.Color.LightPink;
            }
            else
            {
                tb_c4fm_repeatercall.BackColor = System.Drawing.Color.White;
                doset = 1;
            }
        }

        /// <summary>
        /// Copies the checkbox state straight into statics.hamnetIPs.
        /// </summary>
        private void cb_hamnet_CheckedChanged(object sender, System.EventArgs e)
        {
            statics.hamnetIPs = cb_hamnet.Checked;
        }

        /// <summary>
        /// adipacket has three bytes, but every Send passes a count of 2, so the trailing 0x00 is
        /// never sent. Local mode sends to loopback and returns before the fixed-address check.
        /// With a fixed address, packets go out only when searchdv4mini is set and the text parses
        /// as an IP; otherwise the request is broadcast to KMcalc.GetMyBroadcastIP().
        /// </summary>
        private void bt_search()
        {
            Byte[] adipacket = { UDP_SRC_GUI, GUI_SEARCH, 0x00 };
            if (localmode)
            {
                this.udpc.Send(adipacket, 2, "127.0.0.1", 13920);
                return;
            }

            if (cb_fixurl.Checked)
            {
                if (searchdv4mini)
                {
                    try
                    {
                        // An invalid address throws here into the empty catch, so nothing is sent.
                        IPAddress ipad = IPAddress.Parse(tb_fixurl.Text.Trim());
                        this.udpc.Send(adipacket, 2, tb_fixurl.Text.Trim(), 13920);
                        // A second two-byte packet, 0x01 0xFF, goes to port 13921 on the same
                        // host.
                        this.udpc.Send(new Byte[] { 0x01, 0xFF, 0x00 }, 2, tb_fixurl.Text.Trim(), 13921);

                    }
                    catch
                    {
                    }
                }
            }
            else
                this.udpc.Send(adipacket, 2, KMcalc.GetMyBroadcastIP(), 13920);
        }

        /// <summary>
        /// Picks a device from dv_slist in a fixed order of preference and returns after the first
        /// hit. First comes a device with busy 3, logged as a bootloader. Next is a free device
        /// (busy 0) whose first three MAC bytes match lastConnectedStickMAC, then the only free
        /// device if exactly one exists. Last is a list entry for one of this machine's own IPs
        /// with no busy device at that IP.
        /// </summary>
        private void autoconnect_dv_serial()
        {
            //bootloader?
            foreach (dv_serials x in dv_slist)
            {
                if (x.busy == 3)
                {
                    Console.WriteLine("Bootloader found ip:" + x.ip.ToString());
                    // The MAC prefix is formatted as six uppercase hex digits, so bytes 0x1A 0x2B
                    // 0x3C give "1A2B3C", the form selectMACforConnect searches for.
                    selectMACforConnect(x, string.Format("{0:X2}{1:X2}{2:X2}", x.mac[0], x.mac[1], x.mac[2]));
                    return;
                }
            }

            //find last
            foreach (dv_serials x in dv_slist)
            {
                if (lastConnectedStickMAC[0] == x.mac[0] &&
                    lastConnectedStickMAC[1] == x.mac[1] &&
                    lastConnectedStickMAC[2] == x.mac[2] &&
                    x.busy == 0)
                {
                    selectMACforConnect(x, string.Format("{0:X2}{1:X2}{2:X2}", lastConnectedStickMAC[0], lastConnectedStickMAC[1], lastConnectedStickMAC[2]));
                    return;
                }
            }
            //find unbusy
            int nofreedevices = 0;
            foreach (dv_serials x in dv_slist)
            {
                if (x.busy == 0)
                    nofreedevices++;
            }
            // With two or more free devices and no MAC match, this step is skipped and the own-IP
            // fallback decides.
            if (nofreedevices == 1)
            {
                foreach (dv_serials x in dv_slist)
                {
                    if (x.busy == 0)
                    {
                        selectMACforConnect(x, string.Format("{0:X2}{1:X2}{2:X2}", x.mac[0], x.mac[1], x.mac[2]));
                        return;
                    }
                }
            }
            //just take one on this machine
            {
                string[] iplist = KMcalc.getOwnIPs();
                if (iplist != null)
                {
                    int idx = -1;
                    //first not busy on this machine
                    foreach (string xip in iplist)
                    {
                        bool set=true;
                        foreach (dv_serials x in dv_slist)
                        {
                            if ((x.ip.ToString() == xip) && (x.busy != 0))
                            {
                                set = false;
                                break;
                            }
                        }
                        if (set)
                        {
                            // FindString returns the first item starting with xip, compared
                            // case-insensitively, or -1. Setting SelectedIndex raises
                            // lb_dv4miniIPs_SelectedIndexChanged, which does the actual connect.
                            idx = lb_dv4miniIPs.FindString(xip);
                            if (idx != -1)
                            {
                                lb_dv4miniIPs.SelectedIndex = idx;
                                return;
                            }
                        }
                    }
                }
            }
        }

        //smac as AABBCC
        private void selectMACforConnect(dv_serials ds, string smac)
        {          
            // Finds the first list item containing smac and splits it on ':', '[' and ']' into
            // address, port, busy state and version by position. It calls newstick only when the
            // version begins with "f" or "bo"; otherwise it stops at that item without connecting.
            foreach (Object item in lb_dv4miniIPs.Items)
            {
                string x=item.ToString();
                if (x.Contains(smac))
                {
                    string[] parts = x.Split(new Char[] { ':', '[', ']' });
                    string sip = parts[0].Trim();
                    string sport = parts[1].Trim();
                    string busy = parts[2].Trim();
                    string version = parts[3].Trim();
                    if (version.Substring(0, 1) == "f" || version.Substring(0, 2) == "bo")
                    {
                        newstick(sip, Convert.ToInt32(sport));
                        return;
                    }
                    break;
                }
            }          
        }

        /// <summary>
        /// Connects to the selected entry through newstick when its version field begins with "f";
        /// unlike selectMACforConnect, an entry beginning "bo" is not connected here.
        /// </summary>
        private void lb_dv4miniIPs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                String sel = "";
                try
                {
                    // With nothing selected, SelectedItem is null, so the ToString call throws and
                    // the handler returns quietly.
                    sel = lb_dv4miniIPs.SelectedItem.ToString(); ;
                }
                catch
                {
                    return; 
                }
                string[] parts = sel.Split(new Char[] { ':','[',']' });
                string sip = parts[0].Trim();
                string sport = parts[1].Trim();
                string busy = parts[2].Trim();
                string version = parts[3].Trim();
                if (version.Substring(0,1) == "f")
                {
                    newstick(sip, Convert.ToInt32(sport));
                }
                
            }
            catch (Exception x)
            {
                Console.WriteLine("lb_dv4miniIPs_SelectedIndexChanged: " + x.ToString());
            }

        }

        private void cb_autoconnect_CheckedChanged(object sender, System.EventArgs e)
        {
            // Sets newDevice to 2 on every toggle, whether the box becomes checked or unchecked.
            newDevice=2;
        }

        /// <summary>
        /// Checking switches to a fixed address: the address box is enabled, the discovered-device
        /// list and autoconnect are disabled, and searchdv4mini is set for bt_search. Unchecking
        /// reverses the enabling but leaves searchdv4mini as it is.
        /// </summary>
        private void cb_fixurl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cb_fixurl.Checked)
            {
                tb_fixurl.Enabled = true;
                label9.Enabled=lb_dv4miniIPs.Enabled=cb_autoconnect.Enabled = false;
                searchdv4mini = true;
            }
            else
            {
                tb_fixurl.Enabled = false;
                label9.Enabled=lb_dv4miniIPs.Enabled=cb_autoconnect.Enabled = true;
            }
        }

        /// <summary>
        /// The box turns red only when its text is not a valid IP and the fixed-address option is
        /// checked; the colour is recomputed only when the text changes.
        /// </summary>
        private void tb_fixurl_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                IPAddress ipad = IPAddress.Parse(tb_fixurl.Text.Trim());
                tb_fixurl.BackColor = System.Drawing.SystemColors.Window;
            }
            catch (Exception)
            {
                if (cb_fixurl.Checked)
                    tb_fixurl.BackColor = System.Drawing.Color.Red;
                else
                    tb_fixurl.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void timer_winScreenSaver_Tick(object sender, System.EventArgs e)
        {
            // Each tick calls PressScrollLock only when statics.os is 0.
            if (statics.os == 0)
            {
                PressScrollLock();
            }
        }

        /// <summary>
        /// localmode mirrors the radio button, which makes bt_search use loopback, and the network
        /// group box is disabled while it is set.
        /// </summary>
        private void rb_local_CheckedChanged(object sender, System.EventArgs e)
        {
            localmode = rb_local.Checked;
            groupBox_network.Enabled = !localmode;
        }

        /// <summary>
        /// Shows the scan selection dialog modally and stores its result in statics.DMRscanstring,
        /// even when the result is empty. An empty result turns the scanner off, and anything else
        /// turns it on with that string. The dialog is disposed once its result is read.
        /// </summary>
        private void bt_dmrscan_Click(object sender, System.EventArgs e)
        {
            dmrscanselection x = new dmrscanselection(refl,language);
            x.ShowDialog();
            statics.DMRscanstring = x.sresult;
            if (x.sresult == "")
            {
                switchScanner(false);
            }
            else
            {
                statics.DMRscanstring = x.sresult;
                switchScanner(true);

            }
            x.Dispose();
        }

        /// <summary>
        /// Records the state in statics.scanneron, colours the button and sends a GUI_DMRSCANNER
        /// packet. Off sends ten blocks of four spaces and '$', 50 characters in all. On sends
        /// statics.DMRscanstring, so that field must be set before switchScanner(true).
        /// </summary>
        private void switchScanner(bool onoff)
        {
            string s="";
            for (int i = 0; i < 10; i++)
            {
                s += "    $";
            }
            statics.scanneron = onoff;
            if (!onoff)
            {
                bt_dmrscan.BackColor=Color.Transparent;
                Byte[] x = KMcalc.StringToByteArray(s);
                udpSend(GUI_DMRSCANNER, x, false);
                return;
            }
            bt_dmrscan.BackColor = Color.Gold;
            Byte[] z = KMcalc.StringToByteArray(statics.DMRscanstring);
            udpSend(GUI_DMRSCANNER, z, false);
        }

        private void lb_dmrscn_Click(object sender, System.EventArgs e)
        {
            // Only a four-character label text is taken as a reflector. It is selected in
            // lb_refname, and button1_Click runs directly with a null sender and args, so that
            // handler must not depend on them.
            if (lb_dmrscn.Text.Trim().Length == 4)
            {
                lb_refname.SelectedItem = lb_dmrscn.Text.Trim();
                button1_Click(null, null);
            }
        }

        private void bt_dmrecho_Click(object sender, System.EventArgs e)
        {
            // Scanning is switched off, sending its own packet, before "4999" is sent as a
            // GUI_REFLECTOR request.
            switchScanner(false);

            Byte[] x = KMcalc.StringToByteArray("4999");
            udpSend(GUI_REFLECTOR, x, false);

        }
        /// <summary>
        /// Disposes the designer component container only when called with disposing true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
