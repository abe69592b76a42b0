using System.Net;

namespace dv4mini
{
    /// <summary>
    /// One datagram from the service, queued by the receive thread for the UI timer.
    /// </summary>
    public class rx_data
    {
        public IPAddress ip;
        public int port;
        public byte[] rxd;

        public rx_data(IPAddress ip, int port, byte[] rxd)
        {
            this.ip = ip;
            this.port = port;
            this.rxd = rxd;
        }
    }
}
