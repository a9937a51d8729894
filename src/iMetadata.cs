/*
 * Reads and writes image metadata in two ways: WPF bitmap decoders working on streams, and Windows
 * shell properties working on file paths. SetImageInfo re-encodes an in-memory image as JPEG
 * carrying a new title, subject, comment and keywords. GetMetaData gathers several fields into a
 * TInfo and replaces unreadable ones with empty values. Each stream getter decodes the stream it
 * is given and leaves it advanced, so a caller that reads the same stream again resets Position
 * first, as the photo loader does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using Microsoft.WindowsAPICodePack.Shell;
using System.Drawing;
using System.Collections.ObjectModel;

namespace DREVO
{
    public static class iMetadata
    {
        public struct iMD
        {
            public string Title;
            public List<string> Authors;
            public string Comment;
            public string Subject;
            public string Date;
            public List<string> Keywords;
            public string Dispatcher;
            public string Format;
        }

        /// <summary>
        /// Round-trips the image through JPEG so that WPF can attach metadata. It saves to memory,
        /// decodes with OnLoad so the pixels are read before that stream closes, edits the
        /// metadata, and encodes the first frame again with its thumbnail and color contexts. The
        /// input image is disposed and a new one is returned, so callers must replace their
        /// reference.
        /// </summary>
        public static Image SetImageInfo(Image img, TInfo info)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Saving as JPEG means any input format comes back as a recompressed JPEG.
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                ms.Position = 0;

                JpegBitmapDecoder decoder = new JpegBitmapDecoder(ms, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                // A blank JPEG metadata object stands in when the decoder exposes none.
                var metatag = decoder.Metadata == null ? new BitmapMetadata("jpg") : decoder.Metadata;
                // Each field is set in its own try, so a field the metadata rejects stays
                // unchanged without stopping the others.
                try { metatag.Title = info.Title; } catch { }
                try { metatag.Subject = info.Subject; } catch { }
                try { metatag.Comment = info.Comment; } catch { }
                try
                {
                    // A null Markers list makes the ReadOnlyCollection constructor throw, and the
                    // catch then leaves the keywords as they were.
                    ReadOnlyCollection<string> ro = new ReadOnlyCollection<string>(info.Markers);
                    metatag.Keywords = ro;
                } catch { }
                
                // Only the first frame goes into the new file.
                var frame = decoder.Frames[0];
                var encoder = new JpegBitmapEncoder();

                encoder.Frames.Add(BitmapFrame.Create(frame, frame.Thumbnail, metatag, frame.ColorContexts));
                // outms is left open because an Image built by FromStream needs its stream for as
                // long as the image is used.
                MemoryStream outms = new MemoryStream();
                encoder.Save(outms);
                outms.Position = 0;
                img.Dispose();
                return Image.FromStream(outms);
            }
        }

        /// <summary>
        /// Builds a TInfo from the stream's metadata, with each field read in its own try. A null
        /// md, as from a format without metadata, therefore turns every field into an empty value
        /// instead of an exception. Title can still end up null, because assigning a null property
        /// does not throw. Comment and Subject call ToString, so a null value there falls back to
        /// an empty string.
        /// </summary>
        public static TInfo GetMetaData(FileStream fs)
        {
            TInfo data = new TInfo();
            // The caller owns fs; it is read here but not closed.
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
           
            try { data.Title = md.Title; } catch { data.Title = "";};
            try { data.Comment = md.Comment.ToString(); } catch { data.Comment = ""; }
            try { data.Subject = md.Subject.ToString(); } catch { data.Subject = ""; }
            // Constructing a List from null Keywords throws, which yields an empty list instead.
            try { data.Markers = new List<string>(md.Keywords); } catch { data.Markers = new List<string>(); }
            try { data.Authors = new List<string>(md.Author); } catch { data.Authors = new List<string>(); }
            // Convert.ToDateTime turns a null string into DateTime.MinValue, while an unparseable
            // one throws and leaves Date untouched.
            try { data.Date = Convert.ToDateTime(md.DateTaken); } catch { }
            return data;
        }
       
        /// <summary>
        /// Converts a WPF BitmapSource to a GDI+ Bitmap by encoding it as BMP into memory and
        /// building the Bitmap from those bytes.
        /// </summary>
        public static Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                bitmap = new System.Drawing.Bitmap(outStream);
            }
            return bitmap;
        }

        ///<summary>
        ///Apply metadata changes and save it to image
        /// </summary>
        /// <param name="filepath">Path to file, such as C:\image.jpg</param>
        /// <param name="data">Value to be written as image's title</param>
        /// <returns>Result of operation</returns>
        public static bool SetTitle(string filepath, string data)
        {
            // The shell property system writes the value into the file. True comes back whenever
            // nothing throws, so failures reach the caller as exceptions rather than as false.
            ShellFile shellfile = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(filepath);
            shellfile.Properties.System.Title.Value = data;
            shellfile.Dispose();
            return true;
        }

        ///<summary>
        ///Apply metadata changes and save it to image
        /// </summary>
        /// <param name="filepath">Path to file, such as C:\image.jpg</param>
        /// <param name="data">Value to be written as image's comment</param>
        /// <returns>Result of operation</returns>
        public static bool SetComment(string filepath, string data)
        {
            ShellFile shellfile = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(filepath);
            shellfile.Properties.System.Comment.Value = data;
            shellfile.Dispose();
            return true;
        }

        ///<summary>
        ///Read the title from image's metadata
        /// </summary>
        /// <param name="filepath">Path to file, such as C:\image.jpg</param>
        /// <returns>Image's title</returns>
        public static string GetTitle(string filepath)
        {
            // This overload reads through the shell by path, whereas the GetTitle(FileStream)
            // overload decodes the stream with WPF.
            Microsoft.WindowsAPICodePack.Shell.ShellFile shellfile = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(filepath);
            string title = shellfile.Properties.System.Title.Value;
            shellfile.Dispose();
            return title;
        }

        ///<summary>
        ///Read the comment from image's metadata
        /// </summary>
        /// <param name="filepath">Path to file, such as C:\image.jpg</param>
        /// <returns>Image's comment</returns>
        public static string GetComment(string filepath)
        {
            Microsoft.WindowsAPICodePack.Shell.ShellFile shellfile = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(filepath);
            string comment = shellfile.Properties.System.Comment.Value;
            shellfile.Dispose();
            return comment;
        }



        /// <summary>
        /// Each of these three queries a single metadata block by its WIC query path and returns
        /// the raw result as an object, so callers must check its type before use.
        /// </summary>
        public static object GetXMPtitle(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.GetQuery("/xmp/<xmpalt>dc:title");
        }
    
        public static object GetEXIFtitle(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            // Addresses an EXIF tag inside the IFD of the APP1 segment by its numeric id.
            return md.GetQuery("/app1/ifd/{ushort=40091}");
        }

        public static object GetIPTCtitle(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            // Reads the object name dataset from the IPTC block held in the APP13 segment.
            return md.GetQuery("/app13/irb/8bimiptc/iptc/object name");
        }

    
        /// <summary>
        /// Each single-field getter decodes the whole stream again just to read one property. When
        /// the format has no metadata, md is null and every getter except GetTitle(FileStream)
        /// throws.
        /// </summary>
        public static string GetApplicationName(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.ApplicationName;
        }

        public static string GetAuthor(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            // Only the first author is returned, and First throws when the list is empty.
            return md.Author.First().ToString();
        }

        public static string GetCameraManufacturer(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.CameraManufacturer;
        }

        public static string GetCameraModel(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.CameraModel;
        }

        /// <summary>
        /// These flag getters report the state of the WPF metadata object itself (freezable and
        /// collection flags), not anything stored in the image.
        /// </summary>
        public static bool GetCanFreeze(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.CanFreeze;
        }

        public static string GetComments(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Comment;
        }


        public static string GetCopyright(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Copyright;
        }

        public static string GetDate(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.DateTaken;
        }

        /// <summary>
        /// This and GetDispatcher describe the runtime WPF object as text, not image content.
        /// </summary>
        public static string GetDependencyObjectType(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.DependencyObjectType.ToString();
        }

        public static string GetDispatcher(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Dispatcher.ToString();
        }

        public static string GetFormat(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Format;
        }

        public static bool GetIsFixedSize(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.IsFixedSize;
        }

        public static bool GetIsFrozen(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.IsFrozen;
        }

        public static bool GetIsReadOnly(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.IsReadOnly;
        }

        public static bool GetIsSealed(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.IsSealed;
        }

        public static string GetKeywords(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            // Keywords are joined with a semicolon and a space, so {"a", "b"} becomes "a; b".
            return string.Join("; ", md.Keywords);
        }

        public static string GetLocation(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Location;
        }

        public static int GetRating(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Rating;
        }

        public static string GetSubject(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            return md.Subject;
        }

        public static string GetTitle(FileStream fs)
        {
            BitmapSource img = BitmapFrame.Create(fs);
            BitmapMetadata md = img.Metadata as BitmapMetadata;
            // Because of the null-conditional, this getter returns null instead of throwing when
            // the image carries no metadata.
            return md?.Title;
        }
    }
}
