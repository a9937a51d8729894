/*
 * Holds static state shared across forms: person counters, a new-picture flag and path, a fixed
 * array of Humans records, an XML document, and folder paths built from the application base
 * directory.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using DREVO.Properties;
using System.Xml;

namespace DREVO
{
    public class iControls
    {

        public static long HID
        {
           get;
           set;
        }
        public static long HActive
        {
            get;
            set;
        }
        public static long HBase
        {
            get;
            set;
        }

        public static string newpicPath
        {
            get;
            set;
        }

        public static bool newpic
        {
            get;
            set;
        }
        /// <summary>
        /// Fixed at 10000 slots, and nothing here grows it.
        /// </summary>
        public static Humans[] H = new Humans[10000];
        public static XmlDocument HumansXML = new XmlDocument();

        public static string PhotosDir = AppDomain.CurrentDomain.BaseDirectory + "/archive/photos/";
        public static string AvatarsDir = AppDomain.CurrentDomain.BaseDirectory + "/archive/portraits/";
        public static string HumansDir = AppDomain.CurrentDomain.BaseDirectory + "/data/";
    }
}
