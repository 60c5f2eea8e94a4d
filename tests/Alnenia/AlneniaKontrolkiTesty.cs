/*
 * Exercises five custom controls by calling their protected handlers through reflection instead of
 * sending real input: a decimal text box under Polish culture, a grid where Enter moves like Tab,
 * two menu buttons, and a tab control that hides its tabs. Wywolaj finds a non-public instance
 * method by its name and by the runtime types of the arguments. Mysz builds a left click on that
 * method at a given x. Controls that need a handle, focus or a screen position are first put on a
 * shown form.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alnenia;
using Xunit;

namespace DMSArchiw.Tests.Alnenia
{
    public class AlneniaKontrolkiTesty
    {
        // Calls a protected member of a control (virtual, so the control's own override runs).
        static object Wywolaj(Control c, string metoda, params object[] arg)
        {
            // Each argument's runtime type picks the overload, so no argument can be null, since
            // GetType is called on it.
            return c.GetType().GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(arg, a => a.GetType()), null).Invoke(c, arg);
        }

        static void Mysz(Control c, int x) => Wywolaj(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));

        [Fact]
        public void DecimalTextBox_KwotaWKulturzePL()
        {
            CultureInfo k = Thread.CurrentThread.CurrentCulture;
            // The culture is fixed so the expected text does not depend on the machine, and it is
            // restored in finally so later tests keep their own.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            try
            {
                using (DecimalTextBox t = new DecimalTextBox())
                {
                    t.Value = 1234.5m;
                    // 1234.5 is shown with a no-break space between the thousands, a decimal comma
                    // and two decimals.
                    Assert.Equal("1\u00a0234,50", t.Text);
                    Assert.Equal(1234.5m, t.Value);
                    // Text that does not parse gives a null Value, not zero.
                    t.Text = "12x";
                    Assert.Null(t.Value);
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = k; }
        }

        [Fact]
        public void EnterDataGridView_EnterJakTab()
        {
            using (Form f = new Form())
            {
                // Without the new-row line the grid has exactly two rows, so Enter in the last
                // column of row 0 has to wrap to row 1.
                EnterDataGridView g = new EnterDataGridView { ColumnCount = 2, AllowUserToAddRows = false };
                g.RowCount = 2;
                f.Controls.Add(g);
                f.Show();
                g.Focus();
                g.CurrentCell = g[0, 0];
                // True means the key was handled; CurrentCellAddress is (column, row), so Enter
                // moved the current cell from (0,0) to (1,0).
                Assert.True((bool)Wywolaj(g, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Return)));
                Assert.Equal(new Point(1, 0), g.CurrentCellAddress);
                Wywolaj(g, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Return));
                Assert.Equal(new Point(0, 1), g.CurrentCellAddress);
            }
        }

        [Fact]
        public void MenuButton_MenuPodPrzyciskiem()
        {
            using (Form f = new Form())
            {
                MenuButton b = new MenuButton { Menu = new ContextMenuStrip(), Width = 100 };
                b.Menu.Items.Add("A");
                f.Controls.Add(b);
                f.Show();
                Mysz(b, 10);
                Assert.True(b.Menu.Visible);
                // The menu opens at the button's lower-left corner, in screen coordinates.
                Assert.Equal(b.PointToScreen(new Point(0, b.Height)), b.Menu.Location);
                b.Menu.Close();
            }
        }

        [Fact]
        public void SplitButton_MenuTylkoZPrawejCzesci()
        {
            using (Form f = new Form())
            {
                SplitButton b = new SplitButton { Menu = new ContextMenuStrip(), Width = 100 };
                b.Menu.Items.Add("A");
                f.Controls.Add(b);
                f.Show();
                // On a 100-pixel button, x = 10 falls in the left part and leaves the menu shut,
                // while x = 90 falls in the right part and opens it.
                Mysz(b, 10);
                Assert.False(b.Menu.Visible);
                Mysz(b, 90);
                Assert.True(b.Menu.Visible);
                b.Menu.Close();
            }
        }

        [Fact]
        public void TablessControl_UkrywaZakladki()
        {
            using (TablessControl t = new TablessControl())
            {
                // The message is put in an array because WndProc takes it by ref: Invoke writes
                // the changed struct back into m[0].
                object[] m = { Message.Create(t.Handle, 0x1328, IntPtr.Zero, IntPtr.Zero) };
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t, m);
                Assert.Equal((IntPtr)1, ((Message)m[0]).Result);
            }
        }
    }
}
