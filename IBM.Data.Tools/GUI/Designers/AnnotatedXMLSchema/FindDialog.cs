using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// The find dialog of a searchable control (ISearchable): its form (findForm) asks for the
	/// text, each Find Next raises Search, and the control reports through SearchMode how the
	/// series of searches went: a match found, the series back at its first match (finished) or
	/// no match at all (failed).
	/// </summary>
	public class FindDialog
	{
		public enum SearchModes
		{
			NewSearch,
			SearchFound,
			SearchFinished,
			SearchFailed
		}

		public FindForm findForm;
		public event SearchEventHandler Search;
		private SearchModes m_searchMode = SearchModes.NewSearch;

		public FindDialog()
		{
			findForm = new FindForm(this);
		}

		public SearchModes SearchMode
		{
			get { return m_searchMode; }
			set { m_searchMode = value; }
		}

		/// <summary>
		/// Shows the form with the text to find; newSearch starts a new series of searches.
		/// </summary>
		public void Show(string findWhat, bool matchCase, bool newSearch)
		{
			findForm.searchHistoryComboBox.Text = findWhat;
			findForm.chkMatchCase.Checked = matchCase;
			if (newSearch)
				m_searchMode = SearchModes.NewSearch;
			findForm.Show();
		}

		internal void OnSearch(SearchEventArgs e)
		{
			if (Search != null)
				Search(this, e);
		}
	}

	/// <summary>
	/// The find dialog's form: the text (with the texts searched before), match case, Find Next
	/// and Close.
	/// </summary>
	public class FindForm : Form
	{
		private FindDialog m_owner;
		private Label lblFindWhat;
		public ComboBox searchHistoryComboBox;
		public CheckBox chkMatchCase;
		private Button searchButton;
		private Button closeButton;

		public FindForm(FindDialog owner)
		{
			m_owner = owner;
			this.lblFindWhat = new Label();
			this.searchHistoryComboBox = new ComboBox();
			this.chkMatchCase = new CheckBox();
			this.searchButton = new Button();
			this.closeButton = new Button();
			this.SuspendLayout();
			this.lblFindWhat.AutoSize = true;
			this.lblFindWhat.Location = new System.Drawing.Point(8, 12);
			this.lblFindWhat.Text = "Find what:";
			this.searchHistoryComboBox.Location = new System.Drawing.Point(80, 9);
			this.searchHistoryComboBox.Size = new System.Drawing.Size(200, 21);
			this.searchHistoryComboBox.TabIndex = 0;
			this.chkMatchCase.AutoSize = true;
			this.chkMatchCase.Location = new System.Drawing.Point(80, 38);
			this.chkMatchCase.Text = "Match case";
			this.chkMatchCase.TabIndex = 1;
			this.searchButton.Location = new System.Drawing.Point(290, 8);
			this.searchButton.Size = new System.Drawing.Size(80, 23);
			this.searchButton.Text = "Find Next";
			this.searchButton.TabIndex = 2;
			this.searchButton.Click += new EventHandler(this.searchButton_Click);
			this.closeButton.Location = new System.Drawing.Point(290, 36);
			this.closeButton.Size = new System.Drawing.Size(80, 23);
			this.closeButton.Text = "Close";
			this.closeButton.TabIndex = 3;
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.AcceptButton = this.searchButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(380, 70);
			this.Controls.AddRange(new Control[] { this.lblFindWhat, this.searchHistoryComboBox, this.chkMatchCase, this.searchButton, this.closeButton });
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.Text = CNLS.loadString("EDIT_SEARCH").Replace("&", "");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Finds the next match of the text; a new text starts a new series.
		/// </summary>
		public void searchButton_Click(object sender, EventArgs e)
		{
			string text = this.searchHistoryComboBox.Text;
			if (text.Length == 0)
				return;
			if (!this.searchHistoryComboBox.Items.Contains(text))
			{
				this.searchHistoryComboBox.Items.Insert(0, text);
				m_owner.SearchMode = FindDialog.SearchModes.NewSearch;
			}
			m_owner.OnSearch(new SearchEventArgs(text, this.chkMatchCase.Checked));
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Closing only hides the form, so the history stays for the next search.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
