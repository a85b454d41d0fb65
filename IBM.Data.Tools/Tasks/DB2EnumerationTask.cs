/*
 * Lists either database schemas or instances, chosen by the type given at construction, and hands
 * the result to listeners as a data set. Type 0 calls InternalOperation3(0) and fills SchemaList.
 * Type 1 splits the optional host into server and port, calls InternalOperation2 and fills
 * InstanceList. CollectResults and TakeMessages repeat the same enumeration but judge success
 * differently, and route errors either to listeners or to the errorMsg out value.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Tasks
{
    public class DB2EnumerationTask : DebugSession
    {
        /// <summary>
        /// These hold the lists from the most recent run and are returned by GetChannel and
        /// GetState. Each stays null until a run of its own type completes.
        /// </summary>
        public ArrayList SchemaList;
        public ArrayList InstanceList;
        private string sHost;
        /// <summary>
        /// 0 selects schemas and 1 selects instances. Any other value leaves both the list and the
        /// data set null.
        /// </summary>
        private int iType;

        public DB2EnumerationTask(int iType, string sHost, SessionFactory tM, NullListener tN, EventBroker tG, int iT)
            : base(tM, tN, tG, iT)
        {
            this.iType = iType;
            // A null or empty host leaves sHost null, which case 1 handles the same as having no
            // host.
            if (sHost != null && sHost.Length != 0) this.sHost = sHost;
            this.OnAttached((DebugListener)tN);
        }

        /// <summary>
        /// Registers int and data set handlers for any non-null listener, and string handlers only
        /// when the listener's direct base type is not exactly TaskRequestor. New handlers are
        /// added to those already combined.
        /// </summary>
        public override void OnAttached(DebugListener value)
        {
            if (value != null)
            {
                string sBaseType = value.GetType().BaseType.ToString();
                this.SetIntCallback((DebugSession.IntHandler)Delegate.Combine(this.GetIntCallback(), new DebugSession.IntHandler(value.OnIntEvent)));
                this.SetDataSetCallback((DebugSession.DataSetHandler)Delegate.Combine(this.GetDataSetCallback(), new DebugSession.DataSetHandler(value.OnDataSetEvent)));
                if (string.Compare(sBaseType, "IBM.Data.Tools.DebugTasks.TaskRequestor", false) != 0)
                {
                    this.SetStringCallback((DebugSession.StringHandler)Delegate.Combine(this.GetStringCallback(), new DebugSession.StringHandler(value.OnStringEvent)));
                }
            }
        }
        public new ArrayList GetChannel() { return this.SchemaList; }
        public new ArrayList GetState() { return InstanceList; }
        public int getType() { return this.iType; }
        public string getSHost() { return sHost; }

        public override void CollectResults()
        {
            try
            {
                DataSet dsResult = null;

                ArrayList alList = null;

                switch (this.iType)
                {
                    case 0:
                        alList = new ArrayList(DB2Enumerator.InternalOperation3(0));
                        this.SchemaList = alList;
                        dsResult = DataSetBuilder.FromSchemaList(alList);
                        break;
                    case 1:
                        string sPort = null;
                        string sServer = this.getSHost();
                        if (sServer != null && sServer.Trim().Length != 0)
                        {
                            // A host such as "db1:50000" gives server "db1" and port "50000". With
                            // no colon, the whole text is the server and the port stays null. Any
                            // text after a second colon is dropped.
                            string[] saParts = sServer.Split(':');
                            if (saParts.Length > 1)
                            {
                                sServer = saParts[0];
                                sPort = saParts[1];
                            }
                        }
                        alList = new ArrayList(DB2Enumerator.InternalOperation2(new DB2Enumerator.DB2EnumInstance(sServer, sPort), "", ""));
                        this.InstanceList = alList;
                        dsResult = DataSetBuilder.FromInstanceList(alList);
                        break;
                }

                if (dsResult != null)
                {
                    this.AddDataSet(dsResult); //update UI part
                }

                // Success here means the enumeration returned at least one entry. An empty list
                // sets the error status even though its data set was already sent to listeners.
                if (alList.Count != 0)
                {
                    base.state = 1; //status 1 indicates successful
                }
                else
                {
                    base.state = 2; //error
                }
            }
            catch (DB2Exception e)
            {
                for (int i = 0; i < e.Errors.Count; i++)
                {
                    this.AddCommandText(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                }
                base.state = 2; //error
            }
            catch (Exception e)
            {
                string[] vsA = { e.Message };
                this.AddCommandText(CNLS.loadString("GeneralErrorWindow", vsA));
                base.state = 2; //error
            }
        }

        /// <summary>
        /// Runs the same enumeration, but any run without an exception counts as success, even an
        /// empty list. The status is also sent through ReportCode, and the data set is both
        /// returned and sent.
        /// </summary>
        public override ArrayList TakeMessages(out string errorMsg)
        {
            ArrayList alDsResult = new ArrayList();
            errorMsg = null;
            try
            {
                DataSet dsResult = null;

                ArrayList alList = null;

                switch (this.iType)
                {
                    case 0:
                        alList = new ArrayList(DB2Enumerator.InternalOperation3(0));
                        this.SchemaList = alList;
                        dsResult = DataSetBuilder.FromSchemaList(alList);
                        break;
                    case 1:
                        string sPort = null;
                        string sServer = this.getSHost();
                        if (sServer != null && sServer.Trim().Length != 0)
                        {
                            string[] saParts = sServer.Split(':');
                            if (saParts.Length > 1)
                            {
                                sServer = saParts[0];
                                sPort = saParts[1];
                            }
                        }
                        alList = new ArrayList(DB2Enumerator.InternalOperation2(new DB2Enumerator.DB2EnumInstance(sServer, sPort), "", ""));
                        this.InstanceList = alList;
                        dsResult = DataSetBuilder.FromInstanceList(alList);
                        break;
                }

                if (dsResult != null)
                {
                    alDsResult.Add(dsResult);
                    this.AddDataSet(dsResult); //update UI part
                }
                base.state = 1; //status 1 indicates successful
                this.ReportCode(1); //update UI part
            }
            catch (DB2Exception e)
            {
                errorMsg = "";
                for (int i = 0; i < e.Errors.Count; i++)
                {
                    // Entries are concatenated with no separator and returned only through
                    // errorMsg, not as command text.
                    errorMsg = errorMsg + i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState;
                }
                base.state = 2; //error
                this.ReportCode(2); //update UI part
            }
            catch (Exception e)
            {
                // A general failure is both returned in errorMsg and sent to listeners as text.
                errorMsg = e.Message;
                base.state = 2; //error
                this.ReportCode(2); //update UI part
                string[] vsA = { e.Message };
                this.AddCommandText(CNLS.loadString("GeneralErrorWindow", vsA));
            }

            return alDsResult;
        }
    }
}
