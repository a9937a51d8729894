/*
 * Opens the program's windows: the tree window as an ordinary window, and the person and photo
 * editors as modal dialogs. Each dialog is prepared for adding or editing the given id before it
 * is shown, and each Show call returns only after its dialog is closed.
 */
namespace DREVO {

	class iForms {

		public static void CreateGenTreeForm () {
			Form1 frm = new Form1 ();
			frm.ShowInTaskbar = true;
			frm.Show ();
		}

		public static void ShowChangeHumanForm (Form1 frm, long i) {
			Form2 frm2 = new Form2 ();
			frm2.ShowChange (i);
			frm2.ShowDialog ();
			frm2.BringToFront ();
		}

		public static void ShowAddHumanForm (Form1 frm, long i) {
			Form2 frm2 = new Form2 ();
			frm2.ShowAdd (i);
			frm2.ShowDialog ();
			frm2.BringToFront ();
		}

		public static void ShowEditPhotoForm (Form1 frm, long i) {
			Form3 frm3 = new Form3 ();
			frm3.ShowEdit (i);
			frm3.ShowDialog ();
			frm3.BringToFront ();
		}

		public static void ShowAddPhotoForm (Form1 frm, long i) {
			Form3 frm3 = new Form3 ();
			frm3.ShowAdd (i);
			frm3.ShowDialog ();
			frm3.BringToFront ();
		}

	}
}
