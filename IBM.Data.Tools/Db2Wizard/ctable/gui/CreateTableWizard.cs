/*
 * Declares the fields of a partial Windows Forms page derived from ConnectionWizardPage: wizard
 * pages, their input controls, and working state such as sorted column and foreign key
 * collections, a primary key, and the column and key being edited. The constructor builds the
 * controls through InitializeComponent, and Dispose releases the component container when the page
 * is disposed.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
	public partial class CreateTableWizard : ConnectionWizardPage
	{
		private const string UniqueKeySuffix = "_UK";
		private const string PrimaryKeySuffix = "_PK";
		private const string TableTypeName = "TABLE";
		/// <summary>
		/// Holds non-control components created with the page; it is checked for null before being
		/// disposed, since it is never assigned a value in its declaration.
		/// </summary>
		private IContainer components;
		private static int instanceCount;
		/// <summary>
		/// SortedList keeps entries ordered by key and throws on Add of a duplicate key, so each
		/// key in these lists can appear only once.
		/// </summary>
		internal SortedList ColumnsByName;
		internal SortedList ColumnsByIdentity;
		private ColumnDefinition currentColumn;
		internal SortedList ForeignKeysByName;
		public int KeyNumber = 128;
		internal KeyConstraint PrimaryKey;
		private string currentKeyName;
		private Wizard wizard;
		public WizardWelcomePage WelcomePage;
		private Label pageTitleLabel;
		private Label descriptionLabel;
		private Label introLabel;
		internal DB2SchemaConnComboBox SchemaComboBox;
		internal TextBox TableNameTextBox;
		internal TextBox CommentTextBox;
		private Label TableNameLabel;
		internal ComboBox SchemaBox;
		private Label ColumnsLabel;
		private Label DataTypeLabel;
		private Label KeysLabel;
		public WizardPage PrimaryKeyPage;
		private WizardPage ColumnsPage;
		private GroupBox ColumnsGroupBox;
		private Button AddColumnButton;
		internal TextBox ColumnNameTextBox;
		private Label ColumnNameLabel;
		private CheckBox NullableCheckBox;
		private TextBox DefaultValueTextBox;
		private Label DefaultValueLabel;
		private IBMDB2DataTypeWidget DataTypeWidget;
		private IBMVSNetListBox ColumnListBox;
		private RadioButton SingleKeyRadioButton;
		private RadioButton CompositeKeyRadioButton;
		private Label KeyColumnLabel;
		private Button AddButton;
		private Button AddAllButton;
		private ListBox SelectedKeysListBox;
		private Label KeyColumnsCaptionLabel;
		private TextBox LengthTextBox;
		private Button EditColumnButton;
		private Button DeleteColumnButton;
		private Label SizeLabel;
		private WizardPage ForeignKeyPage;
		private ComboBox ReferenceComboBox;
		private Label ReferenceLabel;
		protected Label ReferenceDescriptionLabel;
		private Button AddKeyColumnButton;
		private Button RemoveKeyColumnButton;
		private Button ApplyButton;
		private Button CancelButton;
		private ListBox ReferencedColumnsListBox;
		private Button AddKeyButton;
		private Button ClearAllButton;
		private WizardPage IndexPage;
		private WizardPage ConstraintPage;
		private WizardPage SummaryPage;
		private Button PreviewButton;
		private WizardPage ScriptOptionsPage;
		private IBMVSScriptOptionsWidget ScriptOptionsWidget;
		private IBMVSSummaryPageWidget SummaryWidget;
		private Label SummaryLabel;
		internal IBMVSDb2ForeignKeyWidget ForeignKeyWidget;
		private bool hasUniqueKeys;
		private ColumnOptionsDialog foreignKeys;
		private CheckConstraintsDialog columnSelectionDialog;
		public WizardPage ProjectPage;
		private IBMVSDB2SelectProjWidget DB2ProjectWidget;
		private ListBox ProjectListBox;
		private ListBox TableListBox;
		private Button RefreshButton;
		private ForeignKeyActionsDialog foreignKeyDialog;
		private DB2SQLParserAnalyzer sqlAnalyzer;
		private bool columnsChanged;

		public CreateTableWizard()
		{
			// Must run before any control field is used, since none of the control fields above is
			// assigned at declaration and each stays null until this call.
			InitializeComponent();
		}
		protected override void Dispose(bool A_0)
		{
			// A_0 is true for an explicit Dispose call and false from a finalizer; managed
			// components are released only in the first case, as in a finalizer they may already
			// be gone.
			if (A_0) {
				if (components != null) {
					components.Dispose();
				}
			}
			// Runs whatever A_0 is, so the base form always releases its own resources.
			base.Dispose(A_0);
		}
	}
}
