/*
 * Main window of a desktop controller for DV4mini radio sticks, each reached over UDP through a
 * companion dv_serial process. The constructor prepares state and starts a startup timer. That
 * timer waits for the reflector lists, then calls init_system, which reads the config, launches
 * dv_serial, starts a receive thread and the UI timers, and begins a stick search. User settings
 * travel to the stick as a fixed-offset config record (sendConfig), and loadConfig decodes a
 * stick's cached record at the same offsets. Every outgoing packet goes through udpSend. udprxloop
 * queues every incoming packet in rxqueue.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using Wqrz;

namespace dv4mini
{
    public partial class Form1 : Form
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern void keybd_event(byte bVK, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// One socket serves both directions: udpSend sends on it and udprxloop receives on it, so
        /// its ReceiveTimeout, set in init_system, controls how often the receive loop wakes.
        /// </summary>
        private UdpClient udpc = new UdpClient();
        private int RemotePort = 13920;
        /// <summary>
        /// Starts as the global broadcast address; the constructor replaces it with the local
        /// broadcast address, and newstick replaces it with a chosen stick's address.
        /// </summary>
        private IPAddress RemoteAddress = IPAddress.Parse("255.255.255.255");
        private string versionwarning = "";
        /// <summary>
        /// Three bytes, matching the three MAC bytes that loadConfig compares.
        /// </summary>
        private byte[] lastConnectedStickMAC = { 255, 255, 255 };

        //GUI to UDP
        private const Int32 UDP_SRC_GUI = 1;
        private const Int32 GUI_CONFIG = 0;
        private const Int32 GUI_EXIT = 1;
        private const Int32 GUI_REFLECTOR = 2;
        private const Int32 GUI_POWER = 3;
        private const Int32 GUI_HEARTBEAT = 4;
        private const Int32 GUI_BOOTLOAD = 5;
        private const Int32 GUI_FWPAGE = 6;
        private const Int32 GUI_FWLASTPAGE = 7;
        private const Int32 GUI_CCSCONN = 8;
        private const Int32 GUI_SEARCH = 9;
        private const Int32 GUI_SETQRG = 10;
        private const Int32 GUI_DMRSCANNER = 11;
        private const Int32 GUI_TS1REFLECTOR = 12;
        private const Int32 GUI_PTT = 13;

        //UDP to GUI
        private const Int32 TOGUI_DEBUG = 0;
        private const Int32 TOGUI_HEARTBEAT = 1;
        private const Int32 TOGUI_VERSION = 2;
        private const Int32 TOGUI_RSSI = 3;
        private const Int32 TOGUI_RXTX = 4;
        private const Int32 TOGUI_CONNECTED = 5;
        private const Int32 TOGUI_CCSCONN = 6;
        private const Int32 TOGUI_REQUESTPAGE = 7;
        private const Int32 TOGUI_REQUESTCONFIG = 8;
        private const Int32 TOGUI_DISCONNECTED = 9;
        private const Int32 TOGUI_ADFVERSION = 10;
        private const Int32 TOGUI_TALK = 11;
        private const Int32 TOGUI_URCALL = 12;
        private const Int32 TOGUI_FOUND = 13;
        private const Int32 TOGUI_BER = 14;
        private const Int32 TOGUI_INETQUAL = 15;
        private const Int32 TOGUI_MASTERINFO = 16;

        private bool txing = false;
        private bool errorshown = false;
        private bool versionshown = false;
        char language = '0';
        private int newDevice = 0;
        private string dmrmasterIP = "";

        private Process cmd;
        private bool flashing = false;
        private int checkLinkedList = 0;
        private int tloops = 0;
        private int tsetqrg = 0;
        private string loopwarning = " ";

        /// <summary>
        /// When true, udpSend always targets the loopback address instead of RemoteAddress.
        /// </summary>
        private bool localmode = true;

        /// <summary>
        /// Synchronized because udprxloop enqueues on its own thread while other code dequeues.
        /// </summary>
        private Queue rxqueue = Queue.Synchronized(new Queue());

        private reflisten refl = new reflisten();

        private qrz wqrz = new qrz();

        private bool ambe_avail = false;

        private String adfversion = "";
        private Thread udprx_thread, udpgetcall_thread;

        private bool searchdv4mini = true;

        private byte[] mac = new byte[6];
        private bool owncallonly = false;
        private bool rssiinvalidate = false;
        /// <summary>
        /// Current operating mode letter: D, M, R, F, or anything else for P25. getRXqrg, getTXqrg,
        /// setQRGs and setReflector all branch on it.
        /// </summary>
        private char opmode = 'D';
        private string actSerial = "";

        // RSSI history length in samples (one a second, so an hour) and BER ring size.
        private const int arrlen = 3600;
        private const int maxberanz = 10;
        /// <summary>
        /// RSSI history in dBm; the constructor fills every slot with -150.
        /// </summary>
        private Int16[] rssiarr = new Int16[arrlen];
        private byte dmrrefmode = 2;
        private byte dstarrefmode;

        private bool connectreflector = false, doclose = false;
        private int starttick = 0;

        Exception readConfigError;

        int cores = 1;
        int usage = 0;

        int lastqerr = 1;
        /// <summary>
        /// Write index into berarr, the maxberanz-sized ring of BER samples.
        /// </summary>
        int berpos = 0;

        byte[] berarr = new byte[maxberanz];

        int heartbeatcnt = 0;

        PerformanceCounter cpuCounter;

        int cnt10s = 0, cnt4s = 0;
        int lasth = -1;
        int lastdatacnt = -1;

        /// <summary>
        /// Each mode keeps its own frequency in MHz. D-STAR, C4FM and P25 keep separate RX and TX
        /// values; DMR and dPMR share one value for both.
        /// </summary>
        double dstar_RXqrg = 436.000;
        double dstar_TXqrg = 436.000;
        double dmr_qrg = 436.000;
        double dpmr_qrg = 436.000;
        double c4fm_RXqrg = 436.000;
        double c4fm_TXqrg = 436.000;
        double p25_RXqrg = 436.000;
        double p25_TXqrg = 436.000;

        /// <summary>
        /// Currently selected reflector names and ports, kept per network type.
        /// </summary>
        string act_dcsname = "", act_xrefname = "", act_refname = "";
        string act_dmrts2name = "", act_dmrts1name = ""; string act_fcsname = ""; string act_pcsname = "";
        string act_dcsport = "", act_xrefport = "", act_refport = ""; string act_fcsport = ""; string act_pcsport = "";

        string listload = "", listloadtitle = "";

        int doset = 1;

        splash sp = new splash();

        List<dv_serials> dv_slist = new List<dv_serials>();

        bool showspl = true;

        bool ccwin = false;
        int scanpicphase = 0;
        int scan_chncnt = 0;
        bool oldptt = false;
        int bootprogress = 0;
        bool wastx = false;

        string rxcall = "";
        string depart = "";
        string dest = "";
        string scannedref = "";
        string lasttext = "";
        int searchcnt = 1;
        int timeout_dv_serial = 5000;
        bool lastccwin = true;
        bool oldsearchdv4mini = true;
        string firmwarefile = "";

        Pen pengreen = new Pen(Color.Green, 1);
        Pen penlightgray = new Pen(Color.LightGray, 1);
        Pen pengray = new Pen(Color.Gray, 1);
        Pen penred = new Pen(Color.Red, 1);
        Font font = new Font("Arial", 8);
        Font fontbig = new Font("Arial", 12);
        /// <summary>
        /// Limits of the RSSI display scale in dBm.
        /// </summary>
        int mindBm = -120;
        int maxdBm = -50;
        int txdBm = -200;
        int lasttotal = -1;
        string lastref = "";
        string lastport = "";
        string lastrefstring = "";
        Font picfont = new Font("Arial", 12);
        // One font for each message box, shared by all messages appended to it.
        Font debugfont = new Font("Courier New", 10);
        Font healthfont = new Font("Courier New", 8);
        Font infofont = new Font("Courier New", 7.5f);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer_rxudp;
        private RichTextBox rtb_debug;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel status_connstatus;
        private ToolStripStatusLabel status_ccs;
        private TabPage tabPage2;
        private TextBox tb_info;
        private TabPage tabPage1;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private TextBox tb_rxqrg;
        private TextBox tb_txqrg;
        private RadioButton rb_mode_dstar;
        private Label label5;
        private Label label4;
        private Label label6;
        private RadioButton rb_mode_dmr;
        private Label label3;
        private GroupBox groupBox2;
        private DoubleBufferedPanel panel1;
        private TextBox tb_city;
        private Label label7;
        private Label label8;
        private TextBox tb_qthloc;
        private TextBox tb_callsign;
        private Label label2;
        private Label label1;
        private TextBox tb_dmrid;
        private GroupBox gb_dstar;
        private Button button1;
        private ListBox lb_refport;
        private ListBox lb_refname;
        private TabControl tabControl1;
        private ToolStripStatusLabel status_rxtx;
        private ToolStripStatusLabel status_time;
        private System.Windows.Forms.Timer timer_time;
        private Button button4;
        private TabPage tabPage3;
        private Label label9;
        private ToolStripStatusLabel status_activity;
        private ComboBox cb_module;
        private Label label11;
        private Label label10;
        private TrackBar tb_power;
        private Label label12;
        private ProgressBar pb_rssi;
        private Label label13;
        private Label lb_dbm;
        private Label lb_version;
        private CheckBox cb_owncallonly;
        private ComboBox cb_dmrmasterlist;
        private Label label14;
        private Label label15;
        private RadioButton rb_german;
        private RadioButton rb_english;
        private TabPage tabPage4;
        private DoubleBufferedPanel panel_rssi;
        private Label label16;
        private TrackBar tb_rssires;
        private RadioButton rb_selref;
        private RadioButton rb_selxref;
        private RadioButton rb_seldcs;
        private ProgressBar pg_cpu;
        private Label lb_cpuusage;
        private Label lb_mw;
        private ComboBox cb_calib;
        private Label label17;
        private RadioButton rb_c4fm;
        private ComboBox cb_txbuffer;
        private Label label18;
        private TextBox tb_help;
        private GroupBox gb_info;
        private RichTextBox rtb_info;
        private RichTextBox rtb_conncalls;
        private RadioButton rb_info_calls;
        private RadioButton rb_info_msg;
        private Label lb_shift;
        private Panel panel_qrz;
        private RadioButton rb_info_pic;
        private Label lb_picinfo;
        private System.Windows.Forms.Timer timer_startsystem;
        private CheckBox cb_gateway;
        private CheckBox cb_hamnet;
        private TextBox tb_c4fm_repeatercall;
        private RadioButton rb_p25;
        private TabPage tabpage_reflectorinfo;
        private RichTextBox rtb_refinfo;
        private RichTextBox tb_health;
        private GroupBox groupBox_network;
        private TabPage tabPage5;
        private GroupBox groupBox7;
        private ProgressBar pb_bootload;
        private TextBox textBox1;
        private Button button6;
        private GroupBox groupBox3;
        private Label label19;
        private GroupBox groupBox9;
        private GroupBox groupBox8;
        private GroupBox groupBox6;
        private ListBox lb_dv4miniIPs;
        private TextBox lb_bootprogress;
        private CheckBox cb_autoconnect;
        private TextBox tb_fixurl;
        private CheckBox cb_fixurl;
        private System.Windows.Forms.Timer timer_winScreenSaver;
        private Label label20;
        private KMProgressBar pg_ber;
        private Panel panel_data_green;
        private Panel panel_data_red;
        private Label label21;
        private GroupBox gb_inetdata;
        private RadioButton rb_dpmr;
        private RadioButton rb_network;
        private RadioButton rb_local;
        private Label label_refDescription;
        private Button bt_dmrscan;
        private System.Windows.Forms.Timer timer_250ms;
        private Label lb_scanrun;
        private Label lb_dmrscn;
        private Button bt_dmrecho;
        private RadioButton rb_dmr_ts2;
        private RadioButton rb_dmr_ts1;
        private GroupBox gpbox_dmr;
        private GroupBox gpbox_dstar;
        private RadioButton radioButton2;
        private RadioButton radioButton1;

        /// <summary>
        /// The order matters here. Stale dv_serial processes are killed under both the Windows and
        /// non-Windows executable names before anything else. The UI is prepared, and statics.os is
        /// set (0 when the OS string contains "indow", otherwise 1). Reflector lists are then
        /// requested. Fatal conditions only set doclose, and the startup timer acts on it, so the
        /// form is never closed from inside its own constructor.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            killall("dv_serial.exe");
            killall("dv_serial");
            bool available = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            if (!available)
            {
                MessageBox.Show("no NETWORK", "NETWORK error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                doclose = true;
            }
            lb_bootprogress.Text = "";
            cores = Environment.ProcessorCount;
            cb_txbuffer.SelectedIndex = 2;
            // Every RSSI slot starts at -150 dBm, which reads as no signal.
            for (int i = 0; i < arrlen; i++) rssiarr[i] = -150;
            OperatingSystem os = Environment.OSVersion;
            if (os.VersionString.Contains("indow"))
            {
                statics.os = 0;
                tb_power.BackColor = Color.White;
                // Windows major version 6 or higher passes this check; anything below it is
                // refused.
                if (os.Version.Major < 6)
                {
                    MessageBox.Show("Windows 7 or greater is required to run this software\r\nfor Win-XP use DV4mini V1.4\r\n\r\nDiese Software erfordert Windows 7 oder höher\r\nfür Win-XP benutze DV4mini V1.4",
                        "Windows Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    doclose = true;
                }
            }
            else
            {
                statics.os = 1;
            }
            // Broadcasting on the local subnet lets the stick search reach sticks before any
            // address is known.
            RemoteAddress = IPAddress.Parse(KMcalc.GetMyBroadcastIP());

            SetLanguage('0');

            refl.loadAllLists();
            
            // Everything else is deferred to timer_startsystem_Tick.
            timer_startsystem.Start();
        }

        /// <summary>
        /// Polls on each tick until the reflector lists are ready. The first tick shows the splash
        /// screen. Once the lists are available, the timer stops and init_system runs. After 100
        /// ticks without lists, backup lists are tried. If those also fail, an error is shown and
        /// the form closes, so init_system is never reached.
        /// </summary>
        private void timer_startsystem_Tick(object sender, EventArgs e)
        {
            // doclose is set by the constructor when there is no network or the Windows version is
            // too old.
            if (doclose) Close();
            if (showspl)
            {
                showspl = false;
                sp.StartPosition = FormStartPosition.CenterParent;
                sp.TopLevel = true;
                sp.Show();
            }
            if (refl.ListsAvailable())
            {
                timer_startsystem.Stop();
                init_system();
                sp.Close();
            }
            else if (++starttick > 100)
            {
                timer_startsystem.Stop();
                // LoadBackupLists returns true when the fallback lists can be used; startup then
                // continues exactly as in the normal path.
                if (refl.LoadBackupLists())
                {
                    init_system();
                    sp.Close();
                }
                else
                {
                    timer_startsystem.Stop();
                    MessageBox.Show(listload, listloadtitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }
            }
        }

        /// <summary>
        /// The receive timeout of 1 ms must be set before udprx_thread starts. Without it, Receive
        /// could block indefinitely, and the loop would never recheck statics.running. readConfig
        /// runs before dv_serial is started. A failure to start dv_serial is reported only in the
        /// debug box; the receive thread, timers and stick search are started regardless.
        /// </summary>
        private void init_system()
        {
            udpc.Client.ReceiveTimeout = 1;
            readConfig();
            try
            {
                StartStopLocalProcesses();
            }
            catch
            {
                AppendTextOnce(debugfont, Color.Red, Color.White, "Cannot start dv4mini software. Check system\n");
            }
            udprx_thread = new Thread(udprxloop);
            udprx_thread.Name = "Thread: DV4mini GUI UDPread";
            udprx_thread.Start();
            udpgetcall_thread = new Thread(udpgetcallloop);
            udpgetcall_thread.Name = "Thread: DV4mini Call Read Loop";
            udpgetcall_thread.Start();
            timer_rxudp.Start();
            timer_time.Start();
            // The stick search starts only after the receive thread is running, so replies can
            // already be queued.
            bt_search();
            if (statics.os == 0)
            {
                // The screen-saver timer runs only on Windows, where statics.os is 0, and fires
                // every 50 seconds.
                timer_winScreenSaver.Interval = 50000;
                timer_winScreenSaver.Enabled = true;
            }
        }

        // A service that cannot be started is reported by the caller.
        private void StartStopLocalProcesses()
        {
            // A fresh Process object replaces cmd, and killall kills cmd before killing by name.
            cmd = new Process();
            if (statics.os == 0)
            {
                // If the executable is absent from the working directory, the method returns
                // quietly and no process is launched.
                if (!File.Exists("dv_serial.exe")) return;
                cmd.StartInfo.FileName = "dv_serial.exe";
            }
            else
            {
                if (!File.Exists("dv_serial")) return;
                cmd.StartInfo.FileName = "dv_serial";
            }
            cmd.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            cmd.StartInfo.Arguments = "";
            cmd.Start();
            // Blocks the calling thread for one second after launch, before init_system continues
            // with its threads and the search.
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// Sends two keybd_event calls with the same key codes: the first with flags 0, the second
        /// with different flags.
        /// </summary>
        private void PressScrollLock()
        {
            keybd_event(0x91, 0x45, 0, UIntPtr.Zero);
            keybd_event(0x91, 0x45, 0x92, UIntPtr.Zero);
        }

        /// <summary>
        /// Switches to a different stick. Clearing errorshown and versionshown allows those
        /// messages to appear again for the new stick. Setting searchdv4mini marks that a search is
        /// in progress again.
        /// </summary>
        private void newstick(string ip, int port)
        {
            errorshown = false;
            versionshown = false;
            searchdv4mini = true;
            RemoteAddress = System.Net.IPAddress.Parse(ip);
            RemotePort = Convert.ToInt32(port);
        }

        /// <summary>
        /// Kills the tracked cmd process first, then runs the external killall command with the
        /// process name. Its stdout and stderr are redirected to empty handlers, so any output is
        /// discarded. Any exception is swallowed, including when killall cannot be started.
        /// </summary>
        private void killall(string s)
        {
            try
            {
                if (cmd != null) cmd.Kill();
                cmd = null;
                Process killProc = new Process();
                killProc.EnableRaisingEvents = false;
                killProc.StartInfo.FileName = "killall";
                killProc.StartInfo.UseShellExecute = false;
                killProc.StartInfo.RedirectStandardOutput = true;
                killProc.OutputDataReceived += (d, o) =>
                {
                };
                killProc.StartInfo.RedirectStandardError = true;
                killProc.ErrorDataReceived += (d, o) =>
                {
                };
                killProc.StartInfo.Arguments = s;
                killProc.Start();
                killProc.WaitForExit();
            }
            catch { }
        }
        /// <summary>
        /// Builds the 250-byte config record and sends it as GUI_CONFIG. Unwritten bytes stay 0.
        /// The offsets must match those read back in loadConfig(byte, byte, byte). If entriesOK
        /// reports a bad callsign or city, nothing is sent. After the config, the current power
        /// setting is sent via tb_power_Scroll, then a GUI_CCSCONN packet with a single zero byte.
        /// </summary>
        private void sendConfig()
        {
            byte[] config = new byte[250];
            // A callsign of "???" is refreshed through the DMR-ID handler before validation.
            if (tb_callsign.Text == "???") tb_dmrid_TextChanged(null, null);
            if (!entriesOK()) return;
            KMcalc.InsertStringToByteArray(config, 0, 7, tb_callsign.Text.ToUpper());       //position 0  len 7
            KMcalc.InsertStringToByteArray(config, 7, 1, cb_module.Text);                   //position 7  len 1
            KMcalc.InsertStringToByteArray(config, 8, 7, tb_dmrid.Text);                    //position 8  len 7
            KMcalc.InsertStringToByteArray(config, 15, 1, getOpmodeLetter());               //position 15 len 1
            KMcalc.InsertStringToByteArray(config, 16, 9, getQRG("RX"));                    //position 16 len 9
            KMcalc.InsertStringToByteArray(config, 25, 9, getQRG("TX"));                    //position 25 len 9
            KMcalc.InsertStringToByteArray(config, 34, 6, getQTHLOC());                     //position 34   len 6
            KMcalc.InsertStringToByteArray(config, 40, 8, getReflector());                  //position 40  len 8
            KMcalc.InsertStringToByteArray(config, 48, 1, owncallonly ? "1" : "0");         //position 48  len 1
            KMcalc.InsertStringToByteArray(config, 49, 1, language == '1' ? "1" : "0");     //position 49  len 1
            KMcalc.InsertStringToByteArray(config, 50, 15, dmrmasterIP);                    //position 50  len 15
            // Stored as tenths in one byte. For example, "1.5" becomes 15, and loadConfig turns 15
            // back into 1.5.
            config[65] = (byte)(KMcalc.MyToDouble(cb_txbuffer.Text) * 10);                  //position 65  len 1
            KMcalc.InsertStringToByteArray(config, 66, 1, cb_gateway.Checked ? "1" : "0");  //position 66  len 1
            KMcalc.InsertStringToByteArray(config, 67, 1, cb_hamnet.Checked ? "1" : "0");   //position 67  len 1
            KMcalc.InsertStringToByteArray(config, 68, 8, tb_c4fm_repeatercall.Text.ToUpper()); //position 68 len 8
            config[76] = 0;
            KMcalc.InsertStringToByteArray(config, 77, 49, tb_city.Text);                     //position 77  len 49
            config[126] = 0;
            KMcalc.InsertStringToByteArray(config, 127, 5, getCalib());
            udpSend(GUI_CONFIG, config);
            tb_power_Scroll(null, null);
            byte[] cnt = { 0 };
            udpSend(GUI_CCSCONN, cnt);
        }
        /// <summary>
        /// Payload is the 9-character RX string, the 9-character TX string and the 5-character
        /// calibration string, 23 characters in all. For example, 436 MHz with calibration "0"
        /// gives "436000000436000000" followed by "0    ".
        /// </summary>
        private void sendqrg()
        {
            byte[] rdata = KMcalc.StringToByteArray(getQRG("RX") + getQRG("TX") + getCalib());
            udpSend(GUI_SETQRG, rdata);
        }

        /// <summary>
        /// Checks the radio buttons in a fixed order. If none of D-STAR, DMR, C4FM or dPMR is
        /// checked, the result is "P".
        /// </summary>
        private String getOpmodeLetter()
        {
            if (rb_mode_dstar.Checked) return ("D");
            if (rb_mode_dmr.Checked) return ("M");
            if (rb_c4fm.Checked) return ("F");
            if (rb_dpmr.Checked) return ("R");
            return ("P");   //p25
        }
        /// <summary>
        /// Returns the frequency in Hz as a string zero-padded to at least 9 characters. For
        /// example, 436.0 MHz becomes 436000000, which is "436000000". In DMR mode the TX value is
        /// the RX value, because DMR uses one frequency.
        /// </summary>
        private string getQRG(string rxtx)
        {
            double qrg = getRXqrg();
            if (rxtx == "TX" && !rb_mode_dmr.Checked) qrg = getTXqrg();
            qrg *= 1000000;
            string f = qrg.ToString().PadLeft(9, '0');
            return (f);

        }

        /// <summary>
        /// Trims the calibration text and truncates or right-pads it to exactly 5 characters. For
        /// example, "-120" becomes "-120 ". If reading it throws, the result is "0".
        /// </summary>
        private string getCalib()
        {
            string sn = "0";
            try
            {
                sn = cb_calib.Text.Trim();
                if (sn.Length > 5) sn = sn.Substring(0, 5);
                sn = sn.PadRight(5, ' ');
            }
            catch { }
            return (sn);
        }
        /// <summary>
        /// Anything that is not exactly 6 characters after trimming is replaced with "JO55AA". The
        /// pad and substring that follow therefore always leave exactly 6 characters.
        /// </summary>
        private string getQTHLOC()
        {
            string loc = tb_qthloc.Text.Trim().ToUpper();
            if (loc.Length != 6) loc = "JO55AA";
            loc = loc.PadRight(6);
            loc = loc.Substring(0, 6);
            return (loc);
        }
        /// <summary>
        /// Reflector field text depends on the mode. D-STAR gives name plus port, with the port
        /// padded to 8. C4FM and P25 give the name padded to 6 plus the port left-padded with '0'
        /// to 2; for example, "ABC" and "5" give "ABC   05". Other modes take the selected list
        /// item, pad it with spaces and cut it to 8 characters; for example, "4000" gives "4000
        /// ", and no selection gives 8 spaces.
        /// </summary>
        private string getReflector()
        {
            string s = "";
            if (rb_mode_dstar.Checked) s = lb_refname.Text + lb_refport.Text.PadRight(8, ' ');
            else if (rb_c4fm.Checked || rb_p25.Checked) s = lb_refname.Text.PadRight(6, ' ') + lb_refport.Text.PadLeft(2, '0');
            else
            {
                s = "";
                string item = (string)lb_refname.SelectedItem;
                if (item != null) s = item;
                s += "                   ";
                s = s.Substring(0, 8);
            }
            return (s);
        }

        /// <summary>
        /// Finds the dv_slist entry whose address and port equal the current target, and loads
        /// config by that entry's first three MAC bytes. With no match, nothing changes.
        /// </summary>
        private void loadConfig()
        {
            foreach (dv_serials ds in dv_slist)
            {
                if (ds.ip.ToString() == RemoteAddress.ToString() && ds.port == RemotePort)
                {
                    loadConfig(ds.mac[0], ds.mac[1], ds.mac[2]);
                    break;
                }
            }
        }

        /// <summary>
        /// Decodes a cached config record at the same offsets sendConfig writes. Only the first
        /// entry whose first three MAC bytes match and whose cfglen is above zero is used.
        /// setOpmodeLetter runs first because setQRGs and setReflector store values according to
        /// opmode. Any exception, for example a record shorter than the offsets, is logged through
        /// debug, and fields already set keep their new values.
        /// </summary>
        private void loadConfig(byte m0, byte m1, byte m2)
        {

            try
            {
                foreach (dv_serials ds in dv_slist)
                {
                    if (ds.mac[0] == m0 && ds.mac[1] == m1 && ds.mac[2] == m2 && ds.cfglen > 0)
                    {
                        tb_callsign.Text = KMcalc.ByteArrayToString(ds.cfg, 0, 7).Trim();  //Pos:0 len:7
                        cb_module.Text = KMcalc.ByteArrayToString(ds.cfg, 7, 1);           //Pos:7 len:1
                        tb_dmrid.Text = KMcalc.ByteArrayToString(ds.cfg, 8, 7);            //Pos:8 len:7
                        setOpmodeLetter(KMcalc.ByteArrayToString(ds.cfg, 15, 1));          //Pos:15 len:1
                        setQRGs("RX", KMcalc.ByteArrayToString(ds.cfg, 16, 9));            //Pos:16 len:9
                        setQRGs("TX", KMcalc.ByteArrayToString(ds.cfg, 25, 9));            //Pos:25 len:9
                        tb_qthloc.Text = KMcalc.ByteArrayToString(ds.cfg, 34, 6);          //Pos:34 len:6
                        setReflector(KMcalc.ByteArrayToString(ds.cfg, 40, 8).Trim());      //Pos:40 len:8
                        setowncallonly(KMcalc.ByteArrayToString(ds.cfg, 48, 1));           //Pos:48 len:1
                        setlanguage(KMcalc.ByteArrayToString(ds.cfg, 49, 1));              //Pos:49 len:1
                        setdmrmasterIP(KMcalc.ByteArrayToString(ds.cfg, 50, 15).Trim());     //Pos:50 len:15
                        // The byte holds tenths, so 15 becomes "1.5".
                        cb_txbuffer.Text = (ds.cfg[65] / 10.0).ToString();       //Pos:65 len:1
                        cb_gateway.Checked = KMcalc.ByteArrayToString(ds.cfg, 66, 1) == "1" ? true : false; //Pos:66 len:1
                        cb_hamnet.Checked = KMcalc.ByteArrayToString(ds.cfg, 67, 1) == "1" ? true : false;  //Pos:67 len:1
                        tb_c4fm_repeatercall.Text = KMcalc.ByteArrayToString(ds.cfg, 68, 8).Trim();       //Pos:68 len:8  
                        tb_city.Text = KMcalc.ByteArrayToString(ds.cfg, 77, 49).Trim();     //Pos:77 len:49
                        cb_calib.Text = KMcalc.ByteArrayToString(ds.cfg, 127, 5);          //Pos:127 len:5
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                debug("error loading Stick configuration:\n" + ex.ToString());
            }
        }

        /// <summary>
        /// opmode takes the first character. An empty string makes the indexing throw, and the
        /// fallback is D-STAR. The radio button is chosen by comparing the whole string, so any
        /// value other than "D", "M", "R" or "F" selects P25.
        /// </summary>
        private void setOpmodeLetter(string s)
        {
            try
            {
                char[] buff = s.ToCharArray();
                opmode = buff[0];
            }
            catch
            {
                opmode = 'D';
                s = "D";
            }
            if (s == "D")
            {
                rb_mode_dstar.Checked = true;
            }
            else if (s == "M")
            {
                rb_mode_dmr.Checked = true;
            }
            else if (s == "R")
            {
                rb_dpmr.Checked = true;
            }
            else if (s == "F")
            {
                rb_c4fm.Checked = true;
            }
            else
            {
                rb_p25.Checked = true;
            }
        }
        /// <summary>
        /// s is a frequency in Hz, as written by getQRG. For example, "436000000" becomes 436.0
        /// MHz. An RX value goes to the field of the current opmode. A TX value goes to the D-STAR
        /// or C4FM TX field when that mode is active, and p25_TXqrg is set on every TX call. Both
        /// cases also update the matching textbox.
        /// </summary>
        private void setQRGs(string m, string s)
        {
            double f = KMcalc.MyToDouble(s);
            f = f / 1000000;
            if (m == "RX")
            {
                if (opmode == 'D')
                {
                    dstar_RXqrg = f;
                }
                else if (opmode == 'M')
                {
                    dmr_qrg = f;
                }
                else if (opmode == 'R')
                {
                    dpmr_qrg = f;
                }
                else if (opmode == 'F')
                {
                    c4fm_RXqrg = f;
                }
                else
                {
                    p25_RXqrg = f;
                }
                tb_rxqrg.Text = f.ToString();
            }
            if (m == "TX")
            {
                if (opmode == 'D') dstar_TXqrg = f;
                if (opmode == 'F') c4fm_TXqrg = f;
                p25_TXqrg = f;                     //anyway
                tb_txqrg.Text = f.ToString();
            }
        }

        /// <summary>
        /// Reverses getReflector for the current opmode. D-STAR takes a 6-character name and a
        /// 1-character port. C4FM and P25 take a 6-character name and a 2-character port. DMR and
        /// dPMR select the whole string in the list. A string too short for the substrings throws
        /// and blanks both boxes.
        /// </summary>
        private void setReflector(string s)
        {
            try
            {
                if (opmode == 'D')
                {
                    lb_refname.Text = s.Substring(0, 6).Trim();
                    lb_refport.Text = s.Substring(6, 1);
                }
                else if (opmode == 'M') lb_refname.SelectedItem = s;
                else if (opmode == 'R') lb_refname.SelectedItem = s;
                else if (opmode == 'F')
                {
                    lb_refname.Text = s.Substring(0, 6).Trim();
                    lb_refport.Text = s.Substring(6, 2);
                }
                else
                {
                    lb_refname.Text = s.Substring(0, 6).Trim();
                    lb_refport.Text = s.Substring(6, 2);
                }
            }
            catch
            {
                lb_refname.Text = " ";
                lb_refport.Text = " ";
            }
        }

        private void setowncallonly(string s)
        {
            // The field and the checkbox are always set together, so they stay in agreement.
            if (s == "1") owncallonly = cb_owncallonly.Checked = true;
            else
                owncallonly = cb_owncallonly.Checked = false;
        }

        private void setlanguage(string s)
        {
        }
        /// <summary>
        /// Maps the stored master IP to its display name through the reflector lists and shows that
        /// name.
        /// </summary>
        private void setdmrmasterIP(string s)
        {
            string name = refl.GetMasterName(s);
            cb_dmrmasterlist.Text = name;
        }

        /// <summary>
        /// A callsign must be 1 to 7 characters after trimming, because it fills a 7-byte field.
        /// City must be under 49 characters. Only these two checks decide the result. The locator
        /// box is recolored, but an invalid locator is replaced by getQTHLOC, and the frequency
        /// boxes are only recolored.
        /// </summary>
        private bool entriesOK()
        {
            bool allok = true;
            string s = tb_callsign.Text.Trim();
            if (s.Length == 0 || s.Length > 7)
            {
                tb_callsign.BackColor = System.Drawing.Color.Red;
                allok = false;
            }
            else tb_callsign.BackColor = System.Drawing.Color.White;
            s = tb_city.Text.Trim();
            if (s.Length >= 49)
            {
                tb_city.BackColor = System.Drawing.Color.Red;
                allok = false;
            }
            else tb_city.BackColor = System.Drawing.Color.White;
            s = tb_qthloc.Text.Trim();
            if (s.Length != 6)
            {
                tb_qthloc.BackColor = System.Drawing.Color.Red;
            }
            else tb_qthloc.BackColor = System.Drawing.Color.White;
            setQrgColor();
            return (allok);
        }

        /// <summary>
        /// The TX box is never marked red in DMR mode, because DMR uses the RX frequency for both
        /// directions.
        /// </summary>
        private bool setQrgColor()
        {
            bool allok = true;
            if (!checkqrg(false))
            {
                tb_rxqrg.BackColor = System.Drawing.Color.Red;
                allok = false;
            }
            else tb_rxqrg.BackColor = System.Drawing.Color.White;
            if (!checkqrg(true) && !rb_mode_dmr.Checked)
            {
                tb_txqrg.BackColor = System.Drawing.Color.Red;
                allok = false;
            }
            else tb_txqrg.BackColor = System.Drawing.Color.White;
            return (allok);
        }

        /// <summary>
        /// Accepts 144 to 148 MHz and 420 to 450 MHz, bounds included. For example, 436.0 passes
        /// and 200.0 fails. Text that does not parse to a number in range is rejected the same way.
        /// </summary>
        private bool checkqrg(bool tx)
        {
            if (!tx)
            {
                double d_rxqrg = KMcalc.MyToDouble(tb_rxqrg.Text.Trim());
                if (d_rxqrg > 450 || d_rxqrg < 144 || (d_rxqrg > 148 && d_rxqrg < 420)) return (false);
            }
            else
            {
                double d_txqrg = KMcalc.MyToDouble(tb_txqrg.Text.Trim());
                if (d_txqrg > 450 || d_txqrg < 144 || (d_txqrg > 148 && d_txqrg < 420)) return (false);
            }
            return (true);
        }

        /// <summary>
        /// DMR and dPMR return the same single frequency from both getRXqrg and getTXqrg.
        /// </summary>
        private double getRXqrg()
        {
            if (opmode == 'D') return (dstar_RXqrg);
            if (opmode == 'M') return (dmr_qrg);
            if (opmode == 'R') return (dpmr_qrg);
            if (opmode == 'F') return (c4fm_RXqrg);
            return (p25_RXqrg);
        }

        private double getTXqrg()
        {
            if (opmode == 'D') return (dstar_TXqrg);
            if (opmode == 'M') return (dmr_qrg);
            if (opmode == 'R') return (dpmr_qrg);
            if (opmode == 'F') return (c4fm_TXqrg);
            return (p25_TXqrg);
        }

        /// <summary>
        /// Frames the payload as [UDP_SRC_GUI, type, payload...]. In local mode every packet goes
        /// to 127.0.0.1. Otherwise, GUI_EXIT is dropped unless the target is one of this machine's
        /// own addresses. Packets other than GUI_SEARCH are dropped when the address ends in
        /// ".255", so only searches are broadcast. Addresses shorter than 7 characters are never
        /// sent to. Send errors are swallowed.
        /// </summary>
        private void udpSend(int type, byte[] tx, bool local = false)
        {
            byte[] lx = new byte[tx.Length + 2];
            lx[0] = UDP_SRC_GUI;
            lx[1] = (byte)type;
            for (int i = 0; i < tx.Length; i++) lx[i + 2] = tx[i];
            try
            {
                if (localmode)
                {
                    udpc.Send(lx, lx.Length, "127.0.0.1", RemotePort);
                }
                else
                {
                    string ip = RemoteAddress.ToString();
                    if (type==GUI_EXIT && KMcalc.IsOwnIP(ip)==false) return;  //do not kill my dv_serial
                    if ((type != GUI_SEARCH) && (ip.Substring(ip.Length-4) == ".255")) return;
                    if (ip.Length >= 7) udpc.Send(lx, lx.Length, ip, RemotePort);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on its own thread until statics.running turns false. Each datagram is wrapped with
        /// its sender address and port in an rx_data and enqueued. The 1 ms receive timeout makes
        /// Receive throw often. That exception is swallowed, and the loop then rechecks
        /// statics.running.
        /// </summary>
        private void udprxloop()
        {
            while (statics.running)
            {
                try
                {
                    IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    Byte[] receiveBytes = udpc.Receive(ref remoteEndPoint);
                    if (receiveBytes != null)
                    {
                        rx_data rd = new rx_data(remoteEndPoint.Address, remoteEndPoint.Port, receiveBytes);
                        rxqueue.Enqueue(rd);
                    }
                }
                catch
                {

                }
            }
        }
    }
}
