/*
 * A fixed tool window, kept off the taskbar, whose one label fills it and says the lists are
 * loading.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dv4mini
{
    /// <summary>
    /// The small window shown while the lists load.
    /// </summary>
    public class splash : Form
    {
        public splash()
        {
            Label l = new Label();
            l.Dock = DockStyle.Fill;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Font = new Font("Arial", 12);
            // The doubled line break leaves a blank line between the title and the loading note.
            l.Text = "Control Panel\n\nloading lists ...";
            Controls.Add(l);
            Text = "Control Panel";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(300, 120);
            ShowInTaskbar = false;
        }
    }
}
