using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Wqrz
{
    /// <summary>
    /// Fetches the picture (CALL.png) and the name-and-location text (CALL.txt) of a heard
    /// station from the picture service, on a worker thread of its own.
    /// </summary>
    public class qrz
    {
        public string lastcall = "";
        public string piccall = "";
        public string qthstring = "";
        public volatile bool nopic, newpic, qthstringvalid;

        Bitmap pic;
        string wanted;
        bool running = true;
        readonly AutoResetEvent wake = new AutoResetEvent(false);
        Thread worker;

        public qrz()
        {
            worker = new Thread(work);
            worker.IsBackground = true;
            worker.Name = "Thread: picture loader";
            worker.Start();
        }

        /// <summary>
        /// Asks for the picture of a heard call; the call is its text up to a blank or '/'.
        /// A call that is already shown is not fetched again.
        /// </summary>
        public void showCall(string call)
        {
            string c = call.Trim().Split(' ', '/')[0].ToUpper();
            if (c == "" || c == lastcall) return;
            lastcall = c;
            lock (this) wanted = c;
            wake.Set();
        }

        public Bitmap getPic()
        {
            lock (this) return pic;
        }

        public void Stop()
        {
            running = false;
            wake.Set();
            worker.Join(2000);
        }

        void work()
        {
            while (running)
            {
                wake.WaitOne();
                string call;
                lock (this) { call = wanted; wanted = null; }
                if (call == null || !running) continue;
                string server = ConfigurationManager.AppSettings["qrzserver"];
                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        Bitmap b = new Bitmap(new MemoryStream(wc.DownloadData(server + call + ".png")));
                        lock (this) { pic = b; piccall = call; }
                        newpic = true;
                    }
                }
                catch
                {
                    lock (this) pic = null;
                    nopic = true;
                    continue;
                }
                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        wc.Encoding = Encoding.UTF8;
                        string[] lines = wc.DownloadString(server + call + ".txt").Trim().Replace("\r", "").Split('\n');
                        qthstring = string.Join("&", lines);
                        // The caption follows once the picture with the call has been painted.
                        for (int i = 0; i < 20 && newpic && running; i++) Thread.Sleep(100);
                        qthstringvalid = true;
                    }
                }
                catch { }
            }
        }
    }
}
