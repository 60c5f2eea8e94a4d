/*
 * A WinForms text box for decimal amounts: key presses are filtered to digits and the current
 * culture's separators and sign, text is reparsed and reformatted when validation runs, and Value
 * converts between the text and a nullable decimal. Reading Value, setting it and validating each
 * strip the culture's group separator before parsing. Formatting uses the "N" format, which puts
 * the grouping back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace Alnenia
{
    public class DecimalTextBox : TextBox
    {
        /// <summary>
        /// Number of decimals for the "N" format in the Value setter and OnValidating; it defaults
        /// to 2.
        /// </summary>
        private int decimalDigit = 2;

        public DecimalTextBox()
        {
            TextAlign = HorizontalAlignment.Right;
            this.Text = "";

        }

        /// <summary>
        /// Gets or sets the Text property as a decimal value.
        /// This property exposes the Text property of the control as a decimal value for validation
        /// purposes.
        /// </summary>
        public decimal? Value
        {
            get 
            {
                NumberFormatInfo customNumberFormat = CultureInfo.CurrentCulture.NumberFormat;
                string groupSeparatorString = customNumberFormat.NumberGroupSeparator;
                decimal value;
                string s = this.Text;
                s = s.Replace(groupSeparatorString, "");

                // Empty or unparsable text yields null; e.g. "1,234.5" under en-US loses its comma
                // and parses to 1234.5.
                if (decimal.TryParse(s, out value))
                    return value;
                else
                    return null;
            }

            set 
            {
                NumberFormatInfo customNumberFormat = CultureInfo.CurrentCulture.NumberFormat;
                string groupSeparatorString = customNumberFormat.NumberGroupSeparator;
                decimal amount;
                string s = value.ToString().Replace(groupSeparatorString, "");

                if (Convert.IsDBNull(value))
                    this.Text = "";

                // A null value clears the text; e.g. 1234.5 with two decimal digits is shown as
                // "1,234.50" under en-US.
                if(value == null)
                    this.Text = "";
                else if (decimal.TryParse(s, out amount))
                    this.Text = amount.ToString("N" + decimalDigit.ToString());
                else
                    this.Text = "";
            }
        }

        protected override void OnCreateControl()
        {

            base.OnCreateControl();
        
        }

        protected override void OnEnter(EventArgs e)
        {

            base.OnEnter(e);
        
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);

            // Color.Empty clears the explicit back color so the default color applies again while
            // read-only.
            if (this.ReadOnly)
                base.BackColor = Color.Empty;
            else
                base.BackColor = System.Drawing.SystemColors.Window;
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);

            NumberFormatInfo customNumberFormat = CultureInfo.CurrentCulture.NumberFormat;
            string groupSeparatorString = customNumberFormat.NumberGroupSeparator;
            // Validation runs as focus leaves, so text that never passed the key filter, such as
            // pasted text, is reparsed here and cleared if it fails to parse.
            this.Text = this.Text.Replace(groupSeparatorString, "");

            decimal amount = 0;

            if (decimal.TryParse(this.Text, out amount))
                this.Text = amount.ToString("N" + decimalDigit.ToString());
            else
                this.Text = "";

        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            NumberFormatInfo customNumberFormat = CultureInfo.CurrentCulture.NumberFormat;

            string decimalSeparatorString = customNumberFormat.NumberDecimalSeparator;
            string groupSeparatorString = customNumberFormat.NumberGroupSeparator;
            string negativeSignString = customNumberFormat.NegativeSign;
            string keyInput = e.KeyChar.ToString();

            // Digits, the culture's decimal and group separators, the negative sign and backspace
            // are accepted at any position and any number of times; OnValidating later clears text
            // that does not parse.
            if (char.IsDigit(e.KeyChar))
            {
                return;

            }
            else if (keyInput.Equals(decimalSeparatorString)
                    || keyInput.Equals(groupSeparatorString)
                    || keyInput.Equals(negativeSignString))
            {

                return;

            }
            else if (e.KeyChar == '\b')
            {
                return;
            }
            else if (e.KeyChar == '.')
            {
                // A '.' that is not already the culture's group separator becomes the decimal
                // separator, e.g. ',' under a culture that uses a decimal comma.
                e.KeyChar = decimalSeparatorString[0];
            }
            else
            {
                // Setting Handled suppresses every other character.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Changing this does not reformat the current text; the new count applies at the next
        /// Value set or validation.
        /// </summary>
        public int DecimalDigit
        {
            get { return decimalDigit; }
            set { decimalDigit = value; }
        }
    }
}
