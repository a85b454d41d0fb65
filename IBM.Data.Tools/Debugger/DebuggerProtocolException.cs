/*
 * Exception for an error code returned by the session manager's protocol, which keeps that code,
 * the response text and an optional token. Both constructors turn null response or token text into
 * empty strings before storing it and before building the base message through GetMessage, so the
 * stored fields are never null.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region DebuggerProtocolException

		[ComVisible(false)]
		public class DebuggerProtocolException : DebuggerException
		{
			/// <summary>
			/// Read only by the constructors here: they hold the raw code and the normalised
			/// response and token text behind the message.
			/// </summary>
			private int m_sessionManagerErrorCode;
			private string m_sessionManagerProtocolResponse;
			private string m_sessionManagerProtocolToken;
			/// <summary>
			/// The two-argument form stores an empty token, so for a code outside the named cases
			/// GetMessage picks the no-token format.
			/// </summary>
			public DebuggerProtocolException(int _sessionManagerErrorCode, string _sessionManagerProtocolResponse) : base(GetMessage(_sessionManagerErrorCode, _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "", ""))
			{
				m_sessionManagerErrorCode = _sessionManagerErrorCode;
				m_sessionManagerProtocolResponse = _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "";
				m_sessionManagerProtocolToken = "";
			}
			public DebuggerProtocolException(int _sessionManagerErrorCode, string _sessionManagerProtocolResponse, string _sessionManagerProtocolToken) : base(GetMessage(_sessionManagerErrorCode, _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "", _sessionManagerProtocolToken != null ? _sessionManagerProtocolToken : ""))
			{
				m_sessionManagerErrorCode = _sessionManagerErrorCode;
				m_sessionManagerProtocolResponse = _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "";
				m_sessionManagerProtocolToken = _sessionManagerProtocolToken != null ? _sessionManagerProtocolToken : "";
			}			
			/// <summary>
			/// Casts the code to TaskStatus. Each of the eight named statuses yields a fixed
			/// resource identifier string that leaves out the response and token. Any other code is
			/// formatted into text together with the response.
			/// </summary>
			static private string GetMessage(int _sessionManagerErrorCode, string _sessionManagerProtocolResponse, string _sessionManagerProtocolToken )
			{
				string errorString = "";
				try
				{
					switch ((TaskStatus)_sessionManagerErrorCode)
					{
						case TaskStatus.Busy:
							errorString = ResourceIDs.ClientAlreadyExistsError.ToString();
							break;
						case TaskStatus.Conflict:
							errorString = ResourceIDs.ClientNotFoundError.ToString();
							break;
						case TaskStatus.Unavailable:
							errorString = ResourceIDs.ConnectionTimeoutError.ToString();
							break;
						case TaskStatus.AccessDenied:
							errorString = ResourceIDs.ConnectionNotFound.ToString();
							break;
						case TaskStatus.InvalidArgument:
							errorString = ResourceIDs.RoutineNotSupportedError.ToString();
							break;
						case TaskStatus.NotFound:
							errorString = ResourceIDs.RoutineNotFoundError.ToString();
							break;
						case TaskStatus.Cancelled:
							errorString = ResourceIDs.ManagerCommunicationError.ToString();
							break;
						case TaskStatus.Timeout:
							errorString = ResourceIDs.UserPrivilegeError.ToString();
							break;
						default:
							// The token picks the format. With token "T" the text gets the code,
							// the response and "T". With an empty token
							// DebuggerProtocolErrorNoToken gets only the code and the response.
							if(!string.IsNullOrEmpty(_sessionManagerProtocolToken))
								errorString = ResourceIDs.DebuggerProtocolError.FormatString(_sessionManagerErrorCode.ToString(), _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "", _sessionManagerProtocolToken != null ? _sessionManagerProtocolToken : "");
							else
								errorString = ResourceIDs.DebuggerProtocolErrorNoToken.FormatString(_sessionManagerErrorCode.ToString(), _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "");
							break;
					}
				}
				catch  //General Exceptions
				{
				}
				// The catch above swallows any error from the mapping or formatting, so the
				// message can be an empty string.
				return errorString;
			}
		}
	#endregion
}
