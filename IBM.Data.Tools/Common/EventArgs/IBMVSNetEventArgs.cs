/*
 * Carries data for raised events: an object given at construction plus an optional index, string
 * and argument array. Each is a plain get/set property with no validation, and the array reference
 * is stored as given.
 */
using System;

namespace IBM.Data.Tools.Common.EventArgs
{
	// <summary>
	// Event args class for firing DSE events
	// </summary>
	public class IBMVSNetEventArgs : System.EventArgs
	{
		//
		// Private variables
		//
		private object m_object;
		private int m_index;
		private string m_str;
		private object[] m_arguments;
		//
		// Constructor
		//
		public IBMVSNetEventArgs(object o)
		{
			m_object = o;
		}
		//
		// Public properties
		//
		public object [] EventDataArguments
		{
			get{ return m_arguments;}
			set{ m_arguments = value;}
		}
		public object EventDataObject
		{
			get{ return m_object;}
			set{ m_object = value;}
		}
		public int Index
		{
			get{ return m_index;}
			set{ m_index = value;}
		}
		public string StringData
		{
			get{ return m_str;}
			set{ m_str = value;}
		}

	}
}
