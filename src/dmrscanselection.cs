using System;
using System.Windows.Forms;

namespace dv4mini
{
    /// <summary>
    /// Dialog for picking up to ten DMR-plus reflectors for the scanner. sresult holds them as
    /// the stick takes them: ten four-character slots, each ending in '$', blank slots as
    /// spaces; it is empty when cancelled or nothing is picked.
    /// </summary>
    public class dmrscanselection : Form
    {
        public string sresult = "";
        CheckedListBox list = new CheckedListBox();

        public dmrscanselection(reflisten refl, char language)
        {
            bool de = language == '1';
            Text = de ? "DMR Scanner: wähle bis zu 10 Reflektoren" : "DMR scanner: choose up to 10 reflectors";
            ClientSize = new System.Drawing.Size(320, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            list.SetBounds(10, 10, 300, 340);
            list.CheckOnClick = true;
            foreach (string n in refl.getDMRreflectorNumbers(""))
                list.Items.Add(n + "  " + refl.GetDMRName(n, ""));
            list.ItemCheck += (s, e) =>
            {
                if (e.NewValue == CheckState.Checked && list.CheckedItems.Count >= 10) e.NewValue = CheckState.Unchecked;
            };
            Button ok = new Button();
            ok.SetBounds(140, 360, 80, 28);
            ok.Text = "OK";
            ok.Click += (s, e) =>
            {
                string r = "";
                foreach (object o in list.CheckedItems)
                    r += o.ToString().Split(' ')[0].PadRight(4).Substring(0, 4) + "$";
                for (int i = list.CheckedItems.Count; i < 10; i++)
                    r += "    $";
                sresult = list.CheckedItems.Count > 0 ? r : "";
                Close();
            };
            Button cancel = new Button();
            cancel.SetBounds(230, 360, 80, 28);
            cancel.Text = de ? "Abbrechen" : "Cancel";
            cancel.Click += (s, e) => Close();
            CancelButton = cancel;
            Controls.AddRange(new Control[] { list, ok, cancel });
        }
    }
}
