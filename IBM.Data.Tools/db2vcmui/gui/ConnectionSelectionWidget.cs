/*
 * Lets the user pick a Visual Studio data connection by name from a drop-down list, and offers a
 * button that creates a new connection. The chosen name is kept in m_connectionName under m_lock
 * so that other threads can read or set it through ConnectionName. getValues and setValues copy
 * the name between that field and the combo, and run on the UI thread through Invoke once a handle
 * exists. Handle creation pushes the stored name into the combo, and handle destruction captures
 * the final selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;
using IBM.Data.DB2;
namespace IBM.Data.Tools.db2vcmui.gui
{
  public class ConnectionSelectionWidget : UserControl
  {
    private System.Windows.Forms.Button NewConnButton;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.Label connNameLabel;
    private System.ComponentModel.IContainer components = null;
    private object m_lock = new object();
    private Model master;
    private string m_connectionName;
    public ConnectionSelectionWidget()
    {
      InitializeComponent();
      putUpAllTheLabels();
      master = Model.createMaster();
      populateCombo();
      setValues();

      // When no stored name matched, the first connection is selected, so a fresh widget shows an
      // entry whenever any connections exist.
      if (comboBox1.Items.Count > 0 && comboBox1.SelectedIndex == -1)
      {
        comboBox1.SelectedIndex = 0;
      }

      HandleCreated += ConnectionSelectionWidget_HandleCreated;
      HandleDestroyed += ConnectionSelectionWidget_HandleDestroyed;
    }

    private void ConnectionSelectionWidget_HandleDestroyed(object sender, EventArgs e)
    {
      getValues();
    }

    private void ConnectionSelectionWidget_HandleCreated(object sender, EventArgs e)
    {
      setValues();
    }

    private void putUpAllTheLabels()
    {
      NewConnButton.Text = CNLS.loadString("NMP_DAWIZARD_CONPAGE_NEWCON_BTN_LBL");
      CNLS.loadStringControlText("ConnectionName", this.connNameLabel);
      this.comboBox1.AccessibleName = this.connNameLabel.Text;
    }

    public string ConnectionName
    {
      get
      {
        // Invoke is made outside the lock so that getValues, running on the UI thread, can take
        // m_lock without waiting on this caller.
        if (this.IsHandleCreated)
        {
          this.Invoke(new MethodInvoker(getValues));
        }

        lock (m_lock)
        {
          return m_connectionName;
        }
      }

      set
      {
        lock (m_lock)
        {
          m_connectionName = value;
        }

        if (this.IsHandleCreated)
        {
          this.Invoke(new MethodInvoker(setValues));
        }

      }
    }
    private void NewConnButton_Click(object sender, EventArgs e)
    {
      DataExplorerConnectionManager connectionManager = (DataExplorerConnectionManager)IBMDesFMPkg.Instance.GetService(typeof(DataExplorerConnectionManager));
      DataExplorerConnection newConnection = connectionManager.PromptAndAddConnection();
      // A null result means no connection was added, so the list is left as it was.
      if (null == newConnection)
      {
        return;
      }
      this.populateCombo();
      this.setSelection(newConnection.DisplayName);
    }

    private void setSelection(string selection)
    {
      foreach (object item in comboBox1.Items)
      {
        // Matching ignores case, and setting Text on a DropDownList selects the matching item. A
        // null or unmatched name leaves the combo unchanged.
        if (item.ToString().Equals(selection, StringComparison.InvariantCultureIgnoreCase))
        {
          comboBox1.Text = item.ToString();
        }

      }
    }

    internal void populateCombo()
    {
      this.comboBox1.Items.Clear();
      // The list is cleared first, so a missing model or an empty name list leaves the combo with
      // no items.
      if (master == null) return;
      List<string> connectionNames = master.GetAllVSConnectionNames();
      if (connectionNames == null || connectionNames.Count == 0) return;
      foreach (string connName in connectionNames)
      {
        this.comboBox1.Items.Add(connName);
      }
    }

    private void getValues()
    {
      lock (m_lock)
      {
        m_connectionName = this.comboBox1.Text;
      }
    }

    private void setValues()
    {
      lock (m_lock)
      {
        this.setSelection(m_connectionName);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionSelectionWidget));
      this.NewConnButton = new System.Windows.Forms.Button();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.connNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // NewConnButton
      // 
      resources.ApplyResources(this.NewConnButton, "NewConnButton");
      this.NewConnButton.Name = "NewConnButton";
      this.NewConnButton.Click += new System.EventHandler(this.NewConnButton_Click);
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.FormattingEnabled = true;
      resources.ApplyResources(this.comboBox1, "comboBox1");
      this.comboBox1.Name = "comboBox1";
      // 
      // connNameLabel
      // 
      resources.ApplyResources(this.connNameLabel, "connNameLabel");
      this.connNameLabel.Name = "connNameLabel";
      // 
      // ConnectionSelectionWidget
      // 
      this.Controls.Add(this.connNameLabel);
      this.Controls.Add(this.comboBox1);
      this.Controls.Add(this.NewConnButton);
      this.Name = "ConnectionSelectionWidget";
      resources.ApplyResources(this, "$this");
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
