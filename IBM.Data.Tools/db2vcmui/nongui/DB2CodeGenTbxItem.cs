namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;

	using System.Xml;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// This is a simple toolbox item for DE&amp;D operations from the Preview SQLObjects windows
	/// component. This file is only the basic COM serialization service for this ToolBox 
	/// class. This routine defines as to the input objects and instantiates the CodeGen Manager.
	/// </summary>
	[ToolboxItem(typeof(DB2CodeGenTbxItem))]
	public class CodeGenTbxItem :System.ComponentModel.Component {
		/// <summary> 
		/// Constructor.
		/// </summary>
		/// 
		/// <param name="xml">
		/// This is the XML string that specifies the XML
		/// database/Table/SQL description.
		/// </param>
		///	<param name="cgen">
		///	This is an instance of <a href="DB2CodeGenManager.html">DB2CodeGenManager</a> object that is used to read the pas in XML document, specified by parameter xml.
		/// </param>
		public CodeGenTbxItem(String xml, IBM.Data.Tools.db2vcmui.nongui.DB2CodeGenManager cgen) {
		}

		private void InitializeComponent() {
		}
	}
	[Serializable]
	public class DB2CodeGenTbxItem: System.Drawing.Design.ToolboxItem{
		private System.Xml.XmlDocument m_objDesc;
		private IBM.Data.Tools.db2vcmui.nongui.DB2CodeGenManager m_manager;
		private IBMVSCodeBridge m_vsCodeBridge;

		/// <summary>
		/// ToolboxItem constructor 
		/// </summary>
		/// <param name='xml'>
		/// This is a System.Xml.XmlDocument based XML document that specifies the XML database/Table/SQL description. This routine assumes 
		/// that the top node in the XmlDocument is the DB2_OBJECT node.
		/// </param>
		///	
		///	<param name="cgen">
		///	This is an instance of <a href="DB2CodeGenManager.html">DB2CodeGenManager</a> object that is used to read the pas in XML document, specified by parameter xml.
		/// </param>
		public DB2CodeGenTbxItem(System.Xml.XmlDocument xml,IBM.Data.Tools.db2vcmui.nongui.DB2CodeGenManager cgen,IBMVSCodeBridge vsCodeBridge){
			m_manager = cgen;
			m_vsCodeBridge = vsCodeBridge;
			m_objDesc = xml;
		}

		/// <summary>
		/// This routine is called when the DragAndDrop operation is complted on a <em>DotNet</em> based component.
		/// This routine once called calls routine <a href="DB2CodeGenManager.html#DB2CodeGenerator(System.Xml.XmlDocument)">DB2CodeGenManager.DB2CodeGenerator</a> method with the 
		/// <em>System.Xml.XmlDocument objDoc</em> object (constructed earlier) as its parameter. 
		/// </summary>
		protected override IComponent[] CreateComponentsCore(IDesignerHost host){
			// A subscriber to ObjectDropped can veto the drop. With no subscriber, the drop always
			// proceeds.
			if (m_manager.NotifyClientOfTheDrop()){
				// This uses the bridge captured when the item was built, not the host passed in
				// here.
				m_manager.DB2CodeGenerator(m_vsCodeBridge,m_objDesc);
			}else{
				m_manager.NotifyTheClient(IBM.Data.Tools.db2vcmui.nongui.DB2CodeGenManager.CodeGenStatus.USER_CANCELLED_CODE_GENERATION,null,m_objDesc);
			}
			// Returns no components, so the designer adds nothing itself; any component tray
			// additions happen through the generator's notification events instead.
			return null;
		}

		/// <summary>
		/// <see cref="ToolboxItem.CreateComponents(IDesignerHost)"/>
		/// </summary>
		public new IComponent[] CreateComponents(IDesignerHost host){
			return (base.CreateComponents(host));
		}

		/// <summary>
		/// <see cref="ToolboxItem.Deserialize(SerializationInfo, StreamingContext)"/>.
		/// </summary>
		protected override void Deserialize(SerializationInfo info,StreamingContext context) {
			base.Deserialize(info, context);
		}

		/// <summary>
		/// <see cref="ToolboxItem.Serialize(SerializationInfo,StreamingContext)">
		///  ToolboxItem.Serialize(SerializationInfo,StreamingContext)
		///  </see> for detail.
		/// </summary>
		protected override void Serialize(SerializationInfo info,StreamingContext context) {
			base.Serialize(info, context);
		}
	}
}
