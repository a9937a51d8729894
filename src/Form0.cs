using System;
using System.Drawing;
using System.Windows.Forms;
using DREVO.Properties;

namespace DREVO
{
    /// <summary>
    /// The start window: shows the splash and the version, checks for an update, then opens the
    /// tree window and hides itself. Closing the tree window closes this one, which ends the program.
    /// </summary>
    public class Form0 : Form
    {
        public Form0()
        {
            InitializeComponent();
        }

        private void Form0_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            iUpdate.CheckUpdate();
            iForms.CreateGenTreeForm();
            Form1.SelfRef.FormClosed += delegate { Close(); };
            Hide();
        }

        private void InitializeComponent()
        {
            PictureBox pictureBoxSplash = new PictureBox();
            pictureBoxSplash.Image = Resources.Splash_192;
            pictureBoxSplash.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxSplash.Bounds = new Rectangle(0, 0, 192, 192);

            Label labelVersion = new Label();
            labelVersion.Text = "Версия " + Program.LocalVersion;
            labelVersion.TextAlign = ContentAlignment.MiddleCenter;
            labelVersion.Bounds = new Rectangle(0, 192, 192, 24);

            ClientSize = new Size(192, 216);
            Controls.Add(pictureBoxSplash);
            Controls.Add(labelVersion);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DREVO";
            Shown += new EventHandler(Form0_Shown);
        }
    }
}
