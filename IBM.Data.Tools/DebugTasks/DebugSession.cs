/*
 * Collects the data sets and command text from one debugging run and pushes each item, plus a
 * final result code, to chains of registered callbacks. A session registers itself with the broker
 * passed to its constructor, and it asks that broker to remove it once a code is reported. Work
 * starts with BeginAsync, which runs RunTask on a pool thread and then reports the current state
 * as the code. Each callback chain runs in order and stops at the first handler that returns
 * false.
 */
namespace IBM.Data.Tools.DebugTasks
{
    using System;
    using System.Collections;
    using System.Data;

    public class DebugSession
    {
        private EventBroker broker; // broker that tracks this session
        private string name;
        private string id; // unique guid for the object
        private int channel; // unique integer for object
        private ArrayList messages; // list of messages
        private ArrayList dataSets; // list of DataSets
        private ArrayList reservedItems;
        private ArrayList pendingItems;
        /// <summary>
        /// Starts at 0 and is reported as the result code after RunTask finishes; only this class
        /// and subclasses can change it.
        /// </summary>
        protected int state;
        private NullListener listener;
        private SessionFactory factory;
        /// <summary>
        /// Bound to RunTask in the constructor; because RunTask is virtual, BeginAsync runs a
        /// subclass override.
        /// </summary>
        private AsyncWorker worker;
        private AsyncCallback completedCallback; // callback delegate
        private DataSetHandler dataSetCallback;
        private StringHandler stringCallback;
        private IntHandler intCallback;

        /// <summary>
        /// Each handler returns true to let later handlers in the chain run, or false to stop them.
        /// </summary>
        public delegate bool DataSetHandler(object sender, DataSetEventArgs e);

        public delegate bool StringHandler(object sender, StringEventArgs e);

        public delegate bool IntHandler(object sender, IntEventArgs e);

        private delegate void AsyncWorker();

        // -------------- virtual functions
        public virtual void SetName(string value)
        {
            name = value;
        }

        public virtual string GetName()
        {
            return name;
        }

        public string GetId()
        {
            return id;
        }

        // Event add / remove functions
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void AddDataSetCallback(DataSetHandler handler)
        {
            // Synchronized serializes these add and remove calls on the session instance;
            // combining with a null chain yields the handler alone.
            dataSetCallback = (DataSetHandler)System.Delegate.Combine(this.dataSetCallback, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void RemoveDataSetCallback(DataSetHandler handler)
        {
            // Delegate.Remove drops the last matching occurrence; removing an absent handler
            // leaves the chain unchanged, and removing the only one leaves null.
            dataSetCallback = (DataSetHandler)System.Delegate.Remove(this.dataSetCallback, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void AddStringCallback(StringHandler handler)
        {
            stringCallback = (StringHandler)System.Delegate.Combine(this.stringCallback, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void RemoveStringCallback(StringHandler handler)
        {
            stringCallback = (StringHandler)System.Delegate.Remove(this.stringCallback, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void AddIntCallback(IntHandler handler)
        {
            intCallback = (IntHandler)System.Delegate.Combine(this.intCallback, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void RemoveIntCallback(IntHandler handler)
        {
            intCallback = (IntHandler)System.Delegate.Remove(this.intCallback, handler);
        }

        // -------------- nonvirtual functions

        // property get / set functions
        public NullListener GetListener()
        {
            return listener;
        }

        public DataSetHandler GetDataSetCallback()
        {
            return dataSetCallback;
        }

        /// <summary>
        /// Replaces the entire chain rather than adding to it; passing null disconnects every data
        /// set handler.
        /// </summary>
        public void SetDataSetCallback(DataSetHandler handler)
        {
            dataSetCallback = handler;
        }

        public StringHandler GetStringCallback()
        {
            return stringCallback;
        }

        public void SetStringCallback(StringHandler handler)
        {
            stringCallback = handler;
        }

        public IntHandler GetIntCallback()
        {
            return intCallback;
        }

        public void SetIntCallback(IntHandler handler)
        {
            intCallback = handler;
        }

        public int GetChannel()
        {
            return channel;
        }

        public int GetState()
        {
            return state;
        }

        // constructor
        public DebugSession(SessionFactory sessionFactory,
                NullListener sessionListener,
                EventBroker sessionBroker,
                int sessionChannel) // unique integer for this object
        {
            // The message and data set lists grow with every Add call; nothing in this class
            // removes entries.
            messages = new ArrayList();
            dataSets = new ArrayList();
            reservedItems = new ArrayList();
            pendingItems = new ArrayList();

            // Both delegates are created once here and reused for every BeginAsync call.
            worker = new AsyncWorker(this.RunTask);
            completedCallback = new AsyncCallback(this.OnAsyncCompleted);

            channel = sessionChannel;

            factory = sessionFactory;
            listener = sessionListener;
            broker = sessionBroker;

            // Registering here fires the broker's session-added handlers before state and id are
            // assigned, so GetId returns null during that notification.
            if (broker != null)
            {
                broker.AddSession(this);
            }

            state = 0;

            Guid guid = Guid.NewGuid();
            // Format B gives the GUID in braces with hyphens, 38 characters.
            id = guid.ToString("B");
        }

        // -------------------------------- routines to add events + data ------------------------------------
        public virtual void OnAttached(DebugListener debugListener)
        {
        }

        public void Detach(DebugListener debugListener)
        {
        }

        public virtual void Close3()
        {
        }

        // record events
        public void AddDataSet(DataSet dataSet)
        {
            // The data set is stored before handlers run, so it is kept even if a handler stops
            // the chain or throws.
            dataSets.Add(dataSet);
            DataSetEventArgs args = new DataSetEventArgs(dataSet);
            this.RaiseDataSetEvent(args);
        }

        public void AddCommandText(string text)
        {
            messages.Add(text);
            StringEventArgs args = new StringEventArgs(text);
            this.RaiseStringEvent(args);
        }

        /// <summary>
        /// Int handlers see the code first, and then the broker raises its session-removed
        /// notifications; a session built with a null broker only raises the int event.
        /// </summary>
        public void ReportCode(int code)
        {
            IntEventArgs args = new IntEventArgs(code);
            this.RaiseIntEvent(args);

            if (broker != null)
            {
                broker.RemoveSession(this);
            }
        }

        /// <summary>
        /// The base version sets text to null and returns null; real results come only from a
        /// subclass override.
        /// </summary>
        public virtual System.Collections.ArrayList TakeMessages(out string text)
        {
            text = null;
            return null;
        }

        public virtual ArrayList CollectResults()
        {
            return null;
        }

        // the async task
        public virtual void RunTask()
        {
        }

        // called to start the async task
        public virtual void BeginAsync()
        {
            if (completedCallback != null)
            {
                // BeginInvoke runs worker, and so RunTask, on a thread pool thread and calls
                // OnAsyncCompleted there when it ends. The check always passes, since
                // completedCallback is assigned in the constructor and never changed.
                worker.BeginInvoke(completedCallback, this);
            }
        }

        private void OnAsyncCompleted(IAsyncResult result)
        {
            DebugSession session = (DebugSession)result.AsyncState;
            try
            {
                worker.EndInvoke(result);
            }
            catch (Exception ex)
            {
                state = 2; // error
                AddCommandText(ex.Message);
            }
            // Reports state as the code. A subclass that leaves state at 0 makes int handlers
            // receive Value 0, after which the session is removed from the broker. This runs on
            // the pool thread, not on the caller's thread.
            this.ReportCode(this.GetState());
        }

        // -------------------------------------- call all of the delegates ------------------------------------
        public virtual void RaiseDataSetEvent(DataSetEventArgs args)
        {
            if (this.GetDataSetCallback() != null)
            {
                // GetInvocationList returns a snapshot array, so handlers added or removed while
                // the loop runs do not change this pass.
                Delegate[] handlers = this.GetDataSetCallback().GetInvocationList();

                for (int index = 0; index < handlers.Length; index++)
                {
                    bool proceed = false;

                    Object[] arguments = new Object[2];

                    arguments[0] = this;
                    arguments[1] = args;

                    // DynamicInvoke passes this session as sender; an exception from a handler
                    // arrives wrapped in TargetInvocationException and ends the loop, so later
                    // handlers are skipped.
                    proceed = (bool)handlers[index].DynamicInvoke(arguments);

                    // Example: with handlers A, B and C, where B returns false, A and B run and C
                    // does not.
                    if (!proceed)
                    {
                        break;
                    }
                }
            }
        }

        public virtual void RaiseStringEvent(StringEventArgs args)
        {
            if (this.GetStringCallback() != null)
            {
                // Same stop-on-false rule as data set events, and the text is already in messages
                // before any handler runs.
                Delegate[] handlers = this.GetStringCallback().GetInvocationList();

                for (int index = 0; index < handlers.Length; index++)
                {
                    bool proceed = false;

                    Object[] arguments = new Object[2];

                    arguments[0] = this;
                    arguments[1] = args;

                    proceed = (bool)handlers[index].DynamicInvoke(arguments);

                    if (!proceed)
                    {
                        break;
                    }
                }
            }
        }

        public virtual void RaiseIntEvent(IntEventArgs args)
        {
            if (this.GetIntCallback() != null)
            {
                Delegate[] handlers = this.GetIntCallback().GetInvocationList();

                for (int index = 0; index < handlers.Length; index++)
                {
                    Object[] arguments = new Object[2];

                    bool proceed = false;

                    arguments[0] = this;
                    arguments[1] = args;

                    proceed = (bool)handlers[index].DynamicInvoke(arguments);

                    if (!proceed)
                    {
                        break;
                    }
                }
            }
        }
    }
}
