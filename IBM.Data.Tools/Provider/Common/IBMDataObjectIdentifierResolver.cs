using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Contains methods to resolve/construct identifier relationships from
    /// a connection and from a parent to their children.
    /// </summary>
    class IBMDataObjectIdentifierResolver : DataObjectIdentifierResolver, IObjectWithSite
    {
        #region private members
        /// <summary>
        /// Holds the connection used to fill in a default schema and to look up table owners.
        /// </summary>
        private VSConnection _connection;
        /// <summary>
        /// Remembers the last resolved schema in slot 0 and its object name in slot 1, so a repeat
        /// lookup of the same name skips the owner query.
        /// </summary>
        private object[] oldObj = new object[4];
        private string schema = "";
        #endregion

        #region constructors
        public IBMDataObjectIdentifierResolver(VSConnection connection)
        {
            this._connection = connection;
        }
        #endregion

        #region public methods
        protected override object[] QuickExpandIdentifier
                                    (string typeName, object[] partialIdentifier)
        {
            //
            // Validate parameters.
            //

            if (typeName == null)
                throw new ArgumentNullException("typeName");

            object[] quickExpandIdentifier = null;

            if (partialIdentifier != null)
            {
                int idLength = GetIdentifierLength(typeName);

                //
                // The partial identifier may be longer than the expected
                // length (some IBM.Data.DB2 nodes nest to an arbitrary depth)
                //

                if (partialIdentifier.Length > idLength)
                    idLength = partialIdentifier.Length;

                if (idLength > 0)
                {
                    //
                    // Create an array of the appropriate length. If the
                    // length of partialIdentifer is shorter than idLength,
                    // the array will be padded at the beginning with nulls.
                    //

                    quickExpandIdentifier = new object[idLength];

                    try
                    {
                        // The copy is right-aligned: a two-part partial for a four-part type lands
                        // in slots 2 and 3, leaving slots 0 and 1 null.
                        partialIdentifier.CopyTo(quickExpandIdentifier, (idLength - partialIdentifier.Length));
                    }
                    catch
                    {
                        throw new System.InvalidOperationException();
                    }

                    //
                    // Assure that a non-null database name is provided.
                    //

                    if (!((quickExpandIdentifier[0] is string) ||
                          (quickExpandIdentifier[0] == null)))
                    {
                        schema = _connection.DefaultUserID;
                        quickExpandIdentifier[0] = schema;
                    }
                }
            }

            return quickExpandIdentifier;
        }

        public override object[] ExpandIdentifier(string typeName,
                                        object[] partialIdentifier, bool refresh)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(864);
            //
            // Validate parameters.
            //

            if (typeName == null)
                throw new ArgumentNullException("typeName");


            object[] expandIdentifier = null;

            if (partialIdentifier != null)
            {
                //
                // Get the length of identifier expected for this type.
                //
                schema = null;
                int idLength = GetIdentifierLength(typeName);

                //
                // The partial identifier may be longer than the expected
                // length (some IBM.Data.DB2 nodes nest to an arbitrary depth)
                //

                if (partialIdentifier.Length > idLength)
                    idLength = partialIdentifier.Length;

                if (idLength > 0)
                {
                    //
                    // Create an array of the appropriate length. If the
                    // length of partialIdentifer is shorter than idLength,
                    // the array will be padded at the beginning with nulls.
                    //

                    expandIdentifier = new object[idLength];

                    try
                    {
                        partialIdentifier.CopyTo(expandIdentifier, (idLength - partialIdentifier.Length));
                    }
                    catch
                    {
                        throw new System.InvalidOperationException();
                    }

                    //
                    //This check is required to support  accessing data objects when current user  
                    //is not owner of objects e.g. System Data, Functions,TableF etc.
                    //

                    if (!(expandIdentifier[0] is string))
                    {
                        schema = DB2ObjectIdentifierConverter.getfinalStr();

                        // The converter's last string is taken as "schema.object"; its schema part
                        // is used only when the object part matches slot 1, else the lookups below
                        // find the schema.
                        string[] newArr = schema == null ? new string[0] : schema.Split(new char[] {'.'});
                        schema = null;
                        if(newArr.Length >1 && newArr[1] != null &&
                           expandIdentifier[1] != null &&
                           SQLIdentifierFormatter.ParseUserIdentifier(newArr[1]).Equals(expandIdentifier[1].ToString()))
                        {
                            schema = newArr[0];
                            schema = SQLIdentifierFormatter.ParseUserIdentifier(schema);
                        }
                        else if (oldObj[1] != null &&
                                 oldObj[1].ToString().Trim().Length > 0 &&
                                 expandIdentifier[1] != null && 
                                 oldObj[1].ToString().Equals(expandIdentifier[1].ToString()))
                        {
                            schema = oldObj[0].ToString();
                        }
                        else if(expandIdentifier[1] != null)
                        {
                            schema = getSchema(_connection, typeName, expandIdentifier[1].ToString());
                        }

                        // When no owner is found, the current schema is used first and the default
                        // user ID second.
                        if (schema == null)
                        {
                            if (_connection.CurrentSchema != null)
                                schema = _connection.CurrentSchema;
                            else
                                schema = _connection.DefaultUserID;
                        }

                        // Cache the result for the next call with the same object name.
                        oldObj[0] = schema;
                        oldObj[1] = expandIdentifier[1];
                    }

                    if (schema != null)
                        expandIdentifier[0] = schema;

                }
            }

            for (int i = 0; expandIdentifier != null && i < expandIdentifier.Length; i++)
            {
                VsaiDB2Trace.pdFncData1(Convert.ToUInt32(864),
                                        Convert.ToUInt32(0x001), VsaiDB2Trace.PD_TYPE_STRING, 0,
                                        Convert.ToString("identifier " + i + " " +
                                                expandIdentifier[i]));
            }

            return expandIdentifier;
        }
        
        /// <summary>
        /// Returns the table owner, or null for an empty name, a non-table type, or any failure,
        /// including no matching row.
        /// </summary>
        private string getSchema(VSConnection _connection, string typeName, string objectName)
        {
            string owner = null;
            string SQL = "";
            
            if (objectName == null || objectName.Trim().Length == 0)
                return owner;

            try
            {
                // Only tables are looked up; other types fall through and return null.
                if (typeName != null && typeName.ToUpperInvariant().Equals("TABLE"))
                {
                    // The owner is read from the Informix systables catalog, matched by table
                    // name.
                    SQL = "SELECT owner " +
                          "  FROM informix.systables " +
                          "  WHERE tabname = ?";

                    System.Data.Common.DbConnection conn = _connection.DbConnectionInst;
                    System.Data.Common.DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = SQL;
                    System.Data.Common.DbParameter tabNameParam = cmd.CreateParameter();
                    tabNameParam.Value = objectName;
                    cmd.Parameters.Add(tabNameParam);
                    System.Data.Common.DbDataReader dr = cmd.ExecuteReader();
                    // With no matching row, GetString throws; the catch below turns that into a
                    // null owner.
                    dr.Read();
                    owner = dr.GetString(0);
                    dr.Close();
                }
            }
            catch(Exception e)
            {
                //ignore
            }
            return owner;
        }

        protected override object[] QuickContractIdentifier(string typeName,
                                                            object[] fullIdentifier)
        {
            //
            // Validate parameters.
            //

            if (typeName == null)
                throw new ArgumentNullException("typeName");

            // Empty and User types are handled by the base class; all others are returned
            // unchanged after recording their schema.
            if ((typeName == "") || (typeName == "User"))
                return base.QuickContractIdentifier(typeName, fullIdentifier);

            //
            // Validate the database name is present.
            //
            if (fullIdentifier != null)
            {
                int idLength = fullIdentifier.Length;

                if (idLength > 0)
                {
                    if (fullIdentifier[0] != null)
                    {
                        schema = fullIdentifier[0] as string;
                    }
                }
            }

            return fullIdentifier;
        }

        //
        // This method reports the number of elements expected to identify
        // any member of the given type.
        //

        internal static int GetIdentifierLength(string typeName)
        {
            switch (typeName)
            {
                case "":
                    {
                        return 0;
                    }

                case "User":
                    {
                        return 1;
                    }

                case "Table":
                case "View":
                case "Table__SE":
                case "View__SE":
                case "Procedure__SE":
                case "Function__SE":
                case "StoredProcedure":
                case "Function":
				{
					return 2;
				}

                case "Column":
                case "Index":
                case "ForeignKey":
                case "ViewColumn":
                case "StoredProcedureParameter":
                case "StoredProcedureColumn":
                case "FunctionParameter":
                case "FunctionColumn":
                    {
                        return 3;
                    }

                case "IndexColumn":
                case "ForeignKeyColumn":
                    {
                        return 4;
                    }

                default:
                    {
                        return 2;
                    }
            }
        }
        #endregion
       
        #region explicit interface members
        /// <summary>
        /// Always throws after clearing the out pointer, so a caller never gets a site back.
        /// </summary>
        void IObjectWithSite.GetSite(ref Guid riid, out IntPtr ppvSite)
        {
            //
            // The Microsoft wrapper for this method does not perform a 
            // sanity check on the passed value as it should. The easiest
            // solution is to throw an exception in all cases.
            //

            ppvSite = System.IntPtr.Zero;
            throw new System.NotImplementedException();
        }

        void IObjectWithSite.SetSite(Object pUnkSite)
        {
        }
        #endregion
    }
}
