using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using IBM.Selnetec.Interop;
using IBM.Selnetec.BaseForms;
using IBM.Selnetec.Installer;
using Guid = System.Guid;

namespace GimInstaller
{
	#region IniFile
	
	#region IniFile classes and subclasses
	/// <summary>
	/// This class represents an initialization file in C# .NET.
	/// </summary>
	internal class IniFile
	{
		#region Data
		/// <summary>
		/// This object contains the groups in the INI file.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> groups;		
		#endregion Data
		
		#region Class Constructor
		/// <summary>
		/// This the class constructor.
		/// </summary>
		/// <remarks>
		/// This is the class constructor.  It initializes the class.
		/// </remarks>
		internal IniFile()
		{
			// Initialize the IniFile object
			groups = new Dictionary<string, Dictionary<string, string>>();		
		}
		#endregion Class Constructor
		
		#region Event Handlers
		/// <summary>
		/// This is the IniFile error event handler
		/// </summary>
		/// <remarks>
		/// This event handler is used to handle these events.
		/// </remarks>
		internal event ParserEventHandler ParserError;
		#endregion Event Handlers
		
		#region Publci Properties
		/// <summary>
		/// This is the Groups property.
		/// </summary>
		/// <remarks>
		/// This is the Groups property.
		/// </remarks>
		internal string[] Groups
		{
			get 
			{
				Dictionary<string, Dictionary<string, string>>.KeyCollection keys = groups.Keys;
				string[] list = new string[keys.Count];
				int count = 0;
				foreach (string key in keys)
					list[count++] = key;

				return list; 
			}
		}
		#endregion Public Properties
		
		#region IniFile public methods
		/// <summary>
		/// This method checks for the existence of a specified a group.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <returns>True if group exist, false if not.</returns>
		/// <remarks>
		/// This method checks for the existence of a specified a group.
		/// </remarks>
		internal bool ContainsGroup(string groupName)
		{
			// Group names are stored upper-cased, so every lookup upper-cases its argument first;
			// a null groupName throws NullReferenceException here rather than returning false.
			return groups.ContainsKey(groupName.ToUpper());
		}	// End Of Method "ContainsGroup"
		
		/// <summary>
		/// This method adds a group to a ini configuration file.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <remarks>
		/// This method adds a group to a ini configuration file.
		/// </remarks>
		internal void AddGroup(string groupName)
		{
			Dictionary<string, string> group = new Dictionary<string, string>();
			// Dictionary.Add throws ArgumentException if the group already exists, so Load checks
			// ContainsGroup before calling this.
			groups.Add (groupName.ToUpper(), group);
		}	// End Of Method "AddGroup"
		
		/// <summary>
		/// This method deletes a group from a ini configuration file.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <remarks>
		/// This method deletes a group from a ini configuration file.  
		/// </remarks>
		internal void DeleteGroup(string groupName)
		{				
			groups.Remove (groupName.ToUpper());
		}	// End Of Method "DeleteGroup"
		
		/// <summary>
		/// This method returns true/false if a parameter exists in a ini configuration file.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <param name="parameterName">Parameter Name.</param>
		/// <returns>True if the parameter exists in ini file, false if not.</returns>
		/// <remarks>
		/// This method returns true/false if a parameter exists in a ini configuration file.
		/// </remarks>
		internal bool ContainsParameter(string groupName, string parameterName)
		{
			// Indexing an absent group throws KeyNotFoundException; callers must ensure the group
			// exists before testing for a parameter.
			return groups[groupName.ToUpper()].ContainsKey(parameterName.ToUpper());
		}	// End Of Method "ContainsParameter"
		
		/// <summary>
		/// This method adds a parameter to  a ini configuration file.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <param name="parameterName">Parameter Name.</param>
		/// <param name="value">Parameter Value.</param>
		/// <remarks>
		/// This methid adds a parameter to a ini configuration file.
		/// </remarks>		
		internal void AddParameter(string groupName, string parameterName, string value)
		{
			// Throws ArgumentException on a duplicate parameter name; UpdateParameter is the
			// variant that overwrites instead.
			groups[groupName.ToUpper()].Add(parameterName.ToUpper(), value);
		}	// End Of Method "AddParameter"
		
		/// <summary>
		/// This method delete a parameter from a ini configuration file.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <param name="parameterName">Parameter Name.</param>
		/// <remarks>
		/// This methid delete a parameter from a ini configuration file.
		/// </remarks>		
		internal void DeleteParameter(string groupName, string parameterName)
		{
			groups[groupName.ToUpper()].Remove(parameterName.ToUpper());
		}	// End Of Method "DeleteParameter"
		
		/// <summary>
		/// This method update a parameter in a ini configuration file.
		/// </summary>
		/// <remarks>
		/// This method update a parameter in a ini configuration file.
		/// </remarks>
		internal void UpdateParameter(string groupName, string parameterName, string value)
		{
			// The indexer setter adds the parameter when missing and overwrites it when present,
			// so repeated keys in a file keep the last value.
			groups[groupName.ToUpper()][parameterName.ToUpper()] = value;
		}
		
		/// <summary>
		/// This method defaults a parameter to a specified value if it does not exist in the ini configuration file.
		/// </summary>
		/// <remarks>
		/// This method defaults a parameter to a specified value if it does not exist in the ini configuration file.
		/// </remarks>
		internal void DefaultParameter(string groupName, string parameterName, string value)
		{
			// Only fills in a value when the parameter is absent, so an existing value, even an
			// empty string, is left untouched.
			if (!ContainsParameter(groupName, parameterName))
				UpdateParameter(groupName, parameterName, value);
		}
		
		/// <summary>
		/// This method returns a the value of parameter.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <param name="parameterName">Parameter Name.</param>
		/// <returns>Value of parameter.</returns>
		/// <remarks>
		/// This method returns a the value of parameter.
		/// </remarks>		
		internal string GetParameter(string groupName, string parameterName)
		{
			// Throws KeyNotFoundException when either the group or the parameter is missing; check
			// with ContainsParameter first.
			return groups[groupName.ToUpper()][parameterName.ToUpper()];
		}	// End of Method "GetParameter"
		
		/// <summary>
		/// This method returns a list of properties for a specified group.
		/// </summary>
		/// <param name="groupName">Group Name.</param>
		/// <returns>List of parameters in group.</returns>
		/// <remarks>
		/// This method returns a list of properties for a specified group.
		/// </remarks>		
		internal string[] Parameters(string groupName)
		{
			Dictionary<string, string>.KeyCollection keys = groups[groupName.ToUpper()].Keys;
			string[] list = new string[keys.Count];
			int count = 0;
			foreach (string key in keys)
				list[count++] = key;

			return list;
		}	// End Of Method "Parameters"
		
		/// <summary>
		/// This method reads a ini configuration file.
		/// </summary>
		/// <remarks>
		/// This method reads a ini configuration file.
		/// </remarks>    		
		internal void Load(string filePath)
		{
			StreamReader sr;
			string[] values;
			string groupName = null;
			try
			{
				// Any I/O failure here, such as a missing file, is caught below and reported
				// through ParserError instead of being thrown to the caller.
				sr = File.OpenText(filePath);
				
				using (sr)
				{
					for (String line; (line = sr.ReadLine()) != null; )
					{
						line = line.Trim();
						if (line.Length > 0)
							switch (line[0])
						{
							case '[':
								int indx = line.IndexOf(']');
								// Requires at least one character between the brackets: "[]" gives
								// indx 1 and is reported as malformed, and a line with no ']'
								// gives -1.
								if (indx > 1)
								{
									// Text after the closing bracket is ignored, so "[Main] x"
									// becomes group "MAIN".
									groupName = line.Substring(1, indx - 1).Trim().ToUpper();
									if (!ContainsGroup(groupName))
										AddGroup(groupName);
								}
								else
									ParserError.Invoke(this, new ParserEventArgs("Malformed group name", line));
								break;
							case ';':
								break;
							default:
								// parameter
								values = line.Split(new char[] {'='}, 2);
								// Parameters that appear before any group header have nowhere to
								// go and are reported as missing a group name.
								if (groupName != null)
								{
									if (values.Length == 2)
										UpdateParameter(groupName, values[0].Trim(), values[1].Trim());
									else
										ParserError.Invoke(this, new ParserEventArgs("Malformed parameter entry", line));
								}
								else
									ParserError.Invoke(this, new ParserEventArgs("Missing group name", line));
								break;						
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Only the exception message is passed on; parsing stops at the failing line, and
				// groups read up to that point are kept.
				ParserError.Invoke(this, new ParserEventArgs("Exception: ", ex.Message));
			}
		}	// End Of Method "Load"
		
		/// <summary>
		/// This method writes a configuration file to disk.
		/// </summary>
		/// <param name="filePath">File path.</param>
		/// <remarks>
		/// This method writes a configuration file to disk.
		/// </remarks>    		
		internal void Save(string filePath)
		{
			// The group names are copied to an array first, and each group's parameters are copied
			// likewise below, so the file is written from snapshots.
			string[] groupKeys = Groups;			
			// File.CreateText overwrites an existing file, so comments and the original order and
			// casing of names in a loaded file are not preserved.
			using (StreamWriter sw = File.CreateText(filePath))
			{
				string[] values;
				// Process the groups
				foreach (string groupKey in groupKeys)
				{
					sw.WriteLine("[{0}]",groupKey);
					values = Parameters(groupKey);
					
					foreach (string value in values)				
						sw.WriteLine("{0}={1}", value, GetParameter(groupKey, value));
					
					// A blank line after each group separates sections; Load skips blank lines, so
					// the written file reads back unchanged.
					sw.WriteLine();
				}
			}
		}	// End Of Method "Save"
		#endregion IniFile public methods
	}	// End Of Class

	#endregion IniFile
	
	#endregion IniFileParser
}
