using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DREVO.Properties;

namespace DREVO
{
    /// <summary>
    /// The tree window: the register of people with the selected person's card, and the photo
    /// archive.
    /// </summary>
    public class Form1 : Form
    {
        public static Form1 SelfRef;

        public ToolStripStatusLabel toolStripStatusLabel1;
        public Panel panelPhoto;
        public ContextMenuStrip cMenu2;
        internal DataGridView gridHumans;
        internal PictureBox pictureBoxPortrait;
        internal Label labelCard;

        public Form1()
        {
            SelfRef = this;
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            iXml.OpenXML();
            iXml.ReadXML();
            RefreshGrid(false);
            iPhotos.LoadPhotos();
        }

        /// <summary>
        /// Refills the grid with the active people; with newH the newest person is selected.
        /// </summary>
        public void RefreshGrid(bool newH)
        {
            gridHumans.Rows.Clear();
            for (long i = 1; i <= iControls.HBase; i++)
            {
                Humans h = iControls.H[i];
                if (!h.active) continue;

                int row = gridHumans.Rows.Add(i, iMath.GiveFullName(iControls.H, i),
                    iMath.GetDate(h.birth.D, h.birth.M, h.birth.Y), iMath.GetDate(h.death.D, h.death.M, h.death.Y));
                if (newH && i == iControls.HID) gridHumans.CurrentCell = gridHumans.Rows[row].Cells[1];
            }
            toolStripStatusLabel1.Text = "Кол-во людей: " + iControls.HActive;
            ShowCard(SelectedID());
        }

        /// <summary>
        /// The portrait of a person: the file in archive/portraits/, or the image of the sex when
        /// the portrait is "0".
        /// </summary>
        internal static Image Portrait(Humans h, Size size)
        {
            if (h.portrait == null || h.portrait == "0") return h.sex == "Муж" ? Resources.male : Resources.female;
            return ImageOf(iControls.AvatarsDir + h.portrait, size);
        }

        /// <summary>
        /// The image in a file, filling the size, read into memory so that the file stays free.
        /// </summary>
        internal static Image ImageOf(string path, Size size)
        {
            return iImage.ResizeStream(new MemoryStream(File.ReadAllBytes(path)), size.Width, size.Height);
        }

        /// <summary>
        /// The image file that the user picks, or null when none is picked.
        /// </summary>
        internal static string PickImage()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Изображения|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private long SelectedID()
        {
            if (gridHumans.CurrentRow == null) return 0;
            return Convert.ToInt64(gridHumans.CurrentRow.Cells[0].Value);
        }

        private void ShowCard(long id)
        {
            if (id == 0)
            {
                pictureBoxPortrait.Image = null;
                labelCard.Text = "";
                return;
            }

            Humans[] h = iControls.H;
            pictureBoxPortrait.Image = Portrait(h[id], pictureBoxPortrait.Size);
            labelCard.Text = iMath.GiveFullName(h, id) + "\n" + iMath.GiveFullBirthDate(h, id)
                + "\n\nОтец: " + iMath.GiveFullNameFather(h, id)
                + "\nМать: " + iMath.GiveFullNameMother(h, id)
                + "\n\nСупруги: " + Names(iTree.FindPartner(h, id))
                + "\nДети: " + Names(iTree.FindChilds(h, id))
                + "\nБратья и сёстры: " + Names(iTree.FindSiblings(h, id));
        }

        /// <summary>
        /// The names of the people whose ids stand from index 1 on, up to the first 0.
        /// </summary>
        private static string Names(long[] ids)
        {
            string result = "";
            for (int k = 1; k < ids.Length && ids[k] != 0; k++)
            {
                if (k > 1) result += ", ";
                result += iMath.GiveFullName(iControls.H, ids[k]);
            }
            return result;
        }

        private void gridHumans_SelectionChanged(object sender, EventArgs e)
        {
            ShowCard(SelectedID());
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            iForms.ShowAddHumanForm(this, iControls.HID + 1);
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            if (SelectedID() != 0) iForms.ShowChangeHumanForm(this, SelectedID());
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (SelectedID() == 0) return;

            iFamily.DeleteHuman(SelectedID());
            if (!iXml.SaveXML(iControls.HumansXML, iXml.HumansPath)) MessageBox.Show("Ошибка сохранения XML файла");
            RefreshGrid(false);
        }

        private void buttonAddPhoto_Click(object sender, EventArgs e)
        {
            iForms.ShowAddPhotoForm(this, iPhotos.PBase + 1);
        }

        private void menuEditPhoto_Click(object sender, EventArgs e)
        {
            iForms.ShowEditPhotoForm(this, iPhotos.PhotoSel);
        }

        private void menuDeletePhoto_Click(object sender, EventArgs e)
        {
            iPhotos.DeletePhoto(iPhotos.PhotoSel);
        }

        private void InitializeComponent()
        {
            ToolStrip toolStrip1 = new ToolStrip();
            toolStrip1.Items.Add("Добавить", Resources.Avatar, buttonAdd_Click);
            toolStrip1.Items.Add("Изменить", Resources.edit, buttonChange_Click);
            toolStrip1.Items.Add("Удалить", Resources.delete, buttonDelete_Click);
            toolStrip1.Items.Add(new ToolStripSeparator());
            toolStrip1.Items.Add("Добавить фото", Resources.photos, buttonAddPhoto_Click);

            StatusStrip statusStrip1 = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            statusStrip1.Items.Add(toolStripStatusLabel1);

            gridHumans = new DataGridView();
            gridHumans.Dock = DockStyle.Fill;
            gridHumans.ReadOnly = true;
            gridHumans.AllowUserToAddRows = false;
            gridHumans.AllowUserToDeleteRows = false;
            gridHumans.MultiSelect = false;
            gridHumans.RowHeadersVisible = false;
            gridHumans.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridHumans.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridHumans.Columns.Add("id", "№");
            gridHumans.Columns.Add("name", "ФИО");
            gridHumans.Columns.Add("birth", "Дата рождения");
            gridHumans.Columns.Add("death", "Дата смерти");
            gridHumans.Columns[0].FillWeight = 15;
            gridHumans.Columns[1].FillWeight = 150;
            gridHumans.SelectionChanged += new EventHandler(gridHumans_SelectionChanged);

            pictureBoxPortrait = new PictureBox();
            pictureBoxPortrait.Bounds = new Rectangle(75, 10, 150, 150);
            pictureBoxPortrait.SizeMode = PictureBoxSizeMode.Zoom;

            labelCard = new Label();
            labelCard.Bounds = new Rectangle(10, 170, 280, 330);

            Panel panelCard = new Panel();
            panelCard.Dock = DockStyle.Right;
            panelCard.Width = 300;
            panelCard.Controls.Add(pictureBoxPortrait);
            panelCard.Controls.Add(labelCard);

            TabPage tabHumans = new TabPage("Люди");
            tabHumans.Controls.Add(gridHumans);
            tabHumans.Controls.Add(panelCard);

            panelPhoto = new Panel();
            panelPhoto.Dock = DockStyle.Fill;
            panelPhoto.AutoScroll = true;

            TabPage tabPhotos = new TabPage("Фотоархив");
            tabPhotos.Controls.Add(panelPhoto);

            TabControl tabControl1 = new TabControl();
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.TabPages.Add(tabHumans);
            tabControl1.TabPages.Add(tabPhotos);

            cMenu2 = new ContextMenuStrip();
            cMenu2.Items.Add("Изменить фото", Resources.edit, menuEditPhoto_Click);
            cMenu2.Items.Add("Удалить фото", Resources.delete, menuDeletePhoto_Click);

            ClientSize = new Size(960, 600);
            Controls.Add(tabControl1);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Семейное древо";
            Load += new EventHandler(Form1_Load);
        }
    }
}
