/*
 * Number and text helpers for the family data: percentage arithmetic, moving marker points between
 * a display box and an image fitted inside it, formatting partial dates, and building names from
 * the Humans array. Parent names end in "[id]", which MakeID turns back into a number.
 */
using System;
using System.Windows.Forms;

namespace DREVO {
	class iMath {

		public static int GetNumber (int what, int from) {
			// Returns the "from" percent of "what", rounded to the nearest integer with ties going
			// to even: GetNumber(200, 25) is 50.
			return Convert.ToInt32 (from/100d * what);
		}

		public static string GetDate (long d, long m, long y) {
			string result;

			string Ds, Ms, Ys;
			if (d < 10) Ds = "0" + d; else Ds = d.ToString();
			if (m < 10) Ms = "0" + m; else Ms = m.ToString();
			Ys = y.ToString();

			// Unknown parts are dropped from the left. (5, 3, 1950) gives 05.03.1950 and (0, 3,
			// 1950) gives 03.1950; a zero month gives only the year, even when a day is set, and a
			// zero year gives "".
			if (y != 0) {
				result = Ys;
				if (m != 0) {
					result = Ms + "." + result;
					if (d != 0) result = Ds + "." + result;
				}
			} else result = "";

			return result;
		}

		public static Tid GetMarkerCoordPerc (int x, int y, int w1, int h1, int w2, int h2) {
			Tid result;
			result = new Tid ();

			// The image is fitted and centred in the w1 by h1 box. With a 400x400 box and an
			// 800x400 image, k1 is 2, k2 is 1, the visible height is 200 and dY is 100, so the
			// point (200, 200) becomes 50, 50 percent.
			double k1 = (double)w2 / h2;
			double k2 = (double)w1 / h1;

			if (k1 >= k2) {
				result.x = GetRoundPercent (x, w1);
				int dY = (h1 - Convert.ToInt32(w1 / k1)) / 2;
				result.y = GetRoundPercent (y - dY, Convert.ToInt32(w1 / k1));
			}

			if (k1 < k2) {
				result.y = GetRoundPercent (y, h1);
				int dX = (w1 - Convert.ToInt32(h1 * k1)) / 2;
				result.x = GetRoundPercent (x - dX, Convert.ToInt32(h1 * k1));
			}


			return result;
		}

		public static Tcoef GetMarkerCoord (int x, int y, int w1, int h1, int w2, int h2) {
			Tcoef result;
			result = new Tcoef ();

			double kW, kH, k1, k2;

			// Scales a point from w2 by h2 into the fitted, centred picture in the w1 by h1 box.
			// With a 400x400 box and an 800x400 source, kW is 0.5, so (400, 200) maps to (200, 100
			// + 100).
			kW = (double)w1 / w2;
			kH = (double)h1 / h2;

			k1 = (double)w2 / h2;
			k2 = (double)w1 / h1;

			if (k1 >= k2) {
				result.x = Convert.ToInt32(x * kW);
				result.y = Convert.ToInt32(y * kW + (h1 - h2 * kW)/2);
			} 

			if (k1 < k2) {
				result.y = Convert.ToInt32(y * kH);
				result.x = Convert.ToInt32(x * kH + (w1 - w2 * kH)/2);
			}

			return result;
		}

		public static int GetPercent (int what, int from) {
			// A zero "from" gives an infinite or NaN quotient, which Convert.ToInt32 rejects with
			// OverflowException.
			return Convert.ToInt32 (what/(from/100d));
		}

		public static int GetRoundPercent (int a, int b) {
			int res = GetPercent (a, b);
			// Results are held between 1 and 99, so a point on or past an edge still lands inside.
			if (res <= 0) res = 1;
			if (res >= 100) res = 99;
			return res;
		}

		public static int MakeID (string text) {
			int n = 0;

			int isOldID = 0;
			string s = "";
			bool start = false;
			// The ']' test comes before appending and the '[' test after it, so neither bracket
			// enters s: "A B C [12]" gives 12. Text with no '[' is parsed whole, and non-numeric
			// text, including "[]", throws FormatException.
			for (int i = 0; i < text.Length; i++) {
				if (text [i] == ']') {
					start = false;
					n = Convert.ToInt32 (s);
				}
				if (start) {
					s = s + text [i];
				}
				if (text [i] == '[') {
					start = true;
					isOldID = 1;
				}
			}
			if (isOldID == 0) {
				n = Convert.ToInt32 (text);
			}
			return n;
		}

		public static string GetRandomID () {
			string result = string.Format("{0}_{1}", DateTime.Now.ToString("yyyyMMdd"), Guid.NewGuid());
			return result;
		}

		public static string GiveFullName (Humans[] h, long id) {
			string result = "";

			// The order is first name, last name, father's name. For anyone whose sex is not "Муж"
			// and who has a girlname, the girlname follows the last name in parentheses.
			if (h [id].sex == "Муж") {
				result = string.Format ("{0} {1} {2}", h [id].firstname, h [id].lastname, h [id].fathername);
			} else {
				if (h [id].girlname == "" || h [id].girlname == null) {
					result = string.Format ("{0} {1} {2}", h [id].firstname, h [id].lastname, h [id].fathername);
				} else {
					result = string.Format ("{0} {1} ({2}) {3}", h [id].firstname, h [id].lastname, h [id].girlname, h [id].fathername);
				}
			}

			return result;
		}

		public static string GiveFullNameFather (Humans[] h, long id) {
			string result = "";

			// A zero fid means no father is set; any other fid is used directly as an index into
			// h.
			if (h [id].fid != 0) {
				result = string.Format ("{0} {1} {2} [{3}]", h [h [id].fid].firstname, h [h [id].fid].lastname, h [h [id].fid].fathername, h [h [id].fid].id);
			} else result = "";

			return result;
		}

		public static string GiveFullNameMother (Humans[] h, long id) {
			string result = "";

			if (h [id].mid != 0) {
				if (h [h [id].mid].girlname == "" || h [h [id].mid].girlname == null) {
					result = string.Format ("{0} {1} {2} [{3}]", h [h [id].mid].firstname, h [h [id].mid].lastname, h [h [id].mid].fathername, h [h [id].mid].id);
				} else {
					result = string.Format ("{0} {1} ({2}) {3} [{4}]", h [h [id].mid].firstname, h [h [id].mid].lastname, h [h [id].mid].girlname, h [h [id].mid].fathername, h [h [id].mid].id);
				}
			} else result = "";

			return result;
		}

		public static string GiveFullBirthDate (Humans[] h, long id) {
			string result = "Дата рождения";
			string y = "";
			string m = "";
			string d = "";

			// The day is shown only when the month is known, and a month outside 1 to 12 adds
			// nothing: 5/3/1950 yields "5 Март 1950 г.р.".
			if (h [id].birth.Y != 0) {
				y = h [id].birth.Y.ToString();
			
				if (h [id].birth.M != 0) {
					switch (h [id].birth.M) {
					case 1:  m = "Январь ";   break;
					case 2:  m = "Февраль ";  break;
					case 3:  m = "Март ";     break;
					case 4:  m = "Апрель ";   break;
					case 5:  m = "Май ";      break;
					case 6:  m = "Июнь ";     break;
					case 7:  m = "Июль ";     break;
					case 8:  m = "Август ";   break;
					case 9:  m = "Сентябрь "; break;
					case 10: m = "Октябрь ";  break;
					case 11: m = "Ноябрь ";  break;
					case 12: m = "Декабрь ";  break;
					}

					if (h [id].birth.D != 0) {
						d = h [id].birth.D.ToString() + " ";
					} else {
						d = "";
					}
				} else {
					m = "";
				}

				result = d + m + y + " г.р.";
	
			} else {
				y = "";
				result = "Дата рождения неизвестно";
			}
			return result;
		}
	}
}
