/*
 * Both overrides turn Enter into a Tab step because Enter can arrive through either key-processing
 * path; returning true marks the key as handled, so the grid's default Enter behavior of moving
 * down a row does not run.
 */
using System.Windows.Forms;

namespace Alnenia
{
    /// <summary>
    /// Keep jumping cell-by-cell for each enter key press
    /// </summary>
    public class EnterDataGridView : DataGridView
    {

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                ProcessTabKey(Keys.Tab);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }


        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ProcessTabKey(Keys.Tab);
                return true;
            }

            return base.ProcessDataGridViewKey(e);
        }
    }
}
