/*
 * Turns per-grantee privilege settings into one SQL script of role creation, GRANT and REVOKE
 * statements. Each GetGrantRevokeStatement overload stores the server object in scObj, clears
 * isMultipleUsers and checks for duplicates before doing anything else. It then calls a
 * CreateGrantRevokeStatement overload once per grantee. Those methods sort the privileges into
 * comma lists and pass them to the virtual GenerateGrantRevokeStatement, which subclasses override
 * to write the statement text. While they run they set isMultipleUsers on a blank grantee; after
 * the loop the caller turns that flag and the duplicate result into an exception that still
 * carries the finished script.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSPrivilegeDB2.
	/// </summary>
	public class VSPrivilegeDB2 : VSPrivilege
	{
		/// <summary>
		/// The localized string for the public grantee.
		/// </summary>
		public string UserPublic = CNLS.loadString ("PRIVILEGE_PUBLIC");
		public ArrayList YesNo;
		public ArrayList YesNoGrant;
		/// <summary>
		/// StatementSeparator is a string.
		/// </summary>
		public string StatementSeparator;
		/// <summary>
		/// Shared between calls: reset by each GetGrantRevokeStatement overload, set by either
		/// CreateGrantRevokeStatement overload when a grantee name is null or blank, and read once
		/// the loop ends.
		/// </summary>
		bool isMultipleUsers;
		/// <summary>
		/// scObj is of type IBM.Data.Tools.BravoZa.ServerCore.
		/// </summary>
		public IBM.Data.Tools.BravoZa.ServerCore scObj;
		/// <summary>
		/// listOfRoles is an ArrayList of all the roles from the DB2.
		/// </summary>
		public ArrayList listOfRoles;

		/// <summary>
		/// Constructor for VSPrivilegeDB2.
		/// </summary>
		public VSPrivilegeDB2(VSConnection vsConnection)
			: base(vsConnection)
		{
			// Read by the subclass generators, which place it on its own line before each
			// statement they emit.
			StatementSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;
		}
		/// <summary>
		/// This method is to get DBObject.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			return null;
		}

		/// <summary>
		/// This method is to get GrantRevokeStatement.
		/// </summary>
		public override string GetGrantRevokeStatement(List<IBM.Data.Tools.BravoZa.IPrivilege> listOfDbObjects, IBM.Data.Tools.BravoZa.IServerCore sc)
		{

			string sqlString = null;
			isMultipleUsers = false;
			// The duplicate check runs before any SQL is built, but its result is only acted on
			// after the whole script exists.
			bool isDuplicate = IsDuplicate(listOfDbObjects);
			scObj = sc as IBM.Data.Tools.BravoZa.ServerCore;

			if (scObj != null)
			{
				// The role list is fetched again on every call; if sc is not a ServerCore,
				// listOfRoles keeps whatever an earlier call stored.
				this.listOfRoles = scObj.RefreshRolesList();
			}

			if (listOfRoles != null)
			{
				if (listOfRoles.Count != 0)
				{
					for (int i = 0; i < listOfRoles.Count; i++)
					{
						// With roles R1 and R2 the prefix becomes "\r\n@\r\nCREATE ROLE
						// R1\r\n@\r\nCREATE ROLE R2", and the next line closes it with "\r\n@".
						sqlString = sqlString + "\r\n@" + "\r\n" + "CREATE ROLE " + listOfRoles[i];
					}
					sqlString = sqlString + "\r\n@";
				}
			}

			try
			{
				if (listOfDbObjects != null)
				{
					if (listOfDbObjects.Count != 0)
					{
						foreach (IBM.Data.Tools.BravoZa.IPrivilege priv in listOfDbObjects)
						{
							IBM.Data.Tools.BravoZa.Privilege p = priv as IBM.Data.Tools.BravoZa.Privilege;
							// Appending to a null string works like appending to an empty one, so
							// a grantee whose builder returns null adds nothing.
							sqlString = sqlString + CreateGrantRevokeStatement(p);
						}
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privileges).TraceError, e.StackTrace);
				throw new IBM.Data.Tools.Provider.Common.VSProviderException("GetGrantRevokeStatement(ListOfDbObjects) failed:", e);
			}

			// A missing grantee takes priority: when both problems occur, the two messages are
			// joined into one exception.
			if (isMultipleUsers)
			{
				if (isDuplicate)
				{
					// The exception carries the script built so far, so the caller gets the error
					// text and the SQL together.
					throw new VSCreateDDLException(CNLS.loadString("AUTH_VIEW_ERRORS_MISSINGUSER") +
						" and " + CNLS.loadString("AUTH_VIEW_ERRORS_DUPLICATES"), sqlString);
				}
				else
				{
					throw new VSCreateDDLException(CNLS.loadString("AUTH_VIEW_ERRORS_MISSINGUSER"), sqlString);
				}
			}
			else if (isDuplicate)
			{
				throw new VSCreateDDLException(CNLS.loadString("AUTH_VIEW_ERRORS_DUPLICATES"), sqlString);
			}
			return sqlString;
		}
		/// <summary>
		/// This method generates the grant/revoke string.
		/// </summary>
		public virtual string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
		{
			// The base version always yields null, so only subclasses that override this produce
			// any statement text.
			return null;
		}
		/// <summary>
		/// This method creates grant/revoke statement.
		/// </summary>
		public string CreateGrantRevokeStatement(IBM.Data.Tools.BravoZa.Privilege priv)
		{
			string sqlString = null;
			string grantString = "GRANT ";
			string grantOptionString = "GRANT ";
			string privilegeFor = "";
			string strOption = "";

			string identifier = priv.AuthName;
			bool isFirstGrant = false;
			bool isFirstGrantOption = false;

			try
			{
				SortedList sortedList = priv.Privileges;
				priv.IsAlreadyBuilt();

				if (priv.IsUser)
					privilegeFor = "USER";
				else
					privilegeFor = "GROUP";

				// A null or blank grantee only raises the shared flag; the statement is still
				// built, and the caller reports the problem later.
				if (identifier != null)
				{
					if (identifier.Trim().Length == 0)
					{
						isMultipleUsers = true;
					}
				}
				else
				{
					isMultipleUsers = true;
				}

				string privilege = "";

				for (int i = 0; i < sortedList.Count; i++)
				{
					privilege = sortedList.GetKey(i).ToString().ToUpper();
					// In privileges-only mode every entry counts as the NO choice, so neither list
					// gains a privilege.
					if (priv.IsPrivilegesOnly())
						strOption = CNLS.loadString("PRIVILEGE_NO").ToUpper();
					else
						strOption = (sortedList.GetByIndex(i)).ToString().ToUpper();
					// A YES value goes into the plain GRANT list and a GRANT value into the WITH
					// GRANT OPTION list; any other value adds nothing. Each added entry is
					// followed by ", ", giving for example "GRANT SELECT, INSERT, ".
					if (strOption.Equals(CNLS.loadString("PRIVILEGE_YES").ToUpper()))
					{
						grantString = grantString + privilege + ", ";
						isFirstGrant = true;
					}
					else if (strOption.Equals(CNLS.loadString("PRIVILEGE_GRANT").ToUpper()))
					{
						grantOptionString = grantOptionString + privilege + ", ";
						isFirstGrantOption = true;
					}
				}

				string objName = GetObjectName(scObj);
				UIUtilities.CleanupSpecialChars(ref identifier);
				// A null revoke list with revokeExists set to false means only grant statements
				// can come out for a new grantee.
				sqlString = GenerateGrantRevokeStatement(grantString, null, grantOptionString, isFirstGrant, false, isFirstGrantOption, identifier, privilegeFor, objName);

			}
			catch(Exception e)
			{
				// Any failure is logged and null is returned, so this grantee adds nothing to the
				// caller's script.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privileges).TraceError, "Error in the CreateGrantRevokeStatement(Privilege priv) method in VSPrivilegeDB2");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privileges).TraceError, e.StackTrace);
			}

			return sqlString;
		}
		/// <summary>
		/// This method creates the grant/revoke statement for the changes between an old and a new privilege.
		/// </summary>
		public string CreateGrantRevokeStatement(IBM.Data.Tools.BravoZa.Privilege newPriv, IBM.Data.Tools.BravoZa.Privilege oldPriv)
		{
			string sqlString = null;

			string grantString = "GRANT ";
			string revokeString = "REVOKE ";
			string grantOptionString = "GRANT ";
			
			string privilegeFor = "";
			string strOption = "";

			string identifier = newPriv.AuthName;
			bool isFirstGrant = false;
			bool isFirstRevoke = false;
			bool isFirstGrantOption = false;

			try
			{
				SortedList sortedListNew = newPriv.Privileges;
				SortedList sortedListOld = oldPriv.Privileges;
				newPriv.IsAlreadyBuilt();

				if (newPriv.IsUser)
					privilegeFor = "USER";
				else
					privilegeFor = "GROUP";

				if (identifier != null)
				{
					if (identifier.Trim().Length == 0)
					{
						isMultipleUsers = true;
					}
				}
				else
				{
					isMultipleUsers = true;
				}

				string privilege = "";

				// Old and new values are paired by index, so both SortedLists need the same keys.
				// Because SortedList orders by key, the same key set gives the same order.
				for (int i = 0; i < sortedListNew.Count; i++)
				{
					privilege = sortedListNew.GetKey(i).ToString().ToUpper();

					if (newPriv.IsPrivilegesOnly())
						strOption = CNLS.loadString("PRIVILEGE_NO").ToUpper();
					else
						strOption = (sortedListNew.GetByIndex(i)).ToString().ToUpper();

					if (strOption.Equals(CNLS.loadString("PRIVILEGE_YES").ToUpper()))
					{
						// Example: if SELECT was GRANT and is now YES, it lands in both lists,
						// giving REVOKE SELECT followed by GRANT SELECT. This drops the grant
						// option and keeps the plain privilege.
						if (strOption != (sortedListOld.GetByIndex(i)).ToString().ToUpper())
						{
							if (sortedListOld.GetByIndex(i).ToString().ToUpper().Equals(CNLS.loadString("PRIVILEGE_GRANT").ToUpper()))
							{
								revokeString = revokeString + privilege + ", ";
								isFirstRevoke = true;
								grantString = grantString + privilege + ", ";
								isFirstGrant = true;
							}
							else
							{
								grantString = grantString + privilege + ", ";
								isFirstGrant = true;
							}

						}
					}
					else if (strOption.ToUpper().Equals(CNLS.loadString("PRIVILEGE_GRANT").ToUpper()))
					{
						// Moving to GRANT from any other value only adds a WITH GRANT OPTION
						// grant; nothing is revoked first.
						if (strOption != (sortedListOld.GetByIndex(i)).ToString().ToUpper())
						{
							grantOptionString = grantOptionString + privilege + ", ";
							isFirstGrantOption = true;
						}
					}
					else
					{
						// Any other new value (NO, or every entry in privileges-only mode) that
						// differs from the old one is revoked.
						if (strOption != (sortedListOld.GetByIndex(i)).ToString().ToUpper())
						{
							revokeString = revokeString + privilege + ", ";
							isFirstRevoke = true;
						}
					}
				}

				string objName = GetObjectName(scObj);
				UIUtilities.CleanupSpecialChars(ref identifier);
				sqlString = GenerateGrantRevokeStatement(grantString, revokeString, grantOptionString, isFirstGrant, isFirstRevoke, isFirstGrantOption, identifier, privilegeFor, objName);
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privileges).TraceError, "Error in the CreateGrantRevokeStatement(Privilege newPriv, Privilege oldPriv)");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privileges).TraceError, e.StackTrace);
			}
			return sqlString;
		}
		/// <summary>
		/// This method is used to get the grant/revoke statement.
		/// </summary>
		public override string GetGrantRevokeStatement(List<IBM.Data.Tools.BravoZa.IPrivilege> listOfOldPrivObjects, List<IBM.Data.Tools.BravoZa.IPrivilege> listOfNewPrivObjects, IBM.Data.Tools.BravoZa.IServerCore sc)
		{
			scObj = sc as IBM.Data.Tools.BravoZa.ServerCore;
			string sqlString = null;
			isMultipleUsers = false;
			bool isDuplicate = IsDuplicate(listOfNewPrivObjects);
			try
			{
				foreach (IBM.Data.Tools.BravoZa.IPrivilege privNew in listOfNewPrivObjects)
				{
					IBM.Data.Tools.BravoZa.Privilege newPriv = privNew as IBM.Data.Tools.BravoZa.Privilege;
					// Entries whose grant stands on the server are compared against their old counterpart; all other
					// entries get a full grant from their current settings.
					if (newPriv.StatusId.Equals(IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString()))
					{
						foreach (IBM.Data.Tools.BravoZa.IPrivilege privOld in listOfOldPrivObjects)
						{
							IBM.Data.Tools.BravoZa.Privilege oldPriv = privOld as IBM.Data.Tools.BravoZa.Privilege;
							// A match needs the same name and the same user-or-group kind. If no
							// old entry matches, the entry adds nothing to the script.
							if (newPriv.AuthName.Equals(oldPriv.AuthName))
								if (newPriv.IsUser == oldPriv.IsUser)
								{
									sqlString = sqlString + CreateGrantRevokeStatement(newPriv, oldPriv);
									break;
								}
						}
					}
					else
					{
						sqlString = sqlString + CreateGrantRevokeStatement(newPriv);
					}
				}
			}
			catch (Exception e)
			{
				// Any failure in the loop is wrapped and rethrown without tracing, and the script
				// built so far is lost.
				throw new VSProviderException("GetGrantRevokeStatement(List<IPrivilege> listOfOldPrivObjects, List<IPrivilege> listOfNewPrivObjects) failed:", e);
			}

			if (isMultipleUsers)
			{
				if (isDuplicate)
					throw new VSCreateDDLException(CNLS.loadString("AUTH_VIEW_ERRORS_MISSINGUSER") +
						" and " + CNLS.loadString("AUTH_VIEW_ERRORS_DUPLICATES"), sqlString);

				throw new VSCreateDDLException(CNLS.loadString("AUTH_VIEW_ERRORS_MISSINGUSER"), sqlString);
			}

			if (isDuplicate)
				throw new VSCreateDDLException(CNLS.loadString("AUTH_VIEW_ERRORS_DUPLICATES"), sqlString);

			return sqlString;
		}

		/// <summary>
		/// Method to check duplicate privileges.
		/// </summary>
		/// <param name="listOfDbObjects">A List of db objects.</param>
		private bool IsDuplicate(List<IBM.Data.Tools.BravoZa.IPrivilege> listOfDbObjects)
		{
			bool isDuplicate = false;

			try
			{
				if (listOfDbObjects != null)
				{
					if (listOfDbObjects.Count != 0)
					{
						// Each pair is compared once, with j starting after i. For n entries that
						// is n(n-1)/2 comparisons, and the check stops at the first match.
						for (int i = 0; i < listOfDbObjects.Count; i++)
						{
							IBM.Data.Tools.BravoZa.Privilege priv1 = listOfDbObjects[i] as IBM.Data.Tools.BravoZa.Privilege;
							for (int j = i + 1; j < listOfDbObjects.Count; j++)
							{

								IBM.Data.Tools.BravoZa.Privilege priv2 = listOfDbObjects[j] as IBM.Data.Tools.BravoZa.Privilege;
								// A user and a group with the same name do not count as
								// duplicates.
								if (priv1.AuthName.Equals(priv2.AuthName))
									if (priv1.IsUser == priv2.IsUser)
									{
										isDuplicate = true;
										return isDuplicate;
									}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Failures are only traced; the method then returns false, or true if a duplicate
				// had already been found.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privileges).TraceError, e.StackTrace);
			}

			return isDuplicate;
		}
		/// <summary>
		/// This method gets object name.
		/// </summary>
		public virtual string GetObjectName(IBM.Data.Tools.BravoZa.ServerCore sc)
		{
			// Needs scObj to be set first by a GetGrantRevokeStatement overload; it builds the
			// schema-qualified name of that object for every ON clause.
			return SQLIdentifierFormatter.CombineTheNames(sc.SchemaName, sc.Name, null);
		}

	}
}
