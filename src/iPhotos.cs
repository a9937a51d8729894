/*
 * Shows the photo archive as a grid of thumbnails on Form1's photo panel. LoadPhotos counts the
 * folder's files and has CreateOBJ and AddOBJ build one placeholder PictureBox per file. It then
 * starts a BackgroundWorker that reads each file's title and a resized thumbnail and hands them to
 * the matching box. Pic slot i holds the i-th file of the directory listing, counting from 1, so
 * CreateOBJ and the worker both depend on GetFiles returning the same order. Deleting a photo
 * stops the worker, disposes the controls and rebuilds everything from the folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using DREVO.Properties;


namespace DREVO
{
    static class iPhotos
    {
        /// <summary>
        /// Used from index 1 to PBase; slot 0 is never filled.
        /// </summary>
        public static TPic[] Pic = new TPic[1000000];
        public static Label Title;
        public static Tid CurrentMarker;
        public static int PicW = 128;
        public static int PicH = 128;
        /// <summary>
        /// PHI is both the number of thumbnails per row and the pixel margin added to every
        /// position.
        /// </summary>
        public static int PHI = 5;
        public static PictureBox cachePictureBox;

        /// <summary>
        /// Number of files in the photos folder, and so the highest Pic index in use.
        /// </summary>
        public static long PBase
        {
           get;
           set;
        }

        public static string newphotoPath
        {
            get;
            set;
        }

        public static bool newphoto
        {
            get;
            set;
        }

        public static int PhotoSel
        {
            get;
            set;
        }

        public static void LoadPhotos()
        {
            // Each load creates a fresh worker with its own handlers.
            LoadBW();
            // Every file in the folder is counted, not only images; files that fail to load later
            // show the error picture.
            if (Directory.Exists(iControls.PhotosDir)) PBase = new DirectoryInfo(iControls.PhotosDir).GetFiles().Length;
            else
            {
                Directory.CreateDirectory("archive/photos");
                PBase = 0;
            }


            // The boxes must exist before the worker starts, because the worker writes into
            // Pic[i].Photo for every file.
            if (PBase > 0)
            {
                CreateOBJ();
                iProcess.BW_IMG.RunWorkerAsync();
            }
        }

        public static void LoadBW()
        {
            iProcess.BW_IMG = new System.ComponentModel.BackgroundWorker();
            iProcess.BW_IMG.DoWork +=
                new System.ComponentModel.DoWorkEventHandler(BW_IMG_Load_DoWork);

            iProcess.BW_IMG.ProgressChanged +=
                new System.ComponentModel.ProgressChangedEventHandler(
            BW_IMG_Load_ProgressChanged);

            iProcess.BW_IMG.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(
            BW_IMG_Load_RunWorkerCompleted);

            // Both flags are needed because the load loop calls ReportProgress and checks
            // CancellationPending, and StopLoad calls CancelAsync.
            iProcess.BW_IMG.WorkerReportsProgress = true;
            iProcess.BW_IMG.WorkerSupportsCancellation = true;
        }

        public static void CreateOBJ()
        {
            // One shared caption label serves whichever thumbnail the pointer is over. It stays
            // hidden until OnMouseEnter shows it, and its height is capped at a third of a
            // thumbnail.
            Title = new Label()
            {
                Parent = Form1.SelfRef.panelPhoto,
                BackColor = SystemColors.Highlight,
                ForeColor = SystemColors.HighlightText,
                Text = "Name",
                Location = new Point(0, 0),
                TextAlign = ContentAlignment.MiddleCenter,
                MaximumSize = new Size(PicW, PicH / 3),
                MinimumSize = new Size(PicW, 25),
                AutoSize = true,
                Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Point),
                Visible = false,
                Enabled = true
            };
            // Each place gets its file's name now, so a photo that the loader hasn't reached yet
            // is not taken for the one that stood there before.
            FileInfo[] files = new DirectoryInfo(iControls.PhotosDir).GetFiles();
            for (int i = 1; i <= PBase; i++) { AddOBJ(i); Pic[i].Name = files[i - 1].Name; }
        }

        public static void AddOBJ(int i)
        {
            // The column is (i-1) mod PHI and the row is (i-1) div PHI, written as arithmetic.
            // With PicW 128 and PHI 5, i = 7 gives uX = 896 - 128 - 640 + 5 = 133 and uY = 1*128 +
            // 5 = 133, the second box of the second row.
            int uX = PicW * i - PicW - ((i - 1) / PHI) * (PicW * PHI) + PHI;
            int uY = ((i - 1) / PHI) * PicH + PHI;
            Pic[i].Photo = new PictureBox()
            {
                Parent = Form1.SelfRef.panelPhoto,
                Location = new Point(uX, uY),
                Size = new Size(PicW, PicH),
                SizeMode = PictureBoxSizeMode.Zoom,
                Image = (Bitmap)Resources.photos_128.Clone()
            };
            // Tag carries the slot index, which the mouse handlers read back to find the matching
            // Pic entry.
            Pic[i].Photo.Tag = i;
            Pic[i].Photo.MouseEnter += new EventHandler(OnMouseEnter);
            Pic[i].Photo.MouseLeave += new EventHandler(OnMouseLeave);
            Pic[i].Photo.MouseClick += new MouseEventHandler(OnMouseClick);
            Form1.SelfRef.panelPhoto.Update();
        }

        public static void RePlacePhotos(int phi)
        {
            try
            {
                // Scrolling to the top first keeps positions computed for an unscrolled panel from
                // being shifted by the current scroll offset.
                Form1.SelfRef.panelPhoto.VerticalScroll.Value = 0;
                for (int i = 1; i <= PBase; i++)
                {
                    int uX = PicW * i - PicW - ((i - 1) / PHI) * (PicW * PHI) + PHI;
                    int uY = ((i - 1) / PHI) * PicH + PHI;
                    Pic[i].Photo.Left = uX;
                    Pic[i].Photo.Top = uY;
                }
            }
            catch { };
        }

        /// <summary>
        /// A key is the id followed by two digits of x and two of y, so a key shorter than four
        /// characters throws here.
        /// </summary>
        public static int GetIDfromKey(string key)
        {
            return Convert.ToInt32(key.Remove(key.Length - 4));
        }

        public static int GetXfromKey(string key)
        {
            return Convert.ToInt32(key.Substring(key.Length - 4).Remove(2));
        }

        public static int GetYfromKey(string key)
        {
            return Convert.ToInt32(key.Substring(key.Length - 2));
        }

        /// <summary>
        /// Pads x and y to two digits: id 12, x 5, y 37 gives "120537", from which GetIDfromKey
        /// returns 12, GetXfromKey 5 and GetYfromKey 37. The round trip only holds for x and y from
        /// 0 to 99.
        /// </summary>
        public static string SetMarkerToKey(int id, int x, int y)
        {
            string sx = x + "";
            string sy = y + "";
            if (x < 10) sx = "0" + x;
            if (y < 10) sy = "0" + y;
            string rkey = id + sx + sy;
            return rkey;
        }

        public static void OnMouseEnter(object sender, EventArgs e)
        {
            PictureBox cPict = (PictureBox)sender;
            int cid = Convert.ToInt32(cPict.Tag);
            Form1.SelfRef.toolStripStatusLabel1.Text = "Object over " + cid;
            // The loader fills Info.Title, and the caption stays hidden while it is empty.
            Title.Text = Pic[cid].Info.Title;
            Title.Left = cPict.Left;
            // Bottom-aligns the caption inside the thumbnail: the box's top plus PicH minus the
            // label's height.
            Title.Top = cPict.Top + PicH - Title.Height;
            if (Title.Text != "") Title.Visible = true;
        }

        public static void OnMouseLeave(object sender, EventArgs e)
        {
            Title.Visible = false;
        }

        public static void OnMouseClick(object sender, EventArgs e)
        {
            MouseEventArgs me = (MouseEventArgs)e;
            PictureBox cPict = (PictureBox)sender;
            int cid = Convert.ToInt32(cPict.Tag);
            // The selection is recorded before the switch, so later actions from either button see
            // this photo.
            PhotoSel = cid;


            switch (me.Button)
            {
                case MouseButtons.Left:
                    Form1.SelfRef.toolStripStatusLabel1.Text = "Object selected " + cid;
                    iForms.ShowEditPhotoForm(Form1.SelfRef, cid);
                    break;
                case MouseButtons.Right:
                    Form1.SelfRef.cMenu2.Show();
                    Form1.SelfRef.cMenu2.Left = Cursor.Position.X;
                    Form1.SelfRef.cMenu2.Top = Cursor.Position.Y;
                    break;
            }

        }

        /// <summary>
        /// Stops the worker and disposes the boxes while PBase still covers them all, then deletes
        /// the file by its stored name. LoadPhotos recounts the folder afterwards, so PBase matches
        /// the folder again whether or not the delete succeeded.
        /// </summary>
        public static void DeletePhoto(long id)
        {
            try
            {
                StopLoad();
                PBase--;
                File.Delete(iControls.PhotosDir+Pic[id].Name);
            }
            catch (Exception e)
            {
                MessageBox.Show("Не удалось удалить фотографию: " + e.Message);
            }
            LoadPhotos();
        }

        public static void StopLoad()
        {
            try
            {
                if (iProcess.BW_IMG.IsBusy)
                {
                    // CancelAsync only sets a flag. The wait loop pumps messages because the
                    // worker's Invoke calls need the UI thread to run, and without it both threads
                    // would wait on each other.
                    iProcess.BW_IMG.CancelAsync();
                    while (iProcess.BW_IMG.IsBusy) Application.DoEvents();
                }

                // An exception from any box stops this loop and is swallowed.
                for (int i = 1; i <= PBase; i++) Pic[i].Photo.Dispose();
                if (Title != null) Title.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Runs on the worker thread and walks the folder again in listing order, so file n goes to
        /// slot n, matching CreateOBJ.
        /// </summary>
        public static void BW_IMG_Load_DoWork(object sender,
    System.ComponentModel.DoWorkEventArgs e)
        {
            int i=0;
            DirectoryInfo pickDir = new DirectoryInfo(iControls.PhotosDir);

            foreach (FileInfo fl in pickDir.GetFiles())
            {
                i++;
                FileStream fs = null;
                Image thumb;
                try
                {
				
				// The name is stored before any decoding, so a file that fails to load can still
				// be deleted by name.
				Pic[i].Name = fl.Name;
				Pic[i].Path = fl.DirectoryName;
                Pic[i].Info.ID = Path.GetFileNameWithoutExtension(fl.Name);

                    fs = new FileStream(iControls.PhotosDir + Pic[i].Name, FileMode.Open, FileAccess.Read);
                    Pic[i].Info.Title = iMetadata.GetTitle(fs);
                    // GetTitle leaves the stream advanced, so it is rewound before GDI+ reads the
                    // image.
                    fs.Position = 0;
                    Image img = System.Drawing.Image.FromStream(fs);
                    iImage.SetOrientation(img);
                    thumb = iImage.ResizeImg(img, PicW, PicH, true);
                    fs.Close();
                    fs.Dispose();
                    img.Dispose();
                }
                catch
                {
                    if (fs != null) fs.Close();
                    // Any failure, such as a file that is not an image, shows a copy of the error
                    // picture instead.
                    thumb = (Bitmap)Resources.error.Clone();
                }
                // Invoke runs the assignment on the UI thread and waits for it, so the captured i
                // is still this file's index when the delegate runs.
                Pic[i].Photo.Invoke((MethodInvoker)delegate { Pic[i].Photo.Image = thumb; });
                // The product is computed as a long: with PBase 40, file 10 reports 10*100/40 = 25
                // percent.
                long percentComplete = (i * 100L) / PBase;
                iProcess.BW_IMG.ReportProgress(Convert.ToInt32(percentComplete));

                // Cancellation is checked only after a file has been handled, so one more
                // thumbnail can arrive after CancelAsync.
                if (iProcess.BW_IMG.CancellationPending)
                {
                    e.Cancel = true;
                    iProcess.BW_IMG.ReportProgress(0);
                    break;
                }
            }
        }

        public static void
            BW_IMG_Load_ProgressChanged(object sender,
            System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        public static void
            BW_IMG_Load_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
            }
            else if (e.Error != null)
            {
                return;
            }
        }
    }
}
