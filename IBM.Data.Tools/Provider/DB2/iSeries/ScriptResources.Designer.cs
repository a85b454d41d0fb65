namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class ScriptResources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal ScriptResources()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IBM.Data.Tools.Provider.DB2.iSeries.ScriptResources", typeof(ScriptResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		/// Looks up a localized string for the procedure script template.
		/// </summary>
		internal static string ISeriesProc
		{
			get
			{
				return ResourceManager.GetString("ISeriesProc", resourceCulture);
			}
		}

		/// <summary>
		/// Looks up a localized string for the user-defined function script template.
		/// </summary>
		internal static string ISeriesUDF
		{
			get
			{
				return ResourceManager.GetString("ISeriesUDF", resourceCulture);
			}
		}
	}
}
