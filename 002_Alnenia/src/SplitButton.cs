/*
 * A button whose rightmost SplitWidth pixels act as a drop-down zone: a left press there opens the
 * attached menu below the button, and presses elsewhere keep normal button behavior. When a menu
 * is set and SplitWidth is positive, painting adds a triangle and a dotted divider at the zone's
 * left edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alnenia
{
    public class SplitButton : Button
    {
        [Browsable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [DefaultValue( null )]
        public ContextMenuStrip Menu { get; set; }

		[Browsable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[DefaultValue( 20 )]
		public int SplitWidth { get; set; }

        public SplitButton()
        {
			SplitWidth = 20;
		}

		/// <summary>
		/// Mouse click event
		/// </summary>
		/// <param name="mevent"></param>
		protected override void OnMouseDown( MouseEventArgs mevent )
        {
			// e.g. Width 100 and SplitWidth 20 make x 80 to 99 the menu zone.
			Rectangle rc = new Rectangle( Width - SplitWidth, 0, SplitWidth, Height );
            if (Menu != null && mevent.Button == MouseButtons.Left && rc.Contains( mevent.Location ))
            {
				Menu.Show( this, 0, Height );
			}
            else
            {
				base.OnMouseDown( mevent );
			}
        }

        protected override void OnPaint( PaintEventArgs pevent )
        {
            base.OnPaint( pevent );
			if (Menu != null && SplitWidth > 0)
			{
				// The triangle stays a fixed 14 pixels from the right, whatever SplitWidth is.
				int x = this.ClientRectangle.Width - 14;
				int y = this.ClientRectangle.Height / 2 - 1;
				Brush brush = this.Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
				Point[] arrows = new Point[] { new Point( x, y ), new Point( x + 7, y ), new Point( x + 3, y + 4 ) };
				pevent.Graphics.FillPolygon( brush, arrows );

				int x2 = ClientRectangle.Width - SplitWidth;
				// The divider runs from 4 pixels above to 8 pixels below the triangle's top row.
				int y2 = y - 4;
				int y3 = y + 8;
				using (Pen pen = new Pen( Brushes.DarkGray ) { DashStyle = DashStyle.Dot })
				{
					pevent.Graphics.DrawLine( pen, x2, y2, x2, y3 );
				}
			}
        }
    }
}
