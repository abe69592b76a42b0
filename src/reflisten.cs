using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace dv4mini
{
    /// <summary>
    /// The reflector, master and user lists: plain text from the list service, one entry a line,
    /// fields split by ';'. Each good download is kept in the app data folder as a backup copy.
    /// </summary>
    public class reflisten
    {
        // Downloaded in this order: the lists ListsAvailable waits for come last, so the others
        // are in (or have failed) when the panel starts with them.
        static readonly string[] files = { "masters.txt", "brandmaster.txt", "branddmr.txt", "xrf.txt", "ref.txt",
            "fcs.txt", "pcs.txt", "dmrts1.txt", "dmr.txt", "dcs.txt", "users.txt" };

        static readonly Dictionary<string, List<string[]>> lists = new Dictionary<string, List<string[]>>();

        public bool dcsloaded { get { return Has("dcs.txt"); } }
        public bool fcsloaded { get { return Has("fcs.txt"); } }
        public bool pcsloaded { get { return Has("pcs.txt"); } }
        public bool dmrts1loaded { get { return Has("dmrts1.txt"); } }
        public bool dmrts2loaded { get { return Has("dmr.txt"); } }
        public bool userloaded { get { return Has("users.txt"); } }
        public bool masterloaded { get { return Has("masters.txt"); } }
        public bool branddmrloaded { get { return Has("branddmr.txt"); } }
        public bool brandmasterloaded { get { return Has("brandmaster.txt"); } }

        public void loadAllLists()
        {
            Thread t = new Thread(() =>
            {
                foreach (string f in files) load(f, true);
            });
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Reads the copies kept by an earlier load, for the lists that are not in.
        /// </summary>
        public bool LoadBackupLists()
        {
            foreach (string f in files)
                if (!Has(f)) load(f, false);
            return ListsAvailable();
        }

        public bool ListsAvailable()
        {
            return dcsloaded && dmrts2loaded && userloaded;
        }

        private void load(string file, bool download)
        {
            try
            {
                string copy = Path.Combine(Application.UserAppDataPath, file);
                string text;
                if (download)
                {
                    using (WebClient wc = new WebClient())
                    {
                        wc.Encoding = Encoding.UTF8;
                        text = wc.DownloadString(ConfigurationManager.AppSettings["listserver"] + file);
                    }
                }
                else text = File.ReadAllText(copy);
                List<string[]> l = new List<string[]>();
                foreach (string line in text.Split('\n'))
                {
                    string[] e = line.Trim().Split(';');
                    if (e.Length >= 2 && e[0].Trim() != "") l.Add(e);
                }
                if (l.Count == 0) return;
                if (download) File.WriteAllText(copy, text);
                lock (lists) lists[file] = l;
                if (file == "brandmaster.txt") statics.enablebrandmaster = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(file + ": " + e.Message);
            }
        }

        static bool Has(string file)
        {
            lock (lists) return lists.ContainsKey(file);
        }

        internal static List<string[]> Get(string file)
        {
            List<string[]> l;
            lock (lists) return lists.TryGetValue(file, out l) ? l : new List<string[]>();
        }

        /// <summary>
        /// The first entry whose first field is name and, when given, whose second is the module;
        /// numeric modules match with or without a leading zero.
        /// </summary>
        internal static string[] Find(string file, string name, string module = null)
        {
            foreach (string[] e in Get(file))
            {
                if (!string.Equals(e[0].Trim(), (name ?? "").Trim(), StringComparison.OrdinalIgnoreCase)) continue;
                if (module == null || e[1].Trim() == module.Trim() || e[1].Trim().TrimStart('0') == module.Trim().TrimStart('0'))
                    return e;
            }
            return null;
        }

        internal static string[] Names(string file)
        {
            List<string> l = new List<string>();
            foreach (string[] e in Get(file))
                if (!l.Contains(e[0].Trim())) l.Add(e[0].Trim());
            return l.ToArray();
        }

        static string Field(string[] e, int i)
        {
            return (e != null && e.Length > i) ? e[i].Trim() : "";
        }

        public string[] getDCSreflectorNumbers() { return Names("dcs.txt"); }
        public string[] getFCSreflectorNumbers() { return Names("fcs.txt"); }
        public string[] getPCSreflectorNumbers() { return Names("pcs.txt"); }
        public string[] getDMRTS1reflectorNumbers() { return Names("dmrts1.txt"); }

        /// <summary>
        /// Talk groups for a master named "BR:…", the DMR-plus reflectors for any other.
        /// </summary>
        public string[] getDMRreflectorNumbers(string master) { return Names(DMRfile(master)); }

        static string DMRfile(string master)
        {
            return (master ?? "").StartsWith("BR:", StringComparison.Ordinal) ? "branddmr.txt" : "dmr.txt";
        }

        public string GetDCSName(string name, string module) { return Field(Find("dcs.txt", name, module), 2); }
        public string GetFCSName(string name, string module) { return Field(Find("fcs.txt", name, module), 2); }
        public string GetPCSName(string name, string module) { return Field(Find("pcs.txt", name, module), 2); }
        public string GetDMRTS1Name(string number) { return Field(Find("dmrts1.txt", number), 1); }
        public string GetDMRName(string number, string master) { return Field(Find(DMRfile(master), number), 1); }

        /// <summary>
        /// The DMR-plus masters, then the brandmasters while that list is in.
        /// </summary>
        public string[] getMasters()
        {
            List<string> l = new List<string>(Names("masters.txt"));
            if (statics.enablebrandmaster) l.AddRange(Names("brandmaster.txt"));
            return l.ToArray();
        }

        public string GetMasterName(string ip)
        {
            foreach (string file in new[] { "masters.txt", "brandmaster.txt" })
                foreach (string[] e in Get(file))
                    if (e[1].Trim() == (ip ?? "").Trim()) return e[0].Trim();
            return null;
        }

        public string GetMasterIP(string name)
        {
            string[] e = Find("masters.txt", name) ?? Find("brandmaster.txt", name);
            return e == null ? null : e[1].Trim();
        }

        /// <summary>
        /// The callsign of a DMR ID, null when the ID is not in the user list.
        /// </summary>
        public string GetCall(string dmrid)
        {
            string[] e = Find("users.txt", dmrid);
            return e == null ? null : e[1].Trim();
        }

        /// <summary>
        /// Puts the callsign after each known DMR ID in a line, e.g. "2621001" gives
        /// "2621001 (DL1ABC)".
        /// </summary>
        public string InsertCall(string s)
        {
            return Regex.Replace(s, @"\b\d{6,7}\b", m =>
            {
                string call = GetCall(m.Value);
                return call == null ? m.Value : m.Value + " (" + call + ")";
            });
        }
    }
}
