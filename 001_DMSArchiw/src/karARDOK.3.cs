/*
 * Handles the document card of the archive form: the file list, the field grid, the document list,
 * and the status and sharing history. Selected attachments are read from the database by their
 * number into the temp folder, and printing is built on those files. Status changes and share
 * entries are written to arc_dokumenty_historia, and open or close also sets
 * arc_dokumenty.dok_status, all in one transaction. File list items carry a Tag state: "N" for new
 * and "E" for edited. Edits set ParDok.mod_zrodla and enable the Apply button, and the blok_start
 * flag keeps loading from doing so.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


//===========================================================================
namespace DMSArchiw 
{
public partial class karARDOK : System.Windows.Forms.Form
{

//---------------------------------------------------------------------------
private string[] PlikiTmpZalacznika() 
{
  // The result has one slot per selected item, in selection order. Each slot starts as the column
  // 5 text and is replaced by a temp path only when a download succeeds.
  string[] plik_out = new string[lstPliki.SelectedItems.Count];
  System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
  for (int i=0; i<lstPliki.SelectedItems.Count; i++)
  {
    plik_out[i] = lstPliki.SelectedItems[i].SubItems[5].Text;
    string Numer = lstPliki.SelectedItems[i].SubItems[4].Text;
    // Column 4 holds the stored attachment number. Items with a number of 0 or less keep their
    // column 5 text, with no database read.
    long idobr = Convert.ToInt64(Numer);
    if (idobr > 0)
    {
      System.IO.Stream MemoryStr = null;
      try
      {
        // The stream is read with the current register's database name and credentials.
        MemoryStr = FunBaza.ZalacznikFromDatabase(idobr, ParRej.baza_nazwa, ParRej.baza_login, ParRej.baza_haslo ); 
        string plik_rozs = lstPliki.SelectedItems[i].SubItems[2].Text;
        // The stored name is made valid first, and only then is the temp folder prefix added. That
        // way only the name part is changed, not the folder path.
        plik_out[i] = SystemFunctions.PlikNazwaValid(plik_out[i]);
        plik_out[i] = ParProg.FolderTemp + plik_out[i];
        FunBaza.StreamToFile(plik_out[i],MemoryStr);
      }
      catch
      {
        // On failure the slot may hold a partly built name, and the loop carries on with the next
        // item.
        if (MemoryStr != null && MemoryStr.Length > 0)
          MemoryStr.Close();
      }
    }
  }
  System.Windows.Forms.Cursor.Current = Cursors.Default;
  return plik_out;
}
//---------------------------------------------------------------------------
private void lstPliki_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
{
  // A null label means the edit ended with no new text, so nothing is marked.
  if (e.Label == null)
    return;
  if (e.Label.Length == 0)
  {
    // An empty name is refused, and the item keeps its old label.
    e.CancelEdit = true;
    return; 
  }
  if (lstPliki.SelectedItems.Count > 0)
  {
    // Only a real rename of an item already stored is marked "E". New "N" items stay new, so they
    // are still inserted later rather than updated.
    if (e.Label != lstPliki.SelectedItems[0].Text && lstPliki.SelectedItems[0].Tag.ToString() != "N")
    {
      lstPliki.SelectedItems[0].Tag = "E";
      ParDok.mod_zrodla = true;
    }
    butZastosuj.Enabled = true;
  }
}
//---------------------------------------------------------------------------
private void menuPlikiOdswiez_Click(object sender, EventArgs e)
{
  // Reloads the file list of the loaded document from its arc_id.
  DokumentPlikiOdczyt(ParDok.arc_id);
}

//---------------------------------------------------------------------------
private void karFORMS_Activated(object sender, System.EventArgs e)
{
  // Runs on every activation, so the form goes back to maximized each time it gains focus.
  this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
}
//---------------------------------------------------------------------------
private void butKarZnajdz_Click(object sender, System.EventArgs e)
{
  mnuFORMSZnajdz_Click(sender, e);
}
//---------------------------------------------------------------------------
private void mnuFORMSZnajdz_Click(object sender, System.EventArgs e)
{
  // If the open document cannot be closed, the search panel is not opened.
  if (! DokumentMoznaZamknac())
  {
    return;
  }
  toolKartoteka.Visible = false;
  splitFORMS.Panel2Collapsed = true;
  // The side panel is given a fixed width of 240 and repainted before the search contents are
  // built into it.
  pan_panel.Width = 240;
  pan_panel.Update();
  this.Parent.Update();
  SystemFunctions.ZasobnikZnajdzOtworz(pan_panel, pan_wczytaj, this, "kartoteka", gridARDOK);
  pan_panel.Visible = true;
  pan_wczytaj.Parent.Update();
  this.Update();
}
//---------------------------------------------------------------------------
private void gridFORMS_CellMouseUp(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
{
  // Regenerates the "kartoteka" printout only when more than one row is selected and the side
  // panel currently holds the print panel. The second if's body is the block below.
  if (gridARDOK.SelectedRows.Count > 1)
    if (pan_panel.Visible && pan_panel.Tag.ToString() == "wydruk"  )
  {
    panWydruk panW = (panWydruk)pan_panel.Controls["panWydruk"];
    if (panW.RapRodzaj == "kartoteka")
    {
      WydrukKartoteka("kartoteka"); 
    }
  }
}
//---------------------------------------------------------------------------
private void menuObrazZapamietaj_Click(object sender, EventArgs e)
{
  // Delegates through menuPlikiZapamietaj_Click to mnuWygladZapisz_Click, so all three menu
  // entries share one save routine.
  menuPlikiZapamietaj_Click(sender, e);
}
//---------------------------------------------------------------------------
private void mnuWygladOdswiez_Click(object sender, System.EventArgs e)
{
  // Reload is possible only when a document is loaded (arc_id > 0). The menu's Opening handler
  // below keeps the entry disabled otherwise.
  if (ParDok.arc_id > 0)
    DokumentAllWczytaj(ParDok.arc_id); 
}
//---------------------------------------------------------------------------
private void mnuWyglad_Opening(object sender, System.ComponentModel.CancelEventArgs e)
{
  if (ParDok.arc_id > 0)
    mnuWygladOdswiez.Enabled = true;
  else
    mnuWygladOdswiez.Enabled = false;
}
//---------------------------------------------------------------------------
private void menuPlikiZapamietaj_Click(object sender, EventArgs e)
{
  mnuWygladZapisz_Click(sender, e);
}
//---------------------------------------------------------------------------
private void mnuWygladZapisz_Click(object sender, System.EventArgs e)
{
  string ident = "Dokument";
  DialogResult wybor = MessageBox.Show(this, "Zapamiętany zostanie wygląd okna, ustawienie widoku listy plików oraz panelu skanera. Zapisana zostanie szerokość okna oraz szerokość kolumny nazw pól dokumentu." +
    "\n[Tak] - zapamiętać wygląd listy" +
    "\n[Nie] - przywrócić ustawienia standardowe" +
    "\n[Anuluj] - rezygnacja z operacji"  , "Wygląd okna dokumentu", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
  // Yes stores five values under the "Dokument" key. Ustaw set to "1" marks them as in use.
  if (wybor == DialogResult.Yes)
  {
    FunReg.ProgSubKeySave(ident, "Ustaw", "1");
    FunReg.ProgSubKeySave(ident, "Szerokość kolumny parametrów", gridPola.Columns["colParNazwa"].Width.ToString());
    FunReg.ProgSubKeySave(ident, "Szerokość okna", splitFORMS.SplitterDistance.ToString());
    FunReg.ProgSubKeySave(ident, "Lista plików", lstPliki.View.ToString());
    // Convert.ToByte on a bool gives 1 or 0, so the scanner panel state is stored as "1" or "0".
    FunReg.ProgSubKeySave(ident, "Panel skanera", Convert.ToByte(panSkaner.Visible).ToString());
    }
  else if (wybor == DialogResult.No)
  {
    // No switches saved settings off and zeroes the in-memory widths, then reapplies the default
    // view. Cancel does nothing.
    FunReg.ProgSubKeySave(ident, "Ustaw", "0");
    ParProg.DokOknoUstaw = false;
    ParProg.DokOknoSzerokosc = 0;
    ParProg.DokOknoSzerKolPola = 0;
    UstawDokumentWidok(); 
  }
}
//---------------------------------------------------------------------------
private void menuObrazDrukuj_Click(object sender, System.EventArgs e)
{
  WydrukGrafika("dokument");
}
//---------------------------------------------------------------------------
private void WydrukGrafika(string opcja_from)
{
  // Every selected attachment is written to a temp file, even though only the first one is
  // printed.
  string[] tmp = PlikiTmpZalacznika();
  // Nothing happens without a selected file. The print uses only the first selected file and its
  // file id (column 4).
  if (tmp.Length > 0)
  {
    butAnuluj.Focus();
    toolKartoteka.Visible = false;
    splitFORMS.Panel2Collapsed = true;
    // par is a struct declared without initialization, so C# requires every field to be assigned
    // before it is passed. A field added to the struct must be set here as well.
    ParametryRaportu par;
    par.raprodzaj = "grafika";
    par.rapnazwa = "Grafika";
    par.rej_id = ParRej.rej_id; 
    par.dok_id = ParDok.arc_id;
    par.rej_nrod = lstPliki.SelectedItems[0].SubItems[4].Text; 
    // rej_nrdo carries the temp path of the first selected file, next to its number in rej_nrod.
    par.rej_nrdo = tmp[0];
    par.rej_docs = "";
    par.raptytul = txtSkanNazwa.Tag.ToString();
    par.karnazwa = this.Name;
    par.kartreepath = akt_treemenu.SelectedNode.FullPath;
    // The report also receives the document list's current SELECT text and this form.
    par.karkomenda = adapter.SelectCommand.CommandText;
    par.karokno = this;
    par.rapfiltr = "";
    par.baza_nazwa = ParRej.baza_nazwa;
    par.baza_login = ParRej.baza_login;
    par.baza_haslo = ParRej.baza_haslo;

    SystemFunctions.ZasobnikWydrukOtworz(pan_panel, pan_wczytaj, this, opcja_from, par);
    pan_panel.Visible = true;
    pan_wczytaj.Parent.Update();
    this.Update();
  }
}

//---------------------------------------------------------------------------
private void menuPlikiGrupa_Click(object sender, System.EventArgs e)
{
  if (lstPliki.SelectedItems.Count == 0)
    return;
  
  // The menu Tag sets the target: "aktualny" moves items to group 1, and any other value moves
  // them to group 0.
  foreach (ListViewItem itmLV in lstPliki.SelectedItems)
  {
    if (menuPlikiGrupa.Tag.ToString() == "aktualny")
      itmLV.Group = lstPliki.Groups[1];
    else
      itmLV.Group = lstPliki.Groups[0];
    ParDok.mod_zrodla = true;
    // Items that are already stored become "E". New ones keep "N".
    if (itmLV.Tag.ToString() != "N") itmLV.Tag = "E";
    butZastosuj.Enabled = true;
  }
}
//---------------------------------------------------------------------------
private void menuPlikiSkaner_Click(object sender, EventArgs e)
{
  // The menu Tag "pokaz" shows the scanner panel, and any other value hides it.
  if (menuPlikiSkaner.Tag.ToString() == "pokaz")
    panSkaner.Visible = true;
  else
    panSkaner.Visible = false;
}
//---------------------------------------------------------------------------
private void mnuWygladSkaner_Click(object sender, System.EventArgs e)
{
  panSkaner.Visible = false;
}

//---------------------------------------------------------------------------
private void gridPola_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
{
  ComboBox combo = e.Control as ComboBox;
  if (combo != null)
  {
    // The grid reuses its editing combo, so the handler is removed before it is added. Delegate
    // equality makes the removal match, which keeps the handler attached only once.
    combo.KeyDown -= new KeyEventHandler(GridComboKeyDown);
    combo.KeyDown += new KeyEventHandler(GridComboKeyDown);
  }
}
//---------------------------------------------------------------------------
void GridComboKeyDown(object sender, KeyEventArgs e)
{
  // Up and Down without Alt move to the neighbouring row in the same column while the dropdown is
  // closed. With the dropdown open, or at row 0 for Up, the combo handles the key itself.
  if (e.KeyCode == Keys.Up && !e.Alt)
  {
    ComboBox combo = (ComboBox)sender;
    if (!combo.DroppedDown && gridPola.CurrentCell.RowIndex > 0)
    {
      gridPola.CurrentCell = gridPola.Rows[gridPola.CurrentCell.RowIndex - 1].Cells[gridPola.CurrentCell.ColumnIndex];
      e.Handled = true;
    }
  }
  if (e.KeyCode == Keys.Down && !e.Alt)
  {
    ComboBox combo = (ComboBox)sender;
    // On the last row, for example row 4 of 5, Down is left to the combo, because no row lies
    // below.
    if (!combo.DroppedDown && gridPola.CurrentCell.RowIndex < gridPola.Rows.Count - 1)
    {
      gridPola.CurrentCell = gridPola.Rows[gridPola.CurrentCell.RowIndex + 1].Cells[gridPola.CurrentCell.ColumnIndex];
      e.Handled = true;
    }
  }
}

//---------------------------------------------------------------------------
private void txtdok_nazwa_TextChanged(object sender, System.EventArgs e)
{
  // Typing enables Apply only in edit mode, and not while the form is being filled (blok_start).
  if (!blok_start && ParDok.dok_edycja)
    butZastosuj.Enabled = true;
}
//---------------------------------------------------------------------------
private void txtdok_dotyczy_TextChanged(object sender, System.EventArgs e)
{
  if (!blok_start && ParDok.dok_edycja)
    butZastosuj.Enabled = true;
}

//---------------------------------------------------------------------------
private void txtdok_uwagi_TextChanged(object sender, System.EventArgs e)
{
  if (!blok_start && ParDok.dok_edycja)
    butZastosuj.Enabled = true;
}

//---------------------------------------------------------------------------
private void mnuFORMSStatus_Click(object sender, System.EventArgs e)
{
  // The menu text decides the action: "Zamknij archiwum" closes, and any other text opens.
  if (mnuFORMSStatus.Text == "Zamknij archiwum")
    DokumentSatusZamknij("zamknij"); 
  else
    DokumentSatusZamknij("otworz"); 
}
//---------------------------------------------------------------------------
private void DokumentSatusZamknij(string opcja)
{
  // Needs at least one selected row, and the arc_id cell must hold a long. The first selected row
  // decides whether anything is done.
  long arcidg = (long)gridARDOK.SelectedRows[0].Cells["arc_id"].Value;
  if (arcidg > 0)
  {
    if (opcja == "zamknij")
    {
      bool zapis = true;
      // Writes the status row by row. After the first failed write, zapis stays false and the
      // remaining rows are skipped.
      for (int i = 0; i < gridARDOK.SelectedRows.Count; i++)
      {
        if (zapis)
        {
          arcidg = (long)gridARDOK.SelectedRows[i].Cells["arc_id"].Value;
          zapis = DokumentStatusZmien(arcidg, "Zamknięte", 0, "", "");
        }
      }
      // arcidg now holds the last id processed, so the list and card are refreshed on that
      // document.
      KartotekaOdswiez(arcidg, false);
      DokumentAllWczytaj(arcidg);
    }
    else
    {
      bool zapis = true;
      for (int i = 0; i < gridARDOK.SelectedRows.Count; i++)
      {
        if (zapis)
        {
          arcidg = (long)gridARDOK.SelectedRows[i].Cells["arc_id"].Value;
          zapis = DokumentStatusZmien(arcidg, "Otwarte", 0, "", "");
        }
      }
      KartotekaOdswiez(arcidg, false);
      DokumentAllWczytaj(arcidg);
    }
  }
}
//---------------------------------------------------------------------------
private bool DokumentStatusZmien(long par_arcid, string par_status, int par_userdo, string par_dataod, string par_datado)
{
  bool zapisok = false;
  // Only administrators may open a document. Closing and sharing have no such check here.
  if (par_status == "Otwarte")
     if (!ParBaza.UserAdmin)
  {
    MessageBox.Show(this, "Archiwum może zostać otwarte tylko przez użytkownika z uprawnieniami administratora.", "Otwieranie archiwum", MessageBoxButtons.OK, MessageBoxIcon.Error);
    return zapisok;
  }

  // Template for one history row. The placeholders are replaced as text below, and @lp is filled
  // in later once the next number is known.
  string odtmp = "INSERT INTO arc_dokumenty_historia (arc_id, lp, data, status, user_id_do, data_od, data_do, data_otw, pliki, user_id) " +
    " VALUES (@arc_id, @lp, GETDATE(), '@status', @user_id_do, @data_od, @data_do, @data_otw, @pliki, @user_id)";
  odtmp =  odtmp.Replace("@arc_id", par_arcid.ToString());
  odtmp = odtmp.Replace("@status", par_status);
  odtmp = odtmp.Replace("@data_od", (par_dataod.Length > 0 ? "'" + par_dataod + "'" : "null"));
  odtmp = odtmp.Replace("@data_do", (par_datado.Length > 0 ? "'" + par_datado + "'" : "null"));
  // @user_id_do must be replaced before @user_id. Otherwise the shorter placeholder would also
  // match inside "@user_id_do" and leave "_do" behind.
  odtmp = odtmp.Replace("@user_id_do", (par_userdo > 0 ? par_userdo.ToString() : "null"));
  odtmp = odtmp.Replace("@data_otw", "null");
  // The file count is taken from the file list currently shown on the form.
  odtmp = odtmp.Replace("@pliki", lstPliki.Items.Count.ToString());
  odtmp = odtmp.Replace("@user_id", ParBaza.UserID.ToString());
  
  string zapkomenda = "UPDATE arc_dokumenty SET status = " + par_status + " WHERE arc_id = " + par_arcid.ToString();
  OleDbConnection BazaZapis = null;
  OleDbTransaction transakcja = null;
  try
  {

    // All reads and writes below share this connection and transaction, so the history row and the
    // status update commit together.
    FunBaza.TransBegin(ref BazaZapis, ref transakcja);
    zapkomenda = "SELECT max(lp) FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString();
    // lp is the highest history number for the document. The default 0 passed here stands for a
    // document with no history yet.
    int lp = FunBaza.ExecuteSelectIntInTrans(zapkomenda, 0, BazaZapis, transakcja);
    string status = "";
    if (lp > 0)
    {
      zapkomenda = "SELECT status FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString() + " And lp = " + lp.ToString();
      status =  FunBaza.ExecuteSelectStrInTrans(zapkomenda,"", BazaZapis, transakcja);
    }
    if (par_status == "Otwarte")
    {
      // Reopening right after a close removes that close row instead of adding an open row. For
      // example, with rows 1 "Otwarte" and 2 "Zamknięte", row 2 is deleted. When the close is the
      // only row (lp 1), an "Otwarte" row 2 is inserted instead.
      if (status == "Zamknięte" && lp > 1)
      {
        zapkomenda = "DELETE FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString() + " And lp = " + lp.ToString();
        FunBaza.ExecuteNonQueryInTrans(zapkomenda, BazaZapis, transakcja); 
      }
      else
      {
        zapkomenda = odtmp;
        zapkomenda = zapkomenda.Replace("@lp", (lp + 1).ToString());
        FunBaza.ExecuteNonQueryInTrans(zapkomenda, BazaZapis, transakcja);
      }
    }
    else if (par_status == "Zamknięte")
    {
      // Closing a document with no history first writes an "Otwarte" row as lp 1 and then the
      // "Zamknięte" row as lp 2. With lp 3 already present, only row 4 "Zamknięte" is added.
      if (lp == 0)
      {
        zapkomenda = odtmp.Replace("Zamknięte","Otwarte");
        zapkomenda = zapkomenda.Replace("@lp", (lp + 1).ToString());
        FunBaza.ExecuteNonQueryInTrans(zapkomenda, BazaZapis, transakcja);
        lp = lp + 1;
      }
      zapkomenda = odtmp;
      zapkomenda = zapkomenda.Replace("@lp", (lp + 1).ToString());
      FunBaza.ExecuteNonQueryInTrans(zapkomenda, BazaZapis, transakcja);
    }
    else
    {
      // Other statuses, such as a share ("Udostępnione") with its user and dates, are appended as
      // lp + 1.
      zapkomenda = odtmp;
      zapkomenda = zapkomenda.Replace("@lp", (lp + 1).ToString());
      FunBaza.ExecuteNonQueryInTrans(zapkomenda, BazaZapis, transakcja);
    }

    // Only open and close change the document's own status. Shares are kept in the history alone.
    if (par_status == "Otwarte" || par_status == "Zamknięte")
    {
      // zapkomenda always holds the last command text, which the catch passes to the error
      // handler.
      zapkomenda = "UPDATE arc_dokumenty SET dok_status = '" + par_status + "' WHERE arc_id = " + par_arcid.ToString();
      FunBaza.ExecuteNonQueryInTrans(zapkomenda, BazaZapis, transakcja);
    }

    transakcja.Commit();
    zapisok = true;
  }
  catch (Exception exc)
  {
    // Any failure rolls back both the history row and the status change, so they are never written
    // apart. A transaction that could not begin has nothing to roll back.
    if (transakcja != null) transakcja.Rollback();
    SystemFunctions.ErrorHandler(exc, "Błąd zmiany statusu archiwum.", zapkomenda);
    zapisok = false;
  }
  finally
  {
    // The connection and transaction are released whether the commit succeeded or not.
    if (BazaZapis != null)
    {
      BazaZapis.Close();
      BazaZapis.Dispose();
    }
    if (transakcja != null) transakcja.Dispose();
  }
  return zapisok;
}
//---------------------------------------------------------------------------
private void cmbDostepUser_SelectedIndexChanged(object sender, EventArgs e)
{
  CmbItmNumVal cit = (CmbItmNumVal)cmbDostepUser.SelectedItem;
  // The else belongs to the inner if. When the selected value is 0 or less, the button keeps its
  // current state.
  if (cit.Value > 0)
    if (ParDok.arc_id > 0)
      butDostep.Enabled = true;
    else
      butDostep.Enabled = false;
}

//---------------------------------------------------------------------------
private void butDostep_Click(object sender, EventArgs e)
{
  CmbItmNumVal cit = (CmbItmNumVal)cmbDostepUser.SelectedItem;

  // Dates use the "s" format, yyyy-MM-ddTHH:mm:ss, for both ends of the share period.
  if (DokumentStatusZmien(ParDok.arc_id, "Udostępnione", (int)cit.Value, datDostepDataOd.Value.ToString("s"), datDostepDataDo.Value.ToString("s")))
  {
    DokumentHistoriaOdczyt(ParDok.arc_id);
    // After a successful share, the history is reloaded and the user choice goes back to the first
    // entry.
    cmbDostepUser.SelectedIndex = 0;
  }
}

//---------------------------------------------------------------------------
private void mnuDostep_Opening(object sender, CancelEventArgs e)
{
  mnuDostepUsun.Enabled = false;
  // Administrators may delete only the last history row. Other users may delete only share rows
  // (status in column 2), and UsunDostep checks them further.
  if (ParBaza.UserAdmin)
  {
    if (gridObieg.SelectedRows.Count > 0) 
      if (gridObieg.SelectedRows[0] == gridObieg.Rows[gridObieg.Rows.Count - 1])
      {
        mnuDostepUsun.Enabled = true;
      }
  }
  else
  {
    mnuDostepUsun.Enabled = false;
    if (gridObieg.SelectedRows.Count > 0)
      if (gridObieg.SelectedRows[0].Cells[2].Value.ToString() == "Udostępnione")
        mnuDostepUsun.Enabled = true;
  }
}

//---------------------------------------------------------------------------
private void mnuDostepUsun_Click(object sender, EventArgs e)
{
  if (gridObieg.SelectedRows.Count > 0)
  {
    // Column 0 holds the history number (lp) and column 2 the status.
    int idwier = Convert.ToInt32(gridObieg.SelectedRows[0].Cells[0].Value);
    string status = gridObieg.SelectedRows[0].Cells[2].Value.ToString();
    if (UsunDostep(ParDok.arc_id, idwier, status))
    {
      DokumentHistoriaOdczyt(ParDok.arc_id);
    }
  }
}

//---------------------------------------------------------------------------
private void gridObieg_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
{
  // Right-click selects the row under the pointer so the context menu acts on that row; the
  // header row (-1) selects nothing.
  if (e.Button == System.Windows.Forms.MouseButtons.Right && e.RowIndex >= 0)
  {
    gridObieg.ClearSelection();
    gridObieg.Rows[e.RowIndex].Selected = true;
  }
}

//---------------------------------------------------------------------------
private bool UsunDostep(long par_arcid, int par_lp, string par_status)
{
  bool zapisok = false;
  // Non-administrators may remove only share entries, only while no open date is recorded, and
  // only entries they created themselves.
  if (! ParBaza.UserAdmin)
  {
    if (par_status != "Udostępnione")
    {
      MessageBox.Show(this, "Nie posiadasz wymaganych uprawnień do usuwania wpisów dotyczących otwierania i zamykania archiwum.", "Historia archiwum",
        MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }
    // sprawdzenie czy dokument otwarty i ten user ten wiersz otworzył 
    string zapkomenda = "SELECT data_otw FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString() + " And lp = " + par_lp.ToString();
    // This date is passed as the default. Any other result is taken to mean the share has an open
    // date recorded.
    DateTime primtrue = new DateTime(1111, 11, 11);
    DateTime datotw = FunBaza.ExecuteSelectDate(zapkomenda, primtrue);
    if (datotw != primtrue)
    {
      MessageBox.Show(this, "Udostępnione archiwum zostało otwarte. Wpis nie może zostać usunięty.", "Historia archiwum",
        MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }

    zapkomenda = "SELECT user_id FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString() + " And lp = " + par_lp.ToString();
    int iduserg = FunBaza.ExecuteSelectInt(zapkomenda, 0, 0);
    if (ParBaza.UserID != iduserg)
    {
      MessageBox.Show(this, "Nie możesz usunąć udostępnienia wprowadzonego przez innego użytkownika.", "Historia archiwum",
        MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }
  }
  // The confirmation defaults to No (Button2).
  if (MessageBox.Show(this, "Usunięty zostanie wpis dotyczący historii archiwum. Usunięcie wpisu może wpłynąć na zmianę statusu archiwum. Usunąć wpis?", "Historia archiwum",
    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
  {
    string zapkomenda = "DELETE FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString() + " And lp = " + par_lp.ToString();
    zapisok = FunBaza.ExecuteNonQuery(zapkomenda);
    // Removing an open or close row may change the document status. The newest remaining open or
    // close row is taken (ORDER BY lp DESC), and "Otwarte" is used when none is left.
    if (zapisok && par_status != "Udostępnione")
    {
      // sprawdzenie czy jest jakiś wpis o otwarciu lub zamknięciu archiwum, a w DB status jest inny
       zapkomenda = "SELECT status FROM arc_dokumenty_historia WHERE arc_id = " + par_arcid.ToString() + " And ( status = 'Zamknięte' OR status = 'otwarte' ) ORDER BY lp DESC";
       string zstatus = FunBaza.ExecuteSelectStr(zapkomenda, "Otwarte");
       // The status is written and the list and card reloaded only when it differs from the status
       // loaded on the card.
       if (ParDok.dok_status != zstatus)
       {
         zapkomenda = "UPDATE arc_dokumenty SET dok_status = '" + zstatus + "' WHERE arc_id = " + par_arcid.ToString();
         zapisok = FunBaza.ExecuteNonQuery(zapkomenda);
         KartotekaOdswiez(par_arcid, false);
         DokumentAllWczytaj(par_arcid);
       }
    }
  }
  return zapisok;
}

//---------------------------------------------------------------------------
private void cmbstatus_SelectedIndexChanged(object sender, System.EventArgs e)
{
  // During loading (blok_start), a status change does not enable Apply.
  if (! blok_start)
    butZastosuj.Enabled = true;
}

//---------------------------------------------------------------------------
private void butStatus_Click(object sender, System.EventArgs e)
{
  // The status text decides the direction. Both prompts default to No.
  if (txtdok_status.Text == "Otwarte")
  {
    if (MessageBox.Show(this, "Archiwum zostanie zamknięte. Do zamkniętego archiwum nie można dodawać plików. Zamknięte archiwum może zostać otwarte tylko przez użytkownika z uprawnieniami administratora. Zamknąć archiwum?" ,
      "Zmiana statusu archiwum", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
      DokumentSatusZamknij("zamknij"); 
  }
  else
  {
    if (MessageBox.Show(this, "Archiwum zostanie otwarte. Użytkownicy posiadający dostęp do otwartego archiwum mogą modyfikować jego treść oraz dodawać nowe pliki. Usunąć pliki z otwartego archiwum może tylko użytkownik z uprawnieniami administratora. Otworzyć archiwum?",
      "Zmiana statusu archiwum", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
      DokumentSatusZamknij("otworz"); 
  }
}

//---------------------------------------------------------------------------
private void txtdok_status_TextChanged(object sender, EventArgs e)
{
  // An open document shows green with the closing padlock, because the button offers the opposite
  // action. Any other status shows dark red with the opening padlock.
  if (txtdok_status.Text == "Otwarte")
  {
    txtdok_status.BackColor = Color.Green;
    txtdok_status.ForeColor = Color.White;
    butStatus.Image = DMSArchiw.Properties.Resources.zamknij_klodka;
  }
  else
  {
    txtdok_status.BackColor = Color.DarkRed;
    txtdok_status.ForeColor = Color.White;
    butStatus.Image = DMSArchiw.Properties.Resources.otworz_klodka;
  }
}

//---------------------------------------------------------------------------
private void gridPola_CurrentCellDirtyStateChanged(object sender, EventArgs e)
{
  // podpowiada zapisanie konfiguracji poprzez włączenie buttona
  butZastosuj.Enabled = true;
}

//---------------------------------------------------------------------------
private void cmbfiltr_SelectedIndexChanged(object sender, System.EventArgs e)
{
  // An empty filter choice returns without refreshing the list.
  if (cmbfiltr.Text.Length == 0)
    return;

  // Entries starting with "#", and "(brak)", need no condition: the operator and value inputs are
  // hidden and cleared, and the button offers "Definiuj...".
  if (cmbfiltr.Text.Substring(0, 1) == "#"  ||  cmbfiltr.Text == "(brak)" )
  {
    cmbznak.Visible = false;
    txtfiltr.Visible = false;
    txtfiltr.Clear();
    butfiltr.Text = "Definiuj...";
  }
  else
  {
    cmbznak.Visible = true;
    txtfiltr.Visible = true;
    butfiltr.Visible = true;
    butfiltr.Text = "Zastosuj";
  }
  // The list is refreshed with id 0 after every non-empty filter choice.
  KartotekaOdswiez(0, false);
}
//---------------------------------------------------------------------------
private void zmbznakrowna_Click(object sender, System.EventArgs e)
{
  // Sets the operator to "=". The next handler sets "~".
  cmbznak.Text = "=";
}
//---------------------------------------------------------------------------
private void cmbznakpodobna_Click(object sender, System.EventArgs e)
{
  cmbznak.Text = "~";
}

//---------------------------------------------------------------------------
private void lstPliki_ItemDrag(object sender, ItemDragEventArgs e)
{
  // Passes the whole selection, but the drop below moves only its first item.
  this.lstPliki.DoDragDrop(this.lstPliki.SelectedItems, DragDropEffects.Move);
}
//---------------------------------------------------------------------------
private void lstPliki_DragEnter(object sender, DragEventArgs e)
{
    // Accepts whatever effect the source allows. DragOver then narrows it to Copy, Move or None.
    e.Effect = e.AllowedEffect;
}

//---------------------------------------------------------------------------
private void lstPliki_DragDrop(object sender, DragEventArgs e)
{
  if (e.Effect == DragDropEffects.Move)
  {
    // Auto-alignment is switched off while the item is moved and restored to SnapToGrid
    // afterwards, so the insert position holds.
    lstPliki.Alignment = ListViewAlignment.Default;
    Point point = lstPliki.PointToClient(new Point(e.X, e.Y));
    if (lstPliki.SelectedItems.Count == 0)
      return;
    ListViewItem itmc = lstPliki.GetItemAt(point.X, point.Y);
    if (itmc == null)
      return;
    // Only the first dragged item is moved. A copy takes the target's group and is inserted at the
    // target's old index.
    ListViewItem draggedItem = (e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) as ListView.SelectedListViewItemCollection)[0];
    ListViewItem newItem = (ListViewItem)draggedItem.Clone();
    // Mono's Clone leaves out the sub-items' tags; the user id is read from SubItems[1].Tag.
    newItem.SubItems[1].Tag = draggedItem.SubItems[1].Tag;
    newItem.Group = itmc.Group;
    // The index is taken before removal. Dragging item 1 onto item 4 puts the copy after the
    // target, since the target moves to index 3. Dragging item 5 onto item 2 puts it before the
    // target.
    int index = itmc.Index;
    lstPliki.Items.Remove(draggedItem);
    lstPliki.Items.Insert(index, newItem);
    lstPliki.Alignment = ListViewAlignment.SnapToGrid;
    ParDok.mod_zrodla = true;
    butZastosuj.Enabled = true;
    foreach (ListViewItem itm in lstPliki.Items)
    {
      // Reordering changes positions, so every stored item is marked "E". New items keep "N".
      if (itm.Tag.ToString() != "N") itm.Tag = "E";
    }
  }
  else if (e.Effect == DragDropEffects.Copy) 
  {
    // do dodawania plikow do listview z explorera
    string[] plikiZal = (string[])e.Data.GetData(DataFormats.FileDrop);
    if (plikiZal != null)
    {
      foreach (string plikZap in plikiZal)
      {
        if (File.Exists(plikZap))
        {

          // Each dropped file gets a negative id from the list size plus one. With 3 items the ids
          // are -4, then -5, and so on. It is added as "N" by the current user, with the file's
          // length and the current time.
          int kolPlik = lstPliki.Items.Count + 1;
          // The file's icon is added to both the small and large image lists before the item is
          // created.
          SystemFunctions.IkonyDodaj(plikZap, lista16, lista32);

          FileInfo fi = new FileInfo(plikZap);
          long plikdlug = fi.Length;
          ListViewItem itplik = ListItemZrodla(-kolPlik, "N", "a", System.IO.Path.GetFileNameWithoutExtension(plikZap),
            ParBaza.UserID, ParBaza.UserSymbol, plikZap, plikdlug, DateTime.Now);
          itplik.Selected = true;
          lstPliki.Items.Add(itplik);
          itplik.EnsureVisible();
          ParDok.mod_zrodla = true;
        }
      }
    }
    butZastosuj.Enabled = true;
  }
}
//---------------------------------------------------------------------------
private void lstPliki_DragOver(object sender, DragEventArgs e)
{
  if (sender is ListView)
  {
    // do dodawania plikow do listview z explorera
    string[] plikiZal = (string[])e.Data.GetData(DataFormats.FileDrop);
    // A file drop from outside means Copy. Otherwise the drag is a move within the list, allowed
    // only over an existing item.
    if (plikiZal != null && plikiZal.Length > 0)
      e.Effect = DragDropEffects.Copy;
    else
    {
      // do zmiany tagu i kolejność w grupie
      Point point = lstPliki.PointToClient(new Point(e.X, e.Y));
      ListViewItem itmLV = lstPliki.GetItemAt(point.X, point.Y);
      if (itmLV == null)
        e.Effect = DragDropEffects.None;
      else
        e.Effect = DragDropEffects.Move;
    }
  }
  else
  {
    // do dodawania plikow do listview   
    string[] plikiZal = (string[])e.Data.GetData(DataFormats.FileDrop);
    // For other senders, a non-empty file list means Copy.
    if (plikiZal.Length > 0)
      e.Effect = DragDropEffects.Copy;
    else
      e.Effect = DragDropEffects.None;
  }
}

//---------------------------------------------------------------------------
private void gridARDOK_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
{
  // posortowanie danych na gridzie po wybraniu kolumny
  string kolumna = gridARDOK.Columns[e.ColumnIndex].Name;
  // Clicks on rej_numer sort by rej_order.
  if (kolumna == "rej_numer") kolumna = "rej_order";
  // The order toggles per column. The first click gives " ORDER BY col", the second " ORDER BY col
  // DESC", and a third goes back to ascending. A different column always starts ascending.
  if (komORDER.IndexOf("DESC") > 0 || komORDER.IndexOf(kolumna) < 0)
    komORDER = " ORDER BY " + kolumna;
  else
    komORDER = " ORDER BY " + kolumna + " DESC";
  KartotekaOdswiez(0, false);
}
//---------------------------------------------------------------------------
private void mnuFORMSZaznacz_Click(object sender, System.EventArgs e)
{
  gridARDOK.SelectAll();
}

//---------------------------------------------------------------------------
private void mnuFORMSKopiuj_Click(object sender, System.EventArgs e)
{
  // Copies the selected cells in the grid's clipboard formats.
  Clipboard.SetDataObject(gridARDOK.GetClipboardContent());
}

//---------------------------------------------------------------------------
protected override void Dispose(bool disposing)
{
  // Disposes the designer components container, if any, before the base form.
  if (disposing && (components != null))
  {
    components.Dispose();
  }
  base.Dispose(disposing);
}

  }
}
