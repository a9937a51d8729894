/*
 * Declares plain value-type records with public fields and no behaviour. They cover photo entries
 * with their metadata and marker controls, coordinate pairs, and the layout of a draggable tree
 * box. The box is assembled from nested structs for position, size, avatar, label and the parent
 * and child connector points. Because these are structs, assigning or passing one copies its
 * fields, so changing a copy does not change the stored original.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace DREVO
{
    public struct TInfo
    {
        public string Title;
        public string Comment;
        public string Subject;
        public List<string> Authors;
        public List<string> Markers;
        public string ID;
        public DateTime Date;
    }

    public struct TMark {
        public Panel Panel;
        public PictureBox PictureBox;
        public Label Text;
    }
    public struct TPic
    {
        public PictureBox Photo;
        public string Path;
        public string Name;
        public long Size;
        public string Ext;
        public TInfo Info;
        /// <summary>
        /// Holds the marker controls shown for this photo; it stays null until an array is
        /// assigned.
        /// </summary>
        public TMark[] Markers;
    }

    public struct TGeo {
        public long N;
        public long E;
    }

    public struct Tcoef
    {
        public int x;
        public int y;
    }

    public struct Tid
    {
        public int id;
        public int x;
        public int y;
    }

    /*Для DraggableBoxes Tree*/
    public struct tPosition
    {
        public int x;
        public int y;
    }

    public struct tSize
    {
        public int w;
        public int h;
    }

    public struct tAvatar
    {
        public Bitmap Image;
        public int x;
        public int y;
        public int w;
        public int h;
    }

    public struct tChild
    {
        public int x;
        public int y;
    }
    
    public struct tParent
    {
        public int x;
        public int y;
    }
    public struct tConnectors
    {
        public tParent Parent;
        public tChild Child;
    }

    public struct tLabel
    {
        public int x;
        public int y;
        public string Font;
        public int FontSize;
        public string Text;
        public Color Color; 
    }

    /// <summary>
    /// Flat set of box measurements: box size, parent and child connector points, image rectangle
    /// and name label.
    /// </summary>
    public struct tDefault
    {
        public int BoxWidth;
        public int BoxHeight;
        public int ParentX;
        public int ParentY;
        public int ChildX;
        public int ChildY;
        public bool isMale;
        public int ImageX;
        public int ImageY;
        public int ImageW;
        public int ImageH;
        public string NameText;
        public Color NameColor;
    }

    /// <summary>
    /// Composed of tPosition, tSize, tAvatar, tLabel and tConnectors; its Bitmap fields are
    /// references, so a copied tBox shares the same images.
    /// </summary>
    public struct tBox
    {
        public long id;
        public tPosition Position;
        public tSize Size;
        public Bitmap BackgroundImage;
        public tAvatar Avatar;
        public tLabel Name;
        public ImageLayout ImageLayout;
        public tConnectors Connectors;
        public bool isMale;
    }

}
