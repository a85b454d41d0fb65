using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger.Unified
{
	/// <summary>
	/// DebuggingSession encapsulates a single debugging session.
	/// </summary>
	[ComVisible( false ), Obfuscation( Feature = "renaming", Exclude = true, ApplyToMembers = true )]
	public class DebuggingSession
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DebuggingSession()
		{
		} // DebuggingSession
		
		/// <summary>
		/// Returns the DebuggingSettings object.
		/// </summary>
		public DebuggingSettings Settings
		{
			get
			{
				return m_settings;
			} // get
		} // Settings
		
		/// <summary>
		/// Returns the ClientID from the DebuggingSettings object.
		/// </summary>
		public String ClientID
		{
			get
			{
				// This throws if no session was started, or after EndSession, because m_settings
				// is then null.
				return m_settings.getClientID();
			} // get
			
			set
			{
				m_settings.setClientID(value);
			} // set
		} // ClientID

		/// <summary>
		/// Returns the map of all connections used for this debugging session.
		/// </summary>
		public ConnectionMap ConnectionMap
		{
			get
			{
				return m_connectionMap;
			} // get
		} // ConnectionMap
		
		/// <summary>
		/// Starts a debug session with the given settings by setting the
		/// settings member and starting a new connection map.
		/// </summary>
		/// <param name="settings">Debugging settings for this debugging
		/// session</param>
		internal void StartSession( DebuggingSettings settings )
		{
			m_settings = settings;
			// This overload always creates a fresh, empty map. It does not call StartSession on
			// it, unlike the other overload.
			m_connectionMap = new ConnectionMap();
		} // StartSession
		
		/// <summary>
		/// Starts a debug session with the given settings and connection map.
		/// </summary>
		/// <param name="settings">Debugging settings for this debugging
		/// session</param>
		/// <param name="connectionMap">ConnectionMap for this debugging
		/// session</param>
		internal void StartSession( DebuggingSettings settings,
			ConnectionMap connectionMap )
		{
			m_settings = settings;
			m_connectionMap = connectionMap;
			
			// A null map is accepted and kept. Callers must check ConnectionMap before using it.
			if ( m_connectionMap != null ) {
				m_connectionMap.StartSession();
			} // if
		} // StartSession
		
		/// <summary>
		/// Ends the currently active debugging session by resetting the
		/// settings and connection map members.
		/// </summary>
		internal void EndSession()
		{
			// Both members are cleared, so Settings and ConnectionMap return null until the next
			// StartSession.
			m_settings = null;
			m_connectionMap = null;
		} // EndSession
		
		private DebuggingSettings m_settings;
		private ConnectionMap m_connectionMap;
	} // DebuggingSession
} // IBM.Data.Tools.Debugger.Unified
