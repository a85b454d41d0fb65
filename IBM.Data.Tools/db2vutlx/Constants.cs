/*
 * Holds version and descriptive text as public string constants; because they are const, callers
 * in other assemblies keep the old values until they are rebuilt.
 */
namespace IBM.Data.Tools.db2vutlx
{
	/// <summary>
	/// Constants contains information on version number for assembly, etc.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// This value is separate from the two versions below and differs from them.
		/// </summary>
		public const string AssemblyFileVersion = "11.5.5000.2";

		public const string AssemblyDescription = "IBM Database Add-Ins for Visual Studio";
		public const string AssemblyCompany = "IBM Corporation";
		public const string AssemblyProduct = "IBM Database Add-Ins for Visual Studio";
		public const string AssemblyCopyright = "Copyright(c) 2002-2020 IBM Corporation. All rights reserved";
		public const string AssemblyTrademark = "Copyright(c) IBM Corporation. All rights reserved";
		/// <summary>
		/// The informational version matches the first three parts of the assembly version.
		/// </summary>
		public const string AssemblyInformationalVersion = "9.1.0";
		public const string AssemblyVersion = "9.1.0.0";
    }
}
