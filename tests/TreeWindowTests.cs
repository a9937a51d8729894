/*
 * Tests for the tree window. They cover how the people register is read into the grid and the
 * status line, how the card is built for a selected row, and how a delete is stored. They also
 * check that archive thumbnails are loaded in the background but set on the window's own thread.
 * Most tests open the window through Workspace.OpenTree, and the photo tests wait on
 * iProcess.BW_IMG until loading ends.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace DREVO.Tests
{
    public class TreeWindowTests
    {
        [Fact]
        public void StartOpensTheTreeWindowAndEndsWithIt()
        {
            Workspace.Reset(null);
            Form0 start = new Form0();
            start.Show();
            // DoEvents lets the start window's handlers run, so that it hides itself and opens the
            // tree window.
            Application.DoEvents();

            Assert.False(start.Visible);
            Assert.True(Form1.SelfRef.Visible);
            Form1.SelfRef.Close();
            // Closing the tree window also disposes the hidden start window.
            Assert.True(start.IsDisposed);
        }

        [Fact]
        public void MissingRegisterIsCreatedEmpty()
        {
            using (Form1 tree = Workspace.OpenTree(null))
            {
                // With no register file, the register is written with count 0 and the grid starts
                // empty.
                Assert.Equal(0, iXml.ReadCount(iXml.OpenXML_(iXml.HumansPath)));
                Assert.Equal(0, tree.gridHumans.Rows.Count);
                Assert.Equal("Кол-во людей: 0", tree.toolStripStatusLabel1.Text);
            }
        }

        [Fact]
        public void RegisterListsPeopleWithDatesAndCount()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            {
                Assert.Equal(4, tree.gridHumans.Rows.Count);
                // A full birth date shows as "05.03.1960". A living person has an empty death
                // column.
                Assert.Equal(new[] { "1", "Иван Петров Сергеевич", "05.03.1960", "" }, Workspace.Row(tree.gridHumans, 0));
                // A day of 0 leaves only month and year ("07.1962"). A girl name is shown in
                // brackets after the last name.
                Assert.Equal(new[] { "2", "Мария Петрова (Смирнова) Ивановна", "07.1962", "01.02.2020" }, Workspace.Row(tree.gridHumans, 1));
                // When both day and month are 0, only the year is shown.
                Assert.Equal("1990", Workspace.Row(tree.gridHumans, 3)[2]);
                Assert.Equal("Кол-во людей: 4", tree.toolStripStatusLabel1.Text);
            }
        }

        [Fact]
        public void CardShowsParentsPartnersChildrenAndSiblings()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            {
                tree.gridHumans.CurrentCell = tree.gridHumans.Rows[2].Cells[1];
                // Row 2 is Олег. His parents come from fid 1 and mid 2 and are shown with their
                // numbers in brackets.
                Assert.Contains("Отец: Иван Петров Сергеевич [1]\nМать: Мария Петрова (Смирнова) Ивановна [2]", tree.labelCard.Text);
                // Анна is listed as his sister because she has the same fid and mid. He has no
                // partners and no children.
                Assert.Contains("Супруги: \nДети: \nБратья и сёстры: Анна Петрова Ивановна", tree.labelCard.Text);

                tree.gridHumans.CurrentCell = tree.gridHumans.Rows[0].Cells[1];
                // The Family data has nothing linking Иван to Мария except their children's fid
                // and mid. The children are listed in register order.
                Assert.Contains("Супруги: Мария Петрова (Смирнова) Ивановна\nДети: Олег Петров Иванович, Анна Петрова Ивановна\n", tree.labelCard.Text);
            }
        }

        [Fact]
        public void DeleteRemovesThePersonFromGridCountAndFile()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            {
                // Row 3 is Анна, who has number 4.
                tree.gridHumans.CurrentCell = tree.gridHumans.Rows[3].Cells[1];
                Workspace.Click(tree, "Удалить");

                Assert.Equal(3, tree.gridHumans.Rows.Count);
                Assert.Equal("Кол-во людей: 3", tree.toolStripStatusLabel1.Text);
                XmlDocument saved = iXml.OpenXML_(iXml.HumansPath);
                // The deleted person stays in the file with active set to "0". Olег's record is
                // unchanged.
                Assert.Equal("0", saved.SelectSingleNode("/humans/human[@number='4']/@active").Value);
                Assert.Equal("1", saved.SelectSingleNode("/humans/human[@number='3']/@active").Value);
            }
        }

        [Fact]
        public void EachPhotoInTheArchiveGetsItsPlace()
        {
            Workspace.Reset(null);
            Workspace.Picture(iControls.PhotosDir + "a.png", ImageFormat.Png);
            File.Copy(iControls.PhotosDir + "a.png", iControls.PhotosDir + "b.png");

            iForms.CreateGenTreeForm();
            using (Form1 tree = Form1.SelfRef)
            {
                while (iProcess.BW_IMG.IsBusy) Application.DoEvents();

                Assert.Equal(2, iPhotos.PBase);
                Assert.Same(tree.panelPhoto, iPhotos.Pic[2].Photo.Parent);
                Assert.Equal("b.png", iPhotos.Pic[2].Name);
                // Different locations show that each photo got its own place on the panel.
                Assert.NotEqual(iPhotos.Pic[1].Photo.Location, iPhotos.Pic[2].Photo.Location);
            }
        }

        [Fact]
        public void ThumbnailsAreSetOnTheWindowsThread()
        {
            Workspace.Reset(null);
            Workspace.Picture(iControls.PhotosDir + "a.png", ImageFormat.Png);
            List<int> threads = new List<int>();

            // As iForms.CreateGenTreeForm opens it, with the archive's tab shown, so that each
            // thumbnail set on a picture repaints it on the thread that set it.
            using (Form1 tree = new Form1())
            {
                ((TabControl)tree.panelPhoto.Parent.Parent).SelectedIndex = 1;
                // Each picture added to the panel records the thread on which it is repainted.
                tree.panelPhoto.ControlAdded += (s, e) => e.Control.Invalidated += delegate
                {
                    // The lock is needed because, on the wrong thread, this handler would run
                    // beside the test thread.
                    lock (threads) threads.Add(Thread.CurrentThread.ManagedThreadId);
                };
                tree.Show();
                while (iProcess.BW_IMG.IsBusy) Application.DoEvents();
            }

            // The list must not be empty, otherwise the All check below would pass without testing
            // anything.
            Assert.NotEmpty(threads);
            Assert.All(threads, t => Assert.Equal(Thread.CurrentThread.ManagedThreadId, t));
        }
    }
}
