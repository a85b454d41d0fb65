/*
 * Holds the build settings for routines on the z platform, such as run-time, precompile, compile,
 * prelink, link and bind options, the build owner and the build utility. Every value is a plain
 * string that starts as null and is stored without checks or conversion. An instance travels
 * inside DataConnZ.Options, so XmlSerializer writes each public property as a child element of the
 * saved connection.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class zOptions
	{
		private string _runTimeOptions;
		private string _wlmEnv;
		private string _externalUtility;
		private string _stayResident;
		private string _buildOwner;	
		private string _preCompileOptions;
		private string _compileOptions;
		private string _preLinkOptions;
		private string _linkOptions;
		private string _bindOptions;
		/// <summary>
		/// Kept as a separate string next to BuildUtility; nothing here links the two or checks
		/// that BuildUtility appears in the list.
		/// </summary>
		private string _buildUtilityList;		
		private string _buildUtility;

		public string RunTimeOptions
		{
			get { return _runTimeOptions; }
			set { _runTimeOptions = value; }
		}

		public string WLMEnv
		{
			get { return _wlmEnv; }
			set { _wlmEnv = value; }
		}

		public string ExternalUtility
		{
			get { return _externalUtility; }
			set { _externalUtility = value; }
		}

		public string StayResident
		{
			get { return _stayResident; }
			set { _stayResident = value; }
		}

		public string BuildOwner
		{
			get { return _buildOwner; }
			set { _buildOwner = value; }
		}

		public string PreCompileOptions
		{
			get { return _preCompileOptions; }
			set { _preCompileOptions = value; }
		}

		public string CompileOptions
		{
			get { return _compileOptions; }
			set { _compileOptions = value; }
		}

		public string PreLinkOptions
		{
			get { return _preLinkOptions; }
			set { _preLinkOptions = value; }
		}

		public string LinkOptions
		{
			get { return _linkOptions; }
			set { _linkOptions = value; }
		}

		public string BindOptions
		{
			get { return _bindOptions; }
			set { _bindOptions = value; }
		}
		public string BuildUtilityList
		{
			get { return _buildUtilityList; }
			set { _buildUtilityList = value; }
		}

		public string BuildUtility
		{
			get { return _buildUtility; }
			set { _buildUtility = value; }
		}
	}
}
