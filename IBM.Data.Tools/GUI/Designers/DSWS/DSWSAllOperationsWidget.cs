/*
 * Builds one panel that stacks four DSWSOperationWidget controls, for select, insert, update and
 * delete, each in CREATE mode with no model or generator yet, anchored to stretch with the panel's
 * width.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace IBM.Data.Tools.GUI.Designers.DSWS
{
	public class DSWSAllOperationsWidget : IBMVSWidgetManager
	{
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Tab order and top-down placement run select (y 3), insert, update, then delete (y 443).
		/// </summary>
		public DSWSOperationWidget selectOperationWidget;
		public DSWSOperationWidget insertOperationWidget;
		public DSWSOperationWidget updateOperationWidget;
		public DSWSOperationWidget deleteOperationWidget;

		public DSWSAllOperationsWidget()
		{
			// This call is required by the Win Form Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing, so the base control always releases its own
			// resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.deleteOperationWidget = new DSWSOperationWidget();
			this.updateOperationWidget = new DSWSOperationWidget();
			this.insertOperationWidget = new DSWSOperationWidget();
			this.selectOperationWidget = new DSWSOperationWidget();
			this.SuspendLayout();
			// 
			// deleteOperationWidget
			// 
			this.deleteOperationWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.deleteOperationWidget.CodeGenerator = null;
			this.deleteOperationWidget.CollapseExpandButton = null;
			this.deleteOperationWidget.DataConnectionXML = null;
			this.deleteOperationWidget.ExpandInitially = false;
			this.deleteOperationWidget.IncludeConnectionXML = true;
			this.deleteOperationWidget.Location = new System.Drawing.Point(3, 443);
			this.deleteOperationWidget.MasterModelDOM = null;
			this.deleteOperationWidget.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.deleteOperationWidget.ModelDOMXpath = null;
			this.deleteOperationWidget.Name = "deleteOperationWidget";
			this.deleteOperationWidget.OriginalMasterModelDOM = null;
			this.deleteOperationWidget.Sectionlize = true;
			this.deleteOperationWidget.Size = new System.Drawing.Size(301, 133);
			this.deleteOperationWidget.TabIndex = 3;
			this.deleteOperationWidget.UIManager = null;
			this.deleteOperationWidget.Value = null;
			this.deleteOperationWidget.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// updateOperationWidget
			// 
			this.updateOperationWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.updateOperationWidget.CodeGenerator = null;
			this.updateOperationWidget.CollapseExpandButton = null;
			this.updateOperationWidget.DataConnectionXML = null;
			this.updateOperationWidget.ExpandInitially = false;
			this.updateOperationWidget.IncludeConnectionXML = true;
			this.updateOperationWidget.Location = new System.Drawing.Point(0, 321);
			this.updateOperationWidget.MasterModelDOM = null;
			this.updateOperationWidget.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.updateOperationWidget.ModelDOMXpath = null;
			this.updateOperationWidget.Name = "updateOperationWidget";
			this.updateOperationWidget.OriginalMasterModelDOM = null;
			this.updateOperationWidget.Sectionlize = true;
			this.updateOperationWidget.Size = new System.Drawing.Size(304, 116);
			this.updateOperationWidget.TabIndex = 2;
			this.updateOperationWidget.UIManager = null;
			this.updateOperationWidget.Value = null;
			this.updateOperationWidget.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// insertOperationWidget
			// 
			this.insertOperationWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.insertOperationWidget.CodeGenerator = null;
			this.insertOperationWidget.CollapseExpandButton = null;
			this.insertOperationWidget.DataConnectionXML = null;
			this.insertOperationWidget.ExpandInitially = false;
			this.insertOperationWidget.IncludeConnectionXML = true;
			this.insertOperationWidget.Location = new System.Drawing.Point(3, 166);
			this.insertOperationWidget.MasterModelDOM = null;
			this.insertOperationWidget.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.insertOperationWidget.ModelDOMXpath = null;
			this.insertOperationWidget.Name = "insertOperationWidget";
			this.insertOperationWidget.OriginalMasterModelDOM = null;
			this.insertOperationWidget.Sectionlize = true;
			this.insertOperationWidget.Size = new System.Drawing.Size(301, 123);
			this.insertOperationWidget.TabIndex = 1;
			this.insertOperationWidget.UIManager = null;
			this.insertOperationWidget.Value = null;
			this.insertOperationWidget.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// selectOperationWidget
			// 
			this.selectOperationWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.selectOperationWidget.CodeGenerator = null;
			this.selectOperationWidget.CollapseExpandButton = null;
			this.selectOperationWidget.DataConnectionXML = null;
			this.selectOperationWidget.ExpandInitially = false;
			this.selectOperationWidget.IncludeConnectionXML = true;
			this.selectOperationWidget.Location = new System.Drawing.Point(3, 3);
			this.selectOperationWidget.MasterModelDOM = null;
			this.selectOperationWidget.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.selectOperationWidget.ModelDOMXpath = null;
			this.selectOperationWidget.Name = "selectOperationWidget";
			this.selectOperationWidget.OriginalMasterModelDOM = null;
			this.selectOperationWidget.Sectionlize = true;
			this.selectOperationWidget.Size = new System.Drawing.Size(301, 132);
			this.selectOperationWidget.TabIndex = 0;
			this.selectOperationWidget.UIManager = null;
			this.selectOperationWidget.Value = null;
			this.selectOperationWidget.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// DSWSAllOperationsWidget
			// 
			this.Controls.Add(this.deleteOperationWidget);
			this.Controls.Add(this.updateOperationWidget);
			this.Controls.Add(this.insertOperationWidget);
			this.Controls.Add(this.selectOperationWidget);
			this.Name = "DSWSAllOperationsWidget";
			this.Size = new System.Drawing.Size(314, 594);
			this.ResumeLayout(false);

		}
		#endregion
	}

}
