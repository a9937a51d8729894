using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace DREVO.Tests
{
    public class PersonEditorTests
    {
        [Fact]
        public void AddedPersonIsSavedWithParentAndPortrait()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            {
                string picked = Workspace.Picture("picked.png", ImageFormat.Png);

                Workspace.WhileShown<Form2>(() => Workspace.Click(tree, "Добавить"), editor =>
                {
                    Assert.Equal("Новый человек [5]", editor.Text);
                    editor.textFirstName.Text = "Павел";
                    editor.textLastName.Text = "Петров";
                    editor.textFatherName.Text = "Олегович";
                    editor.comboFather.SelectedItem = "Олег Петров Иванович [3]";
                    editor.numBirthMonth.Value = 3;
                    editor.numBirthYear.Value = 2015;
                    editor.SetPortrait(picked);
                    editor.buttonSave.PerformClick();
                });

                Assert.Equal(new[] { "5", "Павел Петров Олегович", "03.2015", "" }, Workspace.Row(tree.gridHumans, 4));
                Assert.Equal(4, tree.gridHumans.CurrentRow.Index);
                Assert.Contains("Отец: Олег Петров Иванович [3]\nМать: \n", tree.labelCard.Text);
                Assert.True(File.Exists(iControls.AvatarsDir + "portrait_5.png"));
                Humans saved = iXml.ReadFromXML_(iXml.OpenXML_(iXml.HumansPath), 5);
                Assert.Equal(new object[] { 5L, 3L, 0L, "Муж", 0L, 3L, 2015L, "portrait_5.png" },
                    new object[] { saved.id, saved.fid, saved.mid, saved.sex, saved.birth.D, saved.birth.M, saved.birth.Y, saved.portrait });
            }
        }

        [Fact]
        public void ChangedPersonIsSavedInPlace()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            {
                tree.gridHumans.CurrentCell = tree.gridHumans.Rows[3].Cells[1];
                Workspace.WhileShown<Form2>(() => Workspace.Click(tree, "Изменить"), editor =>
                {
                    Assert.Equal("Анна", editor.textFirstName.Text);
                    Assert.Equal("Мария Петрова (Смирнова) Ивановна [2]", editor.comboMother.Text);
                    editor.textFirstName.Text = "Ольга";
                    editor.buttonSave.PerformClick();
                });

                Assert.Equal(4, tree.gridHumans.Rows.Count);
                Assert.Equal(new[] { "4", "Ольга Петрова Ивановна", "1990", "" }, Workspace.Row(tree.gridHumans, 3));
                Humans saved = iXml.ReadFromXML_(iXml.OpenXML_(iXml.HumansPath), 4);
                Assert.Equal(new object[] { "Ольга", 1L, 2L, "Жен", 1990L, "0" },
                    new object[] { saved.firstname, saved.fid, saved.mid, saved.sex, saved.birth.Y, saved.portrait });
            }
        }

        [Fact]
        public void RefreshAfterAChangeShowsItInTheOpenWindow()
        {
            using (Form1 tree = Workspace.OpenTree(Workspace.Family))
            using (Workspace.AnswerBoxes())
            {
                iFamily.UpdateHuman(4, "Ольга", "Петрова", "", "Ивановна", "Жен", 1, 2, 0, 0, 1990, true, 0, 0, 0, "");
                iFamily.RefreshGrid(false);

                Assert.Same(tree, Form1.SelfRef);
                Assert.Equal("Ольга Петрова Ивановна", Workspace.Row(tree.gridHumans, 3)[1]);
            }
        }
    }
}
