/*
 * Edits one user: loads the user's general data and four access lists from the database into the
 * dialog, keeps the lists and their "all"/level check boxes in step while editing, and on OK
 * validates and writes everything back. Access is kept per user in db_users_dostep rows keyed by a
 * tablica name, each with a dostep list of ids (or "wszystkie") and an uprawnienia list of
 * suffixed ids (or one word for every item). akt_idoso, set by the constructor, drives Load,
 * Odczyt and Zapisz, and akt_zmiana_hasla links the password text handlers to Zapisz.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace DMSArchiw
{
	/// <summary>
	/// Okno właściwości użytkownika.
	/// </summary>
	public partial class dlgWlasUser : Form
	{
		/// <summary>
		/// Id of the user being edited; every read and write in the dialog is keyed by it.
		/// </summary>
		int akt_idoso;
		/// <summary>
		/// True once either password box or the login box has changed since loading; Zapisz
		/// validates and re-encodes the password only when it is set.
		/// </summary>
		bool akt_zmiana_hasla;

		/// <summary>
		/// The id must be known here because the Load handler reads it to fill the dialog.
		/// </summary>
		public dlgWlasUser(int par_idoso)
		{
			InitializeComponent();
			akt_idoso = par_idoso;
		}

		/// <summary>
		/// Doubles single quotes so the text can sit inside a quoted SQL literal, e.g. a'b becomes
		/// a''b; null passes through as null.
		/// </summary>
		private static string DoSql(string tekst)
		{
			return tekst == null ? null : tekst.Replace("'", "''");
		}

		/// <summary>
		/// Fills both combo boxes before Odczyt so that the stored group and supervisor ids can be
		/// selected in them.
		/// </summary>
		private void dlgUserWlas_Load(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			txtidoso.Text = akt_idoso.ToString();

			// Wypełnienie combo
			FunBaza.ComboBoxPopulate(cmbkomorka, "SELECT grupa_id, nazwa FROM db_users_grupy ORDER BY nazwa", "(brak)" , "0" );
			string zapytanie;
			// COALESCE makes the group prefix empty when the left join finds no group, so users
			// without a group still appear under their own name.
			zapytanie = @"SELECT u.user_id as id , COALESCE(g.nazwa + ' / ','') + u.nazwa as nazwa, g.grupa_id As grupa FROM db_users AS u LEFT JOIN db_users_grupy AS g ON u.grupa_id = g.grupa_id ORDER BY nazwa ";
			FunBaza.ComboBoxPopulate(cmbbspu, zapytanie, "(brak)", "0");

			Odczyt(akt_idoso);

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Loads the user's row into the controls, then fetches the stored access strings for each
		/// of the four lists and builds each list from them.
		/// </summary>
		private void Odczyt(int par_idoso)
		{
			/* odczyt danych ogólnych */
			string zapytanie = @"SELECT * FROM db_users WHERE user_id = "+par_idoso.ToString();
			// A null reader is skipped, leaving the controls as they are.
			OleDbDataReader dane = FunBaza.ExecuteReader( zapytanie );
			if(dane != null )
			{
				if(dane.Read())
				{
					txtnazwa.Text = dane["nazwa"].ToString();
					txtsymbol.Text = dane["symbol"].ToString();
					FunBaza.ComboBoxSetValue(cmbkomorka, dane["grupa_id"].ToString());
					cbadmin.Checked = FunBaza.ToBoolean( dane["admin"] );
					cbblokada.Checked = FunBaza.ToBoolean( dane["blokada"] );
					cbwirtualny.Checked = FunBaza.ToBoolean( dane["wirtualny"] );
					// The login is set before the password because changing the login clears both
					// password boxes; the reverse order would wipe the decoded password.
					txtlogin.Text = dane["login"].ToString();
					// The stored password is decoded with the login as its second input, the same
					// login that Zapisz passes when encoding it.
					txthaslo.Text = FunHas.HasloDekoduj(dane["haslo"].ToString(), txtlogin.Text);
					txtstanowisko.Text = dane["stanowisko"].ToString();
					FunBaza.ComboBoxSetValue(cmbbspu, dane["user_id_nad"].ToString() );
					txtemail.Text = dane["email"].ToString();
					txttelefon_wew.Text = dane["telefon_wew"].ToString();
					txttelefon_kom.Text = dane["telefon_kom"].ToString();
					txtpokoj_nr.Text = dane["pokoj_nr"].ToString();
					txtuwagi.Text = dane["uwagi"].ToString();
				}
				dane.Close();
			}
			// Reset after the fields are filled, because setting txtlogin and txthaslo above
			// raised their TextChanged handlers and set the flag.
			akt_zmiana_hasla = false;

			/* odczyt posiadanych dostępów i uprawnień */
			// Wprowadzanie
			tabDostep.SelectedIndex = 0;
			// ExecuteSelectStr is given "" as its second argument, and the strings built from
			// these results are used as lists below.
			string par_dosrej = FunBaza.ExecuteSelectStr( "SELECT dostep FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'arc_rejestry_wpr' " ,"");
			string par_uprrej = FunBaza.ExecuteSelectStr( "SELECT uprawnienia FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'arc_rejestry_wpr' " ,"");
			// Each list is filled while its own tab is selected, and the first tab is selected
			// again at the end.
			OdczytWprowadzanie(akt_idoso, par_dosrej, par_uprrej);
			
			// Udostepnianie
			tabDostep.SelectedIndex = 2;
			string par_dososo = FunBaza.ExecuteSelectStr( "SELECT dostep FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'db_users_do' " ,"");
			string par_uproso = FunBaza.ExecuteSelectStr( "SELECT uprawnienia FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'db_users_do' " ,"");
			OdczytDo(akt_idoso, par_dososo, par_uproso);

			// Rejestry
			tabDostep.SelectedIndex = 1;
			par_dosrej = FunBaza.ExecuteSelectStr( "SELECT dostep FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'arc_rejestry' " ,"");
			par_uprrej = FunBaza.ExecuteSelectStr( "SELECT uprawnienia FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'arc_rejestry' " ,"");
			OdczytRejestry(akt_idoso, par_dosrej, par_uprrej);
			
			// Użytkownicy
			tabDostep.SelectedIndex = 3;
			par_dososo = FunBaza.ExecuteSelectStr( "SELECT dostep FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'db_users' " ,"");
			par_uproso = FunBaza.ExecuteSelectStr( "SELECT uprawnienia FROM db_users_dostep WHERE user_id = "
				+ par_idoso.ToString() + " and tablica = 'db_users' " ,"");
			OdczytUzytkownicy(akt_idoso, par_dososo, par_uproso);

			tabDostep.SelectedIndex = 0;
		}

		/// <summary>
		/// Builds the data-entry list with one row per register and a level column, checking the
		/// rows named in the dostep string and labelling levels from the uprawnienia string.
		/// </summary>
		private void OdczytWprowadzanie(int par_idoso, string par_dosrej, string par_uprrej)
		{
			// Wrapping in commas lets every id be matched as ",id,", so "3,17" becomes ",3,17,"
			// and a search for ",7," finds nothing instead of matching inside 17.
			par_dosrej = "," + par_dosrej + ",";
			par_uprrej = "," + par_uprrej + ",";

			// First pass covers registers that belong to a group, labelled "group / register"; the
			// second query adds registers with grupa_id 0 after them.
			string zapytanie = @"SELECT r.rej_id as id, g.nazwa + ' / ' + r.nazwa as nazwa FROM arc_rejestry as r, arc_rejestry_grupy as g 
				WHERE r.grupa_id = g.grupa_id ORDER BY g.nazwa, r.nazwa";
			OleDbDataReader dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["id"].ToString();
					elem.SubItems.Add("(brak)");
					// A row is checked when access is "wszystkie" or its id is in the list; e.g.
					// dostep "4,9" checks only rows tagged 4 and 9.
					if( par_dosrej == ",wszystkie," | par_dosrej.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstWprowadzanie.Items.Add(elem);
					if( elem.Checked )
					{
						// The level is either a single word for every row or per-id entries with a
						// suffix: in ",4u,9o," row 4 gets "Tylko własne" and row 9 gets "Tylko
						// obce".
						if( par_uprrej == ",własne," | par_uprrej.IndexOf("," + elem.Tag.ToString() + "u,") >= 0 )
						{
							// The level is written after the row is added, so this text replaces
							// whatever text the row had at that point.
							lstWprowadzanie.Items[lstWprowadzanie.Items.Count-1].SubItems[1].Text = "Tylko własne";
						}
						else if( par_uprrej == ",obce," | par_uprrej.IndexOf("," + elem.Tag.ToString() + "o,") >= 0 )
						{
							lstWprowadzanie.Items[lstWprowadzanie.Items.Count-1].SubItems[1].Text = "Tylko obce";
						}
					}
				}
				dane.Close();
			}
			zapytanie = @"SELECT rej_id, nazwa FROM arc_rejestry WHERE grupa_id = 0  ORDER BY nazwa";
			dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["rej_id"].ToString();
					elem.SubItems.Add("(brak)");
					if( par_dosrej == ",wszystkie," | par_dosrej.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstWprowadzanie.Items.Add(elem);
					if( elem.Checked )
					{
						if( par_uprrej == ",własne," | par_uprrej.IndexOf("," + elem.Tag.ToString() + "u,") >= 0 )
						{
							lstWprowadzanie.Items[lstWprowadzanie.Items.Count-1].SubItems[1].Text = "Tylko własne";
						}
						else if( par_uprrej == ",obce," | par_uprrej.IndexOf("," + elem.Tag.ToString() + "o,") >= 0 )
						{
							lstWprowadzanie.Items[lstWprowadzanie.Items.Count-1].SubItems[1].Text = "Tylko obce";
						}
					}
				}
				dane.Close();
			}

			// The header boxes mirror the whole-list words: "wszystkie" checks the all-registers
			// box, and "własne" or "obce" checks the matching level box.
			if(par_dosrej == ",wszystkie,")
			{
				cbWprowWszystkie.Checked = true;
			}
			if(par_uprrej == ",własne,")
			{
				cbWprowWlasne.Checked = true;
			}
			if (par_uprrej == ",obce,")
			{
				cbWprowObce.Checked = true;
			}
		}
		
		/// <summary>
		/// Builds the full-data register list; only check states matter here, as Zapisz writes no
		/// level for this table.
		/// </summary>
		private void OdczytRejestry(int par_idoso, string par_dosrej, string par_uprrej)
		{
			par_dosrej = "," + par_dosrej + ",";

			string zapytanie = @"SELECT r.rej_id as id, g.nazwa + ' / ' + r.nazwa as nazwa FROM arc_rejestry as r, arc_rejestry_grupy as g 
				WHERE r.grupa_id = g.grupa_id ORDER BY g.nazwa, r.nazwa";
			OleDbDataReader dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["id"].ToString();
					if( par_dosrej == ",wszystkie," | par_dosrej.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstRejestry.Items.Add(elem);
				}
				dane.Close();
			}
			zapytanie = @"SELECT rej_id, nazwa FROM arc_rejestry WHERE grupa_id = 0  ORDER BY nazwa";
			dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["rej_id"].ToString();
					elem.SubItems.Add("(brak)");
					if( par_dosrej == ",wszystkie," | par_dosrej.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstRejestry.Items.Add(elem);
				}
				dane.Close();
			}

			if(par_dosrej == ",wszystkie,")
			{
				cbRejWszystkie.Checked = true;
			}
		}

		/// <summary>
		/// Builds the list of other users whose archives this user may see; the edited user is left
		/// out by the user_id != condition.
		/// </summary>
		private void OdczytUzytkownicy(int par_idoso, string par_dososo, string par_uproso)
		{
			par_dososo = "," + par_dososo + ",";
			par_uproso = "," + par_uproso + ",";

			string zapytanie = @"SELECT o.user_id as id, g.nazwa + ' / ' + o.nazwa as nazwa FROM db_users o, db_users_grupy as g 
				WHERE o.user_id != " + par_idoso.ToString() + @" and o.grupa_id = g.grupa_id ORDER BY g.nazwa, o.nazwa";
			OleDbDataReader dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["id"].ToString();
					elem.SubItems.Add("(brak)");
					if( par_dososo == ",wszystkie," | par_dososo.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstUzytkownicy.Items.Add(elem);
					if( elem.Checked )
					{
						// "nadrzędny" applies to every checked row, and an id followed by n
						// applies to that row only, e.g. ",5n," marks only user 5.
						if( par_uproso == ",nadrzędny," | par_uproso.IndexOf("," + elem.Tag.ToString() + "n,") >= 0 )
						{
							lstUzytkownicy.Items[lstUzytkownicy.Items.Count-1].SubItems[1].Text = "Nadrzędny";
						}
					}
				}
				dane.Close();
			}
			zapytanie = @"SELECT user_id, nazwa FROM db_users WHERE user_id !=" + par_idoso.ToString() + " and grupa_id = 0  ORDER BY nazwa";
			dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["user_id"].ToString();
					elem.SubItems.Add("(brak)");
					if( par_dososo == ",wszystkie," | par_dososo.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstUzytkownicy.Items.Add(elem);
					if( elem.Checked )
					{
						if( par_uproso == ",nadrzędny," | par_uproso.IndexOf("," + elem.Tag.ToString() + "n,") >= 0 )
						{
							lstUzytkownicy.Items[lstUzytkownicy.Items.Count-1].SubItems[1].Text = "Nadrzędny";
						}
					}
				}
				dane.Close();
			}

			if(par_dososo == ",wszystkie,")
			{
				cbUzytWszyscy.Checked = true;
			}
			if(par_uproso == ",nadrzędny,")
			{
				cbUzytNadrzedny.Checked = true;
			}
		}

		/// <summary>
		/// Builds the list of users this user may share with; the level text "Bez akceptacji" comes
		/// from "bezakcept" or from ids suffixed with b.
		/// </summary>
		private void OdczytDo(int par_idoso, string par_dososo, string par_uproso)
		{
			par_dososo = "," + par_dososo + ",";
			par_uproso = "," + par_uproso + ",";

			string zapytanie = @"SELECT o.user_id as id, g.nazwa + ' / ' + o.nazwa as nazwa FROM db_users o, db_users_grupy as g 
				WHERE o.user_id != " + par_idoso.ToString() + @" and o.grupa_id = g.grupa_id ORDER BY g.nazwa, o.nazwa";
			OleDbDataReader dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["id"].ToString();
					elem.SubItems.Add("(brak)");
					if( par_dososo == ",wszystkie," | par_dososo.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstDo.Items.Add(elem);
					if( elem.Checked )
					{
						if( par_uproso == ",bezakcept," | par_uproso.IndexOf("," + elem.Tag.ToString() + "b,") >= 0 )
						{
							lstDo.Items[lstDo.Items.Count-1].SubItems[1].Text = "Bez akceptacji";
						}
					}
				}
				dane.Close();
			}
			zapytanie = @"SELECT user_id, nazwa FROM db_users WHERE user_id !=" + par_idoso.ToString() + " and grupa_id = 0  ORDER BY nazwa";
			dane = FunBaza.ExecuteReader(zapytanie);
			if(dane != null)
			{
				while(dane.Read())
				{
					ListViewItem elem = new ListViewItem( dane["nazwa"].ToString() );
					elem.Tag = dane["user_id"].ToString();
					elem.SubItems.Add("(brak)");
					if( par_dososo == ",wszystkie," | par_dososo.IndexOf("," + elem.Tag.ToString() + ",") >= 0 )
					{
						elem.Checked=true;
					}
					lstDo.Items.Add(elem);
					if( elem.Checked )
					{
						if( par_uproso == ",bezakcept," | par_uproso.IndexOf("," + elem.Tag.ToString() + "b,") >= 0 )
						{
							lstDo.Items[lstDo.Items.Count-1].SubItems[1].Text = "Bez akceptacji";
						}
					}
				}
				dane.Close();
			}

			if(par_dososo == ",wszystkie,")
			{
				cbDoWszyscy.Checked = true;
			}
		}

		/// <summary>
		/// Runs on MouseUp rather than CheckedChanged, so setting the box in code (as the
		/// ItemChecked handlers do) does not check or uncheck every row.
		/// </summary>
		private void cbDosRejestry_MouseUp(object sender, MouseEventArgs e)
		{
			bool zaznaczono = cbWprowWszystkie.Checked;
			
			for(int t=0 ; t < lstWprowadzanie.Items.Count; t++)
			{
				lstWprowadzanie.Items[t].Checked = zaznaczono;
			}
		}

		/// <summary>
		/// Any check change resets the row's level to "Wszystkie" or "(brak)", so a level set
		/// before the change is lost.
		/// </summary>
		private void lstWprowadzanie_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if(e.Item.Checked)
			{
				e.Item.SubItems[1].Text = "Wszystkie";
			}
			else
			{
				e.Item.SubItems[1].Text = "(brak)";
			}

			// With even one row unchecked, the all-registers and own-only boxes no longer hold;
			// e.g. 5 rows with 4 checked clears both.
			if( lstWprowadzanie.Items.Count != lstWprowadzanie.CheckedItems.Count )
			{
				cbWprowWszystkie.Checked = false;
				cbWprowWlasne.Checked = false;
			}

			// The own-only box is disabled while no row is checked, since there is nothing for it
			// to apply to.
			if( lstWprowadzanie.CheckedItems.Count == 0 )
			{
				cbWprowWlasne.Checked = false;
				cbWprowWlasne.Enabled = false;
			}
			else
			{
				cbWprowWlasne.Enabled = true;
			}
		}

		/// <summary>
		/// Applies the box's new state to every checked row, then clears the foreign-only box,
		/// because a row can hold only one of the two levels.
		/// </summary>
		private void cbWprowWlasne_MouseUp(object sender, MouseEventArgs e)
		{
			foreach(ListViewItem elem in lstWprowadzanie.CheckedItems)
			{
				if(cbWprowWlasne.Checked)
				{
					elem.SubItems[1].Text = "Tylko własne";
				}
				else
				{
					elem.SubItems[1].Text = "Wszystkie";
				}
			}
			if(cbWprowWlasne.Checked)
			{
				cbWprowObce.Checked = false;
			}
		}

		/// <summary>
		/// Mirrors the own-only handler: sets every checked row to "Tylko obce" or back to
		/// "Wszystkie", and clears the own-only box.
		/// </summary>
		private void cbWprowObce_MouseUp(object sender, MouseEventArgs e)
		{
			foreach(ListViewItem elem in lstWprowadzanie.CheckedItems)
			{
				if(cbWprowObce.Checked)
				{
					elem.SubItems[1].Text = "Tylko obce";
				}
				else
				{
					elem.SubItems[1].Text = "Wszystkie";
				}
			}
			if(cbWprowObce.Checked)
			{
				cbWprowWlasne.Checked = false;
			}
		}

		/// <summary>
		/// Acts on the one selected row (MultiSelect is off); checking it raises ItemChecked, and
		/// the text is then set to "Wszystkie" here.
		/// </summary>
		private void ToolStripMenuItemEdycja_Click(object sender, EventArgs e)
		{
			lstWprowadzanie.SelectedItems[0].Checked = true;
			lstWprowadzanie.SelectedItems[0].SubItems[1].Text = "Wszystkie";
			cbWprowWlasne.Checked = false;
		}

		private void ToolStripMenuItemBrak_Click(object sender, EventArgs e)
		{
			lstWprowadzanie.SelectedItems[0].Checked = false;
			cbWprowWlasne.Checked = false;
		}

		/// <summary>
		/// The row is checked first because checking raises ItemChecked, which sets its level to
		/// "Wszystkie"; the level is then written over with "Tylko własne".
		/// </summary>
		private void menuWprowWlasne_Click(object sender, EventArgs e)
		{
			if( ! lstWprowadzanie.SelectedItems[0].Checked )
			{
				lstWprowadzanie.SelectedItems[0].Checked = true;
			}
			lstWprowadzanie.SelectedItems[0].SubItems[1].Text = "Tylko własne";
			cbWprowWlasne.Checked = true;
			cbWprowObce.Checked = false;
			// The own-only box stays checked only if every row, checked or not, reads "Tylko
			// własne"; e.g. three rows with one at "(brak)" clear it.
			foreach( ListViewItem elem in lstWprowadzanie.Items )
			{
				if(elem.SubItems[1].Text != "Tylko własne")
				{
					cbWprowWlasne.Checked = false;
				}
			}
		}

		/// <summary>
		/// Same steps as the own-only menu item, but for "Tylko obce" and the foreign-only box.
		/// </summary>
		private void menuWprowObce_Click(object sender, EventArgs e)
		{
			if( ! lstWprowadzanie.SelectedItems[0].Checked )
			{
				lstWprowadzanie.SelectedItems[0].Checked = true;
			}
			lstWprowadzanie.SelectedItems[0].SubItems[1].Text = "Tylko obce";
			cbWprowObce.Checked = true;
			cbWprowWlasne.Checked = false;
			foreach( ListViewItem elem in lstWprowadzanie.Items )
			{
				if(elem.SubItems[1].Text != "Tylko obce")
				{
					cbWprowObce.Checked = false;
				}
			}
		}

		/// <summary>
		/// Like the other "all" boxes, this uses MouseUp so that code which clears the box does not
		/// uncheck every row.
		/// </summary>
		private void cbUzytWszyscy_MouseUp(object sender, MouseEventArgs e)
		{
			bool zaznaczono = cbUzytWszyscy.Checked;
			
			for(int t=0 ; t < lstUzytkownicy.Items.Count; t++)
			{
				lstUzytkownicy.Items[t].Checked = zaznaczono;
			}
		}

		/// <summary>
		/// A newly checked user starts as "Równoprawny"; leaving all rows checked is the only state
		/// in which the all-users and superior boxes survive.
		/// </summary>
		private void lstUzytkownicy_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if(e.Item.Checked)
			{
				e.Item.SubItems[1].Text = "Równoprawny";
			}
			else
			{
				e.Item.SubItems[1].Text = "(brak)";
			}

			if( lstUzytkownicy.Items.Count != lstUzytkownicy.CheckedItems.Count )
			{
				cbUzytWszyscy.Checked = false;
				cbUzytNadrzedny.Checked = false;
			}

			if( lstUzytkownicy.CheckedItems.Count == 0 )
			{
				cbUzytNadrzedny.Checked = false;
				cbUzytNadrzedny.Enabled = false;
			}
			else
			{
				cbUzytNadrzedny.Enabled = true;
			}
		}

		/// <summary>
		/// Switches every checked row between "Nadrzędny" and "Równoprawny" to match the box.
		/// </summary>
		private void cbUzytNadrzedny_MouseUp(object sender, MouseEventArgs e)
		{
			foreach(ListViewItem elem in lstUzytkownicy.CheckedItems)
			{
				if(cbUzytNadrzedny.Checked)
				{
					elem.SubItems[1].Text = "Nadrzędny";
				}
				else
				{
					elem.SubItems[1].Text = "Równoprawny";
				}
			}
		}

		private void StripMenuItemRownoprawny_Click(object sender, EventArgs e)
		{
			lstUzytkownicy.SelectedItems[0].Checked = true;
			lstUzytkownicy.SelectedItems[0].SubItems[1].Text = "Równoprawny";
			cbUzytNadrzedny.Checked = false;
		}

		/// <summary>
		/// Checking the row first raises ItemChecked, which sets "Równoprawny"; the superior level
		/// is written after it so it is not overwritten.
		/// </summary>
		private void StripMenuItemNadrzedny_Click(object sender, EventArgs e)
		{
			if( ! lstUzytkownicy.SelectedItems[0].Checked )
			{
				lstUzytkownicy.SelectedItems[0].Checked = true;
			}
			lstUzytkownicy.SelectedItems[0].SubItems[1].Text = "Nadrzędny";
			cbUzytNadrzedny.Checked = true;
			// The superior box stays checked only when every row reads "Nadrzędny".
			foreach( ListViewItem elem in lstUzytkownicy.Items )
			{
				if( ! (elem.SubItems[1].Text == "Nadrzędny") )
				{
					cbUzytNadrzedny.Checked = false;
				}
			}
		}

		private void StripMenuItemUzytBrak_Click(object sender, EventArgs e)
		{
			lstUzytkownicy.SelectedItems[0].Checked = false;
			cbUzytNadrzedny.Checked = false;
		}

		/// <summary>
		/// The dialog closes only on a successful save; if the edited user is the one logged in,
		/// that user's data is read again after closing.
		/// </summary>
		private void butZapisz_Click(object sender, EventArgs e)
		{
			if(Zapisz(akt_idoso))
			{
				this.DialogResult = DialogResult.OK;
				Close();
				if(akt_idoso == ParBaza.UserID)
				{
					ParBaza.OdczytUser(ParBaza.UserLogin);
				}
			}
			
			// Zapisz may return false after setting the wait cursor, so the cursor is reset here
			// on both paths.
			Cursor.Current = Cursors.Default;
		}

		private void butAnuluj_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void txthaslo_TextChanged(object sender, EventArgs e)
		{
			akt_zmiana_hasla = true;
		}

		private void txthaslo2_TextChanged(object sender, EventArgs e)
		{
			akt_zmiana_hasla = true;
		}

		/// <summary>
		/// Clearing both boxes also raises their TextChanged handlers, so a changed login always
		/// marks the password as changed.
		/// </summary>
		private void txtlogin_TextChanged(object sender, EventArgs e)
		{
			txthaslo.Text = "";
			txthaslo2.Text = "";
		}

		/// <summary>
		/// Validates login and symbol (non-empty and not used by another user) and the password,
		/// then writes the user row, the password and one db_users_dostep row per access table,
		/// returning false at the first failure. Writes already done before a failure are not
		/// undone by this method.
		/// </summary>
		private bool Zapisz(int par_idoso)
		{
			/* sprawdzenie czy login i symbol są podane i czy nie istnieją już w bazie */
			if( txtlogin.Text.Length == 0 )
			{
				MessageBox.Show(this, "Błędny login użytkownika. Wprowadź poprawne dane i spróbuj ponownie.", "Błąd danych użytkownika", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtlogin.Focus();
				return false;
			}
			if( txtsymbol.Text.Length == 0 )
			{
				MessageBox.Show(this, "Użytkownik musi posiadać symbol. Wprowadź poprawne dane i spróbuj ponownie.", "Błąd danych użytkownika", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtsymbol.Focus();
				return false;
			}
			// The user_id != condition excludes the edited user, so keeping their own login does
			// not count as a duplicate.
			string zapytanie = "SELECT * FROM db_users WHERE login = '" + DoSql(txtlogin.Text) + "' And user_id != " + par_idoso.ToString();
			if(FunBaza.Exists( zapytanie ))
			{
				MessageBox.Show(this, "Użytkownik o loginie: " + txtlogin.Text + " istnieje już w bazie danych. Zmień login i spróbuj ponownie.", "Błąd danych użytkownika", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtlogin.Focus();
				return false;
			}
			zapytanie = "SELECT * FROM db_users WHERE symbol = '" + DoSql(txtsymbol.Text) + "' And user_id != " + par_idoso.ToString();
			if(FunBaza.Exists( zapytanie ))
			{
				MessageBox.Show(this, "Użytkownik o symbolu: " + txtsymbol.Text + " istnieje już w bazie danych. Zmień symbol i spróbuj ponownie.", "Błąd danych użytkownika", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtsymbol.Focus();
				return false;
			}

			/* the password is checked before anything is written, as it is coded with the new login */
			if ( akt_zmiana_hasla )
			{
				if( txthaslo.Text != txthaslo2.Text )
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(this, "Błędne hasło. Wprowadź dwukrotnie takie samo hasło.", "Błąd wprowadzania hasła", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txthaslo.Focus();
					return false;
				}
				// An empty password is accepted only when the user answers Yes; No is the default
				// button.
				if( txthaslo.Text.Length == 0)
				{
					Cursor.Current = Cursors.Default;
					if ( MessageBox.Show(this, "Nie wprowadzono hasła użytkownika. Usunięcie hasła da możliwość logowania do programu wszystkim użytkownikom mającym dostęp do programu oraz uniemożliwi identyfikację użytkownika wprowadzającego dane. Chcesz usunąć hasło użytkownika (operacja niezalecana)?", "Usunięcie hasła", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.No)
					{
						txthaslo.Focus();
						return false;
					}
				}
			}

			Cursor.Current = Cursors.WaitCursor;

			/* dane ogólne użytkownika */
			zapytanie = @"UPDATE db_users SET login = '" + DoSql(txtlogin.Text) + "', nazwa = '" + DoSql(txtnazwa.Text) + 
				"', symbol = '" + DoSql(txtsymbol.Text) + "', admin = " + Convert.ToByte(cbadmin.Checked ).ToString() + 
				", blokada = " + Convert.ToByte(cbblokada.Checked ).ToString() + 
				", wirtualny = " + Convert.ToByte(cbwirtualny.Checked ).ToString() + 
				", grupa_id = " + cmbkomorka.SelectedValue.ToString() + ", stanowisko= '" + 
				DoSql(txtstanowisko.Text) + "', user_id_nad = " + SystemFunctions.PodstawNullStr(cmbbspu.SelectedValue, "null" ) + 
				", telefon_wew = '" + DoSql(txttelefon_wew.Text) + "', telefon_kom = '" + DoSql(txttelefon_kom.Text) + 
				"', pokoj_nr = '" + DoSql(txtpokoj_nr.Text) + "', email = '" + DoSql(txtemail.Text) + "', uwagi = '" + DoSql(txtuwagi.Text) + 
				"' WHERE user_id = " + par_idoso.ToString();
			// FunBaza.ExecuteNonQuery reports failure through its return value, which ends the
			// save here.
			if(! FunBaza.ExecuteNonQuery( zapytanie ))
			{
				return false;
			}

			// Only runs when the password or login changed; otherwise the stored encoded password
			// is left untouched.
			if ( akt_zmiana_hasla )
			{
				string zakodowaneHaslo = FunHas.HasloKoduj(txthaslo.Text, txtlogin.Text);
				zapytanie = @"UPDATE db_users SET haslo = '" + DoSql(zakodowaneHaslo) + "' WHERE user_id = " + par_idoso.ToString();
				if(! FunBaza.ExecuteNonQuery( zapytanie ))
				{
					return false;
				}
			}

			// Each list is written as ids joined by commas, with the last comma cut off, e.g.
			// checked rows 3 and 8 give "3,8".
			string dost = "";
			string upr = "";

			/* dostęp do rejestrów */
			// rejestry dostęp
			if( cbRejWszystkie.Checked )
			{
				dost = "wszystkie";
			}
			else
			{
				dost = "";
				upr = "";
				foreach(ListViewItem elem in lstRejestry.Items)
				{
					if( elem.Checked )
					{
						dost = dost + elem.Tag.ToString() + ",";
					}
				}
				if(dost.Length > 0)
				{
					dost = dost.Substring(0 , dost.Length-1 );
				}
			}
			// Each access table is written by checking for an existing row and then issuing UPDATE
			// or INSERT, so each user has at most one row per table from this method.
			zapytanie = "SELECT * FROM db_users_dostep WHERE user_id = " + par_idoso.ToString() + " and tablica = 'arc_rejestry' ";
			if(FunBaza.Exists( zapytanie ))
			{
				zapytanie = "UPDATE db_users_dostep SET dostep = '" + dost + "', uprawnienia = '" + upr + "' WHERE user_id = " + par_idoso.ToString() + " and tablica = 'arc_rejestry' ";
			}
			else
			{
				zapytanie = "INSERT INTO db_users_dostep (user_id, tablica, dostep, uprawnienia) VALUES (" + par_idoso.ToString() + ", 'arc_rejestry','" + dost + "','" + upr + "')";
			}
			if(! FunBaza.ExecuteNonQuery( zapytanie ))
			{
				return false;
			}
			
			
			/* dostęp do wprowadzania */
			// wprowadzanie dostęp
			dost = "";
			// Cleared here so the data-entry row does not reuse the values built for the register
			// row.
			upr = "";
			if( cbWprowWszystkie.Checked )
			{
				dost = "wszystkie";
			}
			else
			{
				dost = "";
				upr = "";
				foreach(ListViewItem elem in lstWprowadzanie.Items)
				{
					if( elem.Checked )
					{
						dost = dost + elem.Tag.ToString() + ",";
						if(elem.SubItems[1].Text == "Tylko własne")
						{
							// Per-row levels are stored as id plus a letter, u for own-only and o
							// for foreign-only, e.g. "3u,8o"; rows at "Wszystkie" add nothing.
							upr = upr + elem.Tag.ToString() + "u,";
						}
						else if(elem.SubItems[1].Text == "Tylko obce")
						{
							upr = upr + elem.Tag.ToString() + "o,";
						}
					}
				}
				if(dost.Length > 0)
				{
					dost = dost.Substring(0 , dost.Length-1 );
				}
				if(upr.Length > 0)
				{
					upr = upr.Substring(0 , upr.Length-1 );
				}
			}
			// A checked level box replaces the per-row list with one word for every row; if both
			// were checked, "obce" would win as it is set last.
			if( cbWprowWlasne.Checked )
			{
				upr = "własne";
			}
			if( cbWprowObce.Checked )
			{
				upr = "obce";
			}
			
			zapytanie = "SELECT * FROM db_users_dostep WHERE user_id = " + par_idoso.ToString() + " and tablica = 'arc_rejestry_wpr' ";
			if(FunBaza.Exists( zapytanie ))
			{
				zapytanie = "UPDATE db_users_dostep SET dostep = '" + dost + "', uprawnienia = '" + upr + "' WHERE user_id = " + par_idoso.ToString() + " and tablica = 'arc_rejestry_wpr' ";
			}
			else
			{
				zapytanie = "INSERT INTO db_users_dostep (user_id, tablica, dostep, uprawnienia) VALUES (" + par_idoso.ToString() + ", 'arc_rejestry_wpr','" + dost + "','" + upr + "')";
			}
			if(! FunBaza.ExecuteNonQuery( zapytanie ))
			{
				return false;
			}
			

			/* dostęp do archiwów użytkowników */
			// użytkownicy dostęp
			if( cbUzytWszyscy.Checked )
			{
				dost = "wszystkie";
			}
			else
			{
				dost = "";
				upr = "";
				foreach(ListViewItem elem in lstUzytkownicy.Items)
				{
					if( elem.Checked )
					{
						dost = dost + elem.Tag.ToString() + ",";
						if(elem.SubItems[1].Text == "Nadrzędny")
						{
							// Superior users are stored as id plus n, e.g. "5n,12n", matching the
							// suffix OdczytUzytkownicy looks for.
							upr = upr + elem.Tag.ToString() + "n,";
						}
					}
				}
				if(dost.Length > 0)
				{
					dost = dost.Substring(0 , dost.Length-1 );
				}
				if(upr.Length > 0)
				{
					upr = upr.Substring(0 , upr.Length-1 );
				}
			}
			if( cbUzytNadrzedny.Checked )
			{
				upr = "nadrzędny";
			}
			
			zapytanie = "SELECT * FROM db_users_dostep WHERE user_id = " + par_idoso.ToString() + " and tablica = 'db_users' ";
			if(FunBaza.Exists( zapytanie ))
			{
				zapytanie = "UPDATE db_users_dostep SET dostep = '" + dost + "', uprawnienia = '" + upr + "' WHERE user_id = " + par_idoso.ToString() + " and tablica = 'db_users' ";
			}
			else
			{
				zapytanie = "INSERT INTO db_users_dostep (user_id, tablica, dostep, uprawnienia) VALUES (" + par_idoso.ToString() + ", 'db_users','" + dost + "','" + upr + "')";
			}
			if(! FunBaza.ExecuteNonQuery( zapytanie ))
			{
				return false;
			}
			
			// The db_users_od row gets the same dostep and uprawnienia values just written for
			// db_users.
			zapytanie = "SELECT * FROM db_users_dostep WHERE user_id = " + par_idoso.ToString() + " and tablica = 'db_users_od' ";
			if(FunBaza.Exists( zapytanie ))
			{
				zapytanie = "UPDATE db_users_dostep SET dostep = '" + dost + "', uprawnienia = '" + upr + "' WHERE user_id = " + par_idoso.ToString() + " and tablica = 'db_users_od' ";
			}
			else
			{
				zapytanie = "INSERT INTO db_users_dostep (user_id, tablica, dostep, uprawnienia) VALUES (" + par_idoso.ToString() + ", 'db_users_od','" + dost + "','" + upr + "')";
			}
			if(! FunBaza.ExecuteNonQuery( zapytanie ))
			{
				return false;
			}
			

			/* do kogo udostępniono dokumenty */
			if( cbDoWszyscy.Checked )
			{
				dost = "wszystkie";
			}
			else
			{
				dost = "";
				upr = "";
				foreach(ListViewItem elem in lstDo.Items)
				{
					if( elem.Checked )
					{
						dost = dost + elem.Tag.ToString() + ",";
						// Shared users marked "Bez akceptacji" are stored with a b suffix,
						// matching the suffix OdczytDo reads.
						if(elem.SubItems[1].Text == "Bez akceptacji")
						{
							upr = upr + elem.Tag.ToString() + "b,";
						}
					}
				}
				if(dost.Length > 0)
				{
					dost = dost.Substring(0 , dost.Length-1 );
				}
				if(upr.Length > 0)
				{
					upr = upr.Substring(0 , upr.Length-1 );
				}
			}
			zapytanie = "SELECT * FROM db_users_dostep WHERE user_id = " + par_idoso.ToString() + " and tablica = 'db_users_do' ";
			if(FunBaza.Exists( zapytanie ))
			{
				zapytanie = "UPDATE db_users_dostep SET dostep = '" + dost + "', uprawnienia = '" + upr + "' WHERE user_id = " + par_idoso.ToString() + " and tablica = 'db_users_do' ";
			}
			else
			{
				zapytanie = "INSERT INTO db_users_dostep (user_id, tablica, dostep, uprawnienia) VALUES (" + par_idoso.ToString() + ", 'db_users_do','" + dost + "','" + upr + "')";
			}
			if(! FunBaza.ExecuteNonQuery( zapytanie ))
			{
				return false;
			}

			Cursor.Current = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Checks or unchecks every sharing row to match the box, using MouseUp for the same reason
		/// as the other "all" boxes.
		/// </summary>
		private void cbDoWszyscy_MouseUp(object sender, MouseEventArgs e)
		{
			bool zaznaczono = cbDoWszyscy.Checked;
			
			for(int t=0 ; t < lstDo.Items.Count; t++)
			{
				lstDo.Items[t].Checked = zaznaczono;
			}
		}

		/// <summary>
		/// A newly checked row shows "Akceptacja", so checking a row again replaces a loaded "Bez
		/// akceptacji" level.
		/// </summary>
		private void lstDo_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if(e.Item.Checked)
			{
				e.Item.SubItems[1].Text = "Akceptacja";
			}
			else
			{
				e.Item.SubItems[1].Text = "(brak)";
			}

			if( lstDo.Items.Count != lstDo.CheckedItems.Count )
			{
				cbDoWszyscy.Checked = false;
			}
		}

		/// <summary>
		/// Checks or unchecks every full-data register row to match the box.
		/// </summary>
		private void cbRejWszystkie_MouseUp(object sender, MouseEventArgs e)
		{
			bool zaznaczono = cbRejWszystkie.Checked;
			
			for(int t=0 ; t < lstRejestry.Items.Count; t++)
			{
				lstRejestry.Items[t].Checked = zaznaczono;
			}
		}

		/// <summary>
		/// Only clears the all-registers box; checking the last unchecked row does not check it
		/// again.
		/// </summary>
		private void lstRejestry_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if( lstRejestry.Items.Count != lstRejestry.CheckedItems.Count )
			{
				cbRejWszystkie.Checked = false;
			}
		}

		/// <summary>
		/// Unchecking the box here raises CheckedChanged again, but with Checked false the
		/// condition fails, so the message is shown only once.
		/// </summary>
		private void cbblokada_CheckedChanged(object sender, EventArgs e)
		{
			if (cbblokada.Checked && cbadmin.Checked)
			{
				MessageBox.Show(this, "Nie możesz zablokować logowania użytkownikowi z uprawnieniami administratora. Zmień typ użytkownika i spróbuj ponownie. W bazie musi isnieć przynajmniej jeden użytkownik z uprawnieniami administratora.", "Błąd blokady", MessageBoxButtons.OK, MessageBoxIcon.Error);
				cbblokada.Checked = false;
			}
		}
	}
}
