// STAND-IN for the licence tool (LicenseTool.exe) that the player starts from its License button.
// It is not the licence tool: it takes a key, and Activate always answers that the licence server
// refused it. It grants no licence and writes nothing.
using System;
using System.Windows.Forms;

namespace LicenseTool
{
    public class LicenseToolForm : Form
    {
        private readonly TextBox keybox = new TextBox();

        public LicenseToolForm()
        {
            Text = "License tool";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            keybox.Width = 260;
            Button activate = new Button { Text = "Activate", AutoSize = true };
            activate.Click += activate_Click;
            AcceptButton = activate;
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, Padding = new Padding(8) };
            panel.Controls.Add(new Label { Text = "License key:", AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(keybox);
            panel.Controls.Add(activate);
            Controls.Add(panel);
        }

        private void activate_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "The license server refused the key.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new LicenseToolForm());
        }
    }
}
