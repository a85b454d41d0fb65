/*
 * Drives a single web service call from a dialog. On load the connection's consumer reads the WSDL
 * and fills the operation list. Choosing an operation asks the consumer for that operation's
 * parameters and lists them in a grid where only the values can be edited. Run builds a SOAP
 * envelope from the grid, posts it with a SOAPAction header to the consumer's ProtocolDescription
 * address and shows the reply, indented when it is XML. The consumer is shared state: OnLoad sets
 * it, and the later handlers read the parameter names, types and input namespace it last prepared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.WebService.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Runs a deployed web service: the operations of the WSDL at wsURL are read through the
    /// connection's web service consumer; the chosen operation's input parameters are listed with
    /// their WSDL types for the user to fill in; Run posts a SOAP 1.1 request with those values to
    /// the service's endpoint (the SOAP address of the WSDL) and shows the response as it came
    /// back, or the error.
    /// </summary>
    public class webServiceInvocationDlgWindow : Form
    {
        /// <summary>Connection whose web service consumer reads the WSDL.</summary>
        public VSConnection vsConn;
        /// <summary>Location of the service's WSDL.</summary>
        public string wsURL;

        private const string SOAP_ENV = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Set in OnLoad. The selection handler and Run read what it last prepared, so both depend
        /// on OnLoad having assigned it.
        /// </summary>
        private IBMWebServiceConsumer m_consumer;
        private DataTable m_params;
        private Label lblWsdl;
        private TextBox txtWsdl;
        private Label lblOperation;
        private ComboBox cmbOperations;
        private Label lblParams;
        private DataGridView gridParams;
        private Button btnRun;
        private Label lblResult;
        private TextBox txtResult;
        private Button btnClose;

        public webServiceInvocationDlgWindow()
        {
            InitializeComponent();
            m_params = new DataTable("PARAMETERS");
            m_params.Columns.Add(CNLS.loadString("WSINVOKE_PARAM_NAME"));
            m_params.Columns.Add(CNLS.loadString("WSINVOKE_PARAM_TYPE"));
            m_params.Columns.Add(CNLS.loadString("WSINVOKE_PARAM_VALUE"));
            // Only the value column (index 2) can be edited. buildRequest reads the columns by
            // index because their captions are localized.
            m_params.Columns[0].ReadOnly = true;
            m_params.Columns[1].ReadOnly = true;
            gridParams.DataSource = m_params;
            this.Text = CNLS.loadString("WSINVOKE_TITLE");
            lblWsdl.Text = CNLS.loadString("WSINVOKE_WSDL");
            lblOperation.Text = CNLS.loadString("WEBSERVICE_OPERATION");
            lblParams.Text = CNLS.loadString("WSINVOKE_PARAMS");
            lblResult.Text = CNLS.loadString("WSINVOKE_RESULT");
            btnRun.Text = CNLS.loadString("WSINVOKE_RUN");
            btnClose.Text = CNLS.loadString("CLOSE");
        }

        /// <summary>
        /// Lists the operations of the WSDL; when it cannot be read the reason is shown in the
        /// response box and Run stays disabled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            txtWsdl.Text = wsURL;
            btnRun.Enabled = false;
            List<string> operations = null;
            try
            {
                m_consumer = vsConn.IBMWebServiceConsumer;
                m_consumer.Operations = null;
                m_consumer.Initialize(wsURL);
                operations = m_consumer.GetOperations();
            }
            catch
            {
            }
            // Any exception while reading the WSDL leaves operations null. A failure and an empty
            // list both end here, with Run still disabled.
            if (operations == null || operations.Count == 0)
            {
                txtResult.Text = CNLS.loadString("WSINVOKE_NO_WSDL", new string[] { wsURL });
                return;
            }
            foreach (string operation in operations)
            {
                // A name that repeats in the list is added only once.
                if (!cmbOperations.Items.Contains(operation))
                    cmbOperations.Items.Add(operation);
            }
            // Selecting the first operation raises SelectedIndexChanged, which fills the grid and
            // enables Run.
            cmbOperations.SelectedIndex = 0;
        }

        private void cmbOperations_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_params.Rows.Clear();
            txtResult.Text = "";
            m_consumer.InitializeParamInfo2(cmbOperations.Text);
            foreach (string name in m_consumer.ParamNames)
            {
                string wsdlType = null;
                // TryGetValue leaves wsdlType null when the type list has no entry for the name,
                // which shows as an empty cell.
                m_consumer.ParamNameWsdlTypeList.TryGetValue(name, out wsdlType);
                m_params.Rows.Add(new object[] { name, wsdlType, "" });
            }
            btnRun.Enabled = true;
        }

        /// <summary>
        /// The request of the chosen operation: its element in the input namespace of the binding
        /// (else the operation name alone), one child element per parameter with the typed value.
        /// </summary>
        private string buildRequest(string operation, string ns)
        {
            StringBuilder body = new StringBuilder();
            body.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            body.Append("<soap:Envelope xmlns:soap=\"" + SOAP_ENV + "\"><soap:Body>");
            // With no input namespace the operation element is written without an xmlns attribute.
            body.Append("<" + operation + (ns.Length == 0 ? "" : " xmlns=\"" + SecurityElement.Escape(ns) + "\"") + ">");
            foreach (DataRow row in m_params.Rows)
            {
                string name = row[0].ToString();
                // The value is escaped with SecurityElement.Escape, so <, >, & and quotes typed by
                // the user stay text inside the element.
                body.Append("<" + name + ">" + SecurityElement.Escape(row[2].ToString()) + "</" + name + ">");
            }
            body.Append("</" + operation + "></soap:Body></soap:Envelope>");
            return body.ToString();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            string operation = cmbOperations.Text;
            string ns = m_consumer.InpNamspace == null ? "" : m_consumer.InpNamspace;
            string endpoint = m_consumer.ProtocolDescription;
            // The wait cursor is restored in finally whether the call succeeds or throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpoint);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                // Namespace and operation are joined by one slash and quoted: urn:calc and Add
                // give "urn:calc/Add". A namespace already ending in a slash gets no second one,
                // and with no namespace the action is just the quoted operation name.
                request.Headers.Add("SOAPAction", "\"" + (ns.Length == 0 || ns.EndsWith("/") ? ns : ns + "/") + operation + "\"");
                // The body is UTF-8, matching the charset in ContentType.
                byte[] content = Encoding.UTF8.GetBytes(buildRequest(operation, ns));
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }
                using (WebResponse response = request.GetResponse())
                {
                    txtResult.Text = readResponse(response);
                }
            }
            catch (WebException ex)
            {
                // A SOAP fault comes back with an error status and the fault in the body.
                txtResult.Text = ex.Response == null ? ex.Message : ex.Message + "\r\n" + readResponse(ex.Response);
            }
            catch (Exception ex)
            {
                txtResult.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The response body, indented when it is XML.
        /// </summary>
        private static string readResponse(WebResponse response)
        {
            string text;
            // StreamReader defaults to UTF-8 and honors a byte order mark.
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                text = reader.ReadToEnd();
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(text);
                // The document is rewritten through an indenting writer into a string.
                StringWriter writer = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(writer);
                xw.Formatting = Formatting.Indented;
                doc.WriteTo(xw);
                xw.Close();
                return writer.ToString();
            }
            catch (XmlException)
            {
                // A body that is not well-formed XML, such as an HTML error page, is returned as
                // read.
                return text;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Also reached through Escape, since btnClose is the form's CancelButton.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblWsdl = new Label();
            this.txtWsdl = new TextBox();
            this.lblOperation = new Label();
            this.cmbOperations = new ComboBox();
            this.lblParams = new Label();
            this.gridParams = new DataGridView();
            this.btnRun = new Button();
            this.lblResult = new Label();
            this.txtResult = new TextBox();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridParams)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWsdl
            // 
            this.lblWsdl.Location = new Point(10, 12);
            this.lblWsdl.Size = new Size(90, 20);
            this.lblWsdl.Text = "WSDL:";
            // 
            // txtWsdl
            // 
            this.txtWsdl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtWsdl.Location = new Point(105, 10);
            this.txtWsdl.ReadOnly = true;
            this.txtWsdl.Size = new Size(375, 20);
            this.txtWsdl.TabIndex = 0;
            // 
            // lblOperation
            // 
            this.lblOperation.Location = new Point(10, 42);
            this.lblOperation.Size = new Size(90, 20);
            this.lblOperation.Text = "Operation";
            // 
            // cmbOperations
            // 
            this.cmbOperations.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbOperations.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbOperations.Location = new Point(105, 40);
            this.cmbOperations.Size = new Size(375, 21);
            this.cmbOperations.TabIndex = 1;
            this.cmbOperations.SelectedIndexChanged += new EventHandler(this.cmbOperations_SelectedIndexChanged);
            // 
            // lblParams
            // 
            this.lblParams.Location = new Point(10, 70);
            this.lblParams.Size = new Size(200, 20);
            this.lblParams.Text = "Parameters:";
            // 
            // gridParams
            // 
            this.gridParams.AllowUserToAddRows = false;
            this.gridParams.AllowUserToDeleteRows = false;
            this.gridParams.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gridParams.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridParams.Location = new Point(10, 92);
            this.gridParams.Size = new Size(470, 120);
            this.gridParams.TabIndex = 2;
            // 
            // btnRun
            // 
            this.btnRun.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRun.Location = new Point(405, 218);
            this.btnRun.Size = new Size(75, 23);
            this.btnRun.TabIndex = 3;
            this.btnRun.Text = "Run";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // lblResult
            // 
            this.lblResult.Location = new Point(10, 244);
            this.lblResult.Size = new Size(200, 20);
            this.lblResult.Text = "Response:";
            // 
            // txtResult
            // 
            this.txtResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtResult.Location = new Point(10, 266);
            this.txtResult.Multiline = true;
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = ScrollBars.Both;
            this.txtResult.Size = new Size(470, 150);
            this.txtResult.TabIndex = 4;
            this.txtResult.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(405, 424);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // webServiceInvocationDlgWindow
            // 
            this.AcceptButton = this.btnRun;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(490, 457);
            this.Controls.Add(this.lblWsdl);
            this.Controls.Add(this.txtWsdl);
            this.Controls.Add(this.lblOperation);
            this.Controls.Add(this.cmbOperations);
            this.Controls.Add(this.lblParams);
            this.Controls.Add(this.gridParams);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.txtResult);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "webServiceInvocationDlgWindow";
            this.ShowInTaskbar = false;
            this.Text = "Run Web Service";
            ((System.ComponentModel.ISupportInitialize)(this.gridParams)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
