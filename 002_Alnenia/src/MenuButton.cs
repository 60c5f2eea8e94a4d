/*
 * A button that opens its attached context menu on a left mouse press and, whenever a menu is set,
 * paints a small down-pointing triangle near its right edge. The menu opens either at the press
 * point or just below the button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alnenia
{
    public class MenuButton : System.Windows.Forms.Button
    {
        [DefaultValue( null )]
        public ContextMenuStrip Menu { get; set; }


        [DefaultValue( false )]
        public bool ShowMenuUnderCursor { get; set; }

        protected override void OnMouseDown( MouseEventArgs mevent )
        {
            base.OnMouseDown( mevent );
            if (Menu != null && mevent.Button == MouseButtons.Left)
            {
                Point p;
                if (ShowMenuUnderCursor)
                {
                    p = mevent.Location;
                }
                else
                {
                    // The coordinates are relative to the control, so x 0 and y Height put the
                    // menu's top-left corner at the button's lower-left corner.
                    p = new Point( 0, this.Height );
                }
                Menu.Show( this, p );
            }
        }

        protected override void OnPaint( PaintEventArgs pevent )
        {
            base.OnPaint( pevent );
            if (Menu != null)
            {
                int x = this.ClientRectangle.Width - 14;
                int y = this.ClientRectangle.Height / 2 - 1;
                Brush brush = this.Enabled ? SystemBrushes.ControlText : SystemBrushes.ControlDark;
                Point[] arrows = new Point[] { new Point( x, y ), new Point( x + 7, y ), new Point( x + 3, y + 4 ) };
                pevent.Graphics.FillPolygon( brush, arrows );
            }
        }
    }
}
