/*
 * Holds the product's descriptive strings and release numbers as public constants; because they
 * are const, each value is copied into any assembly that references it when that assembly is
 * compiled.
 */
namespace IBM.Data.Tools.Db2Utility
{
	public class ProductInfo
	{
		public const string ApiVersion = "9.5.2.157";
		public const string ProductName = "IBM Database Add-Ins for Visual Studio";
		public const string CompanyName = "IBM Corporation";
		public const string Description = "IBM Database Add-Ins for Visual Studio";
		public const string Copyright2 = "Copyright(c) 2002-2008 IBM Corporation. All rights reserved";
		public const string CopyrightNotice = "Copyright(c) IBM Corporation. All rights reserved";
		public const string ApiRelease = "9.1.0";
		public const string AssemblyVersion = "9.1.0.0";
	}
}
