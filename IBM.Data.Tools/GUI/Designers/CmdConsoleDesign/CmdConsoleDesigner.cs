/*
 * Runs the command typed into the console against the current data connection and writes the
 * result back into the same editor. GetDesignerViews names the CmdConsole view, and
 * GetDesignerToolBarItems supplies an Execute button whose click handler does the work. The
 * handler takes the text after the last "=>" prompt, opens a new line and runs that text as a
 * script. It then inserts the error, a success message, or each returned table as padded
 * tab-separated columns, each output ending in a fresh "=>" prompt. Line and column positions are
 * tracked by hand so that successive outputs follow one another.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using LandaNex;

namespace IBM.Data.Tools.GUI.Designers.CmdConsoleDesign
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class CmdConsoleDesigner : IBMVSDesigner
    {
        public CmdConsoleDesigner()
        {
        }

        public override int IsDesignerDirty()
        {
            return 0;
        }

        /// <summary>
        /// Returns two strings: the full path of LandaNex.dll under the tools location, then the
        /// full type name of the view class. The Execute handler relies on that view being the
        /// CmdConsole at index 0 of ListOfDesignerViews.
        /// </summary>
        protected override ArrayList GetDesignerViews()
        {

            ArrayList userControls = new ArrayList();
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceInfo);
                string path = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");

                if (path == null || path == "")
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceError, "GetDesignerViews");
                    throw new Exception("GetDesignerViews : path is null");
                }
                userControls.Add(path);

                userControls.Add("IBM.Data.Tools.GUI.Designers.CmdConsole");

                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceInfo);
            }
            catch (Exception ex)
            {
                // Failures are traced and then rethrown to the caller.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceError, ex.StackTrace);
                throw ex;
            }

            return userControls;
        }

        protected override ArrayList GetDesignerToolBarItems() {
            //Initializing the toolbar image list
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();

            IBMVSDesignerToolBarItem item1 = new IBMVSDesignerToolBarItem();
            if (item1 == null) {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceError, "GetDesignerToolBarItems");
                throw new System.Exception("GetDesignerToolBarItems : Item1 is null");
            }

            item1.ToolBarItemLabel = CNLS.loadString("BUTTON_EXECUTE");
            item1.Enabled = true;
            item1.ToolBarItemToolTip = CNLS.loadString("BUTTON_EXECUTE_TOOLTIP");
            item1.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(this.CmdConsoleExecute_Click);
            item1.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewExecuteImage();

            ArrayList userToolBarItems = new ArrayList();
            userToolBarItems.Add(item1);

            return userToolBarItems; 
        }

        //cmd console Execute
        private void CmdConsoleExecute_Click (object sender, EventArgs args) {
            // The cursor is saved so both the normal path and the exception path put it back.
            Cursor originalCursor = Cursor.Current;
            string queryResult = "";
            int oldCaretPos=1;
            // The column on that line where the next output goes: 0, or the end of the prompt the
            // previous table's output ended with.
            int outputColumn=0;
            try {
                Cursor.Current = Cursors.WaitCursor;
                BravoZa.DataConn dataConn = getDataConnectionFromHierarchy();
                if (dataConn != null) {
                        string errorInfo;
                    CmdConsole cmdconsole = (CmdConsole)ListOfDesignerViews[0];
                        string allText =cmdconsole.codeView.GetText().ToString();
                    // oldCaretPos starts at 1 and gains one per '\n', so it ends as the line
                    // count: for "=>a\n=>b" it is 2.
                    int startPos = 0;
                    while((startPos=allText.IndexOf('\n',startPos))!=-1)
                    {
                        oldCaretPos++;
                        startPos++;
                    }
                        // Only the text after the last "=>" is run: for "=>select 1\nok\n=>values
                        // 2" curText is "values 2"; text with no prompt is run whole.
                        string[] text=allText.Split(new string[]{"=>"},StringSplitOptions.None);
                        string curText=text[text.Length-1];
                        char[] chr={'\n'};
                        string[] strLine=allText.Split(chr);
                        // Length of the last line, used as the column where a newline is inserted
                        // on that line (addressed as oldCaretPos-1), so the output that follows
                        // starts on line oldCaretPos.
                        int newlineLength=strLine[strLine.Length-1].Length;
                    cmdconsole.codeView.InsertText("\n", oldCaretPos-1, newlineLength);

                        // Runs curText with no transaction; a non-empty errorInfo means failure,
                        // otherwise the returned list holds the results.
                        System.Collections.ArrayList resultDataSetList=dataConn.VsConnInst.ExecuteScript(curText,Provider.Common.VSTransactionOption.None,out errorInfo);
                        if (errorInfo != null && errorInfo.Length !=0)
                        {
                            // Each Remove cuts at the last ':', so everything from the
                            // second-to-last colon on is dropped. With fewer than two colons
                            // LastIndexOf gives -1, Remove throws, and the catch block writes the
                            // generic error message instead.
                            errorInfo=errorInfo.Remove(errorInfo.LastIndexOf(':')); 
                            errorInfo=errorInfo.Remove(errorInfo.LastIndexOf(':'));
                        // A long message gets one line break, at the first space at or after index
                        // 100.
                        if(errorInfo.Length>100)
                        {
                            int breakPos = errorInfo.IndexOf(' ', 100);
                            if (breakPos != -1)
                                errorInfo=errorInfo.Insert(breakPos, "\n");
                        }
                        queryResult=errorInfo+"\n=>";
                        // Output is inserted between CmdConsoleSetDefaultColor(1) and (0).
                        // Ctrl+End, sent to the active window, moves the caret past the new
                        // prompt.
                        UnsafeNativeMethods.CmdConsoleSetDefaultColor(1);
                        cmdconsole.codeView.InsertText(queryResult,oldCaretPos,0);
                        UnsafeNativeMethods.CmdConsoleSetDefaultColor(0);  
                        SendKeys.Send("^{END}");
                    }
                    else
                        {
                        // An empty result list writes only the success message and a prompt.
                        if(resultDataSetList.Count==0)
                        {
                            queryResult=CNLS.loadString("MSG_COMMAND_SUCCESS")+"\n=>";
                            UnsafeNativeMethods.CmdConsoleSetDefaultColor(1);
                            cmdconsole.codeView.InsertText(queryResult,oldCaretPos,0);
                            UnsafeNativeMethods.CmdConsoleSetDefaultColor(0);
                            SendKeys.Send("^{END}");
                        }

                        else
                        {
                            // Entries that are not DataSets are skipped and leave their slot null;
                            // every table of every DataSet gets its own output.
                            DataSet[] resultDataSetArray=new DataSet[resultDataSetList.Count];
                            for(int count=0;count<resultDataSetList.Count;count++)
                            {
                                if (resultDataSetList[count] is DataSet)
                                {
                                    resultDataSetArray[count]=(DataSet)resultDataSetList[count];
                                    for(int i=0;i<resultDataSetArray[count].Tables.Count;i++)
                                    {
                                        // A table named SQLROWSAFFECTED is reported by the success
                                        // message alone, not by its contents.
                                        if(resultDataSetArray[count].Tables[i].TableName.ToString()=="SQLROWSAFFECTED")
                                        {
                                            queryResult=CNLS.loadString("MSG_COMMAND_SUCCESS")+"\n=>";
                                        }
                                        else
                                        {
                                            // A table with no rows prints its column names,
                                            // tab-separated and unpadded, followed by the
                                            // row-count message with 0.
                                            if(resultDataSetArray[count].Tables[i].Rows.Count==0)
                                            {
                                                for(int j=0;j<resultDataSetArray[count].Tables[i].Columns.Count;j++)
                                                    queryResult+=resultDataSetArray[count].Tables[i].Columns[j].ColumnName+"\t";
                                                queryResult+="\n";
                                            }
                                            else
                                            {

                                                // Each column is as wide as its longest value or
                                                // header: header "ID" with values "7" and "1234"
                                                // gives width 4, so the header prints as "ID  " and
                                                // a tab.
                                                int[] columnWidth=new int[resultDataSetArray[count].Tables[i].Columns.Count];

                                                for (int j = 0; j < resultDataSetArray[count].Tables[i].Columns.Count; j++)
                                                    {
                                                     columnWidth[j]=resultDataSetArray[count].Tables[i].Columns[j].ColumnName.Length;
                                                     for (int k = 0; k < resultDataSetArray[count].Tables[i].Rows.Count; k++)
                                                         {
                                                            if(columnWidth[j]<resultDataSetArray[count].Tables[i].Rows[k][j].ToString().Length)
                                                                columnWidth[j]=resultDataSetArray[count].Tables[i].Rows[k][j].ToString().Length;
                                                         }
                                                    string tmpStr=resultDataSetArray[count].Tables[i].Columns[j].ColumnName.PadRight(columnWidth[j],' ')+"\t";
                                                    queryResult+=tmpStr;
                                                }
                                                queryResult+="\n";

                                                for (int k=0;k<resultDataSetArray[count].Tables[i].Rows.Count;k++)
                                                    {
                                                        for (int j =0;j<resultDataSetArray[count].Tables[i].Columns.Count;j++)
                                                     {
                                                      string tmpStr=resultDataSetArray[count].Tables[i].Rows[k][j].ToString().PadRight(columnWidth[j],' ')+"\t";
                                                      queryResult+=tmpStr;
                                                     }
                                                    queryResult+="\n";
                                                 }
                                            }

                                            // Every table other than SQLROWSAFFECTED ends with the
                                            // localized row-count message and a new prompt.
                                            queryResult=queryResult + CNLS.loadString("MSG_COMMAND_SELECT",new string[1]{resultDataSetArray[count].Tables[i].Rows.Count.ToString()})+"\n=>";
                                        }

                                        // The output is inserted once per table: the first at
                                        // the line opened earlier, each next one after the
                                        // prompt the one before ended with.
                                        UnsafeNativeMethods.CmdConsoleSetDefaultColor(1);
                                        cmdconsole.codeView.InsertText(queryResult,oldCaretPos,outputColumn);
                                        // Moves the insert point past this output. oldCaretPos
                                        // advances by the number of '\n' in queryResult, and
                                        // outputColumn becomes the length of its last line, 2 for
                                        // the trailing "=>". A header, two rows, the message and
                                        // the prompt hold 4 '\n', so the line moves by 4 and the
                                        // column is 2.
                                        oldCaretPos+=queryResult.Split('\n').Length-1;
                                        outputColumn=queryResult.Length-queryResult.LastIndexOf('\n')-1;
                                        // Cleared so the next table's text does not repeat this
                                        // one's.
                                        queryResult="";
                                        SendKeys.Send("^{END}");
                                        UnsafeNativeMethods.CmdConsoleSetDefaultColor(0);
                                    }
                                }
                            }
                        }
                    }
                }
                // When getDataConnectionFromHierarchy returns null, nothing is run or written;
                // only the cursor is restored.
                Cursor.Current=originalCursor;
            }
            catch(Exception ex)
            {
                Cursor.Current=originalCursor;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2DESIGNERS).TraceError, ex.StackTrace);
                // Any exception writes the output built so far, a localized error message and a
                // prompt at the current insert point, leaving the console ready for the next
                // command.
                queryResult=queryResult +CNLS.loadString("CmdConsoleDesignerExecError")+"\n=>";
                UnsafeNativeMethods.CmdConsoleSetDefaultColor(1);
                ((CmdConsole)ListOfDesignerViews[0]).codeView.InsertText(queryResult,oldCaretPos,outputColumn);
                UnsafeNativeMethods.CmdConsoleSetDefaultColor(0);
                    SendKeys.Send("^{END}");
            }
        }
    }
}
