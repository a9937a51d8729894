/*
 * Builds default layout values for one tree box in a local tBox, with the avatar, the name text
 * and the connector points placed relative to the box's 150 by 50 size.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DREVO
{
    class iDrawTree
    {
        public void LoadDefault()
        {
            tBox Defo;
            Defo.id = 0;
            Defo.Position.x = 0;
            Defo.Position.y = 0;
            Defo.Size.w = 150;
            Defo.Size.h = 50;
            Defo.Name.x = 50;
            Defo.Name.y = 10;
            Defo.Name.Text = "";
            Defo.Name.FontSize = 10;
            Defo.Name.Font = "Franklin Gothic Medium";
            Defo.Name.Color = Color.Black;
            Defo.ImageLayout = ImageLayout.Zoom;
            // Avatar covers 5 to 45 on each axis, so the 50-high box keeps a 5-unit margin, and
            // the name at x 50 starts just past it.
            Defo.Avatar.x = 5;
            Defo.Avatar.y = 5;
            Defo.Avatar.w = 40;
            Defo.Avatar.h = 40;
            // With the default width of 150 this gives 75, the horizontal middle of the box.
            Defo.Connectors.Parent.x = Defo.Size.w / 2;
            Defo.Connectors.Parent.y = Defo.Position.x;
            Defo.Connectors.Child.x = Defo.Size.w;
            Defo.Connectors.Child.y = 25;
            Defo.isMale = true;
        }

        public void DrawDefault()
        {
            
        }
    }
}
