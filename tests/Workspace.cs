using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DREVO.Tests
{
    /// <summary>
    /// The program's folder as the tests use it: the tests' own output folder, with empty data
    /// and archive folders and the program's state cleared before each test.
    /// </summary>
    static class Workspace
    {
        /// <summary>
        /// Two parents and their two children, as iXml writes them.
        /// </summary>
        public const string Family = @"<?xml version=""1.0"" encoding=""utf-8""?>
<humans count=""4"">
  <human number=""1"" active=""1"" id=""1"" fid=""0"" mid=""0"" firstname=""Иван"" lastname=""Петров"" girlname="""" fathername=""Сергеевич"" sex=""Муж"" birthday=""5"" birthmonth=""3"" birthyear=""1960"" alive=""1"" deathday=""0"" deathmonth=""0"" deathyear=""0"" portrait=""0"" about="""" />
  <human number=""2"" active=""1"" id=""2"" fid=""0"" mid=""0"" firstname=""Мария"" lastname=""Петрова"" girlname=""Смирнова"" fathername=""Ивановна"" sex=""Жен"" birthday=""0"" birthmonth=""7"" birthyear=""1962"" alive=""0"" deathday=""1"" deathmonth=""2"" deathyear=""2020"" portrait=""0"" about="""" />
  <human number=""3"" active=""1"" id=""3"" fid=""1"" mid=""2"" firstname=""Олег"" lastname=""Петров"" girlname="""" fathername=""Иванович"" sex=""Муж"" birthday=""12"" birthmonth=""11"" birthyear=""1985"" alive=""1"" deathday=""0"" deathmonth=""0"" deathyear=""0"" portrait=""0"" about="""" />
  <human number=""4"" active=""1"" id=""4"" fid=""1"" mid=""2"" firstname=""Анна"" lastname=""Петрова"" girlname="""" fathername=""Ивановна"" sex=""Жен"" birthday=""0"" birthmonth=""0"" birthyear=""1990"" alive=""1"" deathday=""0"" deathmonth=""0"" deathyear=""0"" portrait=""0"" about="""" />
</humans>";

        public static void Reset(string humansXml)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            foreach (string dir in new[] { "data", "archive" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            foreach (string dir in new[] { "data", "archive/portraits", "archive/photos" })
                Directory.CreateDirectory(dir);
            if (humansXml != null) File.WriteAllText(iXml.HumansPath, humansXml);

            iControls.H = new Humans[10000];
            iControls.HID = iControls.HActive = iControls.HBase = 0;
            Form1.SelfRef = null;
        }

        /// <summary>
        /// Opens the tree window as the start window does.
        /// </summary>
        public static Form1 OpenTree(string humansXml)
        {
            Reset(humansXml);
            iForms.CreateGenTreeForm();
            return Form1.SelfRef;
        }

        /// <summary>
        /// Clicks the tool strip button with this text, as the user does.
        /// </summary>
        public static void Click(Form form, string text)
        {
            form.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                .First(i => i.Text == text).PerformClick();
        }

        /// <summary>
        /// Opens a dialog and runs the action on it from the dialog's own message loop, as the
        /// user would act on it; the dialog is closed when the action ends, and each message box
        /// on the way is answered.
        /// </summary>
        public static void WhileShown<T>(Action open, Action<T> action) where T : Form
        {
            ExceptionDispatchInfo error = null;
            Timer answer = AnswerBoxes();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                try { action(form); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                form.Close();
            };
            timer.Start();
            open();
            timer.Dispose();
            answer.Dispose();
            if (error != null) error.Throw();
        }

        /// <summary>
        /// Closes each message box that opens, until the returned timer is disposed.
        /// </summary>
        public static Timer AnswerBoxes()
        {
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    box.Close();
            };
            answer.Start();
            return answer;
        }

        /// <summary>
        /// Writes a small picture to the path and returns its full path.
        /// </summary>
        public static string Picture(string path, ImageFormat format)
        {
            using (Bitmap picture = new Bitmap(40, 30)) picture.Save(path, format);
            return Path.GetFullPath(path);
        }

        public static string[] Row(DataGridView grid, int row)
        {
            return grid.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }
    }
}
