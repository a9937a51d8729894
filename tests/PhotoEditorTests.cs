/*
 * Tests for the photo archive and marker helpers. Marker keys and click positions are checked by
 * round trips: a key is read back into its three numbers, and a click in a 640 x 480 view becomes
 * percents of the photo and then returns to the same view point. A turned photo is fitted, title
 * and comment writes are checked, and the add and delete flows run through the tree window. The
 * add and delete tests rebuild the archive folder through Workspace, so each depends on a fresh
 * Reset.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace DREVO.Tests
{
    public class PhotoEditorTests
    {
        [Fact]
        public void MarkerKeyIsReadBack()
        {
            // Each number is written as two digits, so 5 becomes "05" and the key is six
            // characters long.
            string key = iPhotos.SetMarkerToKey(12, 5, 87);

            Assert.Equal("120587", key);
            Assert.Equal(new[] { 12, 5, 87 }, new[] { iPhotos.GetIDfromKey(key), iPhotos.GetXfromKey(key), iPhotos.GetYfromKey(key) });
        }

        [Theory]
        [InlineData(800, 400, 480, 320, 75, 75)]  // wide: drawn 640 x 320, 80 pixels above and below
        [InlineData(300, 500, 248, 120, 25, 25)]  // tall: drawn 288 x 480, 176 pixels left and right
        public void ClickIsTurnedIntoPercentsAndBackOntoTheView(int w, int h, int x, int y, int px, int py)
        {
            // 640 x 480 is the view. The photo is fitted into it and centred, and the click is
            // measured from the drawn picture, not from the view's corner.
            Tid perc = iMath.GetMarkerCoordPerc(x, y, 640, 480, w, h);
            Assert.Equal(new[] { px, py }, new[] { perc.x, perc.y });

            // The percents go back through GetNumber into the photo's own pixels before
            // GetMarkerCoord maps them onto the view. The round trip must land on the clicked
            // point.
            Tcoef view = iMath.GetMarkerCoord(iMath.GetNumber(perc.x, w), iMath.GetNumber(perc.y, h), 640, 480, w, h);
            Assert.Equal(new[] { x, y }, new[] { view.x, view.y });
        }

        [Fact]
        public void ClickBesideAWidePhotoFallsOnItsEdge()
        {
            // y = 10 lies in the 80-pixel band above the drawn picture. The test expects 1 percent
            // there, and x = 320 is the view's middle, so 50.
            Tid perc = iMath.GetMarkerCoordPerc(320, 10, 640, 480, 800, 400);

            Assert.Equal(new[] { 50, 1 }, new[] { perc.x, perc.y });
        }

        [Fact]
        public void TurnedPhotoIsFittedIntoItsBox()
        {
            // A 400 x 100 photo in a 200 x 100 box is limited by width. Keeping its 4:1 shape
            // gives 200 x 50.
            using (Bitmap wide = new Bitmap(400, 100))
            using (Image fitted = iImage.SetOrientationAndResize(wide, 200, 100))
                Assert.Equal(new Size(200, 50), fitted.Size);
        }

        [Fact]
        public void TitleAndCommentWritesReportSuccess()
        {
            Workspace.Reset(null);
            string path = Workspace.Picture(iControls.PhotosDir + "a.jpg", ImageFormat.Jpeg);

            Assert.True(iMetadata.SetTitle(path, "Лето"));
            Assert.True(iMetadata.SetComment(path, "У реки"));
        }

        [Fact]
        public void AddedPhotoIsCopiedIntoTheArchiveAndGallery()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            {
                // The picked file sits outside the archive, so the only file in the archive
                // afterwards is the copy the editor makes.
                string picked = Workspace.Picture("picked.jpg", ImageFormat.Jpeg);

                // The editor is opened by the tree's toolbar button, and the title is set before
                // saving, as a user would do it.
                Workspace.WhileShown<Form3>(() => Workspace.Click(tree, "Добавить фото"), editor =>
                {
                    editor.OpenPhoto(picked);
                    editor.textTitle.Text = "Лето";
                    editor.buttonSave.PerformClick();
                });

                string[] archive = Directory.GetFiles(iControls.PhotosDir);
                Assert.Single(archive);
                Assert.Equal(".jpg", Path.GetExtension(archive[0]));
                // The copy keeps its extension but gets a new name in the archive.
                Assert.NotEqual("picked", Path.GetFileNameWithoutExtension(archive[0]));
                Assert.Equal(1, iPhotos.PBase);
                // Pic is counted from 1, so the first added photo is Pic[1], and it is placed on
                // the tree's photo panel.
                Assert.Same(tree.panelPhoto, iPhotos.Pic[1].Photo.Parent);
            }
        }

        [Fact]
        public void DeleteWhileLoadingStopsTheLoaderAndRemovesTheClickedPhoto()
        {
            Workspace.Reset(null);
            Workspace.Picture(iControls.PhotosDir + "a.png", ImageFormat.Png);
            foreach (string name in new[] { "b.png", "c.png", "d.png" })
                File.Copy(iControls.PhotosDir + "a.png", iControls.PhotosDir + name);
            iForms.CreateGenTreeForm();
            using (Form1 tree = Form1.SelfRef)
            using (Workspace.AnswerBoxes())
            {
                // The third photo, twice: each time the gallery is still loading.
                for (int time = 1; time <= 2; time++)
                {
                    // The loader is read again on each pass, because the one captured on the first
                    // pass may no longer be the current loader.
                    BackgroundWorker loading = iProcess.BW_IMG;
                    // The name is read before the delete, because the deleted file is checked by
                    // name afterwards.
                    string third = new DirectoryInfo(iControls.PhotosDir).GetFiles()[2].Name;
                    iPhotos.PhotoSel = 3;
                    // The confirmation box is closed by AnswerBoxes.
                    tree.cMenu2.Items[1].PerformClick();  // Удалить фото

                    Assert.False(loading.IsBusy);
                    Assert.False(File.Exists(iControls.PhotosDir + third));
                }
                // Two of the four photos are deleted, so two remain.
                Assert.Equal(2, iPhotos.PBase);
            }
        }
    }
}
