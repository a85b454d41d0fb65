/*
 * Converts a user-defined function between its designer properties and XML. GetXML2 builds a
 * NewDataSet/Function document from the name, returns clause, specific name, schema, language and
 * external name. SetXmlInternal is reached through Drop and reads a NewDataSet/UDF document back
 * into those properties. It then rebuilds the returns clause from the COLUMNS/COLUMN entries,
 * loads the routine body through the parent connection's function provider, and passes any
 * privilege rows to OpenDesigner. Both methods trace their work and log exceptions instead of
 * rethrowing them.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Core;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// This class represents a user defined function database object and comprises part of the data object model.
	/// It is used to manage information about a specific user defined function.
	/// </summary>
	public class RoutineDesigner : DesignerNode
	{
		/// <summary>
		/// Gets the property instance representing the parameter properties for the function.
		/// </summary>
		/// <returns>The property instance representing the function's parameter properties.</returns>
		public UIPropertyClass GetEntries()
		{
			((DataConn)Parent).VsConnInst.FuncFolderProvider.CreateUIColumnPropertyInst();
			// CreateUIColumnPropertyInst is called on the parent connection's function provider
			// for its effect only. The value returned is that same provider's
			// UIParamPropertiesInst. A Parent that is not a DataConn makes the cast throw.
			return ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.FuncFolderProvider).UIParamPropertiesInst;
		}

		/// <summary>
		/// Gets the Xml string representing information about this object's definition.
		/// </summary>
		/// <returns>The Xml string representing information about this object's definition.</returns>
		public override string GetXML2()
		{
			// This stays empty unless the whole document is built, so a failure or a missing
			// Function element yields an empty string rather than partial XML.
			string xmlString = "";
			XmlDocument standardXml = new XmlDocument();

			try 
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceInfo);
				
				XmlElement root = standardXml.CreateElement("NewDataSet"); 
				standardXml.AppendChild(root);
				
				// Each child whose node comes back null from createAndAppendNode is left out. A
				// complete result looks like
				// <NewDataSet><Function><FNNAME>..</FNNAME>..<EXTERNAL_NAME>..</EXTERNAL_NAME></Function></NewDataSet>.
				XmlNode data = createAndAppendNode(standardXml,"Function",root);
				XmlNode node;

				if (data != null)
				{
					node = createAndAppendNode(standardXml,"FNNAME",data);
					if (node != null)
						node.InnerText = Name;

					node = createAndAppendNode(standardXml,"RETURNS_CLAUSE",data);
					if (node != null)
						node.InnerText = ReturnsClause;

					node = createAndAppendNode(standardXml,"SPECIFICNAME",data);
					if (node != null)
						node.InnerText = SpecificName2;

					node = createAndAppendNode(standardXml,"FUNCSCHEMA",data);
					if (node != null)
						node.InnerText = this.Schema;

					node = createAndAppendNode(standardXml,"DEFINER",data);
					if (node != null)
						node.InnerText = this.Schema;

					node = createAndAppendNode(standardXml,"LANGUAGE",data);
					if (node != null)
						node.InnerText = Language2;

					node = createAndAppendNode(standardXml,"EXTERNAL_NAME",data);
					if (node != null)
						node.InnerText = ExternalName;
				}
				else return xmlString;

				xmlString = standardXml.OuterXml;	
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,"Error in GetXML for Table");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceInfo);

			return xmlString;
		}

		/// <summary>
		/// Sets this object's definition from an Xml string.
		/// </summary>
		/// <param name="xml">The Xml string representing information about this object's definition</param>
		public override void Drop(string xml)
		{
			SetXmlInternal(xml, DesignerOpenMode.Default);
		}
		/// <summary>
		/// Sets the Xml string representing information about this object's definition.
		/// </summary>
		/// <param name="xml">The Xml string representing information about this object's definition</param>
		/// <param name="openMode">The open mode</param>
		public void SetXmlInternal(string xml, DesignerOpenMode openMode)
		{
			try 
			{ 
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceInfo);

				DataConn dataConnection;

				// A null or whitespace-only string returns before any property is touched, so the
				// previous definition, including SqlScript, is kept.
				if (xml == null || xml.Trim().Length == 0)
					return;
				 
				// SqlScript is cleared up front so that a body from an earlier load does not
				// survive when no routine source is found below.
				this.SqlScript = "";
				XmlDocument standardXml = new XmlDocument();
				standardXml.LoadXml(xml);

				// This reads the UDF element with FUNCNAME, which is a different layout from the
				// Function element with FNNAME that GetXML2 writes.
				XmlNode udfNode = standardXml.SelectSingleNode("NewDataSet/UDF");

				this.Name = SqlPatternBuilder.GetNodeValue(udfNode,"FUNCNAME");

				this.Schema = SqlPatternBuilder.GetNodeValue(udfNode,"FUNCSCHEMA");

				SetSpecificName2(SqlPatternBuilder.GetNodeValue(udfNode,"REMARKS"));

				SetSchemaName(SqlPatternBuilder.GetNodeValue(udfNode,"SPECIFICNAME"));
				
				// The implementation text is wrapped in single quotes, so abc becomes 'abc' and a
				// missing value becomes two quotes.
				this.ExternalName = "'" + SqlPatternBuilder.GetNodeValue(udfNode,"IMPLEMENTATION") + "'";
                
				this.Language2 = SqlPatternBuilder.GetNodeValue(udfNode,"LANGUAGE");

				// Quote the function name and schema in case there are any special characters or it's case sensitive
				Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
				SpecificName2 = SQLIdentifierFormatter.FormatModelIdentifier(IsPlatform2());
				Schema = SQLIdentifierFormatter.FormatModelIdentifier(Schema);

				// Name, Schema and the other properties above are already set when this check
				// fails. An early return here leaves them updated but keeps the old returns clause
				// and body. A Parent that is not a DataConn throws, and the outer catch logs it.
				dataConnection = (DataConn)Parent;
				if (dataConnection == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,"Cannot set procedure's xml, since dataConnection is null");
					return;
				}

				if (dataConnection.VsConnInst == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,"Cannot set procedure's xml, since dataConnection is null");
					return;
				}

				XmlNodeList columnsNode = udfNode.SelectNodes("COLUMNS/COLUMN");
			
				string pcolumnname = null;
				string ptypename = null;
				string plength = null;

				// This collects one entry per column in the form "NAME" TYPE, with an optional
				// size suffix, each entry followed by a comma and a space.
				StringBuilder returnTypeBuilder = new StringBuilder(200);

				foreach (XmlNode columnNode in columnsNode)
				{
					pcolumnname = SqlPatternBuilder.GetNodeValue(columnNode,"PARMNAME");
					returnTypeBuilder.Append("\"");
					returnTypeBuilder.Append(pcolumnname);

					ptypename = SqlPatternBuilder.GetNodeValue(columnNode,"TYPENAME");
					returnTypeBuilder.Append("\" ");
					returnTypeBuilder.Append(ptypename);

					plength = "";

					bool dummy1 = false;
					// The type is looked up with an empty length. The first element of the result
					// is an int code, which GetParams turns into the flags that choose the suffix
					// below.
					ArrayList al = Util.TypeUtilities.GetTypeParams(ptypename,plength,dummy1);

					int typeParams = (int)al[0];
					bool[] b = new bool[3];
					b = Util.TypeUtilities.GetParams(typeParams);

					// The first flag appends (LENGTH,SCALE), for example DECIMAL(10,2). The second
					// appends (LENGTH) alone, as in VARCHAR(20). Otherwise no suffix is written.
					if (b[0] == true)
					{
						plength = SqlPatternBuilder.GetNodeValue(columnNode,"LENGTH");
                    
						returnTypeBuilder.Append("(");
						returnTypeBuilder.Append(plength);
						returnTypeBuilder.Append(",");

						plength = SqlPatternBuilder.GetNodeValue(columnNode,"SCALE");
						returnTypeBuilder.Append(plength);
						returnTypeBuilder.Append(")");
					}
					else if (b[1] == true)
					{
						plength = SqlPatternBuilder.GetNodeValue(columnNode,"LENGTH");
						returnTypeBuilder.Append("(");
						returnTypeBuilder.Append(plength);
						returnTypeBuilder.Append(")");                    
					}
					returnTypeBuilder.Append(", ");
				}	
		
				// This drops the final comma and space before closing. For columns A INTEGER and B
				// VARCHAR(10), the builder holds "A" INTEGER, "B" VARCHAR(10), and ends as "A"
				// INTEGER, "B" VARCHAR(10)).
				if (returnTypeBuilder.Length >= 2)
					returnTypeBuilder = returnTypeBuilder.Remove(returnTypeBuilder.Length-2,2);
				returnTypeBuilder.Append(")");

				ReturnsClause = returnTypeBuilder.ToString();

				VSFunc functionProvider = dataConnection.VsConnInst.FuncFolderProvider;
				// Name and Schema are passed here after the quoting above has been applied to
				// them.
				string routineSource = ((VSProviderObject<IFunction>)functionProvider).GetRoutineSource(this.Schema, IsPlatform2(), Name);
				try
				{
					if (routineSource != null && routineSource.Length > 0)
					{
						// look for actual file name... 
						string sqlbody = null;
						try
						{
							// The source is first tried as a file path. If reading it fails for
							// any reason, the returned text itself is taken as the SQL body.
							sqlbody = System.IO.File.ReadAllText(routineSource);
						}
						catch
						{
							sqlbody = routineSource;
						}
						this.SqlScript = sqlbody;
					}
				}
				catch (System.IO.IOException ioException)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,"Error in SetXML for SP - Cannot read SQL Body ");
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,ioException.Message);
				}

				XmlNode permissionNode = standardXml.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");

				// In case the item is being reverse engineered, the xml will not contain any privileges
				string privilegeRoutinesRowXml = string.Empty; 
				if (permissionNode != null)
				{
					privilegeRoutinesRowXml = permissionNode.OuterXml;
					// Only the PRIVILEGEROUTINES element's own markup is passed on, together with
					// the caller's open mode. Drop always uses DesignerOpenMode.Default.
					OpenDesigner(privilegeRoutinesRowXml,openMode);
				}
			} 
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,"Error in SetXML for SP ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceError,e.Message);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UDF).TraceInfo);
		}
	}
}
