/*
 * Keeps people records in an XML file whose root humans element carries a count attribute and
 * holds human elements, each keyed by a number attribute. OpenXML loads that file into
 * iControls.HumansXML, creating an empty one first if it is absent. ReadXML then reads records 1
 * through count into iControls.H, tallies the active ones and leaves HID at the last record's id.
 * WriteToXML_ updates or appends one record in memory only, and SaveXML writes the document back
 * to disk.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using System.IO;

namespace DREVO
{
    #region Структуры
    /// <summary>
    /// Day, month and year of a date; a part left empty in the file is read as 0.
    /// </summary>
    public struct Date{
        public long D;
        public long M;
        public long Y;
    }

    /// <summary>
    /// Mirrors one human element attribute for attribute, except portraitFS, which is neither read
    /// nor written here.
    /// </summary>
    public struct Humans
    {
        public long id;
        public bool active;
        public string sex;
        public long fid;
        public long mid;
        public string firstname;
        public string lastname;
        public string fathername;
        public string girlname;
        public Date birth;
        public bool alive;
        public Date death;
        public string portrait;
        public FileStream portraitFS;
        public string about;
    }
    #endregion

    public class iXml
    {
        /// <summary>
        /// Must run before ReadXML, which reads only from iControls.HumansXML.
        /// </summary>
        public static void OpenXML()
        {
            if (File.Exists(HumansPath))
            {
                iControls.HumansXML = OpenXML_(HumansPath);
            }
            else
            {
                iControls.HumansXML = CreateXML(HumansPath);
            }
        }

        /// <summary>
        /// Built once by concatenating the two strings, so iControls.HumansDir must already end
        /// with a path separator.
        /// </summary>
        public static string HumansPath = iControls.HumansDir + "Humans.xml";//Путь к файлу с данными

        /// <summary>
        /// Writes a file holding only an empty humans element with count 0, then loads it back so
        /// the returned document matches the disk. On any failure it shows a message and returns an
        /// empty XmlDocument that has no root element.
        /// </summary>
        public static XmlDocument CreateXML(string filepath)
        {
            XmlDocument retVal = new XmlDocument();
            try
            {
                //Создание XML-файла при отсутствии
                XmlTextWriter xWriter = new XmlTextWriter(filepath, Encoding.UTF8);

                xWriter.WriteStartDocument();//Запись файла
                xWriter.WriteStartElement("humans");
                xWriter.WriteAttributeString("count", "0");
                xWriter.WriteEndElement();

                xWriter.WriteEndDocument();
                // The writer is closed before Load so its content is flushed and the file is
                // released.
                xWriter.Close();
                xWriter.Dispose();

                retVal.Load(filepath);
            }
            catch
            {
                MessageBox.Show("Ошибка создания XML файла");
            }
            return retVal;
        }

        /// <summary>
        /// Records are numbered from 1, so slot 0 of iControls.H is not filled here. HActive is
        /// only added to, never reset, so any earlier value carries into the total.
        /// </summary>
        public static void ReadXML() {

            iControls.HBase = ReadCount(iControls.HumansXML);//В переменную HBase записываем кол-во записей

            //Формируем массив структур
            for (int i = 1; i <= iControls.HBase; i++)
            {
                // Each call rescans every human element, so loading n records visits n times n
                // nodes.
                iControls.H[i] = ReadFromXML_(iControls.HumansXML, i);//Чтение из файла
                if (iControls.H[i].active) iControls.HActive++;

                // After the loop HID holds the id of the record numbered count. For example, with
                // count 3 it is H[3].id, which need not be the largest id. With count 0, HID is
                // left unchanged.
                iControls.HID = iControls.H[i].id;//для формирования добавления новой записи
            }

            // The status label is updated only when Form1.SelfRef is set; otherwise only the data
            // is loaded.
            if (Form1.SelfRef != null)
                Form1.SelfRef.toolStripStatusLabel1.Text = "Кол-во людей: " + iControls.HActive;
        }

        /// <summary>
        /// Reads the root count attribute; Convert.ToInt64 throws FormatException on non-numeric
        /// text.
        /// </summary>
        public static long ReadCount(XmlDocument xd)//Количество записей
        {
            string str = xd.SelectSingleNode(@"/humans/@count").Value;
            return Convert.ToInt64(str);
        }

        public static XmlDocument OpenXML_(string Filepath)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(Filepath);
            return xml;
        }

        /// <summary>
        /// Matches the number attribute as text, so "1" and "01" are different keys. If no element
        /// matches, the default Humans comes back with id 0, active false and null strings. If
        /// several elements share a number, the last one wins because the loop never breaks.
        /// </summary>
        public static Humans ReadFromXML_(XmlDocument xd, long _number)//Чтение структуры из файла
        {
            Humans retVal = new Humans();
            string number = _number.ToString();

            XmlNodeList nodes;
            nodes = xd.DocumentElement.SelectNodes("/humans/human");

            foreach (XmlNode node in nodes)
            {
                string id = node.Attributes["number"].Value;
                if (id == number)
                {
                    // Only the exact text "1" counts as active; any other value, including "true",
                    // gives false.
                    if (node.Attributes["active"].Value == "1") retVal.active = true; else retVal.active = false;

                    retVal.id = Convert.ToInt64(node.Attributes["id"].Value);

                    retVal.fid = Convert.ToInt64(node.Attributes["fid"].Value);
                    retVal.mid = Convert.ToInt64(node.Attributes["mid"].Value);
                    retVal.firstname = node.Attributes["firstname"].Value;
                    retVal.lastname = node.Attributes["lastname"].Value;
                    retVal.girlname = node.Attributes["girlname"].Value;
                    retVal.fathername = node.Attributes["fathername"].Value;
                    retVal.sex = node.Attributes["sex"].Value;
                    
                    string bday = node.Attributes["birthday"].Value;
                    string bmon = node.Attributes["birthmonth"].Value;
                    string byear = node.Attributes["birthyear"].Value;

                    // Empty parts become 0; others go through ToInt32, for example "07" gives 7,
                    // and non-numeric text throws.
                    if (bday != "") retVal.birth.D = Convert.ToInt32(bday); else retVal.birth.D = 0;
                    if (bmon != "") retVal.birth.M = Convert.ToInt32(bmon); else retVal.birth.M = 0;
                    if (byear != "") retVal.birth.Y = Convert.ToInt32(byear); else retVal.birth.Y = 0;

                    if (node.Attributes["alive"].Value == "1") retVal.alive = true; else retVal.alive = false;

                    string dday = node.Attributes["deathday"].Value;
                    string dmon = node.Attributes["deathmonth"].Value;
                    string dyear = node.Attributes["deathyear"].Value;

                    if (dday != "") retVal.death.D = Convert.ToInt32(dday); else retVal.death.D = 0;
                    if (dmon != "") retVal.death.M = Convert.ToInt32(dmon); else retVal.death.M = 0;
                    if (dyear != "") retVal.death.Y = Convert.ToInt32(dyear); else retVal.death.Y = 0;

                    // The portrait name is kept only if that file exists under
                    // iControls.AvatarsDir; otherwise it is replaced by "0".
                    if (File.Exists(iControls.AvatarsDir + node.Attributes["portrait"].Value))
                        retVal.portrait = node.Attributes["portrait"].Value;
                    else
                        retVal.portrait = "0";

                    retVal.about = node.Attributes["about"].Value;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sets the root count to HBase first. It then either overwrites the human element whose
        /// number equals Number or appends a new one, and returns the same document.
        /// </summary>
        public static XmlDocument WriteToXML_(XmlDocument xd, Humans Human, long Number, long HBase)//Запись структуры в файл
        {
            bool isFound = false;
            string number = Number.ToString();

            XmlNode RootNode = xd.SelectSingleNode("/humans");
            RootNode.Attributes["count"].Value = HBase.ToString();//Перезапись общего кол-ва записей
            
            //Проверка на наличие в файле записи с данным номером для перезаписи

            XmlNodeList nodes;
            nodes = xd.DocumentElement.SelectNodes("/humans/human");

            foreach (XmlNode node in nodes)
            {
                if (node.Attributes["number"].Value == number)
                {
                    //Ок. Перезаписываем
                    if (Human.active) node.Attributes[1].Value = "1"; else node.Attributes[1].Value = "0";
                    node.Attributes[2].Value = Human.id.ToString();
                    node.Attributes[3].Value = Human.fid.ToString();
                    node.Attributes[4].Value = Human.mid.ToString();
                    node.Attributes[5].Value = Human.firstname;
                    node.Attributes[6].Value = Human.lastname;
                    node.Attributes[7].Value = Human.girlname;
                    node.Attributes[8].Value = Human.fathername;
                    node.Attributes[9].Value = Human.sex;
                    // Numbers are written as text, so a part read as 0 from an empty value is
                    // saved back as "0", not as empty.
                    node.Attributes[10].Value = Human.birth.D.ToString();
                    node.Attributes[11].Value = Human.birth.M.ToString();
                    node.Attributes[12].Value = Human.birth.Y.ToString();
                    if (Human.alive) node.Attributes[13].Value = "1"; else node.Attributes[13].Value = "0";
                    node.Attributes[14].Value = Human.death.D.ToString();
                    node.Attributes[15].Value = Human.death.M.ToString();
                    node.Attributes[16].Value = Human.death.Y.ToString();
                    node.Attributes[17].Value = Human.portrait;
                    node.Attributes[18].Value = Human.about;
                    isFound = true;
                    break;
                }
            }

            if (!isFound) //записи с данным номером нет, создаем ее
            {
                // New elements are appended at the end of the root whatever their Number, so
                // document order need not follow numbering.
                XmlElement nXmlE = xd.CreateElement("human");
                nXmlE.SetAttribute("number", Number.ToString());
                if (Human.active) nXmlE.SetAttribute("active", "1"); else nXmlE.SetAttribute("active", "0");
                nXmlE.SetAttribute("id", Human.id.ToString());
                nXmlE.SetAttribute("fid", Human.fid.ToString());
                nXmlE.SetAttribute("mid", Human.mid.ToString());
                nXmlE.SetAttribute("firstname", Human.firstname);
                nXmlE.SetAttribute("lastname", Human.lastname);
                nXmlE.SetAttribute("girlname", Human.girlname);
                nXmlE.SetAttribute("fathername", Human.fathername);
                nXmlE.SetAttribute("sex", Human.sex);
                nXmlE.SetAttribute("birthday", Human.birth.D.ToString());
                nXmlE.SetAttribute("birthmonth", Human.birth.M.ToString());
                nXmlE.SetAttribute("birthyear", Human.birth.Y.ToString());
                if (Human.alive) nXmlE.SetAttribute("alive", "1"); else nXmlE.SetAttribute("alive", "0");
                nXmlE.SetAttribute("deathday", Human.death.D.ToString());
                nXmlE.SetAttribute("deathmonth", Human.death.M.ToString());
                nXmlE.SetAttribute("deathyear", Human.death.Y.ToString());
                nXmlE.SetAttribute("portrait", Human.portrait);
                nXmlE.SetAttribute("about", Human.about);

                xd.DocumentElement.AppendChild(nXmlE);
            }

            return xd;
        }

        /// <summary>
        /// Any exception during saving is swallowed and reported only as a false return, leaving
        /// the caller to react.
        /// </summary>
        public static bool SaveXML(XmlDocument xd, string Filepath) {
            bool retVal = false;

            try
            {
                xd.Save(Filepath);
                retVal = true;
            }
            catch {
                retVal = false; 
            }

            return retVal;
        }
        
    }
}
