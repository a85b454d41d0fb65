using System;

namespace IBM.Data.Tools.db2vcmui.eventargs
{


    /// <summary>
    /// This class is just  a holder class that will be used to pass varios arguments between an
    /// event and the handler
    /// </summary>
    public class IBMVSNetEventArgs : EventArgs
    {
        private object m_object;
        private int m_index;
        private string m_str;
        private object[] m_arguments;

        /// <summary>
        /// Only the data object is set; Index defaults to 0, and the string and argument array
        /// default to null.
        /// </summary>
        public IBMVSNetEventArgs(object o)
        {
            m_object = o;
        }




        /// <summary>
        /// The array is returned as is, so handlers share it with the raiser.
        /// </summary>
        public object[] EventDataArguments
        {
            get { return m_arguments; }
            set { m_arguments = value; }

        }
        /// <summary>
        /// This is the flagship property. It passes a data object that is being pertinent to an operation
        /// </summary>
        public object EventDataObject
        {
            get { return m_object; }
            set { m_object = value; }
        }
        /// <summary>
        /// This method holds an index used for the same cause as EventDataObject
        /// </summary>
        public int Index
        {
            get { return m_index; }
            set { m_index = value; }

        }
        /// <summary>
        /// This property is used to pass a string that a hanlder might need
        /// </summary>
        public string StringData
        {
            get { return m_str; }
            set { m_str = value; }
        }

    }

    
}
