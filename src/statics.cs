namespace dv4mini
{
    /// <summary>
    /// State shared by the panel, its worker threads and the lists.
    /// </summary>
    public static class statics
    {
        // Ticks of timer_time (1 s) a found stick stays listed without a new answer.
        public const int LIFETIME = 10;

        public static int os = 1;
        public static volatile bool running = true;
        public static volatile bool showLinkedList = false;
        public static volatile bool listsread = false;
        public static volatile bool NewDCSLinkedListAvailable = false;
        public static string DCSLinkedList = "";
        public static string linkedRef = "";
        public static bool hamnetIPs = false;
        public static string DMRscanstring = "";
        public static bool scanneron = false;
        public static string serialnumber = "";
        public static bool enablebrandmaster = false;

        /// <summary>
        /// Host of the linked DCS reflector, its hamnet host when hamnetIPs is set.
        /// </summary>
        public static string getactDCSrefIP()
        {
            string[] e = reflisten.Find("dcs.txt", linkedRef);
            if (e == null) return null;
            return (hamnetIPs && e.Length > 4 && e[4].Trim() != "") ? e[4].Trim() : e[3].Trim();
        }

        public static string getC4FM_IP()
        {
            string[] e = C4FMentry();
            return e == null ? null : e[3].Trim();
        }

        /// <summary>
        /// Status port of the linked FCS or PCS reflector, 0 while none is known.
        /// </summary>
        public static int getC4FM_PORT()
        {
            string[] e = C4FMentry();
            int port = 0;
            if (e != null) int.TryParse(e[4].Trim(), out port);
            return port;
        }

        private static string[] C4FMentry()
        {
            string[] e = reflisten.Find("fcs.txt", linkedRef);
            if (e == null) e = reflisten.Find("pcs.txt", linkedRef);
            return (e != null && e.Length > 4) ? e : null;
        }
    }
}
