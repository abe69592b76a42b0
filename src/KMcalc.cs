using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace dv4mini
{
    /// <summary>
    /// Helpers for the byte layouts of the UDP protocol, numbers and this machine's addresses.
    /// </summary>
    public static class KMcalc
    {
        /// <summary>
        /// One character a byte (Latin-1), so text fields keep their byte positions.
        /// </summary>
        public static string ByteArrayToString(byte[] b)
        {
            return ByteArrayToString(b, 0, b.Length);
        }

        public static string ByteArrayToString(byte[] b, int start, int len)
        {
            char[] c = new char[Math.Max(0, Math.Min(len, b.Length - start))];
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)b[start + i];
            return new string(c);
        }

        public static byte[] StringToByteArray(string s)
        {
            byte[] b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                b[i] = (byte)s[i];
            return b;
        }

        /// <summary>
        /// Writes s into the field of len bytes at pos, cut to the field and padded with spaces.
        /// </summary>
        public static void InsertStringToByteArray(byte[] b, int pos, int len, string s)
        {
            if (s == null) s = "";
            for (int i = 0; i < len; i++)
                b[pos + i] = i < s.Length ? (byte)s[i] : (byte)' ';
        }

        /// <summary>
        /// Reads a number written with a dot or a comma; anything unreadable gives 0.
        /// </summary>
        public static double MyToDouble(string s)
        {
            double d;
            if (s != null && double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }

        /// <summary>
        /// The address of a host name, or the text itself when it is an address already.
        /// </summary>
        public static string GetIP(string host)
        {
            IPAddress ip;
            if (IPAddress.TryParse(host.Trim(), out ip)) return ip.ToString();
            foreach (IPAddress a in Dns.GetHostAddresses(host.Trim()))
                if (a.AddressFamily == AddressFamily.InterNetwork) return a.ToString();
            return host;
        }

        /// <summary>
        /// Broadcast address of the first IPv4 network this machine is on.
        /// </summary>
        public static string GetMyBroadcastIP()
        {
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    foreach (UnicastIPAddressInformation u in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (u.Address.AddressFamily != AddressFamily.InterNetwork || u.IPv4Mask == null) continue;
                        byte[] a = u.Address.GetAddressBytes();
                        byte[] m = u.IPv4Mask.GetAddressBytes();
                        for (int i = 0; i < 4; i++) a[i] |= (byte)~m[i];
                        return new IPAddress(a).ToString();
                    }
                }
            }
            catch { }
            return "255.255.255.255";
        }

        /// <summary>
        /// This machine's IPv4 addresses, loopback included.
        /// </summary>
        public static string[] getOwnIPs()
        {
            List<string> l = new List<string>();
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                    foreach (UnicastIPAddressInformation u in ni.GetIPProperties().UnicastAddresses)
                        if (u.Address.AddressFamily == AddressFamily.InterNetwork) l.Add(u.Address.ToString());
            }
            catch { }
            if (!l.Contains("127.0.0.1")) l.Add("127.0.0.1");
            return l.ToArray();
        }

        public static bool IsOwnIP(string ip)
        {
            return Array.IndexOf(getOwnIPs(), ip) >= 0;
        }

        /// <summary>
        /// An empty field, or a callsign: a prefix of one to three letters or digits, a digit and
        /// a suffix of one to four letters.
        /// </summary>
        public static bool CheckCallsign(string s)
        {
            return Regex.IsMatch(s.Trim().ToUpper(), "^([A-Z0-9]{1,3}[0-9][A-Z]{1,4})?$");
        }
    }
}
