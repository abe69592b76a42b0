using System.Windows.Forms;

namespace dv4mini
{
    /// <summary>
    /// A panel that paints through a back buffer, so the graphs drawn on it do not flicker.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
