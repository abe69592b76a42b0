using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using dv4mini;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Builds the real Form1 and reaches its private members, as the tests need them.
    /// </summary>
    static class Panel
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static Form1 New()
        {
            statics.running = true;
            Form1 f = new Form1();
            for (int i = 0; i < 100 && !Get<reflisten>(f, "refl").ListsAvailable(); i++) Thread.Sleep(100);
            return f;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object v)
        {
            o.GetType().GetField(name, All).SetValue(o, v);
        }

        public static object Call(object o, string name, params object[] a)
        {
            MethodInfo m = o.GetType().GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == a.Length
                && x.GetParameters().Select((p, i) => a[i] == null || p.ParameterType.IsInstanceOfType(a[i])).All(ok => ok));
            return m.Invoke(o, a);
        }

        public static void Event(Form1 f, string handler)
        {
            Call(f, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Hands a packet from the service to the panel the way its receive thread does.
        /// </summary>
        public static void Rx(Form1 f, params byte[] packet)
        {
            Get<System.Collections.Queue>(f, "rxqueue").Enqueue(new rx_data(IPAddress.Loopback, 13920, packet));
            Event(f, "timer_rxudp_Tick");
        }

        public static byte[] Bytes(string s)
        {
            return s.Select(c => (byte)c).ToArray();
        }
    }

    /// <summary>
    /// Stands as the stick's service on 127.0.0.1:13920 and runs the panel's receive thread.
    /// </summary>
    class Stick : IDisposable
    {
        readonly UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 13920));
        readonly Form1 f;
        readonly Thread rx;
        IPEndPoint panel;

        public Stick(Form1 f)
        {
            this.f = f;
            u.Client.ReceiveTimeout = 3000;
            Panel.Get<UdpClient>(f, "udpc").Client.ReceiveTimeout = 1;
            rx = new Thread(() => Panel.Call(f, "udprxloop"));
        }

        /// <summary>
        /// The next datagram from the panel with this command, the ones before it dropped.
        /// </summary>
        public byte[] Next(int cmd)
        {
            while (true)
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                byte[] b;
                try { b = u.Receive(ref ep); }
                catch (SocketException) when (cmd >= 0) { throw new Exception("no command " + cmd + " from the panel"); }
                panel = ep;
                if (!rx.IsAlive) rx.Start();
                if (b[1] == cmd) return b;
            }
        }

        public void Drain()
        {
            u.Client.ReceiveTimeout = 200;
            try { while (true) Next(-1); } catch (SocketException) { }
            u.Client.ReceiveTimeout = 3000;
        }

        /// <summary>
        /// Sends to the panel and lets its UI timer take the packet in.
        /// </summary>
        public void Send(params byte[] b)
        {
            u.Send(b, b.Length, panel);
            Thread.Sleep(100);
            Panel.Event(f, "timer_rxudp_Tick");
        }

        public void Dispose()
        {
            statics.running = false;
            if (rx.IsAlive) rx.Join();
            statics.running = true;
            u.Close();
        }
    }
}
