/*
 * Keeps the person records in iControls.H, indexed by id, in step with the XML store: each add,
 * update or delete changes one record and then passes it to iXml.WriteToXML_. A portrait picked
 * beforehand is signalled through iControls.newpic and iControls.newpicPath; the add and update
 * methods copy it into the archive through AddPortrait and then clear the flag. Deleting only
 * marks a record inactive, so these methods never hand out an id twice.
 */
namespace DREVO {
	
	public class iFamily {

		public static void AddHuman (string fname, string lname, string gname, string faname, string sex, long fid, long mid, int bd, int bm, int by, bool alive, int dd, int dm, int dy, string about) {

			// All three counters grow before any field is set, so the new person's id is the old
			// HID plus one (HID 5 gives id 6). HActive counts records not deleted, and the
			// incremented HBase goes to the XML writer.
			iControls.HID++;
			iControls.HActive++;
			iControls.HBase++;

			iControls.H [iControls.HID].id = iControls.HID;
			iControls.H [iControls.HID].active = true;
			iControls.H [iControls.HID].sex = sex;
			iControls.H [iControls.HID].fid = fid;
			iControls.H [iControls.HID].mid = mid;
			iControls.H [iControls.HID].firstname = fname;
			iControls.H [iControls.HID].lastname = lname;
			iControls.H [iControls.HID].girlname = gname;
			iControls.H [iControls.HID].fathername = faname;
			iControls.H [iControls.HID].birth.D = bd;
			iControls.H [iControls.HID].birth.M = bm;
			iControls.H [iControls.HID].birth.Y = by;
			iControls.H [iControls.HID].alive = alive;
			iControls.H [iControls.HID].death.D = dd;
			iControls.H [iControls.HID].death.M = dm;
			iControls.H [iControls.HID].death.Y = dy;
			iControls.H [iControls.HID].about = about;

			// The stored name portrait_<id><extension> matches the file AddPortrait writes, so id
			// 6 with me.jpg gives portrait_6.jpg. Clearing newpic keeps the next add or update
			// from copying the same picture again.
			if (iControls.newpic) {
				System.IO.FileInfo file = new System.IO.FileInfo (iControls.newpicPath);
				string ext = file.Extension;

				AddPortrait (iControls.HID, file.FullName);
				iControls.H [iControls.HID].portrait = "portrait_" + iControls.HID + ext;
				iControls.newpic = false;

			} else {
				iControls.H [iControls.HID].portrait = "0";
			}

			iXml.WriteToXML_ (iControls.HumansXML, iControls.H [iControls.HID], iControls.HBase, iControls.HBase);
		}

		public static void UpdateHuman (long id, string fname, string lname, string gname, string faname, string sex, long fid, long mid, int bd, int bm, int by, bool alive, int dd, int dm, int dy, string about) {

			// The id and active flag stay as they are, and with no new picture the old portrait
			// name is kept rather than reset to "0".
			iControls.H [id].sex = sex;
			iControls.H [id].fid = fid;
			iControls.H [id].mid = mid;
			iControls.H [id].firstname = fname;
			iControls.H [id].lastname = lname;
			iControls.H [id].girlname = gname;
			iControls.H [id].fathername = faname;
			iControls.H [id].birth.D = bd;
			iControls.H [id].birth.M = bm;
			iControls.H [id].birth.Y = by;
			iControls.H [id].alive = alive;
			iControls.H [id].death.D = dd;
			iControls.H [id].death.M = dm;
			iControls.H [id].death.Y = dy;
			iControls.H [id].about = about;

			if (iControls.newpic) {
				System.IO.FileInfo file = new System.IO.FileInfo (iControls.newpicPath);
				string ext = file.Extension;

				AddPortrait (id, file.FullName);
				iControls.H [id].portrait = "portrait_" + id + ext;
				iControls.newpic = false;
			}

			iXml.WriteToXML_ (iControls.HumansXML, iControls.H [id], id, iControls.HBase);
		}

		public static void DeleteHuman (long id) {

			// The record stays in H and in the XML with active false, and only HActive drops; HID
			// and HBase are unchanged.
			iControls.H [id].active = false;

			iXml.WriteToXML_ (iControls.HumansXML, iControls.H [id], id, iControls.HBase);

			iControls.HActive--;
		}

		public static void AddPortrait (long id, string filename) {
			System.IO.FileInfo file = new System.IO.FileInfo (filename);

			string fullPath = file.FullName;

			string destPath = System.Environment.CurrentDirectory + "/archive/portraits/" + "portrait_" + id + file.Extension;
			// The stored portrait itself, picked again, is already in place.
			if (fullPath == System.IO.Path.GetFullPath (destPath)) return;
			// The copy goes to archive/portraits under the current working directory, which must
			// already exist. Deleting the old file first is why the early return above matters: if
			// source and destination were the same, the only copy would be removed before
			// File.Copy ran.
			if (System.IO.File.Exists (destPath)) {
				System.IO.File.Delete (destPath);
			}
			System.IO.File.Copy (filename, destPath, true);
		}

		public static void RefreshGrid (bool newH) {

			Form1.SelfRef.RefreshGrid (newH);
		}
	}
}
