/*
 * A dialog that lists every planet whose owner's alliance tag matches the typed tag, and hands
 * back the coordinates of the row the user double-clicks. The caller passes in the galaxy base
 * through BasePointer before showing the form. Search fills the list from that base and runs from
 * the button or from Enter in the tag box. A double-click turns the row's coordinate text back
 * into a Coordinates object, stores it for ClickedCords and closes the form with OK. ClickedCords
 * is set only by that double-click, so after Cancel it holds nothing new.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalaxyMaster
{
  /// <summary>
  /// Summary description for SearchForm.
  /// </summary>
  public class SearchForm : System.Windows.Forms.Form
  {
	private System.Windows.Forms.TextBox textBox_TAG;
	private System.Windows.Forms.Button button_search;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button ButtonCancel;
	private System.Windows.Forms.Button ButtonClear;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ListView listView_results;
	private System.Windows.Forms.ColumnHeader Column1;
	private System.Windows.Forms.ColumnHeader Column2;
	private System.Windows.Forms.ColumnHeader Column3;
	private System.Windows.Forms.ColumnHeader Column4;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// The galaxy base that Search scans; it is set only through BasePointer and must be set before
	/// the first search.
	/// </summary>
	private GalaxyBaseKernel.GalaxyBase base_ptr;
	/// <summary>
	/// Search resets this to null, so it is non-null only after a double-click on the current
	/// results.
	/// </summary>
	private GalaxyBaseKernel.Coordinates clicked_cords;

	public SearchForm()
	{
	  //
	  // Required for Windows Form Designer support
	  //
	  InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
	  if(disposing)
	  {
		if (components != null) 
		{
		  components.Dispose();
		}
	  }
	  base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
	  this.textBox_TAG = new System.Windows.Forms.TextBox();
	  this.button_search = new System.Windows.Forms.Button();
	  this.label1 = new System.Windows.Forms.Label();
	  this.ButtonCancel = new System.Windows.Forms.Button();
	  this.ButtonClear = new System.Windows.Forms.Button();
	  this.label2 = new System.Windows.Forms.Label();
	  this.listView_results = new System.Windows.Forms.ListView();
	  this.Column1 = new System.Windows.Forms.ColumnHeader();
	  this.Column2 = new System.Windows.Forms.ColumnHeader();
	  this.Column3 = new System.Windows.Forms.ColumnHeader();
	  this.Column4 = new System.Windows.Forms.ColumnHeader();
	  this.SuspendLayout();
	  // 
	  // textBox_TAG
	  // 
	  this.textBox_TAG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	  this.textBox_TAG.Location = new System.Drawing.Point(24, 40);
	  this.textBox_TAG.Name = "textBox_TAG";
	  this.textBox_TAG.TabIndex = 0;
	  this.textBox_TAG.Text = "";
	  this.textBox_TAG.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TagField_KeyDown);
	  
	  // 
	  // button_search
	  // 
	  this.button_search.Location = new System.Drawing.Point(144, 40);
	  this.button_search.Name = "button_search";
	  this.button_search.TabIndex = 1;
	  this.button_search.Text = "Szukaj!";
	  this.button_search.Click += new System.EventHandler(this.button_search_Click);
	  // 
	  // label1
	  // 
	  this.label1.Location = new System.Drawing.Point(24, 16);
	  this.label1.Name = "label1";
	  this.label1.Size = new System.Drawing.Size(100, 16);
	  this.label1.TabIndex = 3;
	  this.label1.Text = "Tag sojuszu:";
	  // 
	  // ButtonCancel
	  // 
	  this.ButtonCancel.Location = new System.Drawing.Point(400, 16);
	  this.ButtonCancel.Name = "ButtonCancel";
	  this.ButtonCancel.TabIndex = 4;
	  this.ButtonCancel.Text = "Anuluj";
	  this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
	  // 
	  // ButtonClear
	  // 
	  this.ButtonClear.Location = new System.Drawing.Point(400, 56);
	  this.ButtonClear.Name = "ButtonClear";
	  this.ButtonClear.TabIndex = 5;
	  this.ButtonClear.Text = "Wyczyść";
	  this.ButtonClear.Click += new System.EventHandler(this.ButtonClear_Click);
	  // 
	  // label2
	  // 
	  this.label2.ForeColor = System.Drawing.Color.Red;
	  this.label2.Location = new System.Drawing.Point(128, 80);
	  this.label2.Name = "label2";
	  this.label2.Size = new System.Drawing.Size(216, 16);
	  this.label2.TabIndex = 6;
	  this.label2.Text = "Wyszukiwarka nie jest jeszcze doskonała!";
	  // 
	  // listView_results
	  // 
	  this.listView_results.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	  this.listView_results.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				  this.Column1,
																				  this.Column2,
																				  this.Column3,
																				  this.Column4});
	  this.listView_results.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
	  this.listView_results.FullRowSelect = true;
	  this.listView_results.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
	  this.listView_results.Location = new System.Drawing.Point(16, 96);
	  this.listView_results.MultiSelect = false;
	  this.listView_results.Name = "listView_results";
	  this.listView_results.Size = new System.Drawing.Size(464, 320);
	  this.listView_results.TabIndex = 7;
	  this.listView_results.View = System.Windows.Forms.View.Details;
	  this.listView_results.DoubleClick += new System.EventHandler(this.List_DoubleClick);
	  // 
	  // Column1
	  // 
	  this.Column1.Text = "Położenie";
	  this.Column1.Width = 67;
	  // 
	  // Column2
	  // 
	  this.Column2.Text = "Nazwa";
	  this.Column2.Width = 130;
	  // 
	  // Column3
	  // 
	  this.Column3.Text = "Sojusz";
	  this.Column3.Width = 95;
	  // 
	  // Column4
	  // 
	  this.Column4.Text = "Gracz";
	  this.Column4.Width = 172;
	  // 
	  // SearchForm
	  // 
	  this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
	  this.ClientSize = new System.Drawing.Size(498, 431);
	  this.Controls.Add(this.listView_results);
	  this.Controls.Add(this.label2);
	  this.Controls.Add(this.ButtonClear);
	  this.Controls.Add(this.ButtonCancel);
	  this.Controls.Add(this.label1);
	  this.Controls.Add(this.button_search);
	  this.Controls.Add(this.textBox_TAG);
	  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
	  this.MaximizeBox = false;
	  this.MinimizeBox = false;
	  this.Name = "SearchForm";
	  this.Text = "SearchForm";
	  this.ResumeLayout(false);
	}
	#endregion

	/// <summary>
	/// Walks 9 galaxies, 499 systems and 15 places and calls GetPlanet for each. It adds a row for
	/// every owned planet whose alliance tag equals the typed tag, ignoring case, so "alfa" matches
	/// "ALFA".
	/// </summary>
	public void Search()
	{
	  clicked_cords = null;
	  listView_results.Items.Clear();
	  string tag = textBox_TAG.Text;
	  for(int i = 1; i <= 9; i++)
		for(int j = 1; j <= 499; j++)
		  for(int k = 1; k <= 15; k++)
		  {
			// The null checks run first and && short-circuits, so empty places and unowned planets
			// are skipped before Owner is read.
			if((base_ptr.GetPlanet(i,j,k)!=null) && base_ptr.GetPlanet(i,j,k).Owner!=null && (base_ptr.GetPlanet(i,j,k).Owner.PlayerAlly.ToLower()==tag.ToLower()))
			{  
			  string [] item_props = new string[4];
			  // List_DoubleClick parses this text back by splitting at two colons, so the two must
			  // keep the same form.
			  item_props[0] = base_ptr.GetPlanet(i,j,k).Cords.ToString();
			  item_props[1] = base_ptr.GetPlanet(i,j,k).PlanetName;
			  item_props[2] = base_ptr.GetPlanet(i,j,k).Owner.PlayerAlly;
			  item_props[3] = base_ptr.GetPlanet(i,j,k).Owner.PlayerName;
			  ListViewItem lvi = new ListViewItem(item_props);
			  listView_results.Items.Add(lvi);
			}

		  }
	  }
	private void button_search_Click(object sender, System.EventArgs e)
	{
	  Search();
	}

	private void List_DoubleClick(object sender, System.EventArgs e)
	{
	  // MultiSelect is off, so at most one row is selected; column 0 holds the coordinates.
	  string cords = listView_results.SelectedItems[0].SubItems[0].Text;

	  string txt = "";
	  // All three starting values are overwritten by the loops below.
	  GalaxyBaseKernel.Coordinates c = new GalaxyBaseKernel.Coordinates(1,1,1);
	  int i=0;
	  do
	  {
		// Collects characters up to the first colon; for "1:2:5" it sets Galaxy 1 and leaves i on
		// the '2'.
		if(cords[i]!=':')
		  txt += cords[i];
		else
		{
		  c.Galaxy = Convert.ToInt16(txt);
		  i++;
		  txt = "";
		  break;
		}
		i++;
	  } while(true);
	  do
	  {
		if(cords[i]!=':')
		  txt += cords[i];
		else
		{
		  c.System = Convert.ToInt16(txt);
		  i++;
		  txt = "";
		  break;
		}
		i++;
	  } while(true);
	  // The last part has no trailing colon, so it runs to the end of the string; "5" becomes
	  // Place 5.
	  do
	  {
		if(cords.Length!=i)
		  txt += cords[i];
		else
		{
		  c.Place = Convert.ToInt16(txt);
		  i++;
		  txt = "";
		  break;
		}
		i++;
	  } while(true);

	  
	  clicked_cords = c;
	  // OK tells the caller of ShowDialog that ClickedCords holds a choice.
	  this.DialogResult = DialogResult.OK;
	  this.Close();
	  

	  
	}

	public GalaxyBaseKernel.GalaxyBase BasePointer
	{
	  set
	  {
		base_ptr = value;
	  }
	}

	private void ButtonCancel_Click(object sender, System.EventArgs e)
	{
	  this.DialogResult = DialogResult.Cancel;
	  this.Close();
	}

	private void ButtonClear_Click(object sender, System.EventArgs e)
	{
	  // Clears only the list; ClickedCords and the tag box keep their values.
	  listView_results.Items.Clear();
	}

	private void TagField_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
	  // Enter runs the same search as the button.
	  if(e.KeyCode == Keys.Enter)
	  {
		this.Search();
	  }

	}
	public GalaxyBaseKernel.Coordinates ClickedCords
	{
	  get
	  {
		return clicked_cords;
	  }
	}
	
  }
}
