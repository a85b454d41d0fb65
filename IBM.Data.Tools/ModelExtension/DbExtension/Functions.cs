using System;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.GUI.Designers;
using static IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using System.Data.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Extension node for a function column; it adds no rules, so Validate always accepts.
    /// </summary>
    public class FunctionColumn : MExtensionBase
    {
        public FunctionColumn()
            : base()
        {
        }

        public override bool Validate()
        {
            return true;
        }
    }

    /// <summary>
    /// Extension node for a function result set; Validate always accepts.
    /// </summary>
    public class FunctionRSet : MExtensionBase
    {
        public FunctionRSet()
            : base()
        {

        }

        public override bool Validate()
        {
            return true;
        }
    }

    /// <summary>
    /// Registers the function features and the menu handlers that open the function designers and
    /// wizard.
    /// </summary>
    public class Functions : MExtension 
    {
        /// <summary>
        /// Shared by every Functions instance and every designer kind, so default names and
        /// designer captions keep counting up across all connections for the session.
        /// </summary>
        private static int m_int = 0;
        public Functions()
        {
        }

        /// <summary>
        /// Each feature marked here must have a matching Click_ handler below for its menu item to
        /// do anything.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewFunc, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewFuncWiz, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewOLEDBTableFunc, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewWSFunc, SupportEnum.Supported);
        }

        public void Click_NewOLEDBTableFunc(VSConnection vsConn, string nodeID,
    string nodeName, IVsUIHierarchy uiHier,
    DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                string wellFormedConName;
                // The connection name is fixed in the cache before the connection XML is read, so
                // the designer gets the corrected name.
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out wellFormedConName))
                    vsConn.DataConn.ConnectionName = wellFormedConName;

                OleDbFunction func = new OleDbFunction();
                func.Parent = vsConn.DataConn; 
                // Incremented before use, so the first designer opened is numbered 1, for example
                // default name + "1".
                m_int++;
                string xmlInputArgs = "";
                xmlInputArgs = vsConn.GetXml();
                string fname = CNLS.loadString("DEFAULT_OLEDBFN_NAME") + m_int.ToString();
                object[] pRecord = new object[] { fname };

                // The caption carries the counter, so two designers opened in one session get
                // different captions.
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B1ED73B1-6094-4355-9071-4E175046CA11", "OLE DB Table Function Designer" + m_int, func, xmlInputArgs, pRecord, fname, CodeGeneratorMode.CREATE);
                designer.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                // Any failure, including a bad connection, is shown to the user rather than passed
                // on to the menu caller.
                MessageBox.Show("Click_NewOLEDBTableFunc : Error launching ole db function designer. - " + e.Message);
            }
        }

        public void Click_NewWSFunc(VSConnection vsConn, string nodeID,
    string nodeName, IVsUIHierarchy uiHier,
    DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                string wellFormedConName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out wellFormedConName))
                    vsConn.DataConn.ConnectionName = wellFormedConName;

                WebServiceFunction func = new WebServiceFunction();
                func.Parent = vsConn.DataConn; 
                m_int++;
                string xmlInputArgs = "";
                xmlInputArgs = vsConn.GetXml();
                string fname = CNLS.loadString("default_func_name") + m_int.ToString();
                // This designer's object is named before launch; the OLE DB and plain function
                // objects get their name only through pRecord.
                func.Name = fname;
                object[] pRecord = new object[] { fname };

                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("EC1137DA-FD41-4f09-83CD-BBC62EF64EE5", "IBM Web Service Function Designer" + m_int, func, xmlInputArgs, pRecord, fname, CodeGeneratorMode.CREATE);
                designer.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                MessageBox.Show("Click_NewWSFunc: Error launching function wizard. - " + e.Message);
            }
        }

        /// <summary>
        /// The wizard works from the connection alone; the other menu arguments are not used.
        /// </summary>
        public void Click_NewFuncWiz(VSConnection vsConn, string nodeID,
   string nodeName, IVsUIHierarchy uiHier,
    DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                ExtensionUtil.createUDF_WithWizard(vsConn);
            }
            catch (Exception e)
            {
                MessageBox.Show("New Function with Wizard : Error launching function wizard. - " + e.Message);
            }
        }

        public void Click_NewFunc(VSConnection vsConn, string nodeID,
            string nodeName, IVsUIHierarchy uiHier,
            DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                string wellFormedConName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out wellFormedConName))
                    vsConn.DataConn.ConnectionName = wellFormedConName;
              
                BravoZa.Function func = new BravoZa.Function(vsConn.DataConn);
                func.Parent = vsConn.DataConn; 
                m_int++;
                string systemName = null;
                string schemaName = null;
                string xmlInputArgs = "";
                xmlInputArgs = vsConn.GetXml();
                string fname = CNLS.loadString("default_func_name") + m_int.ToString();
                // Record layout for this designer is system, schema, name; system and schema start
                // as null so the designer fills them in.
                object[] pRecord = new object[] { systemName, schemaName, fname };

                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B6C55FCB-23E8-4a26-9B7E-C65459C0DE91", "Function Designer" + m_int, func, xmlInputArgs, pRecord, fname, CodeGeneratorMode.CREATE);
                designer.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                MessageBox.Show("Click_NewFunc : Error launching function designer. - " + e.Message);
            }
           
        }
    }
}
