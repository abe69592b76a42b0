using System;
using System.Net;

namespace dv4mini
{
    /// <summary>
    /// A stick the service reported in a found packet:
    /// [13, 0, 0, m0, m1, m2, state, version text (16 bytes), stored config (250 bytes)…].
    /// </summary>
    public class dv_serials
    {
        public IPAddress ip;
        public int port;
        public byte[] mac = new byte[3];
        // 0 free, 1 held by another panel, 2 offline, 3 bootloader
        public int busy;
        public byte[] cfg = new byte[250];
        public int cfglen;
        // RX and TX frequency in Hz from the stored config, 0 without one.
        public int rxqrg, txqrg;
        public int lifetime = statics.LIFETIME;
        string version = "";

        public dv_serials(IPAddress ip, int port, byte m0, byte m1, byte m2, byte state, byte[] rxd)
        {
            this.ip = ip;
            this.port = port;
            mac[0] = m0;
            mac[1] = m1;
            mac[2] = m2;
            busy = state;
            update(rxd);
        }

        /// <summary>
        /// Takes state, version and config from a new found packet; true when one changed.
        /// </summary>
        public bool update(byte[] rxd)
        {
            string v = rxd.Length >= 23 ? KMcalc.ByteArrayToString(rxd, 7, 16).Trim() : "";
            int len = Math.Max(0, Math.Min(cfg.Length, rxd.Length - 23));
            bool changed = rxd[6] != busy || v != version || len != cfglen;
            for (int i = 0; i < len; i++)
            {
                changed |= cfg[i] != rxd[23 + i];
                cfg[i] = rxd[23 + i];
            }
            busy = rxd[6];
            version = v;
            cfglen = len;
            rxqrg = len > 0 ? (int)KMcalc.MyToDouble(KMcalc.ByteArrayToString(cfg, 16, 9)) : 0;
            txqrg = len > 0 ? (int)KMcalc.MyToDouble(KMcalc.ByteArrayToString(cfg, 25, 9)) : 0;
            lifetime = statics.LIFETIME;
            return changed;
        }

        /// <summary>
        /// The stick list's line, "ip:port[state]version AABBCC"; the stick the panel works with
        /// shows as connected.
        /// </summary>
        public string getString(char language, IPAddress remote, int remoteport)
        {
            string[] words = language == '1'
                ? new[] { "frei", "belegt", "offline", "Bootloader", "verbunden" }
                : new[] { "free", "busy", "offline", "bootloader", "connected" };
            int w = busy >= 0 && busy <= 3 ? busy : 2;
            if (w == 0 && remote != null && ip.Equals(remote) && port == remoteport) w = 4;
            return ip + ":" + port + "[" + words[w] + "]" + version + " " + string.Format("{0:X2}{1:X2}{2:X2}", mac[0], mac[1], mac[2]);
        }
    }
}
