/*
 * Describes command and stored-procedure parameters and converts them between provider parameters,
 * command-model nodes and XML. The static factories wrap each DbParameter of a VSCommand in a
 * VSParameter and pass it through FromVsParameter. ToVsParameter goes the other way, turning the
 * direction text from i() into a ParameterDirection through ParseDirection. SourceVersionText
 * keeps rowVersion in step with its text. GeneratedParameter builds names from a counter shared by
 * every instance, and DefaultParameter overrides c() to return one fixed label.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Xml;
using Microsoft.Win32;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools;
using IBM.Data.Tools.Core;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// Summary description for Param.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("117A1A2E-624A-41ec-8481-744731BDA548")]
	public class ParameterDescriptor : IBM.Data.Tools.db2vcmui.nongui.IStatementIndex
	{
		/// <summary>
		/// Backing store for SourceColumn. A direct write skips the SqlPatternBuilder.c conversion
		/// that the property setter applies.
		/// </summary>
		public String SourceColumnName;
		private bool isNullable;
		/// <summary>
		/// Written through SourceVersionText, whose setter turns null into the Current name.
		/// CloneParameter also copies it directly.
		/// </summary>
		private String sourceVersionText;

		public bool IsExtended;
		public bool IsOptional, IsComputed, IsKeyPart;
		public int Size;
		public bool IsIgnored;
		public int Scale, Precision;
		/// <summary>
		/// The direction constants are copied from IStatementIndex once, when the type loads.
		/// ResolveDirectionLabel and ParseDirection compare against them with Equals, so a match
		/// must be exact and case-sensitive.
		/// </summary>
		public static String DirectionIn = IBM.Data.Tools.db2vcmui.nongui.IStatementIndex.f;
		public static String DirectionOut = IBM.Data.Tools.db2vcmui.nongui.IStatementIndex.g;

		public static String DirectionInOut = IBM.Data.Tools.db2vcmui.nongui.IStatementIndex.h;
		public static String DirectionReturn = IBM.Data.Tools.db2vcmui.nongui.IStatementIndex.i;


		/// <summary>
		/// Starts as Current. SourceVersionText overwrites it only when the text matches one of the
		/// four DataRowVersion names.
		/// </summary>
		private DataRowVersion rowVersion = DataRowVersion.Current;

		/// <summary>
		/// Calls ResolveDirectionLabel with defaultToInput true, so an unknown direction gives the
		/// localized input label instead of null.
		/// </summary>
		public static String DirectionLabel (String direction)
		{
			return ResolveDirectionLabel(direction,true);
		}
		/// <summary>
		/// Maps each of the four direction constants to its localized label through
		/// ResourceStrings. Any other value gives the input label when defaultToInput is true, and
		/// null when it is false.
		/// </summary>
		public static String ResolveDirectionLabel (String direction, bool defaultToInput)
		{
			if(direction.Equals(DirectionIn))					return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("NMP_PARAM_TYPE_IN");
			else if(direction.Equals(DirectionOut))					return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("NMP_PARAM_TYPE_OUT");
			else if(direction.Equals(DirectionInOut))					return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("NMP_PARAM_TYPE_IN_OUT");
			else if(direction.Equals(DirectionReturn))					return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("NMP_PARAM_TYPE_RETURN_VALUE");
			else							{if(defaultToInput)		return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("NMP_PARAM_TYPE_IN");}return null;
        }
		/// <summary>
		/// Builds one descriptor per DbParameter, in order, and makes the f() values distinct. Each
		/// repeat of an f() value has c() given that value plus its repeat count, so three
		/// parameters whose f() is P come out as P, P1 and P2. Each descriptor also gets a(index +
		/// 1).
		/// </summary>
		public static ArrayList  CreateUniqueParameters (VSCommand command)
		{
			ParameterDescriptor param;ArrayList list = new ArrayList();
			DbParameterCollection dbParameters = command.DbCommandInst.Parameters;
			int count = dbParameters.Count;
			// Keyed by f(). A first occurrence is stored as 0, so the first repeat gets suffix 1
			// and later repeats count up from there.
			SortedList nameCounts = new SortedList();
			for(int index = 0 ; index < count ; index++)
			{
				VSParameter vsParameter = new VSParameter(dbParameters[index]);param = FromVsParameter(vsParameter);
				if(nameCounts.Contains(param.f()))
				{
					int occurrence = (int)nameCounts[param.f()];occurrence++;
					while(nameCounts.Contains(param.f() + occurrence.ToString())) occurrence++;
					nameCounts.Remove(param.f());
					nameCounts.Add(param.f(),occurrence);
					param.c(param.f() + occurrence.ToString() );
					nameCounts.Add(param.f(),0);
				}
				else nameCounts.Add(param.f(),0);
				param.a(index + 1);
				// Inserting at index appends, because the list grows by exactly one on each pass.
				list.Insert(index , param);
			}
			return list;
		}

		
		/// <summary>
		/// Same conversion as CreateUniqueParameters but without renaming. The SortedList is keyed
		/// by the zero-based index, while a() receives index + 1.
		/// </summary>
		public static SortedList  CreateIndexedParameters (VSCommand command)
		{
			ParameterDescriptor param;SortedList list = new SortedList();
			DbParameterCollection dbParameters = command.DbCommandInst.Parameters;
			int count = dbParameters.Count;
			for(int index = 0 ; index < count ; index++)
			{
				VSParameter vsParameter = new VSParameter(dbParameters[index]);
				param = FromVsParameter(vsParameter);param.a(index + 1);
				list.Add(index , param);
			}
			return list;
		}
		/// <summary>
		/// Copies the data type, through a.a() on the IHasDataType view, into a new descriptor,
		/// along with the inherited accessor values and every field of this class. g() is copied
		/// only when base.j() is not null. rowVersion is assigned after the SourceVersionText
		/// setter has run, so the clone ends with this rowVersion even when the text names none of
		/// the four versions.
		/// </summary>
		public ParameterDescriptor CloneParameter ()
		{
			ParameterDescriptor clone = new ParameterDescriptor();
			((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)clone).a = ((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)this).a.a();
			clone.c(this.f());
			clone.j(base.i());
			clone.IsNullable = this.IsNullable;clone.isNullable = this.isNullable;	clone.d(this.k());	clone.SourceColumn = this.SourceColumn;
			clone.RowVersion = this.RowVersion;	clone.SourceVersionText = this.SourceVersionText;clone.SourceColumnName = this.SourceColumnName;	clone.sourceVersionText = this.sourceVersionText;clone.rowVersion = this.rowVersion;	clone.IsExtended = this.IsExtended;
			clone.e(base.l());clone.d(base.k());clone.a(base.a());			
			if(base.j() !=null)	clone.g(base.g());
			clone.f(base.i());
			clone.Precision = this.Precision;clone.Scale = this.Scale;clone.IsIgnored = this.IsIgnored;clone.IsOptional = this.IsOptional;
			clone.IsComputed = this.IsComputed;clone.IsKeyPart = this.IsKeyPart;clone.Size = this.Size;
			return clone;
		}
		/// <summary>
		/// Converts a provider parameter. c() gets ParameterName, unless the name starts with @ and
		/// the stored SourceColumn is non-blank, in which case the source column is used instead.
		/// The DbType enum name goes to k().
		/// </summary>
		public static ParameterDescriptor FromVsParameter (VSParameter vsParameter)
		{
			ParameterDescriptor param = new ParameterDescriptor();
			param.c(vsParameter.DbParameterInst.ParameterName);
			param.SourceColumn = vsParameter.DbParameterInst.SourceColumn;
			if(param.f() != null && param.f().StartsWith("@"))
			{
				if(param.SourceColumn != null && param.SourceColumn.Trim().Length != 0)
					param.c(param.SourceColumn);
			}
			param.k(vsParameter.DbParameterInst.DbType.ToString());
			((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).c(vsParameter.DbParameterInst.Size);
			// r() is checked against DataType2.w and DataType2.v here, in FromCommandParameter and
			// in ToVsParameter. For these two types precision and scale are copied; for any other
			// type, a Size of zero or less is replaced by the precision.
			if(param.r().Equals(IBM.Data.Tools.db2vcmui.nongui.DataType2.w) || param.r().Equals(IBM.Data.Tools.db2vcmui.nongui.DataType2.v))
			{
				((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).b((int)vsParameter.Precision);
				((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).e((int)vsParameter.Scale);
			}
			else if(vsParameter.DbParameterInst.Size <= 0)
				((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).c((int)vsParameter.Precision);
			param.SourceVersionText = vsParameter.DbParameterInst.SourceVersion.ToString();
			param.IsNullable = (bool)vsParameter.IsNullable;
			((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).e((int)vsParameter.Scale);
			// Direction.ToString() gives an enum name such as Input. That name is matched against
			// the IStatementIndex constants, and DirectionLabel falls back to the input label when
			// none match.
			param.d(ParameterDescriptor.DirectionLabel(vsParameter.DbParameterInst.Direction.ToString()));
			return param;
		}		
		/// <summary>
		/// Builds a descriptor from a command-model node. The direction label is always input,
		/// IsNullable comes from node.IsInput and SourceColumn from ParamName. For the w and v
		/// types, b() gets node.DataType.a() and c() is reset to 0.
		/// </summary>
		public static ParameterDescriptor FromCommandParameter (ParameterNode node)
		{
			ParameterDescriptor param = new ParameterDescriptor();
			param.c(node.GetRawName());((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).a = node.DataType;
			((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).c(node.DataType.d());param.IsExtended = ((DbObject)node).Copy();
			
			if(param.r().Equals(IBM.Data.Tools.db2vcmui.nongui.DataType2.w) || param.r().Equals(IBM.Data.Tools.db2vcmui.nongui.DataType2.v))
			{
				((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).b(node.DataType.a());
				((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).c(0);			
			}
			param.SourceColumn = node.ParamName;
			param.IsNullable = node.IsInput;			
			param.d(IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("NMP_PARAM_TYPE_IN"));
			return param;
		}

		/// <summary>
		/// Null and unrecognized text both map to Input, so this method always returns a valid
		/// ParameterDirection.
		/// </summary>
		private static ParameterDirection ParseDirection (String direction)
		{
			if(direction == null)	return ParameterDirection.Input;
			else if(direction.Equals(ParameterDescriptor.DirectionIn))	return ParameterDirection.Input;
			else if(direction.Equals(ParameterDescriptor.DirectionReturn))	return ParameterDirection.ReturnValue;
			else if(direction.Equals(ParameterDescriptor.DirectionInOut))	return ParameterDirection.InputOutput;
			else if(direction.Equals(ParameterDescriptor.DirectionOut))	return ParameterDirection.Output;
			else return ParameterDirection.Input;
		}

		/// <summary>
		/// For the w and v types, size is forced to 0 and precision is taken from d(), or from e()
		/// when d() is 0. Other types keep d() as the size, with precision 0. Both precision and
		/// scale are cast to byte for the VSParameter constructor.
		/// </summary>
		public static VSParameter ToVsParameter (ParameterDescriptor param)
		{
			String typeName = param.r();
			String name, sourceColumn, direction;
			bool nullable;
			int size = ((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).d(), precision, scale = ((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).b();			
			nullable = param.IsNullable;
			if(typeName.Equals(IBM.Data.Tools.db2vcmui.nongui.DataType2.w) || typeName.Equals(IBM.Data.Tools.db2vcmui.nongui.DataType2.v))
			{
				precision = ((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).d();
				if(precision == 0)
					precision = ((IBM.Data.Tools.db2vcmui.nongui.IHasDataType)param).e();
				size = 0;
			}
			else
			{
				precision = 0;
			}
			direction = param.i();
			name =  param.f();
			sourceColumn = param.SourceColumn;
			DbType dbType = new IBM.Data.DB2.DB2Parameter(name, IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(typeName)).DbType;
			Object value = param.a();
			// A null a() is sent as DBNull.Value, so an unset value reaches the provider as a
			// database null.
			if(value == null)
			{
				value = DBNull.Value;
			}
			return new VSParameter(name, dbType, size, ParameterDescriptor.ParseDirection(direction), nullable,(byte) precision, (byte)scale, sourceColumn,
				param.RowVersion,value);
		}
		/// <summary>
		/// Every constructor except the XmlNode one calls Initialize. Descriptors built from XML
		/// skip it, so unless FromXml fills them in, IsNullable stays false and SourceColumn stays
		/// unset.
		/// </summary>
		public ParameterDescriptor()
		{Initialize();}
		public ParameterDescriptor (String name) : base (name)	{Initialize();}
		public ParameterDescriptor (String name, String typeName) : base (name, typeName)	{Initialize();}
		public ParameterDescriptor (XmlNode node) : base (node){}
		/// <summary>
		/// Reads the PARAM_* child values after the base XmlNode constructor has run. A missing
		/// PARAM_IS_NULLABLE means nullable; otherwise only the text true, in any letter case and
		/// ignoring surrounding spaces, means nullable.
		/// </summary>
		public static ParameterDescriptor FromXml (XmlNode node)
		{
			ParameterDescriptor param = new ParameterDescriptor(node);
			param.SourceColumn = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.b(IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.a(node,"PARAM_SOURCE_COLUMN"));
			param.SourceVersionText = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.a(node,"PARAM_SOURCE_VERSION");
			String nullableText = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.a(node,"PARAM_IS_NULLABLE");
			if(nullableText == null)			param.IsNullable = true;else			param.IsNullable = nullableText.Trim().ToLower().Equals("true") == true ? true : false;
			return param;
		}
		
		/// <summary>
		/// Writes a COLUMN element that holds the output of b(writer), followed by the three
		/// PARAM_* elements that FromXml reads back. IsNullable is written as True or False, which
		/// FromXml's lower-cased comparison accepts.
		/// </summary>
		public override void a(XmlTextWriter writer)
		{
			writer.WriteStartElement("COLUMN");
			this.b(writer);
			writer.WriteElementString("PARAM_SOURCE_COLUMN",
				IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.a(this.SourceColumn));
			writer.WriteElementString("PARAM_IS_NULLABLE",this.IsNullable.ToString());
			writer.WriteElementString("PARAM_SOURCE_VERSION",this.SourceVersionText);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Passing null through the SourceVersionText setter stores the Current name and sets
		/// rowVersion to Current.
		/// </summary>
		private void Initialize()
		{
			this.SourceColumn = null;
			this.IsNullable = true;
			this.d(null);
			this.SourceVersionText = null;
			IsExtended = false;
			Precision = 0;
			Scale = 0;
			IsIgnored = false;
			IsOptional = IsComputed = IsKeyPart = false;
			Size = 0;
		}
		
		protected override string NamePrefix	{	get	{	return namePrefix;	}	}
		public String SourceVersionText
		{
			get		{		return this.sourceVersionText;		}
			// Text naming Original, Proposed, Default or Current sets rowVersion to match. Any
			// other text is still stored, but rowVersion keeps its earlier value.
			set
			{
				String version = value;
	            if (version == null)
	                version = DataRowVersion.Current.ToString();
	            if( version.Equals(DataRowVersion.Original.ToString()) )
	                rowVersion = DataRowVersion.Original;
	            else if( version.Equals(DataRowVersion.Proposed.ToString()) )
	                rowVersion = DataRowVersion.Proposed;
	            else if( version.Equals(DataRowVersion.Default.ToString()) )
	                rowVersion = DataRowVersion.Default;
	            else if (version.Equals(DataRowVersion.Current.ToString()))
	                rowVersion = DataRowVersion.Current;
				this.sourceVersionText = version;
			}
		}
        
		/// <summary>
		/// Returned by NamePrefix. GeneratedParameter.b() builds its names from it.
		/// </summary>
		private static String namePrefix = "Param";
		public DataRowVersion RowVersion
		{
			get		{			return rowVersion;		}
			set		{			rowVersion = value;		}
		}
		
		public String SourceColumn
		{
			get	{ return this.SourceColumnName;		}
			// Values pass through SqlPatternBuilder.c when set; reads return the stored result.
			set	{this.SourceColumnName = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.c(value);		}
		}
		public bool IsNullable
		{
			get		{		    return isNullable;		}
			set		{		    isNullable = value;		}
		}
	}

	/// <summary>
	/// A parameter whose b() generates names from NamePrefix and a counter shared by this class and
	/// DefaultParameter.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("44409EF9-5981-4415-B4B1-6FE11BE9EC20")]
	public class GeneratedParameter : ParameterDescriptor
	{
		private bool isTemporary;
		/// <summary>
		/// Static, so numbering continues across all instances until ResetCounter sets it back to
		/// 1.
		/// </summary>
		private static int nextNumber= 1;
		public GeneratedParameter()
		{
			InitializeGenerated();
		}
		public GeneratedParameter(String name) : base(name)
		{InitializeGenerated();}
		public GeneratedParameter(String name, String typeName) : base (name,typeName)
		{	InitializeGenerated();}
		/// <summary>
		/// Unlike the base XmlNode constructor, this one runs InitializeGenerated, which overwrites
		/// d() and c() with fixed values.
		/// </summary>
		public GeneratedParameter (XmlNode node) : base (node)	{InitializeGenerated();}

		private void InitializeGenerated()
		{
			this.IsTemporary = false;
			this.d(IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PARAM_TYPE_IN"));
			c(254);
		}
		public static void ResetCounter()
		{			nextNumber = 1;		}
		public bool IsTemporary
		{
			get		{			return isTemporary;		}
			set		{			isTemporary = value;		}
		}
		/// <summary>
		/// Every call uses up a number. With the Param prefix, the first two calls return PARAM1
		/// and PARAM2, so calling b() only to read the name still advances the counter.
		/// </summary>
		public override String b()
		{
			String generatedName = this.NamePrefix + nextNumber;
			nextNumber++;
			return generatedName.ToUpper();
		}
	}
	/// <summary>
	/// A generated parameter whose c() always returns the PARAM_TYPE_IN label, which is loaded once
	/// when the type is initialized.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("1960E961-FEC6-4fca-8E68-B69856F3E95B")]
	public class DefaultParameter : GeneratedParameter
	{
		static String defaultDirection = IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PARAM_TYPE_IN");
		public DefaultParameter()
		{		}
		public DefaultParameter(String name) : base(name)
		{}
		public DefaultParameter(String name, String typeName) : base (name,typeName)
		{		}
		public DefaultParameter (XmlNode node) : base (node)	{}

		protected override string c()	{		return defaultDirection;	}
	}
}
