/*
 * Stores the form's settings in a line-per-value file and turns packets queued from UDP into
 * changes on the form. timer_rxudp_Tick empties rxqueue and picks a handler from each packet's
 * first byte: the device list (stick_found, isInList), link status, RSSI history, health text and
 * firmware page requests. saveConfig and readConfig walk the same fixed sequence of lines, so both
 * must be changed together. A main file and a backup are written, and the backup replaces the main
 * file when the main file fails to load. The connect and disconnect buttons build reflector
 * strings for udpSend, and closing the form sends an exit packet, saves, stops the receive threads
 * and ends dv_serial processes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Runtime;
using Microsoft.Win32;

namespace dv4mini
{
	public partial class Form1 : Form
    {


		/// <summary>
		/// Keeps dv_slist in step with TOGUI_FOUND packets, where bytes 3 to 5 identify the stick
		/// and byte 6 is a state code. When the fixed-URL box is checked and the packet's address
		/// or port differs from the stored one, the new endpoint is stored and the old entry is
		/// removed so it is added again below. Any exception, for example from a packet shorter
		/// than seven bytes, is swallowed and the packet is dropped.
		/// </summary>
		private void stick_found(rx_data d)
		{
			try
			{
				if (d.rxd[0] == TOGUI_FOUND)  // general info packet
				{

					if (cb_fixurl.Checked)
					{
						if ((RemoteAddress != d.ip)||(RemotePort!=d.port))
						{
							RemoteAddress = d.ip;
							RemotePort = d.port;
							dv_serials s = isInList(d.rxd[3], d.rxd[4], d.rxd[5]);
							if (s != null)
							{
								dv_slist.Remove(s);
							}
						}
					}

					// This lookup also resets the entry's lifetime, so each FOUND packet from a
					// listed stick keeps it alive even when nothing else changes.
					dv_serials q = isInList(d.rxd[3], d.rxd[4], d.rxd[5]);
					// A new stick, or state code 3 for a known one, replaces the entry with a
					// fresh dv_serials built from the whole packet. For a known stick, codes 0 and
					// 1 go to update. Any other code only refreshes the lifetime.
					if ((q == null)||(d.rxd[6]==3))
					{
						if (d.rxd[6] == 3)
						{
							dv_serials v = isInList(d.rxd[3], d.rxd[4], d.rxd[5]);
							if (v != null)
							{
								dv_slist.Remove(v);
							}
						}
						dv_serials e = new dv_serials(d.ip, d.port, d.rxd[3], d.rxd[4], d.rxd[5], d.rxd[6],d.rxd);
						dv_slist.Add(e);
						// With a fixed URL, the settings stored for this stick's three identifying
						// bytes are loaded when its entry is created.
						if (cb_fixurl.Checked)
						{
							// if serial number changed, reload config

							loadConfig(d.rxd[3], d.rxd[4], d.rxd[5]);
						}
                        // newDevice is set to 2 whenever the list gains an entry or an entry
                        // reports a change through update.
                        newDevice = 2;
					}
					else if((d.rxd[6]==0)||(d.rxd[6]==1))
					{
						if (q.update(d.rxd))
						{
							newDevice = 2;
						}
					}

				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Checks every device that is not offline (busy below 2) against the others. On the first
		/// match it disconnects through the disconnect button handler, prints loopwarning in red,
		/// and returns true so button1_Click stops connecting.
		/// </summary>
		private bool checkLoops()
		{
			// check, if a device is configured with it's own RX QRG.
			// -> creates loops and feedback

			foreach (dv_serials dv1 in dv_slist)
			{
				if (dv1.busy >= 2) continue;    // skip offline devices

				if (seekLoopDevice(dv1))
				{					
					button4_Click(null, null);
					AppendTextOnce(new System.Drawing.Font("Arial", 14), Color.Red, Color.White, loopwarning + "\n", null);

					return true;
				}
			}
			return false; 
		}


		/// <summary>
		/// Reports a loop when another online device's TX frequency is within 50000 of dev's RX, or
		/// its RX is within 50000 of dev's TX. The values are compared in the units dv_serials
		/// stores. dev itself is skipped by reference, so one device is never matched against its
		/// own entry.
		/// </summary>
		private bool seekLoopDevice(dv_serials dev)
		{
			foreach (dv_serials dv in dv_slist)
			{
				if (dv.busy >= 2) continue;					// skip offline devices

				if(dv != dev)
				{
					int d1 = Math.Abs(dev.rxqrg - dv.txqrg);
					int d2 = Math.Abs(dev.txqrg - dv.rxqrg);
					if(( d1 < 50000) || (d2 < 50000) )
					{
						return true;
					}
				}
			}		
			return false;
		}

		/// <summary>
		/// Matches only the first three bytes of each stored mac. A hit also sets that entry's
		/// lifetime to statics.LIFETIME, so lookups keep entries alive. Returns null when nothing
		/// matches.
		/// </summary>
		private dv_serials isInList(byte m0,byte m1,byte m2)
		{
			foreach (dv_serials x in dv_slist)
			{
				if ((x.mac[0] == m0) && (x.mac[1] == m1) && (x.mac[2] == m2))
				{
					x.lifetime = statics.LIFETIME;

					return x;
				}
			}
			return null;
		}


		/// <summary>
		/// The same content goes to the main file and to the backup. readConfig falls back to the
		/// backup when the main file cannot be read.
		/// </summary>
		private void saveConfig()
		{
			saveConfig(Application.UserAppDataPath + "//dv4mini.cfg");
			saveConfig(Application.UserAppDataPath + "//dv4mini_backup.cfg");			
		}

		/// <summary>
		/// One value per line, in an order readConfig(string) depends on. Inserting or moving a
		/// line here without the same change there shifts every later value. Exceptions are caught,
		/// and the file is then left with whatever was written before the failure.
		/// </summary>
		private void saveConfig(string fn)
		{
			try
			{
				StreamWriter sw = new StreamWriter(fn);			
				sw.WriteLine(tb_callsign.Text.Trim());
				sw.WriteLine(tb_dmrid.Text.Trim());
				// Operating mode letter: D, M, R or F, with P for any other radio button state.
				// readConfig maps the same letters back.
				if (rb_mode_dstar.Checked) sw.WriteLine("D");
				else if (rb_mode_dmr.Checked) sw.WriteLine("M");
				else if (rb_dpmr.Checked) sw.WriteLine("R");
				else if (rb_c4fm.Checked) sw.WriteLine("F");
				else  sw.WriteLine("P");
				sw.WriteLine(dstar_RXqrg);
				sw.WriteLine(dstar_TXqrg);
				sw.WriteLine(act_dcsname.Trim());
				sw.WriteLine(act_dcsport.Trim());
				sw.WriteLine(tb_city.Text.Trim());
				sw.WriteLine(tb_qthloc.Text.Trim().ToUpper());
				sw.WriteLine(act_dmrts1name.Trim());
				// These two lines hold no settings. readConfig reads them and discards them so
				// that the positions of later lines stay the same.
				sw.WriteLine("1");
				sw.WriteLine("dummy");//repeatertext
				sw.WriteLine(cb_module.Text.Trim());
				sw.WriteLine(tb_power.Value.ToString());
                if (owncallonly) sw.WriteLine("1");
                else sw.WriteLine("0");
                sw.WriteLine(language);
                sw.WriteLine(dmrmasterIP);
				sw.WriteLine(tb_rssires.Value.ToString());
				sw.WriteLine(cb_calib.Text.Trim());
				sw.WriteLine(cb_txbuffer.SelectedIndex.ToString());
				sw.WriteLine(act_fcsname.Trim());
				sw.WriteLine(act_fcsport.Trim());
				sw.WriteLine(act_xrefname.Trim());
				sw.WriteLine(act_xrefport.Trim());
				sw.WriteLine(act_refname.Trim());
				sw.WriteLine(act_refport.Trim());
                // Reflector family letter D, X or R. R is also written when none of the three
                // buttons is checked.
                if (rb_seldcs.Checked) sw.WriteLine("D");
                else if (rb_selxref.Checked) sw.WriteLine("X");
                else if (rb_selref.Checked) sw.WriteLine("R");
                else sw.WriteLine("R");
                sw.WriteLine(cb_gateway.Checked ? "1" : "0");
				if (cb_hamnet.Checked) sw.WriteLine("1");
				else sw.WriteLine("0");
				sw.WriteLine(tb_c4fm_repeatercall.Text.ToUpper());
				sw.WriteLine(act_pcsname.Trim());
				sw.WriteLine(act_pcsport.Trim());
				sw.WriteLine(dmr_qrg);
				sw.WriteLine(c4fm_RXqrg);
				sw.WriteLine(c4fm_TXqrg);
				sw.WriteLine(p25_RXqrg);
				sw.WriteLine(p25_TXqrg);
				if (localmode) sw.WriteLine("1");
				else sw.WriteLine("0");
				if (cb_autoconnect.Checked) sw.WriteLine("1");
				else sw.WriteLine("0");
				// The three identifying bytes of the last stick, each written as a decimal number
				// on its own line.
				sw.WriteLine(lastConnectedStickMAC[0]);
				sw.WriteLine(lastConnectedStickMAC[1]);
				sw.WriteLine(lastConnectedStickMAC[2]);
				if (cb_fixurl.Checked) sw.WriteLine("1");
				else sw.WriteLine("0");
				sw.WriteLine(tb_fixurl.Text.Trim());
				sw.WriteLine(dpmr_qrg);
                sw.WriteLine(statics.DMRscanstring);
				sw.WriteLine(act_dmrts2name.Trim());

				sw.Close();
			}
			catch (Exception e)
			{
				e.ToString();
			}
		}

		/// <summary>
		/// Tries the main file first. On failure readConfig(string) has already deleted it, so the
		/// backup is copied into its place and read once. If the copy throws, for example because
		/// no backup exists, the form is filled from the default QRGs and lists.
		/// </summary>
		private void readConfig()
		{
			if (!readConfig(Application.UserAppDataPath + "//dv4mini.cfg"))
			{
				try	
				{
					System.IO.File.Copy(Application.UserAppDataPath + "//dv4mini_backup.cfg", Application.UserAppDataPath + "//dv4mini.cfg", true);
					readConfig(Application.UserAppDataPath + "//dv4mini.cfg");
				}
				catch
				{
					// First start, no settings saved yet: fill the form from the defaults.
					setQRGs();
					populateListboxes();
					setMasterListbox();
				}
			}

			// Whichever path ran, the module box is set to "D" unless it holds exactly one
			// character.
			if (cb_module.Text.Trim().Length != 1) cb_module.Text = "D";

			return;
		}


		/// <summary>
		/// Reads values in exactly the order saveConfig wrote them, then applies them to the
		/// controls. Any uncaught exception stores it in readConfigError, closes the reader,
		/// deletes the file and returns false.
		/// </summary>
		private bool readConfig(string fn)
		{
            string tmp;
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(fn);				
				tb_callsign.Text = ReadString(sr).ToUpper();
				tb_dmrid.Text = ReadString(sr);
				// The mode letter is held until the end, so the mode buttons are set after the
				// frequencies and other controls have been loaded.
				string sm = ReadString(sr);
				dstar_RXqrg = KMcalc.MyToDouble(ReadString(sr));
				dstar_TXqrg = KMcalc.MyToDouble(ReadString(sr));
				act_dcsname = ReadString(sr);
				act_dcsport = ReadString(sr);
				tb_city.Text = ReadString(sr);
				tb_qthloc.Text = ReadString(sr);
				act_dmrts1name = ReadString(sr);
				// Two lines that saveConfig fills with fixed values are skipped.
				ReadString(sr);
				ReadString(sr);
				cb_module.Text = ReadString(sr);
				string powerline = ReadString(sr);
				// A power line that cannot be parsed leaves the default of 9.
				int i = 9;
				try
				{
					i = Convert.ToInt32(powerline);
				}
				catch { }
				tb_power.Value = i;
                tmp = ReadString(sr);
                cb_owncallonly.Checked = owncallonly = (tmp == "1") ? true : false;
				tmp = ReadString(sr);
				// Only the first character is used: '1' selects German, and anything else,
				// including the blank returned at end of file, selects English.
				language = tmp[0];
				if (language == '0') rb_english.Checked = true;
				else if (language == '1') rb_german.Checked = true;
				else rb_english.Checked = true;
				dmrmasterIP = ReadString(sr);
				// This line is read with ReadLine directly, not ReadString. A value that cannot be
				// parsed keeps mindBm.
				string rssiresline = sr.ReadLine();
				int i2 = mindBm;
				try
				{
					i2= Convert.ToInt32(rssiresline);
				}
				catch { }
				tb_rssires.Value = i2;
				cb_calib.Text = ReadString(sr);
				tmp = ReadString(sr);
				// No fallback here: a line that cannot be parsed throws, and the whole file is
				// treated as unreadable.
				cb_txbuffer.SelectedIndex = Convert.ToInt32(tmp);
				act_fcsname = ReadString(sr);
				act_fcsport = ReadString(sr);
				act_xrefname = ReadString(sr);
				act_xrefport = ReadString(sr);
				act_refname = ReadString(sr);
				act_refport = ReadString(sr);
				string sel = ReadString(sr);
				if (sel == "D") rb_seldcs.Checked = true;
				else if(sel=="X") rb_selxref.Checked = true;
				else if(sel=="R") rb_selref.Checked = true;
                if(ReadString(sr)=="1") cb_gateway.Checked = true;
                else cb_gateway.Checked = false;
				tmp = ReadString(sr);
				// The hamnet flag is copied into statics.hamnetIPs so code outside the form can
				// read it.
				try
				{
					cb_hamnet.Checked = (tmp == "1" ? true : false);
					statics.hamnetIPs = cb_hamnet.Checked;
					tb_c4fm_repeatercall.Text = ReadString(sr);
				}
				catch
				{
					cb_hamnet.Checked = false;
					tb_c4fm_repeatercall.Text = "";
				}
				act_pcsname = ReadString(sr);
				act_pcsport = ReadString(sr);
				dmr_qrg = KMcalc.MyToDouble(ReadString(sr));
				c4fm_RXqrg = KMcalc.MyToDouble(ReadString(sr));
				c4fm_TXqrg = KMcalc.MyToDouble(ReadString(sr));
				p25_RXqrg = KMcalc.MyToDouble(ReadString(sr));
				p25_TXqrg = KMcalc.MyToDouble(ReadString(sr));
				localmode = ((ReadString(sr) == "1") ? true : false);
				// A missing line reads as " ", which is not "0", so autoconnect defaults to on.
				try
				{
					cb_autoconnect.Checked = ((ReadString(sr) == "0") ? false : true);
				}
				catch
				{ 
					cb_autoconnect.Checked = true; 
				}
				// Older files end before the MAC lines; the last stick then stays unknown.
				try
				{
					lastConnectedStickMAC[0] = Convert.ToByte(ReadString(sr));
					lastConnectedStickMAC[1] = Convert.ToByte(ReadString(sr));
					lastConnectedStickMAC[2] = Convert.ToByte(ReadString(sr));
				}
				catch { }
				// ReadString returns " " past the end of the file, so these last settings fall
				// back to unchecked or blank values instead of failing.
				cb_fixurl.Checked = ((ReadString(sr) == "1") ? true : false);
				tb_fixurl.Text = ReadString(sr).Trim();
				dpmr_qrg = KMcalc.MyToDouble(ReadString(sr));
                statics.DMRscanstring = ReadString(sr).Trim();
				act_dmrts2name = ReadString(sr);
				// Any frequency below 1, such as zero, is replaced with 437 before setQRGs uses
				// it.
				if (dstar_RXqrg < 1) dstar_RXqrg = 437;
				if (dstar_TXqrg < 1) dstar_TXqrg = 437;
				if (dmr_qrg < 1) dmr_qrg = 437;
				if (dpmr_qrg < 1) dpmr_qrg = 437;
				if (c4fm_RXqrg < 1) c4fm_RXqrg = 437;
				if (c4fm_TXqrg < 1) c4fm_TXqrg = 437;
				if( p25_RXqrg <1 ) p25_RXqrg = 437;
				if (p25_TXqrg < 1) p25_TXqrg = 437;
				if (localmode) rb_local.Checked = true;
				else rb_network.Checked = true;
				groupBox_network.Enabled = !localmode;
				// The change handlers are called directly with null arguments so that the loaded
				// values take effect as if the user had changed them.
				cb_fixurl_CheckedChanged(null, null);
				setQRGs();
				tb_power_Scroll(null, null);
				// An unknown letter leaves the mode buttons as they are.
				if (sm == "D") rb_mode_dstar.Checked = true;
				else if (sm == "M") rb_mode_dmr.Checked = true;
				else if (sm == "F") rb_c4fm.Checked = true;
				else if (sm == "P") rb_p25.Checked = true;
				else if (sm == "R") rb_dpmr.Checked = true;
                populateListboxes();
				// All five mode handlers run, each reacting to whether its own button is now
				// checked, before the reflector and master lists are selected.
				rb_mode_dstar_CheckedChanged(null, null);
				rb_mode_dmr_CheckedChanged(null, null);
                rb_dpmr_CheckedChanged(null, null);
				rb_c4fm_CheckedChanged(null, null);
				rb_p25_CheckedChanged(null, null);
				setRefListbox();
				setMasterListbox();
				sr.Close();
				return true;
			}
			catch (Exception e)
			{
				readConfigError = e;
				e.ToString();
				try
				{
					if (sr != null) sr.Close();
					File.Delete(fn);
				}
				catch { }
			}
			return false;
		}

		/// <summary>
		/// Turns end of file into a single space, so callers can use Trim, ToUpper or index [0]
		/// without checking for null.
		/// </summary>
		private string ReadString(System.IO.StreamReader sr)
		{
			string s = sr.ReadLine();
			if (s != null)
				return s;
			return " ";
		}

		/// <summary>
		/// Each shutdown step has its own try so a failure in one does not skip the rest. The exit
		/// packet and the config save come first, then statics.running is cleared before the
		/// receive threads are joined.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				byte[] b = new byte[1];			
				udpSend(GUI_EXIT, b, false);
			}
			catch { }

			try
			{
				saveConfig();
			}
			catch { }

			try
			{
				statics.running = false;
				if (udprx_thread != null)
					udprx_thread.Join();
				wqrz.Stop();
				if (udpgetcall_thread != null)
					udpgetcall_thread.Join();
			}
			catch { }
         
			// Both process names are passed to killall, with and without the extension.
			killall("dv_serial.exe");
			killall("dv_serial");
		}


		/// <summary>
		/// Connect: stops the scanner, refuses to connect if checkLoops finds a frequency loop,
		/// then builds the reflector string for the selected mode and sends it with GUI_REFLECTOR,
		/// followed by sendConfig.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// connect
			switchScanner(false);

			// check of d-star qrg:="437MHz" ist possibly self-created loop:
			if (checkLoops())
			{
				return;
			}

			string s=null;
			if (rb_mode_dstar.Checked)
			{
                // D-STAR name and module joined and padded to 7, e.g. "ABC123" + "C" gives
                // "ABC123C".
                s = (lb_refname.Text + lb_refport.Text).Trim().PadRight(7);
			}
			if (rb_mode_dmr.Checked)
			{
				try
				{
					// DMR takes the selected entry as it is. An entry under 4 characters, e.g.
					// "9", is padded to "9   " and sent with GUI_TS1REFLECTOR, and "4998" is then
					// sent as the reflector. With nothing selected, s.Length throws, s stays null
					// and nothing is sent.
					s = (string)lb_refname.SelectedItem;
					if (s.Length < 4)
					{
						if (s.Length < 4) s = s.PadRight(4);
						byte[] b = KMcalc.StringToByteArray(s);
						udpSend(GUI_TS1REFLECTOR, b, false);
						s = "4998";
					}

				}
				catch { }
			}
			if (rb_c4fm.Checked || rb_p25.Checked || rb_dpmr.Checked)
			{
				s = (string)lb_refname.SelectedItem;
				string p = (string)lb_refport.SelectedItem;
				if ((s == null) || (p == null)) return;
				// Name padded to 6 and module padded with zeros to 2, e.g. "ABC" and "5" give "ABC
				// 05". The TOGUI_CONNECTED handler splits replies at the same positions.
				s = s.PadRight(6) + p.Trim().PadLeft(2, '0');
			}
			if (s != null)
			{
				// Strings that are blank or a single character after trimming are not sent.
				if (s.Trim().Length <= 1) return;
				byte[] b = KMcalc.StringToByteArray(s);
				udpSend(GUI_REFLECTOR, b, false);
				sendConfig();
			}

            // Every path that gets this far records the list box text as the linked reflector,
            // whether or not anything was sent.
            statics.linkedRef = lb_refname.Text;
        }


		/// <summary>
		/// Disconnect: also stops the scanner and sends the text "disconnect" through the same
		/// GUI_REFLECTOR command used for linking. checkLoops calls this with null arguments.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			// disconnect
			switchScanner(false);
			byte[] b = KMcalc.StringToByteArray("disconnect");
			udpSend(GUI_REFLECTOR, b, false);
			status_connstatus.ForeColor = Color.FromArgb(192, 192, 255);
			status_connstatus.Text = "disconnected";
			AppendInfo(status_connstatus.Text, Color.Blue);
		}

		// ********** UDP RX data ******************

		private void timer_rxudp_Tick(object sender, EventArgs e)
		{
           
			// Runs on the UI timer and empties the whole queue each tick. Every packet has its own
			// try, so one bad packet is logged with debug and the rest are still handled.
			while (rxqueue.Count > 0)
			{
				try
				{
					rx_data rxdata = (rx_data)rxqueue.Dequeue();
						byte[] b = rxdata.rxd;

					switch (b[0])    // switch command type
					{
						case TOGUI_FOUND:  // general info
							stick_found(rxdata);
							break;
						case TOGUI_VERSION:  // firmware version						
							try
							{
								// Only while searching for a stick: announces it, loads the
								// settings stored for ID bytes 1 to 3, remembers those bytes for
								// saveConfig, and sets connectreflector.
								if (searchdv4mini)
								{
									AppendTextOnce(new System.Drawing.Font("Courier New", 10), Color.Red, Color.White, "DV4mini found " + RemoteAddress.ToString() + "\n", null);
									if (b.Length >= 4)
									{
										loadConfig(b[1], b[2], b[3]);
										Array.Copy(b, 1, lastConnectedStickMAC, 0, 3);
									}
									connectreflector = true;
									searchdv4mini = false;
								}

								string s = KMcalc.ByteArrayToString(b, 4, b.Length - 4);
								// Bytes 4 and up hold the version text. The ID is added as hex,
								// e.g. bytes 0x01, 0xAB, 0x3C give "01AB3C".
								s = s + "Stick-ID: " + String.Format("{0:X2}{1:X2}{2:X2}", b[1], b[2], b[3]);
								lb_version.Text = "\n\r" + s;
							}
							catch (Exception ft)
							{
								debug("TOGUI_VERSION" + ft.ToString());
							}
							break;
						case TOGUI_REQUESTCONFIG:  // after flash, we know it works
							// The code comments say this request comes after a flash. The only
							// effect here is setting doset to 1.
							doset = 1;
							break;
						case TOGUI_DEBUG:  // debug data
							try
							{
								string s=KMcalc.ByteArrayToString(b);
								// Drops the command character at the front.
								s = s.Substring(1);
								s += "\r\n";
								debug(s);
							}
							catch (Exception) { }
							break;
						case TOGUI_CONNECTED:  // already linked
							try
							{
								string s = KMcalc.ByteArrayToString(b);
								if (b.Length > 3)
								{
									// The text after the command byte is trimmed of NUL, space and
									// line breaks, then split by mode. Packets of three bytes or
									// fewer only refresh the status line with the current
									// selection.
									s = s.Substring(1).Trim(new char[] { '\0', ' ', '\n', '\r' });
									if (rb_mode_dstar.Checked)
									{										
										// For D-STAR the first letter selects the reflector
										// family, the first six characters are the name and the
										// seventh is the module. For example, "X12345B" selects
										// XREF, name "X12345" and module "B".
										string b0 = s.Substring(0, 1);
										string b6 = s.Substring(6, 1);
										s = s.Substring(0, 6);
										if (b0 == "D")
										{
											rb_seldcs.Checked = true;
											rb_selxref.Checked = false;
											rb_selref.Checked = false;
											rb_seldcs_CheckedChanged(null, null);
										}
										else if (b0 == "X")
										{
											rb_seldcs.Checked = false;
											rb_selxref.Checked = true;
											rb_selref.Checked = false;
											rb_selxref_CheckedChanged(null, null);
										}
										else if (b0 == "R")
										{
											rb_seldcs.Checked = false;
											rb_selxref.Checked = false;
											rb_selref.Checked = true;
											rb_selref_CheckedChanged(null, null);
										}
										lb_refname.SelectedItem = s;
										lb_refport.SelectedItem = b6;
									}
									else if (rb_mode_dmr.Checked)
									{
										lb_refname.SelectedItem = s.Trim(new char[] { '\0' });
									}
									else if (rb_c4fm.Checked || rb_p25.Checked || rb_dpmr.Checked)
									{
										// Characters 6 and 7 are a two-digit module number.
										// Converting it to an int removes a leading zero, so "ABC
										// 05" selects port "5".
										int mod = Convert.ToInt32(s.Substring(6,2));
										s = s.Substring(0, 6);
										lb_refname.SelectedItem = s;
										lb_refport.SelectedItem = mod.ToString();
									}
								}
								if (rb_mode_dmr.Checked)
								{
									status_connstatus.Text = "connected to " + lb_refname.Text;
									// " BR" is added when the selected master list entry starts
									// with "BR:".
									if ((rb_mode_dmr.Checked) && cb_dmrmasterlist.Text.StartsWith("BR:", StringComparison.Ordinal)) status_connstatus.Text = status_connstatus.Text + " BR";
								}
								else
								{
									status_connstatus.Text = "connected to " + lb_refname.Text + "-" + lb_refport.Text;
								}
								AppendInfo(status_connstatus.Text, Color.Red);
								status_connstatus.ForeColor = Color.DarkBlue;
                                statics.showLinkedList = true;
							}
							catch (Exception) { }
							break;
						case TOGUI_MASTERINFO:  // scanner info

							string s1 = KMcalc.ByteArrayToString(b);
							// Character 1 set to "1" shows the DMR scanner controls, and character
							// 2 set to "1" shows the echo button. This case has no inner try, so a
							// short packet is caught by the outer handler.
							if (s1.Substring(1, 1) == "1") 
							{
								lb_dmrscn.Visible = bt_dmrscan.Visible = lb_scanrun.Visible = true;
							}
							else
							{
								lb_dmrscn.Visible = bt_dmrscan.Visible = lb_scanrun.Visible = false;
							}
							if (s1.Substring(2, 1) == "1")
							{
								bt_dmrecho.Visible = true;
							}
							else
							{
								bt_dmrecho.Visible = false;
							}							

							break;
						case TOGUI_DISCONNECTED:  // disconnected
							try
							{
								status_connstatus.ForeColor = Color.FromArgb(192, 192, 255);
								status_connstatus.Text = "disconnected";
								AppendInfo(status_connstatus.Text, Color.Red);
							}
							catch (Exception pt)
							{
								debug("TOGUI_DISCONNECTED" + pt.ToString());
							}
							break;
						case TOGUI_CCSCONN:  // CCS registered
							status_ccs.Text = "CCS7";
							status_ccs.ForeColor = Color.DarkGreen;
							break;
						case TOGUI_RXTX:  // rx/tx state
							try
							{
								int rxx = b[1];
								int txx = b[2];
								// Byte 1 = 1 with byte 2 = 0 turns the indicator red and sets
								// txing. Byte 2 = 1 with byte 1 = 0 turns it green, with BER shown
								// only in DMR or dPMR. Any other pair returns to neutral.
								if ((rxx == 1) && (txx == 0))
								{
									status_rxtx.BackColor = System.Drawing.Color.Red;
                                    showBER(false);
                                    txing = true;
								}
								else if ((txx == 1) && (rxx == 0))
								{
									status_rxtx.BackColor = System.Drawing.Color.Green;
									if (rb_mode_dmr.Checked || rb_dpmr.Checked) showBER(true);
									txing = false;
								}
								else
								{
									status_rxtx.BackColor = System.Drawing.SystemColors.Control;
                                    showBER(false);
									txing = false;
								}
							}
							catch (Exception pt)
							{
								debug("TOGUI_RXTX" + pt.ToString());
							}
							break;
						case TOGUI_ADFVERSION:  // firmware version
							try
							{
								string s = KMcalc.ByteArrayToString(b);
								if ((s != null) && (s.Length > 1))
								{
                                    //FW-Version
									adfversion = s.Substring(1);
									// versionshown and errorshown make sure the version line and
									// the warning each appear only once.
									if (!versionshown)
									{
										lb_version.Text += "\n\rDV4mini-Firmware: " + adfversion;
										versionshown = true;
									}
                                    try
                                    {
                                        // The first character of the version is skipped before
                                        // parsing, e.g. "V1.60" gives 1.60, which is below 1.64
                                        // and brings up versionwarning.
                                        if(KMcalc.MyToDouble(adfversion.Substring(1))<1.64 && !errorshown)
                                        {
                                            errorshown = true;
                                            MessageBox.Show(versionwarning, "Firmware Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch { }
								}
							}
							catch (Exception) { }
							break;
						case TOGUI_BER:  // bit error rate
							showBER(b[1], b[2], b[3]);
							break;
						case TOGUI_INETQUAL:  // inetquality
							showInetQuality(b);
							break;
						case TOGUI_URCALL:  // callsign info
							if (b.Length > 6)
							{
								// Only packets longer than six bytes are used. The text after the
								// command byte is shown as a call, in the info log and on the
								// RX/TX status.
								string s = KMcalc.ByteArrayToString(b, 1, b.Length - 1);
								wqrz.showCall(s.Trim());
								lb_picinfo.Text = wqrz.lastcall;
                                AppendInfo(s.Trim(), Color.Blue);
                                status_rxtx.Text = s;
							}
							break;
                        case TOGUI_TALK:  // station info
                            try
                            {
                                string s = KMcalc.ByteArrayToString(b);
                                if ((s != null) && (s.Length > 1))
                                {
                                    string fromcall = s.Substring(1).Trim(new char[] { ' ', '\n', '\r', '\0' });
                                    // When refl.GetCall knows the sender, the line reads "from/to
                                    // > reflector", using scannedref while the scanner is on. A
                                    // four-character sender is looked up as a DMR name against the
                                    // selected master list instead.
                                    string tocall = refl.GetCall(fromcall);
                                    if(tocall!=null)
                                    {
                                        if(!statics.scanneron)
                                        status_rxtx.Text = fromcall + "/" + tocall + " > " + lb_refname.Text.Trim();
                                        else status_rxtx.Text = fromcall + "/" + tocall + " > " + scannedref;
                                        AppendInfo(status_rxtx.Text, Color.Blue);
                                        wqrz.showCall(tocall);
                                        lb_picinfo.Text = wqrz.lastcall;
                                        
                                    }
                                    else if(fromcall.Length==4)
                                    {
                                        status_rxtx.Text = lb_refname.Text.Trim()+": "+refl.GetDMRName(fromcall, cb_dmrmasterlist.Text);
                                    }
                                    else
                                    {
                                        if (!statics.scanneron)
                                            status_rxtx.Text = fromcall + " > " + lb_refname.Text.Trim();
                                        else status_rxtx.Text = fromcall + " > " + scannedref;
                                    }
                                }                                
                            }
                            catch (Exception) { }
                            break;
						case TOGUI_RSSI:  // rssi data
							try
							{
								// Bytes 1 and 2 form a big-endian 16-bit value that the Int16 cast
								// makes signed, e.g. 0xFF, 0xB5 give -75 dBm.
								int rxx = b[1];
								rxx = rxx << 8;
								rxx |= b[2];
								if (b.Length > 4)
								{
									// Longer packets also carry the stick's six MAC bytes from
									// byte 3. Bit 7 of byte 3 marks an AMBE server, and a changed
									// serial string updates the window title.
									if ((b[3] & 0x80) == 0x80) ambe_avail = true;			// is AMBEserver connected on stick ?
									setQrgColor();
									for (int i = 0; i < 6; i++)
										mac[i] = b[i + 3];
									string serial = System.BitConverter.ToString(mac);
									if (actSerial != serial)
									{
										statics.serialnumber = serial;
										makeTitle();
										actSerial = serial;
									}
								}

								Int16 rssix = (Int16)rxx;           // rssi data
								// The history shifts right with the newest value at index 0. While
								// transmitting, and for one sample after, txdBm is stored instead,
								// because wastx is cleared only after that sample is written.
								for (int i = arrlen - 1; i > 0; i--)
									rssiarr[i] = rssiarr[i - 1];
                                if (txing || wastx)
								{
									rssiarr[0] = (Int16)txdBm;
									wastx = true;
								}
								else rssiarr[0] = rssix;
								if (!txing) wastx = false;
								rssiinvalidate = true;

								// Maps -105 dBm to 0 and -50 dBm to 100, clamped to that range.
								// For -75: 105 - 75 = 30, and 30 * 100 / 55 = 54. The bar shows 0
								// while transmitting.
								int z = -rssix;
								z = 105 - z;
								z = z * 100 / 55;
								if (z < 0) z = 0;
								if (z > 100) z = 100;
								
								if (txing) z = 0;
								pb_rssi.Value = z;

								if (rssix > -50)
								{
									lb_dbm.Text = "> -50 dBm";
								}
								else lb_dbm.Text = rssix.ToString() + " dBm";
							}
							catch (Exception pt)
							{
								debug("TOGUI_RSSI" + pt.ToString());
							}
							break;
						case TOGUI_HEARTBEAT:  // uart connected heartbeat
							try
							{
								// Bytes 1 to 4 form a little-endian 32-bit health mask. Its bits
								// 0x01 to 0x80 are shown below for dv_serial, dstar, dmr, DCS,
								// DMR, FCS, CCS-7 (0x40) and P25 (0x80).
								int h = b[4];
								h = h << 8;
								h |= b[3];
								h = h << 8;
								h |= b[2];
								h = h << 8;
								h |= b[1];
								// One bit per local list loaded. The health text is redrawn only
								// when this value or the stick's mask changes since the last
								// heartbeat.
								int datacnt = (refl.dcsloaded ? 1 : 0) | (refl.dmrts1loaded ? 2 : 0) | 
									(refl.userloaded ? 4 : 0) | (refl.masterloaded ? 8 : 0) | 
                                    (statics.listsread ? 16 : 0) | (checkLinkedList>0 ? 32 : 0) | (refl.branddmrloaded ? 64 : 0) | (refl.brandmasterloaded ? 128 : 0) | (refl.fcsloaded ? 256 : 0) | (refl.pcsloaded ? 512 : 0)|(refl.dmrts2loaded?1024:0);
								if ((lasth != h) || (lastdatacnt!=datacnt))
								{
									tb_health.Text = "System Status:\r\n\r\n";
									printHealth("dv_serial:  ", Color.Blue);
									if ((h & 0x01) == 0x01) printHealth("OK\n", Color.DarkGreen); else printHealth("! ERROR !\n", Color.Red);
									printHealth("dstar    :  ", Color.Blue);
									if ((h & 0x02) == 0x02) printHealth("OK\n", Color.DarkGreen); else printHealth("! ERROR !\n", Color.Red);
									printHealth("dmr      :  ", Color.Blue);
									if ((h & 0x04) == 0x04) printHealth("OK\n", Color.DarkGreen); else printHealth("! ERROR !\n", Color.Red);
									printHealth("DCS-Refl :  ", Color.Blue);
									if ((h & 0x08) == 0x08) printHealth("OK\n", Color.DarkGreen); else printHealth("?\n", Color.Black);
									printHealth("DMR-Refl :  ", Color.Blue);
									if ((h & 0x10) == 0x10) printHealth("OK\n", Color.DarkGreen); else printHealth("?\n", Color.Black);
									printHealth("FCS-Refl :  ", Color.Blue);
									if ((h & 0x20) == 0x20) printHealth("OK\n", Color.DarkGreen); else printHealth("?\n", Color.Black);
									printHealth("P25-Refl :  ", Color.Blue);
									if ((h & 0x80) == 0x80) printHealth("OK\n", Color.DarkGreen); else printHealth("?\n", Color.Black);
									printHealth("CCS-7    :  ", Color.Blue);
									if ((h & 0x40) == 0x40) printHealth("OK\n", Color.DarkGreen); else printHealth("?\n", Color.Black);
									printHealth("DCS data :  ", Color.Blue);
									if (refl.dcsloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									printHealth("FCS data :  ", Color.Blue);
									if (refl.fcsloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									printHealth("PCS data :  ", Color.Blue);
									if (refl.pcsloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									printHealth("DMR-TS1  :  ", Color.Blue);
									if (refl.dmrts1loaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									printHealth("DMR-TS2  :  ", Color.Blue);
									if (refl.dmrts2loaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									if (statics.enablebrandmaster)
                                    {
                                        printHealth("Band-DMR data :  ", Color.Blue);
                                        if (refl.branddmrloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
                                    }
                                    if (statics.enablebrandmaster)
                                    {
                                        printHealth("BRANDMASTER:  ", Color.Blue);
                                        if (refl.brandmasterloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
                                    }
                                    printHealth("USER data:  ", Color.Blue);
									if (refl.userloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									printHealth("MASTER dt:  ", Color.Blue);
									if (refl.masterloaded) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
                                    printHealth("Linkd list: ", Color.Blue);
                                    if (checkLinkedList == 0) printHealth("no check\n", Color.DarkGreen);
                                    else if (statics.listsread) printHealth("OK\n", Color.DarkGreen); else printHealth("no data\n", Color.Black);
									lasth = h;
									lastdatacnt = datacnt;
								}
								// Reset on every heartbeat, even when nothing was redrawn.
								heartbeatcnt = 0;
							}
							catch (Exception pt)
							{
								debug("TOGUI_HEARTBEAT" + pt.ToString());
							}
							break;
						case TOGUI_REQUESTPAGE:  // firmware info
							// The command byte is removed and the rest is passed to SendFlashPage.
							byte[] fwin = new byte[b.Length - 1];
							for (int i = 0; i < fwin.Length; i++)
								fwin[i] = b[i + 1];
							SendFlashPage(fwin);
							break;
					}
				}
				catch (Exception pt)
				{
					debug(pt.ToString());
				}
			}
		}
	}
}
