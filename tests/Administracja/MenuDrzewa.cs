using System.Collections.Generic;
using System.Windows.Forms;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The admin tree of the main window as a user works it.
    /// </summary>
    public static class MenuDrzewa
    {
        public static TreeNode Wezel(TreeNodeCollection wezly, string tag)
        {
            foreach (TreeNode tn in wezly)
            {
                if (tn.Tag != null && tn.Tag.ToString() == tag) return tn;
                TreeNode w = Wezel(tn.Nodes, tag);
                if (w != null) return w;
            }
            return null;
        }

        /// <summary>
        /// Right-clicks the node with the tag and picks "Właściwości" (or "Słownik …" on a root);
        /// the dialog it opens is handed to okno, message boxes get the answers.
        /// </summary>
        public static List<string> Wlasciwosci(mdiMenu menu, string tag, System.Action<Form> okno, params DialogResult[] odpowiedzi)
        {
            TreeView tv = Okna.Pole<TreeView>(menu, "treeMenu");
            Okna.Wywolaj(menu, "treeMenu_NodeMouseClick", tv, new TreeNodeMouseClickEventArgs(Wezel(tv.Nodes, tag), MouseButtons.Right, 1, 10, 10));
            Okna.Pole<ContextMenuStrip>(menu, "menuTree").Close();
            // mdiMenu leaves the properties dialogs undisposed; here they are disposed after.
            List<Form> okna = new List<Form>();
            List<string> teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(menu, "MenuTreeItemWlas_Click"), f =>
            {
                okna.Add(f);
                if (okno != null) okno(f);
                else f.Close();
            }, odpowiedzi);
            okna.ForEach(f => f.Dispose());
            return teksty;
        }
    }
}
