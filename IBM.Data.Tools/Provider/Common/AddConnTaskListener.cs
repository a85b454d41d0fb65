using System;
using System.Data;
using System.Diagnostics;

using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;
using System.Diagnostics.CodeAnalysis;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Task event listener for AddConnDlg.
    ///
    /// Receives events indicating the completion of a database or server discovery task
    /// or an error condition. Updates the display in the AddConn dialog.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class AddConnTaskListener : TaskRequestor
    {
        /// <summary>
        /// The dialog the results are written into; it is supplied at construction and used for
        /// every event.
        /// </summary>
        private VSAddConnUIDefault addConnDlg;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="addConnDlg">The AddConn dialog that creates this listener object.</param>
        public AddConnTaskListener(VSAddConnUIDefault addConnDlg)
        {
            this.addConnDlg = addConnDlg;
        }

        /// <summary>
        /// This is called when any resultset is added to the task scheduler. 
        /// </summary>
        /// <param name="sender">the Task object that called TaskResultSetAdded.</param>
        /// <param name="eventData">data related to TaskResultSetAdded event.</param>
        public override bool TaskResultSetAdded(Object sender, ResultsetEventArgs eventData)
        {
            try
            {
                // A null, tableless or rowless result set is ignored here, so the combos keep
                // their contents until TaskCompleted handles a failure.
                DataSet ds = eventData.Result;

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The task type decides the target list: server discovery fills the server
                    // combo, any other type fills the database combo.
                    if (((IBM.Data.Tools.Task.Common.Task)sender).Type == (int)TaskType.DiscoverServer)
                    {
                        addConnDlg.populateServerCombo(ds);
                    }
                    else
                    {
                        addConnDlg.populateDbCombo(ds);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are traced and swallowed so a bad result set cannot break the task
                // that raised the event.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(853, 1, e.StackTrace);
            }

            // Always true, so the listener stays registered for the remaining result sets and the
            // completion event.
            return true;
        }

        /// <summary>
        /// This is called after all discovery tasks have completed.
        /// </summary>
        /// <param name="sender">the Task object that called TaskCompleted.</param>
        /// <param name="eventData">data related to TaskCompleted event.</param>
        public override bool TaskCompleted(Object sender, TaskCompletedEventArgs eventData)
        {
            // We're done with discovery.
            addConnDlg.bServersBeingRefreshed = false;
            // Runs for success and failure alike, so the refresh button returns to its normal
            // label whatever the outcome.
            addConnDlg.setRefreshButtonLabel(CNLS.loadString("RefreshButtonAddConn"));

            // if the task failed then clear the combo box 
            if (eventData.CompletionCode == TaskCompletionCode.FAIL)
            {
                // On failure the matching combo is filled from an empty DataSet, so stale entries
                // from an earlier discovery are not left on show.
                if (((IBM.Data.Tools.Task.Common.Task)sender).Type == (int)TaskType.DiscoverServer)
                {
                    addConnDlg.populateServerCombo(new DataSet());
                }
                else
                {
                    addConnDlg.populateDbCombo(new DataSet());
                }
            }
            // Always true, so the listener is never removed from the task's listener list by this
            // event.
            return true;
        }
    }
}
