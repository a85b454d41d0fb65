/*
 * Produces the DB2 procedure script text for a CLR method by adapting the shared
 * VSSPCodeGenManager. Init must run first: it converts the method's parameters into the base
 * class's parameter objects and passes the procedure name, specific name, schema and comments to
 * base.Init without OS390 settings or dynamic queries. The overrides then emit the region markers,
 * the comment header and the CLR clauses, reading SQL usage, result sets and the assembly file
 * from the stored method handler.
 */
using System;
using System.Collections;
using System.IO;

using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vwiz.clrsp.nongui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	///
	/// Manages SP code generation.
	///
	public class CLRSPCodeGenManager:
		VSSPCodeGenManager
	{
		private IBMVSMethodAnalyzer m_methodAnalyzer;
		CLRMethodHandler m_method;

		///
		/// Constructor.
		///
		public CLRSPCodeGenManager()
		{
		}
		///
		/// Init.
		///
		public virtual void Init(CLRMethodHandler method)
		{
			m_method = method;
			IBMVSMethodAnalyzer vsMethod = (IBMVSMethodAnalyzer)method.Object;
			m_methodAnalyzer = vsMethod;
			SortedList emptyParamList = new SortedList();
			string sqlExceptionError = GUI.Designers.SP.VSSPManager.SP_SQL_EXCEPTION_ERROR;
			int numDynQueries=0;
			IBM.Data.Tools.BravoZa.OS390Settings os390Settings=null;
			
			SortedList newParamList = new SortedList();
			// Keying by temp.Order makes the SortedList hand the parameters to the base in
			// declaration order. A duplicate Order makes SortedList.Add throw ArgumentException.
			for (int counter=0; counter<vsMethod.Parameters.ParameterList.Count; counter++)
			{
				IBMVSParamObject temp = ((IBMVSParamObject)vsMethod.Parameters.ParameterList[counter]);
				IBM.Data.Tools.BravoZa.IBMSPParamObject outParam = ParameterInstanceFactory(temp.DB2ParamName,null);
				outParam.m_db2Type = temp.GetParamDB2DataType();
				outParam.paramMode = temp.DB2ParamMode;
				newParamList.Add(temp.Order,outParam);
			}
			base.Init(method.SPName,method.SpecificName,
				method.SchemaName,newParamList,
				emptyParamList,method.Comments,sqlExceptionError,
				null,null,null,
				null,numDynQueries,os390Settings,false);
		}

		///
		/// Writes the start marker of the procedure region.
		///
		public virtual void GenerateBeginGUID(string guid)
		{
			// m_spName comes from the base class after Init.
			writeCode("-- <ScriptOptions regionStart=\"CLR Procedure " 
					+ Utilities.ParseUserIdentifier(m_spName) + "\" type=\"clr\"/>");
		}

		///
		/// Generates the comment section.
		///
		public override string GenerateTheCommentSections()
		{
			// The procedure comment takes precedence, and the header fragment is written only when
			// that comment is blank. With neither, the result is null.
			string str=null;
			if ((m_procComment != null) && (m_procComment.Trim().Length != 0))
			{
				str += writeCode("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE"));
				str += writeCode(handleComments(m_procComment,0));
				if (m_paramComments != null)
				{
					str += writeCode("--" + CNLS.loadString("CODE_GEN_PARAM_COMMENT_HDR") + "\r\n");
					str += writeCode(handleComments(m_paramComments,1));
				}
				str += writeCode("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE") + "\r\n");
				return str;
			}

			if (m_headerFrag != null)
			{
				str += writeTheFrag(m_headerFrag,m_headerFragFileName);
			}
			return str;
		}

		///
		/// Writes the end marker of the procedure region.
		///
		public virtual void GenerateEndGUID(string guid)
		{
			writeCode("-- <ScriptOptions regionEnd=\"CLR Procedure " 
					+ Utilities.ParseUserIdentifier(m_spName) + "\" type=\"clr\" />");
		}

		///
		/// Generates the CLR options that follow the specific name.
		///
		public override string GeneratePostSpecificNameSection()
		{
			string str=null;
			IBMVSClassAnalyzer cAnal=m_methodAnalyzer.Parent;
			// Each writeCode result is appended to the accumulated clause text.
			str += writeCode("\tLANGUAGE CLR");
			str += writeCode("\tPARAMETER STYLE GENERAL");
			str += writeCode("\tNO DBINFO");
			str += writeCode("\tFENCED");
			str += writeCode("\t" + m_method.SQLUsageString);
			str += writeCode("\tDYNAMIC RESULT SETS " + m_method.NumDynamicResultSets);
			str += writeCode("\tPROGRAM TYPE SUB");
			// FileInfo.Name keeps only the file name, so "Proj.dll", class "MyClass" and method
			// "MyProc" give EXTERNAL NAME '[!DB2CLRAssembly Proj.dll]:MyClass!MyProc'.
			FileInfo fi = new FileInfo(m_method.AssemblyFileName);
			//.Generate the EXTERNAL NAME
			str=str+this.writeCode("\tEXTERNAL NAME '[!DB2CLRAssembly " 
							+ fi.Name + "]:"
							+ cAnal.Name + "!"
							+ m_methodAnalyzer.Name + "'");
			return str;
		}
	}
}
