////////////////////////////////////////////////////////////////////////////////
//
//  IBMVSNetListBox.cs
//
//  Assumptions:
//         1)   The first entry in the list box will have an index starting at 0
//
//         2)    If this ListBox has an associated object for each item in the list
//               	                   	box it assumes that the key in the sorted list
//                                 and the display name in the list box will be identical.
//
///////////////////////////////////////////////////////////////////////////////
namespace IBM.Data.Tools.db2vcmui.gui
{

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;

/// <summary>
/// Wraps a list box with add, remove, move-up and move-down buttons and keeps a sorted map from
/// each displayed string to a caller-supplied object, so every list edit also rekeys or removes
/// that object. Each edit raises before and after events carrying the object and its index, and the
/// remove-before and duplicate events return a bool that lets a subscriber veto or allow the
/// change. An optional NumericUpDown, once registered, shows the selected item's 1-based position,
/// and typing a new position moves the item there through the same move path. The
/// DontTouchTheEnability and m_ignoreSelectedIndexChangedEvent flags let callers stop the control
/// from enabling or disabling its buttons and from reacting to selection changes.
/// </summary>
public class IBMVSNetListBox : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Move events fire once per single-slot step, so a move of N positions raises each of them N
    /// times.
    /// </summary>
    public event EventHandler OnMoveUpListItemBefore;
    public event EventHandler OnMoveUpListItemAfter;
    public event EventHandler OnMoveDownListItemAfter;
    public event EventHandler OnMoveDownListItemBefore;
    public event EventHandler OnReplaceItemBefore;
    public event EventHandler OnReplaceItemAfter;

    public event EventHandler OnAddClickButton;
    public event EventHandler OnAddListItem;
    /// <summary>
    /// A subscriber returns false to cancel the pending removal.
    /// </summary>
    public delegate bool BoolReturnTypeEvent(object sender, IBMVSNetEventArgs arg);
    public event BoolReturnTypeEvent OnRemoveListItemBefore;
    public event EventHandler OnRemoveListItemAfter;
    public event EventHandler OnRemoveShuffleUp;

    public event EventHandler OnButtonClickMoveUpListItem;
    public event EventHandler OnButtonClickMoveDownListItem;

    public event EventHandler OnSelectedItemChanged;
    public event EventHandler OnNumericUpDownValueChanged;

    /// <summary>
    /// A subscriber returns true to reject a duplicate name and false to let it through.
    /// </summary>
    public delegate bool DuplcateItemEncountered(
	                object sender, string key);
    public event DuplcateItemEncountered OnDuplcateItemEncountered;

	public	System.Windows.Forms.ListBox m_IBMVSListBox;

    /// <summary>
    /// Duplicates are only checked when this is true.
    /// </summary>
    private bool    m_duplicateNotAllowed   = true;
	private bool	m_dontToucnTheEnability = false;

    /// <summary>
    /// Goes false while this control writes the NumericUpDown value itself, so
    /// NumericUpDown_ValueChanged does not treat that write as a user move.
    /// </summary>
    private bool    m_fromDirectContact     = true;

    public  System.Windows.Forms.Button ItemMoveDownButton;
    public  System.Windows.Forms.Button ItemMoveUpButton;
    public  System.Windows.Forms.Button ListBoxItemRemoverButton;
    public  System.Windows.Forms.Button ListBoxItemAdderButton;
    private System.Windows.Forms.Label m_IBMVSListBoxLabel;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Keyed by the displayed string and kept in key order, so its index order is not the list box
    /// order.
    /// </summary>
    private System.Collections.SortedList   m_listBoxObjects;
    private System.Windows.Forms.NumericUpDown m_NumericUpDownControl = null;

    /// <summary>
    /// While true, selection changes raise no OnSelectedItemChanged and do not touch the remove
    /// button.
    /// </summary>
    private bool    m_ignoreSelectedIndexChangedEvent = false;

	public IBMVSNetListBox()
	{
		// This call is required by the designer.
		InitializeComponent();
		db2vutlx._CNLS.SetControlsImeModeProperty(this);

		// Add any initialization after the InitializeComponent() call.
		m_listBoxObjects = new SortedList();
		// Set through the properties so the accessible names follow the button text.
		AddButtonText    = CNLS.loadString("CTL_ADD_BTN_LBL_TEXT");
		RemoveButtonText = CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");

		ItemMoveDownButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
		ItemMoveDownButton.AccessibleName        = ItemMoveDownButton.AccessibleDescription;
		ItemMoveUpButton.AccessibleDescription   = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
		ItemMoveUpButton.AccessibleName          = ItemMoveUpButton.AccessibleDescription;
	}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // Only the designer container is disposed here; the child controls are disposed by the
        // base class through Controls.
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSNetListBox));
		this.m_IBMVSListBox = new System.Windows.Forms.ListBox();
		this.ItemMoveDownButton = new System.Windows.Forms.Button();
		this.ItemMoveUpButton = new System.Windows.Forms.Button();
		this.ListBoxItemRemoverButton = new System.Windows.Forms.Button();
		this.ListBoxItemAdderButton = new System.Windows.Forms.Button();
		this.m_IBMVSListBoxLabel = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// m_IBMVSListBox
		// 
		this.m_IBMVSListBox.AccessibleDescription = resources.GetString("m_IBMVSListBox.AccessibleDescription");
		this.m_IBMVSListBox.AccessibleName = resources.GetString("m_IBMVSListBox.AccessibleName");
		this.m_IBMVSListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_IBMVSListBox.Anchor")));
		this.m_IBMVSListBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_IBMVSListBox.BackgroundImage")));
		this.m_IBMVSListBox.ColumnWidth = ((int)(resources.GetObject("m_IBMVSListBox.ColumnWidth")));
		this.m_IBMVSListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_IBMVSListBox.Dock")));
		this.m_IBMVSListBox.Enabled = ((bool)(resources.GetObject("m_IBMVSListBox.Enabled")));
		this.m_IBMVSListBox.Font = ((System.Drawing.Font)(resources.GetObject("m_IBMVSListBox.Font")));
		this.m_IBMVSListBox.HorizontalExtent = ((int)(resources.GetObject("m_IBMVSListBox.HorizontalExtent")));
		this.m_IBMVSListBox.HorizontalScrollbar = ((bool)(resources.GetObject("m_IBMVSListBox.HorizontalScrollbar")));
		this.m_IBMVSListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_IBMVSListBox.ImeMode")));
		this.m_IBMVSListBox.IntegralHeight = ((bool)(resources.GetObject("m_IBMVSListBox.IntegralHeight")));
		this.m_IBMVSListBox.ItemHeight = ((int)(resources.GetObject("m_IBMVSListBox.ItemHeight")));
		this.m_IBMVSListBox.Location = ((System.Drawing.Point)(resources.GetObject("m_IBMVSListBox.Location")));
		this.m_IBMVSListBox.Name = "m_IBMVSListBox";
		this.m_IBMVSListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_IBMVSListBox.RightToLeft")));
		this.m_IBMVSListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_IBMVSListBox.ScrollAlwaysVisible")));
		this.m_IBMVSListBox.Size = ((System.Drawing.Size)(resources.GetObject("m_IBMVSListBox.Size")));
		this.m_IBMVSListBox.TabIndex = ((int)(resources.GetObject("m_IBMVSListBox.TabIndex")));
		this.m_IBMVSListBox.Visible = ((bool)(resources.GetObject("m_IBMVSListBox.Visible")));
		this.m_IBMVSListBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_IBMVSListBox_KeyUp);
		this.m_IBMVSListBox.SelectedIndexChanged += new System.EventHandler(this.m_IBMVSListBox_SelectedIndexChanged);
		// 
		// ItemMoveDownButton
		// 
		this.ItemMoveDownButton.AccessibleDescription = resources.GetString("ItemMoveDownButton.AccessibleDescription");
		this.ItemMoveDownButton.AccessibleName = resources.GetString("ItemMoveDownButton.AccessibleName");
		this.ItemMoveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ItemMoveDownButton.Anchor")));
		this.ItemMoveDownButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ItemMoveDownButton.BackgroundImage")));
		this.ItemMoveDownButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ItemMoveDownButton.Dock")));
		this.ItemMoveDownButton.Enabled = ((bool)(resources.GetObject("ItemMoveDownButton.Enabled")));
		this.ItemMoveDownButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ItemMoveDownButton.FlatStyle")));
		this.ItemMoveDownButton.Font = ((System.Drawing.Font)(resources.GetObject("ItemMoveDownButton.Font")));
		this.ItemMoveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("ItemMoveDownButton.Image")));
		this.ItemMoveDownButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ItemMoveDownButton.ImageAlign")));
		this.ItemMoveDownButton.ImageIndex = ((int)(resources.GetObject("ItemMoveDownButton.ImageIndex")));
		this.ItemMoveDownButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ItemMoveDownButton.ImeMode")));
		this.ItemMoveDownButton.Location = ((System.Drawing.Point)(resources.GetObject("ItemMoveDownButton.Location")));
		this.ItemMoveDownButton.Name = "ItemMoveDownButton";
		this.ItemMoveDownButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ItemMoveDownButton.RightToLeft")));
		this.ItemMoveDownButton.Size = ((System.Drawing.Size)(resources.GetObject("ItemMoveDownButton.Size")));
		this.ItemMoveDownButton.TabIndex = ((int)(resources.GetObject("ItemMoveDownButton.TabIndex")));
		this.ItemMoveDownButton.Text = resources.GetString("ItemMoveDownButton.Text");
		this.ItemMoveDownButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ItemMoveDownButton.TextAlign")));
		this.ItemMoveDownButton.Visible = ((bool)(resources.GetObject("ItemMoveDownButton.Visible")));
		this.ItemMoveDownButton.Click += new System.EventHandler(this.ItemMoveDownButton_Click);
		this.ItemMoveDownButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_IBMVSListBox_KeyUp);
		// 
		// ItemMoveUpButton
		// 
		this.ItemMoveUpButton.AccessibleDescription = resources.GetString("ItemMoveUpButton.AccessibleDescription");
		this.ItemMoveUpButton.AccessibleName = resources.GetString("ItemMoveUpButton.AccessibleName");
		this.ItemMoveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ItemMoveUpButton.Anchor")));
		this.ItemMoveUpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ItemMoveUpButton.BackgroundImage")));
		this.ItemMoveUpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ItemMoveUpButton.Dock")));
		this.ItemMoveUpButton.Enabled = ((bool)(resources.GetObject("ItemMoveUpButton.Enabled")));
		this.ItemMoveUpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ItemMoveUpButton.FlatStyle")));
		this.ItemMoveUpButton.Font = ((System.Drawing.Font)(resources.GetObject("ItemMoveUpButton.Font")));
		this.ItemMoveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("ItemMoveUpButton.Image")));
		this.ItemMoveUpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ItemMoveUpButton.ImageAlign")));
		this.ItemMoveUpButton.ImageIndex = ((int)(resources.GetObject("ItemMoveUpButton.ImageIndex")));
		this.ItemMoveUpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ItemMoveUpButton.ImeMode")));
		this.ItemMoveUpButton.Location = ((System.Drawing.Point)(resources.GetObject("ItemMoveUpButton.Location")));
		this.ItemMoveUpButton.Name = "ItemMoveUpButton";
		this.ItemMoveUpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ItemMoveUpButton.RightToLeft")));
		this.ItemMoveUpButton.Size = ((System.Drawing.Size)(resources.GetObject("ItemMoveUpButton.Size")));
		this.ItemMoveUpButton.TabIndex = ((int)(resources.GetObject("ItemMoveUpButton.TabIndex")));
		this.ItemMoveUpButton.Text = resources.GetString("ItemMoveUpButton.Text");
		this.ItemMoveUpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ItemMoveUpButton.TextAlign")));
		this.ItemMoveUpButton.Visible = ((bool)(resources.GetObject("ItemMoveUpButton.Visible")));
		this.ItemMoveUpButton.Click += new System.EventHandler(this.ItemMoveUpButton_Click);
		this.ItemMoveUpButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_IBMVSListBox_KeyUp);
		// 
		// ListBoxItemRemoverButton
		// 
		this.ListBoxItemRemoverButton.AccessibleDescription = resources.GetString("ListBoxItemRemoverButton.AccessibleDescription");
		this.ListBoxItemRemoverButton.AccessibleName = resources.GetString("ListBoxItemRemoverButton.AccessibleName");
		this.ListBoxItemRemoverButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListBoxItemRemoverButton.Anchor")));
		this.ListBoxItemRemoverButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListBoxItemRemoverButton.BackgroundImage")));
		this.ListBoxItemRemoverButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListBoxItemRemoverButton.Dock")));
		this.ListBoxItemRemoverButton.Enabled = ((bool)(resources.GetObject("ListBoxItemRemoverButton.Enabled")));
		this.ListBoxItemRemoverButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ListBoxItemRemoverButton.FlatStyle")));
		this.ListBoxItemRemoverButton.Font = ((System.Drawing.Font)(resources.GetObject("ListBoxItemRemoverButton.Font")));
		this.ListBoxItemRemoverButton.Image = ((System.Drawing.Image)(resources.GetObject("ListBoxItemRemoverButton.Image")));
		this.ListBoxItemRemoverButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ListBoxItemRemoverButton.ImageAlign")));
		this.ListBoxItemRemoverButton.ImageIndex = ((int)(resources.GetObject("ListBoxItemRemoverButton.ImageIndex")));
		this.ListBoxItemRemoverButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListBoxItemRemoverButton.ImeMode")));
		this.ListBoxItemRemoverButton.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxItemRemoverButton.Location")));
		this.ListBoxItemRemoverButton.Name = "ListBoxItemRemoverButton";
		this.ListBoxItemRemoverButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListBoxItemRemoverButton.RightToLeft")));
		this.ListBoxItemRemoverButton.Size = ((System.Drawing.Size)(resources.GetObject("ListBoxItemRemoverButton.Size")));
		this.ListBoxItemRemoverButton.TabIndex = ((int)(resources.GetObject("ListBoxItemRemoverButton.TabIndex")));
		this.ListBoxItemRemoverButton.Text = resources.GetString("ListBoxItemRemoverButton.Text");
		this.ListBoxItemRemoverButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ListBoxItemRemoverButton.TextAlign")));
		this.ListBoxItemRemoverButton.Visible = ((bool)(resources.GetObject("ListBoxItemRemoverButton.Visible")));
		this.ListBoxItemRemoverButton.Click += new System.EventHandler(this.ListBoxItemRemoverButton_Click);
		this.ListBoxItemRemoverButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_IBMVSListBox_KeyUp);
		// 
		// ListBoxItemAdderButton
		// 
		this.ListBoxItemAdderButton.AccessibleDescription = resources.GetString("ListBoxItemAdderButton.AccessibleDescription");
		this.ListBoxItemAdderButton.AccessibleName = resources.GetString("ListBoxItemAdderButton.AccessibleName");
		this.ListBoxItemAdderButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListBoxItemAdderButton.Anchor")));
		this.ListBoxItemAdderButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListBoxItemAdderButton.BackgroundImage")));
		this.ListBoxItemAdderButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListBoxItemAdderButton.Dock")));
		this.ListBoxItemAdderButton.Enabled = ((bool)(resources.GetObject("ListBoxItemAdderButton.Enabled")));
		this.ListBoxItemAdderButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ListBoxItemAdderButton.FlatStyle")));
		this.ListBoxItemAdderButton.Font = ((System.Drawing.Font)(resources.GetObject("ListBoxItemAdderButton.Font")));
		this.ListBoxItemAdderButton.Image = ((System.Drawing.Image)(resources.GetObject("ListBoxItemAdderButton.Image")));
		this.ListBoxItemAdderButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ListBoxItemAdderButton.ImageAlign")));
		this.ListBoxItemAdderButton.ImageIndex = ((int)(resources.GetObject("ListBoxItemAdderButton.ImageIndex")));
		this.ListBoxItemAdderButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListBoxItemAdderButton.ImeMode")));
		this.ListBoxItemAdderButton.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxItemAdderButton.Location")));
		this.ListBoxItemAdderButton.Name = "ListBoxItemAdderButton";
		this.ListBoxItemAdderButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListBoxItemAdderButton.RightToLeft")));
		this.ListBoxItemAdderButton.Size = ((System.Drawing.Size)(resources.GetObject("ListBoxItemAdderButton.Size")));
		this.ListBoxItemAdderButton.TabIndex = ((int)(resources.GetObject("ListBoxItemAdderButton.TabIndex")));
		this.ListBoxItemAdderButton.Text = resources.GetString("ListBoxItemAdderButton.Text");
		this.ListBoxItemAdderButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ListBoxItemAdderButton.TextAlign")));
		this.ListBoxItemAdderButton.Visible = ((bool)(resources.GetObject("ListBoxItemAdderButton.Visible")));
		this.ListBoxItemAdderButton.Click += new System.EventHandler(this.ListBoxItemAdderButton_Click);
		this.ListBoxItemAdderButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_IBMVSListBox_KeyUp);
		// 
		// m_IBMVSListBoxLabel
		// 
		this.m_IBMVSListBoxLabel.AccessibleDescription = resources.GetString("m_IBMVSListBoxLabel.AccessibleDescription");
		this.m_IBMVSListBoxLabel.AccessibleName = resources.GetString("m_IBMVSListBoxLabel.AccessibleName");
		this.m_IBMVSListBoxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_IBMVSListBoxLabel.Anchor")));
		this.m_IBMVSListBoxLabel.AutoSize = ((bool)(resources.GetObject("m_IBMVSListBoxLabel.AutoSize")));
		this.m_IBMVSListBoxLabel.BackColor = System.Drawing.SystemColors.Control;
		this.m_IBMVSListBoxLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_IBMVSListBoxLabel.Dock")));
		this.m_IBMVSListBoxLabel.Enabled = ((bool)(resources.GetObject("m_IBMVSListBoxLabel.Enabled")));
		this.m_IBMVSListBoxLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_IBMVSListBoxLabel.Font")));
		this.m_IBMVSListBoxLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_IBMVSListBoxLabel.Image")));
		this.m_IBMVSListBoxLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_IBMVSListBoxLabel.ImageAlign")));
		this.m_IBMVSListBoxLabel.ImageIndex = ((int)(resources.GetObject("m_IBMVSListBoxLabel.ImageIndex")));
		this.m_IBMVSListBoxLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_IBMVSListBoxLabel.ImeMode")));
		this.m_IBMVSListBoxLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_IBMVSListBoxLabel.Location")));
		this.m_IBMVSListBoxLabel.Name = "m_IBMVSListBoxLabel";
		this.m_IBMVSListBoxLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_IBMVSListBoxLabel.RightToLeft")));
		this.m_IBMVSListBoxLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_IBMVSListBoxLabel.Size")));
		this.m_IBMVSListBoxLabel.TabIndex = ((int)(resources.GetObject("m_IBMVSListBoxLabel.TabIndex")));
		this.m_IBMVSListBoxLabel.Text = resources.GetString("m_IBMVSListBoxLabel.Text");
		this.m_IBMVSListBoxLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_IBMVSListBoxLabel.TextAlign")));
		this.m_IBMVSListBoxLabel.Visible = ((bool)(resources.GetObject("m_IBMVSListBoxLabel.Visible")));
		// 
		// IBMVSNetListBox
		// 
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.Controls.Add(this.m_IBMVSListBoxLabel);
		this.Controls.Add(this.m_IBMVSListBox);
		this.Controls.Add(this.ItemMoveDownButton);
		this.Controls.Add(this.ItemMoveUpButton);
		this.Controls.Add(this.ListBoxItemRemoverButton);
		this.Controls.Add(this.ListBoxItemAdderButton);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.Name = "IBMVSNetListBox";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IBMVSNetListBox_KeyUp);
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// When true, none of the button Enabled states are changed by adds, removes or selection
	/// changes.
	/// </summary>
	public bool DontTouchTheEnability
	{
		set
		{
			m_dontToucnTheEnability = value;
		}
		get
		{
			return m_dontToucnTheEnability;
		}
	}

	/// <summary>
	/// The same text becomes the label, the list box accessible name and description, and this
	/// control's accessible name and description.
	/// </summary>
	public string ListBoxLabel
	{
		set
		{
			m_IBMVSListBoxLabel.Text = value;
			m_IBMVSListBox.AccessibleName        = value;
			m_IBMVSListBox.AccessibleDescription = value;
			this.AccessibleDescription = value;
			this.AccessibleName = value;
		}
		get
		{
			return m_IBMVSListBoxLabel.Text;
		}
	}

	/// <summary>
	/// Replacing the map does not change the list box, so the keys must match the displayed
	/// strings.
	/// </summary>
	public SortedList ListBoxItemObjectCollection
	{
		set
		{
			m_listBoxObjects = value;
		}
		get
		{
			return m_listBoxObjects;
		}
	}

	public bool DuplicateNotAllowed
	{
		set
		{
			m_duplicateNotAllowed = value;
		}
		get
		{
			return m_duplicateNotAllowed;
		}
	}

	public void TurnOffTheMostBottomButtons(bool turnOff)
	{
		if (turnOff)
		{
			// Hiding the add and remove buttons makes the list 16 pixels taller (244 against 228).
			m_IBMVSListBox.Height = 244;
			ListBoxItemAdderButton.Visible = false;
			ListBoxItemRemoverButton.Visible = false;
		}
		else
		{
			m_IBMVSListBox.Height = 228;
			ListBoxItemAdderButton.Visible = true;
			ListBoxItemRemoverButton.Visible = true;
		}
	}

	public int SelectedListBoxItemIndex
	{
		get
		{
			return m_IBMVSListBox.SelectedIndex;
		}
		set
		{
			m_IBMVSListBox.SelectedIndex = value;
		}
	}

	public int NumberOfItemsInTheListBox
	{
		get
		{
			return m_IBMVSListBox.Items.Count;
		}
	}

	public string AddButtonText
	{
		get
		{
			return ListBoxItemAdderButton.Text;
		}
		set
		{
			ListBoxItemAdderButton.Text       = value;
			ListBoxItemAdderButton.AccessibleDescription = value;
			ListBoxItemAdderButton.AccessibleName        = value;
		}
	}

	public string RemoveButtonText
	{
		get
		{
			return ListBoxItemRemoverButton.Text;
		}
		set
		{
			ListBoxItemRemoverButton.Text                 = value;
			ListBoxItemRemoverButton.AccessibleName       = value;
			ListBoxItemRemoverButton.AccessibleDescription  = value;
		}
	}

	/// <summary>
	/// Empties both the map and the list; the map may be null here without an error.
	/// </summary>
	public void Clear()
	{
		if (m_listBoxObjects != null)
		{
			m_listBoxObjects.Clear();
		}
		m_IBMVSListBox.Items.Clear();
	}
	/// <summary>
	/// Both handlers stay attached to the control passed in, so registering another control later
	/// does not detach the first.
	/// </summary>
	public void RegisterNumericUpDownControl(NumericUpDown ctrl)
    {
        m_NumericUpDownControl = ctrl;
        m_NumericUpDownControl.TextChanged += new EventHandler(NumericUpDown_TextChanged);
        m_NumericUpDownControl.ValueChanged += new EventHandler(NumericUpDown_ValueChanged);
	}

	private void NumericUpDown_ValueChanged(object sender, EventArgs e)
    {
        // Skips the values written by setTheNumericUpDownValue, which clears this flag during its
        // write.
        if (!m_fromDirectContact)
            return;

        // we have to make sure that we don't do the same
        // thing twice, namely we have to check whether the number
        // has changed from the previous selection.
        takeCareOfTheNumericUpDownWidget();

        // bubble the event up
        if (OnNumericUpDownValueChanged != null)
            OnNumericUpDownValueChanged(this, EventArgs.Empty);
    }

	private void takeCareOfTheNumericUpDownWidget()
    {
        if (m_NumericUpDownControl == null)
            return;

		// The spinner is 1-based: with index 2 selected (shown as 3), typing 5 gives newIndex 4
		// and a move down of 2 steps; a value equal to the current position does nothing.
		Int32 newIndex = Decimal.ToInt32(m_NumericUpDownControl.Value);
        if ((newIndex < m_NumericUpDownControl.Minimum)
            || (newIndex > m_NumericUpDownControl.Maximum)
            || (newIndex == SelectedListBoxItemIndex+1))
            return;

        // decrement by one to make it zero-based.
        --newIndex;

        if (newIndex > SelectedListBoxItemIndex)
            MoveTheListItemDown(newIndex-SelectedListBoxItemIndex);
        else
            MoveTheListItemUp(SelectedListBoxItemIndex-newIndex);
    }

	private void NumericUpDown_TextChanged(object sender, EventArgs e)
    {
        // Pulls a value outside the range back to Maximum on either side.
        if (m_NumericUpDownControl.Value > m_NumericUpDownControl.Maximum)
				m_NumericUpDownControl.Value = m_NumericUpDownControl.Maximum;
        else if (m_NumericUpDownControl.Value < m_NumericUpDownControl.Minimum)
            m_NumericUpDownControl.Value = m_NumericUpDownControl.Maximum;
    }

	public void MoveTheListItemUp(int offset)
    {
        _moveTheItemInTheList(offset, true);
    }

	/// <summary>
	/// Moves the selected item by swapping it with its neighbour one slot at a time. For [A,B,C]
	/// with A selected and a move down of 2, step 1 gives [B,A,C] with Before(B,0) and After(A,1),
	/// step 2 gives [B,C,A] with Before(C,1) and After(A,2), and index 2 ends selected. The offset
	/// must keep the target index inside the list, because no bounds check is done here.
	/// </summary>
	private void _moveTheItemInTheList(int offset, bool MOVE_UP)
    {
        int i, currentItem, itemToSwitch;
        string newValue, oldValue;
        IBMVSNetEventArgs newArg;

        currentItem = m_IBMVSListBox.SelectedIndex;
        oldValue = (string)m_IBMVSListBox.SelectedItem;

        itemToSwitch = currentItem;
        for (i = 0; i < offset; i++)
        {
            if (MOVE_UP)
             --itemToSwitch;
            else
             ++itemToSwitch;

            newValue = (string)m_IBMVSListBox.Items[itemToSwitch];

            // do the "before" event
            m_IBMVSListBox.Items[currentItem] = newValue;
            // The object is looked up when either direction has a handler, but only the handler
            // for the current direction is called.
            if (OnMoveUpListItemBefore != null
				|| OnMoveDownListItemBefore != null)
            {
                object o = GetTheObject(newValue);
                newArg = new IBMVSNetEventArgs(o);
			    newArg.Index = currentItem;
                if (MOVE_UP)
                {
                    if (OnMoveUpListItemBefore != null)
                        OnMoveUpListItemBefore(this, newArg);
                }
                else
                {
                    if (OnMoveDownListItemBefore != null)
                        OnMoveDownListItemBefore(this, newArg);
                }
            }

            // do the "after" event
            m_IBMVSListBox.Items[itemToSwitch] = oldValue;
            if (OnMoveUpListItemAfter != null
				|| OnMoveDownListItemAfter != null)
            {
                object o = GetTheObject(oldValue);
                newArg = new IBMVSNetEventArgs(o);
			    newArg.Index = itemToSwitch;
                if (MOVE_UP)
                {
                    if (OnMoveUpListItemAfter != null)
                        OnMoveUpListItemAfter(this, newArg);
                }
                else
                {
                    if (OnMoveDownListItemAfter != null)
                       OnMoveDownListItemAfter(this, newArg);
                }
            }

            // update the highlight bar
            currentItem = itemToSwitch;
        }

		// Selects the item at its final slot after the loop.
		m_IBMVSListBox.SelectedIndex = itemToSwitch;
    }
	public void MoveTheListItemDown(int offset)
    {
        _moveTheItemInTheList(offset, false);
    }
	/// <summary>
	/// Rejects the name only when checkForDuplicate says so; the new item is then selected by its
	/// text.
	/// </summary>
	public void AddToTheListBox(object o, string displayedLabelId)
    {
        if (checkForDuplicate(displayedLabelId, false))
            return;

        // A duplicate let through (DuplicateNotAllowed false, or the host's handler allowing it)
        // is listed again, and its name now keys the object added last.
        m_listBoxObjects[displayedLabelId] = o;
        m_IBMVSListBox.Items.Add(displayedLabelId);

        // Moving needs at least two items, so the move buttons are enabled only from the second
        // item on.
        if (m_IBMVSListBox.Items.Count > 1)
        {
            if (!DontTouchTheEnability)
			{
			    ItemMoveDownButton.Enabled = true;
                ItemMoveUpButton.Enabled = true;
			}
        }

        if (OnAddListItem != null)
            OnAddListItem(this, EventArgs.Empty);

		if (!DontTouchTheEnability)
			SetTheRemoveEnability(true);

		m_IBMVSListBox.SelectedItem = displayedLabelId;
    }

	protected virtual void SetTheRemoveEnability(bool enable)
	{
        ListBoxItemRemoverButton.Enabled = enable;
	}

	/// <summary>
	/// Renames the selected entry and returns false when nothing is selected or the rename is
	/// refused. A null oldValue means the selected text. With displayOnly true, only the shown text
	/// changes and the map keeps its old key.
	/// </summary>
	public bool ReplaceTheListBoxEntry(string newValue,
		                               string oldValue,
		                               bool displayOnly)
	{
        if(m_IBMVSListBox.SelectedIndex == -1
            || m_IBMVSListBox.Items.Count == 0)
			return false;

		// Keeps the item rewrite from raising OnSelectedItemChanged; the flag is set back to false
		// at the end even if a caller had set IgnoreSelectedIndexChanged to true.
		m_ignoreSelectedIndexChangedEvent = true;
        bool ret = true;

        if (oldValue == null)
            oldValue = (string)m_IBMVSListBox.SelectedItem;
		if(!displayOnly && newValue != null && !newValue.Equals(oldValue))
		{
			// The Contains test refuses an existing name even when DuplicateNotAllowed is false or
			// the duplicate handler allows it, so a rename never overwrites another entry's
			// object.
			if(!checkForDuplicate(newValue, false) && !m_listBoxObjects.Contains(newValue))
			{
				IBMVSNetEventArgs ibmVSNetEventArgs;
				object o = this.GetTheObject(oldValue);
				if(OnReplaceItemBefore != null)
				{
					ibmVSNetEventArgs = new IBMVSNetEventArgs(o);
					ibmVSNetEventArgs.StringData = newValue;
					OnReplaceItemBefore(this, ibmVSNetEventArgs);
				}
				// Rekeys the same object under the new name, between the before and after events.
				m_listBoxObjects.Remove(oldValue);
				m_listBoxObjects.Add(newValue, o);
				if(OnReplaceItemAfter != null)
				{
					ibmVSNetEventArgs = new IBMVSNetEventArgs(o);
					ibmVSNetEventArgs.StringData = newValue;
					OnReplaceItemAfter(this, ibmVSNetEventArgs);
				}
			}
			else
			{
				// A refused rename writes the old text back, so the list is unchanged.
				newValue = oldValue;
                ret = false;
			}
		}
		this._replaceTheListBoxEntry(newValue);
		m_ignoreSelectedIndexChangedEvent = false;
		return ret;
	}

	public bool IgnoreSelectedIndexChanged
    {
        set
        {
            m_ignoreSelectedIndexChangedEvent = value;
        }
        get
        {
            return m_ignoreSelectedIndexChangedEvent;
        }
    }
	private void _replaceTheListBoxEntry(string newValue)
    {
        int index = m_IBMVSListBox.SelectedIndex;
        m_IBMVSListBox.Items[index] = newValue;
    }

	/// <summary>
	/// Returns null both for a missing key and for a key whose stored object is null.
	/// </summary>
	public object GetTheObject(string key)
    {
        int index = m_listBoxObjects.IndexOfKey(key);
        if (index == -1)
            return null;

        return m_listBoxObjects.GetByIndex(index);
    }

	public SortedList ListOfObjects
	{
		get
		{
			return m_listBoxObjects;
		}
	}

	/// <summary>
	/// Adds nothing itself; it only updates the buttons and raises OnAddClickButton, and items are
	/// added through AddToTheListBox.
	/// </summary>
	protected void ListBoxItemAdderButton_Click(object sender, System.EventArgs e)
    {
        if (m_IBMVSListBox.Items.Count < 2)
        {
            if (!DontTouchTheEnability)
			{
				ItemMoveDownButton.Enabled = false;
				ItemMoveUpButton.Enabled = false;
			}
        }

		if (!DontTouchTheEnability)
			SetTheRemoveEnability(true);

        // let the user know
        if (OnAddClickButton != null)
            OnAddClickButton(this, EventArgs.Empty);
    }

	/// <summary>
	/// Removes the selected item from the list and the map, then reselects. Removing index 1 from
	/// [A,B,C,D] leaves [A,C,D] with index 1 selected, and OnRemoveShuffleUp fires for C at 1 and D
	/// at 2, which each moved up one slot.
	/// </summary>
	protected void ListBoxItemRemoverButton_Click(object sender, System.EventArgs e)
    {
        int index = m_IBMVSListBox.SelectedIndex;
        if (index == -1)
            return;
        string key = (string)m_IBMVSListBox.SelectedItem;

        // allow the user a chance to cancel the event
        if (OnRemoveListItemBefore != null)
        {
            object o = GetTheObject(key);
            IBMVSNetEventArgs newArg = new IBMVSNetEventArgs(o);
            newArg.StringData = key;
            // A false return from the subscriber cancels the removal before anything changes.
            if (!OnRemoveListItemBefore(this, newArg))
                return;
        }

        m_IBMVSListBox.Items.RemoveAt(index);
        m_listBoxObjects.Remove(key);

        if (m_IBMVSListBox.Items.Count > index)
        {
            // if we have at least one item left in the list,
            // set the focus on one of those items
            m_IBMVSListBox.SelectedIndex = index;
            for (int i = index; i < m_IBMVSListBox.Items.Count; i++)
            {
                if (OnRemoveShuffleUp != null)
                {
                    key = (string)m_IBMVSListBox.Items[i];
                    object o = GetTheObject(key);
                    IBMVSNetEventArgs newArg = new IBMVSNetEventArgs(o);
                    newArg.StringData = key;
                    newArg.Index = i;
                    OnRemoveShuffleUp(this, newArg);
                }
            }
        }
        else if (m_IBMVSListBox.Items.Count > 0)
            // if there's something in the list box
            m_IBMVSListBox.SelectedIndex = m_IBMVSListBox.Items.Count - 1;
        else
        {
			// With the list empty, the spinner range is reset to 0..0.
			m_IBMVSListBox.SelectedIndex = -1;
            setTheNumericUpDownValue(false);
        }

		if (m_IBMVSListBox.Items.Count == 0)
		{
			if (!DontTouchTheEnability)
				SetTheRemoveEnability(false);
		}
		else if (m_IBMVSListBox.Items.Count < 2)
		{
			if (!DontTouchTheEnability)
			{
				ItemMoveDownButton.Enabled = false;
				ItemMoveUpButton.Enabled = false;
			}
		}

        // let the user know
        if (OnRemoveListItemAfter != null)
        {
            // Passes the item selected after the removal, or null object and key when the list is
            // empty.
            object o;
            if (m_IBMVSListBox.SelectedIndex != -1)
            {
                key = (string)m_IBMVSListBox.SelectedItem;
                o = GetTheObject(key);
            }
            else
            {
                o = null;
                key = null;
            }

            IBMVSNetEventArgs newArg = new IBMVSNetEventArgs(o);
            newArg.StringData = key;
            OnRemoveListItemAfter(this, newArg);
        }
    }

	private void ItemMoveUpButton_Click(object sender, System.EventArgs e)
    {
		int index = m_IBMVSListBox.SelectedIndex;
        // The first item and an empty selection cannot move up.
        if (index == 0 || index == -1)
            return;

        MoveTheListItemUp(1);
        setTheNumericUpDownValue(false);

        // let the user know
        if (OnButtonClickMoveUpListItem != null)
        	OnButtonClickMoveUpListItem(this, EventArgs.Empty);
    }

	/// <summary>
	/// Sets Minimum and Maximum before Value, because NumericUpDown rejects a Value outside its
	/// current range. With 5 items and index 2 selected it sets 1..5 and value 3; an empty list
	/// gives 0..0 and value 0. A selection of -1 with items present leaves the spinner as it is.
	/// </summary>
	private void setTheNumericUpDownValue(bool valueChangedCallback)
    {
        if (m_NumericUpDownControl == null)
            return;

        if (SelectedListBoxItemIndex == -1
            && NumberOfItemsInTheListBox > 0)
            return;

        // With false passed, as in every call here, the flag is false during the write and true
        // again afterwards.
        m_fromDirectContact = valueChangedCallback;
        if (NumberOfItemsInTheListBox == 0)
            m_NumericUpDownControl.Minimum = new Decimal(0);
        else
            m_NumericUpDownControl.Minimum = new Decimal(1);
        m_NumericUpDownControl.Maximum = (Decimal)NumberOfItemsInTheListBox;
        m_NumericUpDownControl.Value = (Decimal)(SelectedListBoxItemIndex + 1);
        m_fromDirectContact = !valueChangedCallback;
    }

	private void ItemMoveDownButton_Click(object sender, System.EventArgs e)
    {
        int index = m_IBMVSListBox.SelectedIndex;
        // The last item and an empty selection cannot move down.
        if (index == -1 || index == (m_IBMVSListBox.Items.Count - 1))
            return;

        MoveTheListItemDown(1);
        setTheNumericUpDownValue(false);

        // let the user know
        if (OnButtonClickMoveDownListItem != null)
        	OnButtonClickMoveDownListItem(this, EventArgs.Empty);
    }

	private void m_IBMVSListBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (m_ignoreSelectedIndexChangedEvent)
            return;

        // The spinner is synced only when OnSelectedItemChanged has a subscriber and an item is
        // selected.
        if (OnSelectedItemChanged != null
            && m_IBMVSListBox.SelectedIndex != -1)
        {
            string key = (string)m_IBMVSListBox.SelectedItem;
            object o = GetTheObject(key);

            IBMVSNetEventArgs newArg = new IBMVSNetEventArgs(o);
            setTheNumericUpDownValue(false);

            OnSelectedItemChanged(this, newArg);
        }
        if (NumberOfItemsInTheListBox > 0)
			if (!DontTouchTheEnability)
				SetTheRemoveEnability(true);
    }

	/// <summary>
	/// Returns true (reject) only when duplicates are disallowed, the name is already a key, and
	/// either the callback is skipped, there is no subscriber, or the subscriber returns true.
	/// </summary>
	private bool checkForDuplicate(string displayedLabelId, bool ignoreCallBack)
    {
        if (m_duplicateNotAllowed
            && m_listBoxObjects.Contains(displayedLabelId)
            && (ignoreCallBack || OnDuplcateItemEncountered == null
                || OnDuplcateItemEncountered(this, displayedLabelId)))
            return true;

        return false;
    }

	/// <summary>
	/// Skips the callback, so this is a plain lookup under the DuplicateNotAllowed rule.
	/// </summary>
	public bool CheckForDuplicate(string key)
    {
        return checkForDuplicate(key, true);
    }


    /// <summary>
    /// Shared by the list box and all four buttons; KeyData must equal Delete exactly, so Delete
    /// pressed with a modifier key does not remove.
    /// </summary>
    protected void m_IBMVSListBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (Keys.Delete.Equals(e.KeyData))
            ListBoxItemRemoverButton_Click(sender, EventArgs.Empty);
    }

	private void IBMVSNetListBox_KeyUp(object sender, KeyEventArgs e)
	{
        if (Keys.Delete.Equals(e.KeyData))
			ListBoxItemRemoverButton_Click(sender, EventArgs.Empty);
	}
}
}
