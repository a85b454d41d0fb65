/*
 * A modal dialog that shows a missing connection name in a label and asks the user to choose a
 * connection through an embedded ConnectionSelectionWidget. Callers on any thread set
 * MissingConnection and ConnectionName and read ConnectionName back. These values live in fields
 * guarded by m_lock, and setValues and getValues copy them to and from the controls on the UI
 * thread via Invoke once the handle exists. Handle creation applies values set beforehand, and
 * handle destruction captures the final ones, so ConnectionName still answers after the dialog
 * closes. OK and Cancel close the dialog, and Help opens help on a separate thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.VSCache;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.gui
{
  public class DebuggerConnectionSelectionForm : System.Windows.Forms.Form
  {
    private object m_lock = new Object();
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private IBM.Data.Tools.db2vcmui.gui.ConnectionSelectionWidget connectionSelectionWidget1;
    private System.Windows.Forms.Label missingConnectionDescription;
    private System.Windows.Forms.Label missingConnection;
    private System.Windows.Forms.Label instructions;
    private System.Windows.Forms.Button buttonHelp;
    private string m_missingConnection;
    private string m_connectionName;

    public DebuggerConnectionSelectionForm()
    {
      InitializeComponent();
      putUpAllTheLabels();

      _CNLS.SetControlsImeModeProperty(this);

      HelpRequested += DebuggerConnectionSelectionForm_HelpRequested;
      UserSettingsUtil.setFontForDialog(this);

      HandleCreated += DebuggerConnectionSelectionForm_HandleCreated;
      HandleDestroyed += DebuggerConnectionSelectionForm_HandleDestroyed;
    }

    private void DebuggerConnectionSelectionForm_HandleDestroyed(object sender, EventArgs e)
    {
      getValues();
    }

    private void DebuggerConnectionSelectionForm_HandleCreated(object sender, EventArgs e)
    {
      setValues();
    }

    public string MissingConnection
    {
      set 
      {
        lock (m_lock)
        {
          m_missingConnection = value;
        }

        // Before the handle exists, the value is only stored; the HandleCreated handler later
        // writes it into the label.
        if (this.IsHandleCreated)
        {
          this.Invoke(new MethodInvoker(setValues));
        }
      }
    }

    public string ConnectionName
    {
      get
      {
        // ret is always overwritten inside the lock, so without a handle and without a prior set
        // the result is the field's default, null.
        string ret = "";

        if (this.IsHandleCreated)
        {
          this.Invoke(new MethodInvoker(getValues));
        }

        lock (m_lock)
        {
          ret = this.m_connectionName;
        }

        return ret;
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

      #region Methods

      /// <summary>
      /// Sets up the dialog chrome (no minimize, maximize or control box, and hidden from the
      /// taskbar), and reapplies the localized labels, IME mode and dialog font.
      /// </summary>
      private void internalInitialization(DB2Connection conn)
    {

      _CNLS.SetControlsImeModeProperty(this);

      putUpAllTheLabels();

      this.MinimizeBox=false;
      this.MaximizeBox=false;
      this.ShowInTaskbar=false;
      this.ControlBox=false;

      UserSettingsUtil.setFontForDialog(this);
    }  

    #endregion

      private void putUpAllTheLabels()
      { 
        // CNLS Changes
        this.Text = CNLS.loadString("UNIFIEDDEBUGGER_MISSING_CONNECTION_CAPTION");
        // Each button's accessible name and description reuse its visible localized caption.
        buttonOK.Text=CNLS.loadString("BTN_OK_TEXT");
        buttonCancel.Text=CNLS.loadString("BTN_CANCEL_TEXT");
        buttonHelp.Text=CNLS.loadString("BTN_HELP_TEXT");
        buttonOK.AccessibleName = CNLS.loadString("BTN_OK_TEXT");
        buttonOK.AccessibleDescription = CNLS.loadString("BTN_OK_TEXT");
        buttonCancel.AccessibleName = CNLS.loadString("BTN_CANCEL_TEXT");
        buttonCancel.AccessibleDescription = CNLS.loadString("BTN_CANCEL_TEXT");
        buttonHelp.AccessibleName = CNLS.loadString("BTN_HELP_TEXT");
        buttonHelp.AccessibleDescription = CNLS.loadString("BTN_HELP_TEXT");

        CNLS.loadStringControlText("UNIFIEDDEBUGGER_MISSING_CONNECTION_DESCRIPTION", this.missingConnectionDescription);
        CNLS.loadStringControlText("UNIFIEDDEBUGGER_MISSING_CONNECTION_INSTRUCTIONS", this.instructions);
      }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebuggerConnectionSelectionForm));
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.connectionSelectionWidget1 = new IBM.Data.Tools.db2vcmui.gui.ConnectionSelectionWidget();
      this.missingConnectionDescription = new System.Windows.Forms.Label();
      this.missingConnection = new System.Windows.Forms.Label();
      this.instructions = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonHelp
      // 
      resources.ApplyResources(this.buttonHelp, "buttonHelp");
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // connectionSelectionWidget1
      // 
      this.connectionSelectionWidget1.ConnectionName = "user1@SAMPLE [DB2/NT 09.01.0000]";
      resources.ApplyResources(this.connectionSelectionWidget1, "connectionSelectionWidget1");
      this.connectionSelectionWidget1.Name = "connectionSelectionWidget1";
      // 
      // missingConnectionDescription
      // 
      resources.ApplyResources(this.missingConnectionDescription, "missingConnectionDescription");
      this.missingConnectionDescription.Name = "missingConnectionDescription";
      // 
      // missingConnection
      // 
      resources.ApplyResources(this.missingConnection, "missingConnection");
      this.missingConnection.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.missingConnection.Name = "missingConnection";
      // 
      // instructions
      // 
      resources.ApplyResources(this.instructions, "instructions");
      this.instructions.Name = "instructions";
      // 
      // DebuggerConnectionSelectionForm
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.instructions);
      this.Controls.Add(this.missingConnection);
      this.Controls.Add(this.missingConnectionDescription);
      this.Controls.Add(this.connectionSelectionWidget1);
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.HelpButton = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DebuggerConnectionSelectionForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Tag = "";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private void OKButton_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void CancelButton_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // buttonOK carries DialogResult OK and buttonCancel carries Cancel, so a caller using
      // ShowDialog can tell which button closed the dialog.
      this.Close();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void buttonHelp_Click(object sender, System.EventArgs e)
    {
      ShowHelp();
    }

    private void DebuggerConnectionSelectionForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
      ShowHelp();
    }

    private static void ShowHelp()
    {
      // Each request starts a new thread, so the dialog's UI thread is not blocked while help is
      // displayed.
      new System.Threading.Thread (new System.Threading.ThreadStart(ShowHelpThread)).Start();
    }

    private static void ShowHelpThread()
    {
      IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.missconndefn");
    }

    /******************************************************************************
     * This api was included to avoid accessing the GUI Elements directly from the 
     * execution thread. Any gui elements should be accessed only from the GUI thread.
     ******************************************************************************/
    private void getValues()
    {
      lock (m_lock)
      {
        // This runs on the UI thread, so the widget's own Invoke executes directly. The widget
        // locks its own object, so holding this form's m_lock meanwhile never takes the same lock
        // twice.
        m_connectionName = this.connectionSelectionWidget1.ConnectionName;
        m_missingConnection = this.missingConnection.Text;
      }
    }

    /******************************************************************************
     * This api was included to avoid accessing the GUI Elements directly from the 
     * execution thread. Any gui elements should be accessed only from the GUI thread.
     ******************************************************************************/
    private void setValues()
    {
      lock (m_lock)
      {
        // Assigning the widget's ConnectionName stores the name and, if the widget has a handle,
        // selects the matching combo entry. An unknown name leaves the widget's selection as it
        // was.
        this.connectionSelectionWidget1.ConnectionName = m_connectionName;
        this.missingConnection.Text=m_missingConnection;
      }
    }
  }
}
