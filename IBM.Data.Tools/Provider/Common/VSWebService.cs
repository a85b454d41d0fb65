/*
 * Validates web-service definitions and builds their detail XML for the data tools provider, on
 * top of the shared VSProviderObjectBase logic. constructCreateSQL collects localized validation
 * messages and throws VSCreateDDLException when any are found; creating a service then only adds a
 * node to the explorer hierarchy. GetXmlDbObjectDetails reads the catalog row(s) for a service
 * and, when a serialized Svcinfo blob is present, merges the namespace URI, deploy server and
 * operations from it into the table. GetXmlDbObjectDetailsDeep wraps that XML, and ReadBinary with
 * DataSetBinder deserializes the blob while limiting which types may be bound.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;
using IBM.Data.Tools;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Implementation of VSWebService class
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class VSWebService : VSProviderObjectBase<IWebSerivice>
    {        
        /// <summary>
        /// Holds the CRLF-separated messages from the latest constructCreateSQL call; that call
        /// resets it on entry, so it only reflects the most recent validation.
        /// </summary>
        public string validationErrors = "";
        public VSWebService(VSConnection vsConnection)
            :base ( vsConnection )
        { 
            // VSCacheElementStr is reused below as the DataTable name, and so as the element name
            // under NewDataSet that GetXmlDbObjectDetailsDeep looks up.
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.WebService";	
            VSCacheElementStr = "WEB_SERVICE";
            SetModelFeatureType(global::IBM.Data.Tools.ModelExtension.Common.ModelFeature.WebService);
            ObjectTypeVal = IBM.Data.Tools.db2vcxml.ObjectType.WEB_SERVICE;
            NameColumnName = "name";
            FolderName = CNLS.loadString("WebService");
        }

        /// <summary>
        /// Returns the hierarchy item id of the XmlSchemas node after running a command against it,
        /// or 0 when no hierarchy instance exists.
        /// </summary>
        public override int AddNodeToTree()
        {
            if (MExtensionFactory.hierInst != null)
            {
                int id = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/XmlSchemas");
                MExtensionFactory.hierInst.ExecuteCommand(id, new OleCommand(new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
                return id;
            }
            return 0;
        }
      

        /// <summary>
        /// No SQL is run here; after the argument checks, the only effect is the tree update, and a
        /// failure there is turned into a result of -1 instead of an exception.
        /// </summary>
        public override int ExecuteCreateObject(IWebSerivice dbObject, string sql)
        {
            if (dbObject == null || sql == null || sql.Length == 0)
            {
                throw new ArgumentException("ExecuteCreateObject");
            }
            int newItemId = 0;
            try
            {
                string error = null;
                if (error == null || error.Length == 0)
                {
                    try
                    {
                        newItemId = AddNodeToTree();
                    }
                    catch
                    {
                        newItemId = -1;
                    }
                }
               
            }
            catch (Exception e)
            {
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
            }
            return newItemId;
        }

        public override string GetCreateDDL(IWebSerivice dbObject)
        {
            return constructCreateSQL(dbObject);
        }
        
        

        /// <summary>
        /// Only validates; when every check passes the returned string is empty. A null dbObject
        /// returns the empty string at once without any validation or exception.
        /// </summary>
        public string constructCreateSQL( IBM.Data.Tools.BravoZa.IWebSerivice dbObject )
        {
            string createSQLStr = "";
            
            validationErrors = "";
            try
            {
                if ( dbObject == null)
                {
                    return createSQLStr;
                }
                IBM.Data.Tools.BravoZa.IWebSerivice svc = dbObject;
                if (svc == null)
                {
                    return createSQLStr;
                }

                // Each failed check appends its own localized message plus CRLF, so several
                // problems are reported together in one exception.
                if (!StringUtil.bIsStringValid(dbObject.Name))
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_WEBSERVICE_NAME") + "\r\n";
                }
                if (dbObject.namespaceURI == null || dbObject.namespaceURI.Length == 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_WEBSERVICE_NAMESPACE_URI") + "\r\n";
                }

                if (dbObject.ListOfOperations == null || dbObject.ListOfOperations.Count == 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_WEBSERVICE_MISSING_OPERATIONS") + "\r\n";
                }

                // Only a null deploy-server list is reported; an empty list passes this check.
                if (dbObject.ListOfDeployServers == null )
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_WEBSERVICE_MISSING_DEPLOYSERVER") + "\r\n";
            }
            catch (Exception ex)
            {
                // An exception during the checks is only traced, so the messages gathered before
                // it still cause the throw below.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, ex.Message);
                VsaiDB2Trace.FncData(811, 1, ex.Message);
            }

            if (validationErrors != null && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, validationErrors);
                VsaiDB2Trace.FncData(811, 2, validationErrors);
                // The exception carries both the joined messages and the (empty) statement text.
                throw new VSCreateDDLException(validationErrors, createSQLStr);
            }

            VsaiDB2Trace.FncData(811, 3, createSQLStr);
            return createSQLStr;
        }


       /// <summary>
       /// Returns the full details document when it contains a NewDataSet/WEB_SERVICE element, or
       /// an empty string when that element is missing; any failure is wrapped in
       /// VSGetObjectDetailsException.
       /// </summary>
       public override string GetXmlDbObjectDetailsDeep( string schemaName, string uniqueName)
        {
            if( schemaName == null || schemaName.Length == 0 || 
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetXmlDbObjectDetailsDeep");
            }

           
            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }

            XmlDocument     xmlDoc = new XmlDocument();
            try
            {
                // The DataSet has its default name, so the XML root is NewDataSet and each row
                // becomes an element named after VSCacheElementStr.
                string detailStr = GetXmlDbObjectDetails( schemaName, uniqueName);
                xmlDoc.LoadXml(detailStr);
                //select single elements
                XmlNode otherDataElement = xmlDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                if(otherDataElement == null)
                {
                    return "";
                }
                
            }
            catch (Exception e)
            {
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep", e); 
            }
            return xmlDoc.OuterXml;
    }

        /// <summary>
        /// Returns the service's catalog rows as DataSet XML, after merging in values from the
        /// serialized Svcinfo blob when row 0 has one.
        /// </summary>
        public override string GetXmlDbObjectDetails( string schemaName, string uniqueName)
        {
            string xmlStr = null;
            if( schemaName == null || schemaName.Length == 0 || 
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetXmlDbObjectDetails");
            }

            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: VSCacheElementStr is null");
            }

            
                
            try
                {
                XmlDocument xmlDoc = new XmlDocument();
               VSCommand command = GetDbObjectDetails(schemaName, uniqueName);
               System.Data.DataTable t = command.GetDataTable();
               t.TableName = VSCacheElementStr;
               byte[] binarydatain = null;
               // A service without its serialized info keeps the catalog's values.
               if (t != null && (t.Rows.Count > 0) && t.Rows[0]["Svcinfo"] is byte[])
               {
                   binarydatain = t.Rows[0]["Svcinfo"] as byte[];
                   // ReadBinary takes a file path, so the bytes are written to a uniquely named
                   // temp file, and the finally blocks close the writer and delete the file even
                   // if a step fails.
                   string tempFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
                   try
                   {
                       System.IO.File.Delete(tempFileName);
                   }
                   catch
                   { 
                   }
                   FileStream fs = new FileStream(tempFileName, FileMode.CreateNew);
                   BinaryWriter w = new BinaryWriter(fs);
                   try
                   {
                       w.Write(binarydatain);
                   }
                   finally
                   {
                       w.Close();
                       fs.Close();
                   }

                   System.Data.DataSet ds1 = new System.Data.DataSet();
                   try
                   {
                       ds1 = VSWebService.ReadBinary(tempFileName);
                   }
                   finally
                   {
                       System.IO.File.Delete(tempFileName);
                   }
                   try
                   {
                       if (t != null)
                       {
                           string ss = t.Rows[0]["NAMESPACEURI"].ToString();
                           // In the deserialized DataSet, table 1 row 0 supplies the namespace URI
                           // at item 0 and the deploy server at item 3; column names are matched
                           // without regard to case when only one column fits, so NAMESPACEURI and
                           // Namespaceuri name the same column.
                           t.Rows[0]["NAMESPACEURI"] = ds1.Tables[1].Rows[0].ItemArray[0];
                           ss = t.Rows[0]["DEPLOYEDSRVR"].ToString();
                           t.Rows[0]["DEPLOYEDSRVR"] = ds1.Tables[1].Rows[0].ItemArray[3];
                           // Builds one table row per serialized operation: with one catalog row
                           // and three operations, rows 1 and 2 are added as copies of row 0's
                           // service fields, then each row's Opername is set from item 0 of the
                           // matching operation row.
                           for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                           {
                               if (t.Rows.Count <= i)
                               {
                                   DataRow myDataRow = t.NewRow();
                                   myDataRow["Id"] = t.Rows[0]["Id"];
                                   myDataRow["Svcname"] = t.Rows[0]["Svcname"];
                                   myDataRow["Namespaceuri"] = t.Rows[0]["Namespaceuri"];
                                   myDataRow["Deployedsrvr"] = t.Rows[0]["Deployedsrvr"];
                                   myDataRow["Opername"] = t.Rows[0]["SVCNAME"];
                                   myDataRow["Operation"] = t.Rows[0]["SVCNAME"];
                                   t.Rows.Add(myDataRow);
                               }
                               ss = t.Rows[i]["Opername"].ToString();
                               t.Rows[i]["Opername"] = ds1.Tables[0].Rows[i].ItemArray[0];

                           }
                           t.AcceptChanges();
                           // The sixth column's length limit is raised to 32000 before the
                           // operation values, taken from item 1 of each operation row, are
                           // stored.
                           t.Columns[5].MaxLength = 32000;
                           for (int i = 0; i < t.Rows.Count; i++)
                           {
                               ss = t.Rows[i]["Operation"].ToString();
                               t.Rows[i]["Operation"] = ds1.Tables[0].Rows[i].ItemArray[1];
                           }
                           t.AcceptChanges();
                           // Clearing Svcinfo keeps the raw blob out of the returned XML.
                           t.Rows[0]["Svcinfo"] = null;
                           t.AcceptChanges();
                       }
                   }
                   catch
                   {
                   }
               }

              
               if (t != null)
               {
                   DataSet ret = new DataSet();
                   ret.Tables.Add(t);

                   xmlStr = ret.GetXml();
                   // Parsing the generated string into xmlDoc makes malformed XML fail here, where
                   // it is wrapped in VSGetObjectDetailsException.
                   xmlDoc.LoadXml(xmlStr);
               } 

            }
            catch (Exception e)
            {            
                throw new VSGetObjectDetailsException("Could not GetXmlDbObject", e);    
            }

            return xmlStr;
        }


        /// <summary>
        /// Deserializes a DataSet saved in binary remoting format from the given file, resolving
        /// every type through DataSetBinder; the stream is closed whether or not deserialization
        /// succeeds.
        /// </summary>
        public static DataSet ReadBinary(string FileName)
        {
            //Open the file and deserialize
            DataSet ds = new DataSet(); 
            ds.RemotingFormat = SerializationFormat.Binary;
            System.Runtime.Serialization.IFormatter formatter =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Binder = new DataSetBinder();

            Stream stream = new FileStream(FileName,
            FileMode.Open);
            try
            {
                ds = (DataSet) formatter.Deserialize(stream);
            }
            finally
            {
                stream.Close();
            }
            return ds;
        }

        /// <summary>
        /// Resolves each serialized type name and throws SerializationException unless the type
        /// comes from the DataSet's own assembly or lies in one of the listed namespaces of the
        /// core library assembly.
        /// </summary>
        private sealed class DataSetBinder : System.Runtime.Serialization.SerializationBinder
        {
            private static readonly string[] AllowedCoreNamespaces =
            {
                "System", "System.Collections", "System.Collections.Generic", "System.Globalization"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The false argument makes an unresolvable name return null, which then falls
                // through to the throw below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                // Delegate types and the delegate serialization holder are refused even when their
                // assembly would otherwise be accepted.
                if (type != null && !typeof(Delegate).IsAssignableFrom(type) &&
                    type.FullName != "System.DelegateSerializationHolder")
                {
                    if (type.Assembly == typeof(DataSet).Assembly)
                    {
                        return type;
                    }
                    // A core type is accepted only when its namespace matches a listed entry
                    // exactly, so nested namespaces such as System.IO are refused.
                    if (type.Assembly == typeof(object).Assembly &&
                        Array.IndexOf(AllowedCoreNamespaces, type.Namespace) >= 0)
                    {
                        return type;
                    }
                }
                throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
            }
        }

        
    }
}
