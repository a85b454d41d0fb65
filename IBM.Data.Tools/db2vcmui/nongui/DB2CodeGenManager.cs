namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Xml;
	using EnvDTE;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using IBM.Data.Tools.db2vcmui.eventargs;

	/// <summary> 
	/// This is the main User Object that is used to generate code from a XML description.
	/// The assumption to use this tool is to have a Microsoft Visual Studio.NET toll available 
    /// in the environment.
	/// </summary>
    /// <deprecated>Depends on IBM Explorer</deprecated>
	[Obsolete("Depends on IBM Explorer")]
	public class DB2CodeGenManager {
        /// <summary>
        /// <em>CodeGenStatus</em> enum specifies the status of the 
        /// CodeGeneration process. These are the values that are retrurned by the
        /// code generation process.
        /// </summary>
        public enum CodeGenStatus
        {
            /// <summary>
            /// Indicates that CodeGeneration Successfully completed.
            /// </summary>
            SUCCESS,
            /// <summary>
            /// Indicates that CodeGeneration process failed because the interface
            /// with the Visual Studio IDE could not be created.
            /// </summary>
            VS_INTERFACE_FAILED,
            /// <summary>
            /// Indicates that CodeGeneration process failed at processing the XML description
            /// due to an invalid XML Node passed to the code generation routine.
            /// </summary>
            NO_XML_OBJ_DESCRIPTOR,
            /// <summary>
            /// Indicates that CodeGeneration Routine failed due to some pre-reuisite not being met.
            /// </summary>
            GENERAL_FAILURE,
            /// <summary>
            /// Indicates that CodeGeneration process failed due to the passed in XMLNode not having a required <em>OBJECT_CLASS</em> XML element 
            /// associated with in the XML node description
            /// </summary>
            NO_XML_OBJ_CLASS_SPECIFIED,
            /// <summary>
            /// Indicates that CodeGeneration process failed due to the <em>ToolboxItem</em>
            /// associated with the generated CodeSnippet not being able to be serialized for the Drag 
            /// and Drop functionality. 
            /// </summary>
            TOOLBOX_ITEM_SERIALIZATION_FAILED,
            /// <summary>
            /// Indicates that customer cancelled the code generation process by 
            /// cancelling a UI element during the code gneration process.
            /// </summary>
            USER_CANCELLED_CODE_GENERATION,
            /// <summary>
            /// Indicates that during code generation process an Internal <em>Column</em> Element KeySequence 
            /// attribute was not specified or does not have a valid value.
            /// </summary>
            INTERNAL_COL_KEYSEQ_ELEMENT_HAS_NO_VALUE,
            /// <summary>
            /// Indicates that during code generation process an Internal <em>Column</em> element
            /// had a duplicate KeySequence value. This generally indicates an error in the code.
            /// </summary>
            INTERNAL_DUP_COL_KEYSEQ_VALUE,
            /// <summary>
            /// Indicates that during code generation process an Internal Error indicating 
            /// Table Name was not set for the Insert/Update/Delete code generation process.
            /// </summary>
            INTERNAL_NO_TABLE_NAME,
            /// <summary>
            /// Indicates that during Insert/Update code generation process there were no 
            /// columns to generate the code for since all columns are of Identity type. This value indicates 
            /// that customer may need to provide the identity columns for identity column code 
            /// generation.
            /// </summary>
            ALL_COLUMNS_ARE_OF_TYPE_IDENTITY,
            /// <summary>
            /// Indicates that during Insert/Update code generation process there were no
            /// Table columns retrieved to generate the Insert/Update/Delete statement.
            /// </summary>
            TABLE_HAS_NO_COLUMNS
        }
        /// <summary>
        /// The <em>CodeGenManagerEvent</em> Type is the event handler that is invoked 
        /// when the Add To ComponentTray event is raised by the CodeGenerationManager while generating code.
        /// </summary>
		public delegate void CodeGenManagerEvent(object sender,IBMVSNetEventArgs arg);
        /// <summary>
        /// <em>CodeGenNonUIEventHandler</em> type is the event handler that raised by 
        /// <em>CodeGenManager</em> object to notify the client that a non-Recoverable
        ///  XML code generation parameter is missing. 
        /// </summary>
        public delegate XmlNode CodeGenNonUIEventHandler(object sender, IBMVSNetEventArgs arg);
        /// <summary>
        /// The <em>CodeEidotrInsert</em> type is the event handler that is raised by 
        /// <em>CodeGenManager</em> object when the client needs to be notified of the 
        /// EditorForm ready for code insertion. 
        /// </summary>
        public delegate bool EditorFormCodeInsertUIEventHandler(object sender, object[] args);
        public event EditorFormCodeInsertUIEventHandler OnDB2EditorFromDrop;
        /// <summary>
        /// <em>ConnectionMissing</em> event is raised by the CodeGenManager to notify 
        /// the object that has instantiated the code gen manager that a XML container doesn't have the connection
        /// information necessary to make the data connection. 
        /// The client is expected to pass the Xml container with the connection 
        /// information to complete the code generation process. The event once raised suspends the instance 
        /// of the code generation process until this information is completed.
        /// </summary>
        public event CodeGenNonUIEventHandler OnConnectionMissing;
        /// <summary>
        /// The <em>CodeGenNotificationDoneHandler</em> event is raised by the CodeGenManager
        /// when the code generation process is completed. The object instantiating the code
        /// Generation Process is expected to wire up this event to learn about the status of the code gen process
        /// and the generated code.
        /// </summary>
		public event CodeGenManagerEvent CodeGenNotificationDoneEvent;
        /// <summary>
        /// The <em>CodeGenDoneHandler</em> event is raised by the CodeGenManager
        /// when a CodeStatement is processed and the control is about to Add it to the
        /// Dialog component Tray.
        /// </summary>
		public event CodeGenManagerEvent CodeGenDoneHandler;
        /// <summary>
        /// The <em>ObjectDropped</em> event is raised by the code gen manager when 
        /// the user has drop the dragged and dropped object(DotNet Artifact) onto a valid target (i.e. onto a DotNet win form)
        /// see: <see cref="DB2CodeGenManager.DB2CodeGenerator(System.Xml.XmlDocument)">DB2CodeGenerator(XMLDocument)</see> for more details on how
        /// the code gen manager component is instantiated.
        /// </summary>
        public event CodeGenUIEventHandler ObjectDropped;
        /// <summary>
        /// <em>CodeGenUIEventHandler</em> event is raised by the code gen manager when 
        /// a user interface event in the code gen routines has been hit. 
        /// </summary>
        public delegate bool CodeGenUIEventHandler(object sender, System.EventArgs arg);
        
		//Constants 
        /// <summary>
        /// Name of the CodeGenInitializeComponent routine that is used
        /// for code generation purposes where the code is inserted into a routine 
        /// and a call to the routine is placed at the desired location.
        /// </summary>
		public static string IBM_INITIALIZE_COMPONENT_ROUTINE_NAME = "IBMInitializeComponent";
		protected static string IBM_DATA_DB2_DLL_FILE_NAME = "IBM.Data.DB2";
		protected static string IBM_DATA_DB2_SQLLIB_LOCATION = "%DB2PATH%";
        /// <summary>
        /// The object wrapper string which contains the XML skeleton
        /// for use by the CodeGenManager.
        /// </summary>
		public static string DB2_OBJECT_WRAPPER = "<DB2_OBJECTS></DB2_OBJECTS>";
        /// <summary>
        /// The CODE_GEN_ROOT is a effective portion that is generated
        /// in the resulting XML document.
        /// </summary>
		public static string DB2_CODE_GEN_ROOT = "DB2_CODE_GEN";
        /// <summary>
        /// The <em> DB2_TEXT_FRAGMENT </em> is an XML tag used to 
        /// indicate the text fragment being passed by the CodeGenManager
        /// in the Code Gen callback event routine. The name of the 
        /// attribute is defined by a constant
        /// </summary>
        public const string DB2_TEXT_FRAGMENT = "DB2_TEXT_FRAGMENT";
        //end Constants

		private EnvDTE._DTE m_DTEObject ;
		private System.Collections.SortedList m_DataAdapterlist,m_connectionGenList;
		private System.Windows.Forms.Control m_objContainer;
		private bool m_doInsertCode,m_doInsertVariableCode,m_codeWriteOut;
		private string m_insertionRoutineName,m_generatedCode;
		private bool m_liveObjectCreation,m_createObjectOnly;
		private System.ComponentModel.IComponent m_IComponentObject;
		private System.Xml.XmlDocument m_objDoc;
		private object[] m_db2EditorFormInsertArgs;
		private bool m_editorFormDoInsertInProgress;
		private bool m_editorFormStatus = true;
        
        /// <summary>
        /// <em>DB2CodeGenManager</em> constructor that accepts a JIT debugger based 
        /// Application Object.
        /// see: <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/vsintro7/html/viuisystemobject.asp">Debugger Object Model</a> for more
        /// information on the DebuggerObject
        /// see: <see cref="DB2CodeGenManager.GetTheVSCodeGenBridgeInstance">DB2CodeGenManager.GetTheVSCodeGenBridgeInstance</see> 
        /// for information on a equivalent routine in IBMDB2CodeGenBridge to retrieve the 
        /// ApplicationObject for the Microsoft Visual Studio.NET like IDEs i.e. Visual Studio.NET IDE.
        /// </summary>
		public DB2CodeGenManager(EnvDTE._DTE dteObject) {
			setUpTheManager(dteObject,null);
		}
       
        /// <summary>
        /// For Win Forms based preview drop objects this routine retrieves the 
        /// CodeGenerationManager object for Win Form Based Preview Drag and Drop 
        /// implementation.
        /// see: <a href="IBMDb2ObjCodeGenManager.html">DB2ObjCodeGenManager</a> for
        /// information on how the corresponding component in Web Based Preview 
        /// Drag and Drop operation works.
        /// see: <see cref="DB2CodeGenManager.DB2CodeGenerator">DB2CodeGenerator</see> for more information on how object drag and drop feature works.
        /// </summary>
        public static IBMVSCodeBridge GetTheVSCodeGenBridgeInstance() {
            // The constructor never returns null, so this always returns the bridge for the
            // current DTE instance; the null branch below is never reached.
            DB2CodeGenManager cGen = new DB2CodeGenManager((EnvDTE._DTE)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst);
            if (cGen != null)
                return IBMVSCodeBridge.GetInstance(cGen.ApplicationObject);
            return null;
        }

        /// <summary>
        /// This property specifies if the editor form is valid to insert code.
        /// </summary>
        public bool CreateObjectOnly{
            get{
                return m_createObjectOnly;
            }
            set{
                m_createObjectOnly = value;
            }
        }
        /// <summary>
        /// This property specifies <em>IComponent</em> object for the objects created
        /// during the code generation call.
        /// see:<a href="http://msdn.microsoft.com/Library/VS/2002/fr/DesigningComponents/comnent_6gkp.asp">IComponent Interface</a> for more
        /// information about the <em>IComponent</em> objects in Microsoft Visual Studio.NET.
        /// </summary>
        public System.ComponentModel.IComponent IComoponentObject{
            get{
                return m_IComponentObject;
            }
            set{
                m_IComponentObject = value;
            }
        }
        /// <summary>
        /// <em>DB2CodeGenManager</em> constructor which takes the ApplicationObject and 
        /// a Win form <em>Control</em> which specifies where the user is currently doing a drag and drop.
        /// see:<see cref="DB2CodeGenManager.GetTheVSCodeGenBridgeInstance">GetTheVSCodeGenBridgeInstance</see> for
        /// retrievel of the ApplicationObject for dragging and droping onto a Visual Studio.NET
        /// component.
        /// </summary>
		public DB2CodeGenManager(EnvDTE._DTE dteObject,System.Windows.Forms.Control objContainer) {
			setUpTheManager(dteObject,objContainer);
		}
		
		/// <summary>
		/// Both constructors funnel through here so the caches start empty and LiveObjectCreation
		/// starts true, which in turn clears the write-out and insertion flags.
		/// </summary>
		private void setUpTheManager(EnvDTE._DTE dteObject,System.Windows.Forms.Control objContainer) {
			m_DTEObject = dteObject ;
			m_DataAdapterlist = new System.Collections.SortedList();
            m_connectionGenList = new System.Collections.SortedList();
            m_objContainer = objContainer;
			LiveObjectCreation = true;
		}

        /// <summary>
        /// The ApplicaiotnObject specifies the underlying <em>_DTE</em> object associated
        /// with this code generation object.
        /// see: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/vsintro7/html/viuisystemobject.asp for a
        /// comprehensive explanation of <em>ApplicationObject</em> in .NET literature.
        /// </summary>
		public EnvDTE._DTE ApplicationObject{
			get {
				return m_DTEObject;
			}
		}
		
        /// <summary>
        /// <em>LiveObjectCreation</em> property specifies 
        /// if the code generator should actually instantiate the objects defined 
        /// by the passed in XML description or should just passback the 
        /// generated code without instantiating the actual objects. The default value
        /// is true, indicating CodeGenerator object does live instantiation of the 
        /// objects defined in the passed in XML description.
        /// </summary>
		public bool LiveObjectCreation{
			get{
				return m_liveObjectCreation;
			}
			set{
				m_liveObjectCreation = value;
				// Live creation turns off code write-out and both insertion flags and clears the
				// routine name. Setting CodeWriteOut or DoInsertTheCode must therefore come after
				// LiveObjectCreation is set to false, or it is undone.
				if (value){
					m_codeWriteOut = false;
					m_doInsertCode = false;
					m_doInsertVariableCode = false;
					InsertionRoutineName = null;
				}
			}	
		}

		/// <summary>
		/// Every call pushes the current InsertionRoutineName onto the bridge and asks it to add
		/// the IBM.Data.DB2 project reference, so each generation run repeats that reference
		/// request.
		/// </summary>
		private IBMVSCodeBridge createTheInterfaceWithVSIDE(){
			IBMVSCodeBridge vsCodeBridge = IBMVSCodeBridge.GetInstance(m_DTEObject);
			if (vsCodeBridge == null)
				return null;
			vsCodeBridge.InsertionRoutineName = InsertionRoutineName;
			HandleProjectSpecificSettings(vsCodeBridge);
			return vsCodeBridge;
		}

		/// <summary>
		/// Connection generators are cached per key. A cached one regenerates code, and the code is
		/// only returned when ReGenerateCode reports a change; otherwise code stays null and the
		/// caller adds nothing for the connection.
		/// </summary>
		private IBMDB2CodeGenConnection getTheConnectionCodeGen(String connKey,System.Xml.XmlNode objDesc,IBMVSCodeBridge vsCodeBridge,out String code){
			code = null;
			if (connKey != null && m_connectionGenList.Contains(connKey)){
				IBMDB2CodeGenConnection connGen =  (IBMDB2CodeGenConnection)m_connectionGenList[connKey];
				connGen.CodeWriteOut = CodeWriteOut;
				notifyTheCodeGenEngineOfAnypropertyChange(vsCodeBridge,connGen);
				if (connGen.ReGenerateCode(vsCodeBridge,objDesc)){
					code = connGen.GeneratedCode;
				}
				return connGen;
			}
			return createABranNewConnectionGenObject(connKey,vsCodeBridge,objDesc,out code);
		}

		/// <summary>
		/// A null key means there is no bridge context; the generator is then created and run but
		/// not cached, so the next call builds a fresh one.
		/// </summary>
		private IBMDB2CodeGenConnection createABranNewConnectionGenObject(string connKey,IBMVSCodeBridge vsCodeBridge,System.Xml.XmlNode objDesc,out string code){
			code = null;
			IBMDB2CodeGenConnection connGen = new IBMDB2CodeGenConnection();
			connGen.Manager = this;
			connGen.CodeGenCompTrayAddNotificationEvent += new IBMDB2CodeGenCore.CodeGenStatusReportEvent(OnCompTrayAdd);
            connGen.CodeGenStatusNotificationEvent += new IBMDB2CodeGenCore.CodeGenStatusReportEvent(codeGenStatusReporter);
			notifyTheCodeGenEngineOfAnypropertyChange(vsCodeBridge,connGen);
			connGen.DoGenerateCode(vsCodeBridge,objDesc);	
			code = connGen.GeneratedCode;
			// SortedList.Add throws on a duplicate key. The Contains check in
			// getTheConnectionCodeGen is what keeps this from happening.
			if (connKey != null){
				m_connectionGenList.Add(connKey,connGen);
			}
			return connGen;
		}

        /// <summary>
        /// <em>CodeWriteOut</em> property specifies 
        /// if the code generator should generate the code that is inserted into the objects associated with
        /// <em>IBMVSCodeBridge</em> provided by the <em>IBM.Data.Tools.db2vcmui</em> implementation.
		/// see: <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> for
		/// more information about the IBMVSCodeBridge object.
        /// </summary>
		public bool CodeWriteOut {
			get {
				return m_codeWriteOut;
			}
			set {
				m_codeWriteOut = value;
			}
		}
        /// <summary>
        /// <em>DoInsertTheCode</em> property specifies
        /// if the CodeGenerator is going to insert the generated code into the 
        /// corresponding objects specified via the <em>IBMVSCodeBridge</em> object.
        /// This property also assumes that the user has set the <em>CodeWriteOut</em> 
        /// property to true, since it attempts to insert the generated code into the Visual Studio
        /// .NET code environment. 
        /// </summary>
		public bool DoInsertTheCode {
			get {
				return m_doInsertCode;
			}
			set {
				m_doInsertCode = value;
				// Turning code insertion on also turns on variable declaration insertion; turning
				// it off leaves the declaration flag as it was.
				if (value){
					DoInsertTheVariableDeclCode = true;
				}
			}
		}
        /// <summary>
        /// <em>DoInsertTheVarableDeclCode</em> property specifies
        /// if the CodeGenerator is going to insert the generated code into the 
        /// corresponding objects specified via the <em>IBMVSCodeBridge</em> object.
        /// </summary>
		public bool DoInsertTheVariableDeclCode {
			get {
				return m_doInsertVariableCode;
			}
			set {
				m_doInsertVariableCode = value;
			}
		}
        /// <summary>
        /// This property specifies the name of the routine in which the insertion code is inserted into the NET environment.
        /// This routine name is also used in the basic CodeGen routine to insert a call to this routine. The call is inserted into
        /// the ClassConstructor routine.
        /// </summary>
		public string InsertionRoutineName {
			get {
				return m_insertionRoutineName;
			}
			set {
				// With insertion on, a null name falls back to IBMInitializeComponent. If
				// DoInsertTheCode is set after the name, a null name already stored stays null.
				if (value == null && DoInsertTheCode){
					value = IBM_INITIALIZE_COMPONENT_ROUTINE_NAME;
				}
				m_insertionRoutineName = value;
			}
		}
        /// <summary>
        /// This routine notifies the client of the generated code and the status of the 
        /// of the code generation process.
        /// </summary>
		public System.Enum NotifyTheClient(System.Enum status,string code,System.Object objDocNode){
			return NotifyTheClient(status,code,objDocNode,null);
		}

        /// <summary>
        /// This routine notifies the client of the generated code and the status of the 
        /// of the code generation process.
        /// </summary>
		public System.Enum NotifyTheClient(System.Enum status,string code,System.Object objDocNode,System.Object genStmnts){
			// The code is stored before the listener check, so GeneratedCodeString reflects the
			// last notification even when nobody is subscribed.
			m_generatedCode = code;
			if (CodeGenNotificationDoneEvent == null)
				return status;
			IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs arg = new IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs(status);
			// Listeners read EventDataArguments as a three-slot array: [0] generated code, [1] the
			// document or node it came from, [2] the bridge statement collections (or null).
			arg.EventDataArguments = new System.Object[3];
			arg.EventDataArguments[0]= code;
			arg.EventDataArguments[1] = objDocNode;
			arg.EventDataArguments[2] = genStmnts;
			CodeGenNotificationDoneEvent(this,arg);
			return status;
		}

		/// <summary>
		/// Generator errors are shown in a message box before being forwarded. The sender is passed
		/// through unchanged, so listeners see the generator, not the manager, as sender.
		/// </summary>
		private void codeGenStatusReporter(object sender,IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs e){
			// This expects EventDataObject to hold the status enum and slot 0 of
			// EventDataArguments to hold a message string; a null message is replaced by a
			// localized general error that names the status.
			System.Enum status = (System.Enum)e.EventDataObject;
			String msg = (string)e.EventDataArguments[0];
			if (msg == null) {
				msg = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CODEGEN_GENERAL_ERROR",new String[]{status.ToString()});
			}
			MessageBox.Show(msg,IBM.Data.Tools.Utilities.Common.CNLS.loadString("CODEGEN_ERROR_TITLE"));
			if (CodeGenNotificationDoneEvent != null)
				CodeGenNotificationDoneEvent(sender,e);
		}
		private void OnCompTrayAdd(object sender,IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs e){
			if (CodeGenDoneHandler != null)
				CodeGenDoneHandler(this,e);
		}

        /// <summary>
        /// This routine generates code based on the passed in XMLNode object and the class 
        /// name associated with the desired object. 
        /// This routine generates the code and inserts it into the 
        /// corresponding Fundamental classes supported by the underlying 
        /// <em>IBM.Data.Tools.db2vcmui.IBMVSCodeBridge</em> object and adds the object into the
        /// DotNet environment. See IBMVSCodeBridge for complete details 
        /// regarding the Insertion end of code generation.
		/// see: <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> for
		/// more information about the IBMVSCodeBridge object.
        /// </summary>
		public System.Object DoGenerateCode(System.Xml.XmlNode objDesc,System.String className){
			// Wraps the single node and class name into one-element arrays so the array overload
			// does the wrapping into DB2_OBJECTS.
			System.Xml.XmlNode[] objDescArr =  {objDesc};
			System.String[] classNameArr = {className};
			return DoGenerateCode(objDescArr,classNameArr);
		}
        /// <summary>
        /// This routine generates code based on the passed in XMLNode array object and the class 
        /// name associated with the desired object. 
        /// <br><img src="IBMDB2CodeGenHelp\routine_sequence.gif"></img></br>
        /// This routine generates the code and inserts it into the 
        /// corresponding Fundamental classes supported by the underlying 
        /// <em>IBM.Data.Tools.db2vcmui.IBMVSCodeBridge</em> object and adds the object into the
        /// DotNet environment. See IBMVSCodeBridge for complete details 
        /// regarding the Insertion end of code generation.
		/// see: <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> for
		/// more information about the IBMVSCodeBridge object.
        /// </summary>
		public System.Object DoGenerateCode(System.Xml.XmlNode[] objDesc,System.String[] className){
			// className must have at least as many entries as objDesc, paired by position. A
			// shorter array throws IndexOutOfRangeException, and extra names are ignored.
			int i = 0;
			XmlDocument xmlNode = new XmlDocument();
			xmlNode.LoadXml(DB2_OBJECT_WRAPPER);
			System.Xml.XmlNode objects = xmlNode.SelectSingleNode("/DB2_OBJECTS");
			foreach(XmlNode iNode in objDesc){
				XmlNode someNode = xmlNode.CreateNode(System.Xml.XmlNodeType.Element,"DB2_OBJECT","");
				XmlNode objClass = xmlNode.CreateNode(System.Xml.XmlNodeType.Element,"OBJECT_CLASS","");
				objClass.InnerText = className[i++];
				someNode.AppendChild(objClass);
				// ImportNode with deep=true copies each description into the new document; the
				// caller's nodes are not moved or changed.
				XmlNode xn = xmlNode.ImportNode(iNode,true);
				someNode.AppendChild(xn);
				objects.AppendChild(someNode);
			}
			return DoGenerateCode(xmlNode);
		}
		
        /// <summary>
        /// This code is used in conjuncation with the 
        /// <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// IDE interface to check if the DB2Editor is available to insert the code into.
        /// </summary>
		public bool IsDB2EditorFormAvailable(){
			return IBMVSCodeBridge.IsDB2EditorOpen(m_DTEObject);
		}
        /// <summary>
        /// This code is used in conjuncation with the 
        /// <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// IDE interface to check if the DB2Editor is currently active to insert the code into.
        /// </summary>
		public bool IsDB2EditorCurrentlyActive(){
			return IBMVSCodeBridge.IsDB2EditorCurrentlyActive(m_DTEObject);
		}
		/// <summary>
		/// Fires the editor drop event only once per pending insert. The flag is cleared on every
		/// line change, so later edits do not fire it again.
		/// </summary>
		private void textDoc_LineChanged(EnvDTE.TextPoint StartPoint,EnvDTE.TextPoint EndPoint,int Hint){
			if(m_editorFormDoInsertInProgress&& OnDB2EditorFromDrop!=null){
				OnDB2EditorFromDrop(this,m_db2EditorFormInsertArgs);
			}
			m_editorFormDoInsertInProgress = false;
		}

        /// <summary>
        /// This code is used in conjuncation with the 
        /// <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// IDE interface to insert the Code into the DB2Editor based on the XML passed in.
        /// </summary>
		public bool DoInsertIntoDB2EditorNoDragDrop(XmlDocument objDoc){
			// A null document counts as success, but a document without a root DB2_TEXT_FRAGMENT
			// element counts as failure.
			if (objDoc == null)
				return true;
			XmlNode node = objDoc.SelectSingleNode("/"+DB2_TEXT_FRAGMENT);
			if (node == null)
				return false;
			string insertionText = node.InnerText;
			return IBMVSCodeBridge.DoInsertCodeIntoDB2EditorForm(m_DTEObject,insertionText);
		}
        /// <summary>
        /// This code is used in conjuncation with the 
        /// <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// IDE interface to check if the WebService is available(VisualStudio.NET component open) 
        /// to insert the text fragment into the VS environment.
        /// </summary>
        public bool IsWebServiceEditorAvailable(){
            return IBMVSCodeBridge.IsWebServiceEditorOpen(m_DTEObject);
        }

        /// <summary>
        /// This code is used in conjuncation with the 
        /// <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// IDE interface to insert the Code into the WebService component of VS.NET
        /// </summary>
		public bool DoInsertIntoWebServiceEditor(string str){
			// Empty or null text is rejected before the IDE is touched.
			if (str == null || str.Length == 0)
				return false;
			return IBMVSCodeBridge.DoInsertCodeIntoWebServiceEditorForm(m_DTEObject, str);
		}
		
        /// <summary>
        /// This code generates the code for the desired windows DotNet objects like 
        /// <em>ADO.NET DataAdapter</em>,<em> ADO.NET Command</em> and <em>ADO.NET Connection</em> etc..
        /// depending on the noed id in the XMLDescriptor.
        /// </summary>
		public System.Object DoGenerateCode(System.Xml.XmlDocument objDoc){
			// Three paths: with a container control the toolbox item is dragged and generation
			// happens on drop; with no container it runs directly; and a null serialization
			// reports failure. Any exception shows a message box and reports GENERAL_FAILURE.
			try{
				IBMVSCodeBridge vsCodeBridge = createTheInterfaceWithVSIDE();
				if (vsCodeBridge == null){
					NotifyTheClient(CodeGenStatus.VS_INTERFACE_FAILED,null,null);
					return null;
				}
					
				IDesignerHost host = vsCodeBridge.ActiveDesignerHost;
				DB2CodeGenTbxItem Item = new DB2CodeGenTbxItem(objDoc,this,vsCodeBridge);
 
				// host comes from the active designer. With no open designer, host is null and the
				// NullReferenceException lands in the catch below as GENERAL_FAILURE.
				System.Drawing.Design.IToolboxService ts = (System.Drawing.Design.IToolboxService) host.GetService(typeof(System.Drawing.Design.IToolboxService));
				Object dataObject = ts.SerializeToolboxItem(Item);
				if (dataObject != null && m_objContainer != null){
					// DoDragDrop blocks until the drop ends, and the drop runs
					// DB2CodeGenTbxItem.CreateComponentsCore. This path therefore returns null
					// rather than the component.
					m_objContainer.DoDragDrop(dataObject,DragDropEffects.Copy | DragDropEffects.Move);
				} else if (dataObject != null){
					/* Directly call the code since UI drap and drop is not there */
					return DB2CodeGenerator(vsCodeBridge,objDoc);	
				} else {
					NotifyTheClient(CodeGenStatus.TOOLBOX_ITEM_SERIALIZATION_FAILED,null,objDoc);
				}
			} catch(Exception e) {
				MessageBox.Show(e.Message);
				NotifyTheClient(CodeGenStatus.GENERAL_FAILURE,null,objDoc);
			}
			return null;
		}
        /// <summary>
        /// This code notifies the drag and drop operation initiator of the drop
        /// so that the object creation may be done. Default implementation returns
        /// true.
        /// </summary>
		public bool NotifyClientOfTheDrop(){
			if (ObjectDropped == null)
				return true;
			return ObjectDropped(this,EventArgs.Empty);
		}
		
        /// <summary>
        /// This routine basically calls the <see cref="DB2CodeGenManager.DB2CodeGenerator(IBMVSCodeBridge,System.Xml.XmlDocument)">DB2CodeGenerator(IBMVSCodeBridge,System.Xml.XmlDocument)</see> 
        /// and adds the <em>IComponent</em> to the component tray, so that the <em>IComponent</em> is placed on the active <em>IDesignerHost</em>
        /// of the Visual Studio .NET code environment.
        /// </summary>
		public System.Object DB2CodeGenerator(System.Xml.XmlDocument objDoc,bool addToTheComponentTray){
			// Passing a null bridge skips connection caching and the SUCCESS notification in the
			// worker, because both depend on a bridge.
			if (addToTheComponentTray)
				DB2CodeGenerator(objDoc);
			else
				DB2CodeGenerator(null,objDoc);
			return IComoponentObject;
		}
		
        /// <summary>
        /// This routine does the actual code generation and inserts the generated code into
        /// a <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> object that represents an IDE.
        /// See the IDE interface <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// for more information about the routine <em>ActivateTheForm</em>
        /// which brings up a designer form in the IDE environment.
		/// see: <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> for
		/// more information about the IBMVSCodeBridge object.
        /// </summary>
		public System.Object DB2CodeGenerator(System.Xml.XmlDocument objDoc) {
			try {
				IBMVSCodeBridge vsCodeBridge = createTheInterfaceWithVSIDE();
				if (vsCodeBridge == null){
					NotifyTheClient(CodeGenStatus.VS_INTERFACE_FAILED,null,objDoc);
					return null;
				}
				return DB2CodeGenerator(vsCodeBridge,objDoc);
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				NotifyTheClient(CodeGenStatus.GENERAL_FAILURE,null,null);
				return null;
			}
		}
        /// <summary>
        /// <em>GeneratedCodeString</em> property specifies the newly generated
        /// code based on the most recent invocation of one of the 
        /// <em>DB2CodeGenerator</em> routines.
        /// </summary>
        public string GeneratedCodeString{
            get {
                return m_generatedCode;
            }
        }
		private void notifyTheCodeGenEngineOfAnypropertyChange(IBMVSCodeBridge vsCodeBridge,IBMDB2CodeGenCore db2CodeGen){
			// LiveObjectCreation is always copied. In live mode the write-out and bridge insertion
			// settings are left untouched on the generator and the bridge.
			db2CodeGen.LiveObjectCreation = LiveObjectCreation;
			if (LiveObjectCreation)
				return;
			if (db2CodeGen.CodeWriteOut != CodeWriteOut){
				db2CodeGen.CodeWriteOut = CodeWriteOut;
			}
			if (vsCodeBridge == null)
				return;
			vsCodeBridge.InsertionRoutineName = InsertionRoutineName;
			vsCodeBridge.DoInsertCode = DoInsertTheCode;
			vsCodeBridge.DoInsertVariableCode = DoInsertTheVariableDeclCode;
		}
		
        /// <summary>
        /// This routine does the actual code generation and inserts the generated code into
        /// a <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> object that represents an IDE.
        /// See the IDE interface <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a>
        /// for more information about the routine <em>ActivateTheForm</em>
        /// which brings up a designer form in the IDE environment.
        /// </summary>
		public System.Object DB2CodeGenerator(IBMVSCodeBridge vsCodeBridge,System.Xml.XmlDocument obj_Doc) {
			try {
				// Each DB2_OBJECT is handled on its own. A missing class or a missing connection
				// skips only that object with a status notification, while an exception aborts the
				// rest of the loop.
				XmlNodeList objNodes = obj_Doc.SelectNodes("/DB2_OBJECTS/DB2_OBJECT");
				foreach(System.Xml.XmlNode iNode1 in objNodes){
					XmlNode objNode = iNode1;
					String newCode = null;
					m_generatedCode = null;
					XmlNode classNode = objNode.SelectSingleNode("OBJECT_CLASS");
					string class_tag = classNode == null ? null : classNode.InnerText;
					if (class_tag == null){
						NotifyTheClient(CodeGenStatus.NO_XML_OBJ_CLASS_SPECIFIED,newCode,objNode);
						continue;
					}
					string connStr = utilities.Utilities.GetXmlAttribute(objNode,"DATACONNECTION","DBCONNSTRING");
					// An empty connection string gives the client one chance to supply a
					// replacement node. If the client returns null, the object is skipped; with no
					// handler, generation goes on and the connection name is used.
					if (connStr == null || connStr.Trim().Length == 0){
						if (OnConnectionMissing != null){
							IBMVSNetEventArgs vsArg = new IBMVSNetEventArgs(objNode);
							objNode = OnConnectionMissing(this,vsArg);
							if (objNode == null) {
								NotifyTheClient(CodeGenStatus.NO_XML_OBJ_DESCRIPTOR,newCode,null);
								continue;
							}
							connStr = utilities.Utilities.GetXmlAttribute(objNode,"DATACONNECTION","DBCONNSTRING");
						}
					}
					string platFormName = utilities.Utilities.GetXmlAttribute(objNode,"DATACONNECTION","DBPLATFORMNAME");
					string connName = utilities.Utilities.GetXmlAttribute(objNode,"DATACONNECTION","DBCONNNAME");
					string connString;
					// The cache key falls back to the connection name when no connection string is
					// present.
					if (connStr != null && connStr.Length != 0)
						connString = connStr;
					else
						connString = connName;

					String adaptKey = null;
					if (vsCodeBridge != null){
						// The keys include the class context and the language so that generators
						// are not shared across forms or languages. Example: "cs@Form1@CSharp" for
						// the connection, and "DataAdapter@cs@Form1@CSharp" for the adapter when
						// the class tag is DataAdapter.
						connString = connString+"@"+vsCodeBridge.ClassContextName+"@"+vsCodeBridge.Language;
						adaptKey = class_tag + "@" + connString;
					}
					else 
						connString = null;

					string code;
					IBMDB2CodeGenConnection connGen = getTheConnectionCodeGen(connString,objNode,vsCodeBridge,out code);

					IBMDB2CodeGenCore db2CodeGen;
					if (adaptKey != null && m_DataAdapterlist.Contains(adaptKey))
						db2CodeGen = (IBMDB2CodeGenCore)m_DataAdapterlist[adaptKey];
					else{
						db2CodeGen = IBMDB2CodeGenCore.ClassFactory(objNode);
						db2CodeGen.Manager = this;
						db2CodeGen.CodeGenStatusNotificationEvent += new IBMDB2CodeGenCore.CodeGenStatusReportEvent(codeGenStatusReporter);
						db2CodeGen.CodeGenCompTrayAddNotificationEvent += new IBMDB2CodeGenCore.CodeGenStatusReportEvent(OnCompTrayAdd);
						db2CodeGen.CodeGenConnectionObj = connGen;
						if (adaptKey != null)
							m_DataAdapterlist.Add(adaptKey,db2CodeGen);
					}
					notifyTheCodeGenEngineOfAnypropertyChange(vsCodeBridge,db2CodeGen);
					if (platFormName != null && platFormName.Trim().Length != 0){
						// Enum.Parse is case-sensitive here and throws on an unknown name, which
						// ends the whole run as GENERAL_FAILURE. A blank name defaults to LUW.
						db2CodeGen.PlatFormName = (IBM.Data.Tools.db2vcxml.DbPlatformName) System.Enum.Parse(typeof(IBM.Data.Tools.db2vcxml.DbPlatformName),platFormName);
					}else
						db2CodeGen.PlatFormName = IBM.Data.Tools.db2vcxml.DbPlatformName.LUW;

					db2CodeGen.DoGenerateCode(vsCodeBridge,objNode);
					// newCode starts null and string concatenation treats null as empty, so the
					// result is just the root element around the connection code followed by the
					// object code; a null connection code adds nothing.
					newCode += "<"+DB2_CODE_GEN_ROOT+">"+code+db2CodeGen.GeneratedCode+"</"+DB2_CODE_GEN_ROOT+">";
					// With no bridge, no SUCCESS notification is sent.
					if (vsCodeBridge != null)
						NotifyTheClient(CodeGenStatus.SUCCESS,newCode,objNode,vsCodeBridge.StatementCollections);
                }
				return IComoponentObject;
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				NotifyTheClient(CodeGenStatus.GENERAL_FAILURE,null,obj_Doc);
				return null;
			}
		}

		private void HandleProjectSpecificSettings(IBMVSCodeBridge vsCodeBridge){
			string designConnectionDll = IBM_DATA_DB2_DLL_FILE_NAME;
			vsCodeBridge.AddToTheProjectsReference(designConnectionDll);
		}

        /// <summary>
        /// A simple routine to be used for unit testing purposes.
		/// see: <a href="IBMVSCodeBridge.html">IBMVSCodeBridge</a> for
		/// more information about the IBMVSCodeBridge object.
        /// </summary>
		public void VSCodeBridgeUnitTesting() {
			IBMVSCodeBridge vsCodeBridge = IBMVSCodeBridge.GetInstance(m_DTEObject);
			System.Xml.XmlNode[] lArr = {vsCodeBridge.CreateASimpleParameterNode("\"p1\"",IBMVSCodeBridge.IBMVSAssignType.VALUE.ToString(),null),
				vsCodeBridge.CreateASimpleParameterNode("p2",IBMVSCodeBridge.IBMVSAssignType.VALUE.ToString(),"System.string")};
			System.Xml.XmlNode literal1 = vsCodeBridge.CreateAMethodCallXMLNode("this.Var2",
				"Var2Method1","INNER comment forVar2.Var2method1 assignment",lArr);
			vsCodeBridge.AddAssignmentStmnt("Var1",IBMVSCodeBridge.IBMVSAssignType.METHOD.ToString(),
				"Comment for var1 Method Assignment",null,literal1);
			literal1 = vsCodeBridge.CreateAMethodCallXMLNode("this.Var3","Var3Method1","INNER comment for Var3.Var3method1 assignment",null);
			vsCodeBridge.AddAssignmentStmnt("this.Var2",IBMVSCodeBridge.IBMVSAssignType.METHOD.ToString(),"Comment for var2 Assigmnet",null,literal1);
			string[] strArr = {"\"Hello\"",IBMVSCodeBridge.IBMVSAssignType.VALUE.ToString()};
			vsCodeBridge.AddAssignmentStmnt("this.Var3",IBMVSCodeBridge.IBMVSAssignType.VALUE.ToString(),"Comment for var3 Assignment",strArr,null);
			vsCodeBridge.AddVariableDeclStmnt("Var1","IBM.Data.DB2.DB2Command","This is var1 decl statement",EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
			vsCodeBridge.AddVariableDeclStmnt("Var2","IBM.Data.DB2.DB2Connection","This is var2 decl statement",EnvDTE.vsCMAccess.vsCMAccessProtected.ToString());
			vsCodeBridge.AddVariableDeclStmnt("Var3","string","This is var3 decl statement",EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
			vsCodeBridge.AddFuncCallStmnt("this.Var3","Var3Method1","comment for Var3.Var3method1 function call",null);
			vsCodeBridge.AddFuncCallStmnt("this.Var4","Var1Method1","comment for Var4.Var4method1 functionl call",null);
			vsCodeBridge.AddFuncCallStmnt("this.Var5","Var2Method1","comment for Var5.Var5method1 function call",null);
			vsCodeBridge.CodeGenerator();
		}

        /// <summary>
        /// A simple routing to test the cod egeneration file with an XML file 
        /// c:\temp\CodeGenManagerUnitTest.xml.
        /// </summary>
        public void DB2CodeGenUnitTesting() {
            XmlDocument objDoc = new XmlDocument();
            objDoc.XmlResolver = null;
            objDoc.Load("c:\\temp\\CodeGenManagerUnitTest.xml");
            DoGenerateCode(objDoc);        

        }
	}
}
