/*
 * Reads the registered ADO.NET provider table once and answers questions about providers from it.
 * CheckProvider scans the rows for a matching InvariantName and, if a version is given, checks for
 * a "Version=" token in AssemblyQualifiedName. Both version getters find the row with Rows.Find,
 * which searches the table's primary key, and load the assembly named after the first comma of
 * AssemblyQualifiedName. They then read either its file-version attribute or the version part of
 * its full name. Each public method throws ArgumentNullException when dt is null.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Windows.Forms;
using System.Reflection;

namespace DbProvidersEnum.Name
{
    class DbProvidersEnum
    {
        private DataTable dt;
         public DbProvidersEnum()
        {
            // Every method works on this one table, fetched here at construction.
            dt = System.Data.Common.DbProviderFactories.GetFactoryClasses();
         }

         public bool CheckProvider(string InvariantName) 
         {
             return (this.CheckProvider(InvariantName, null));
         }

         public string getProviderFileVersion(string InvariantName)
         {
             if (dt == null)    
                 throw new ArgumentNullException();

             string fileversion = null;
             string sAssemblyVersion = null;
             char[] ch = new char[] { ',' };
             
             // A name with no row, or a row with no assembly part, gives a null result.
             DataRow row = dt.Rows.Find(InvariantName);
             if (row != null)
             {
                 object AssemblyQualifiedName = row["AssemblyQualifiedName"];
                 if (AssemblyQualifiedName != null)
                 {
                     string s = AssemblyQualifiedName.ToString();
                     string[] sa = new string[2];
                     sa = (s.Split(ch, 2));
                     if (sa.Length > 1)
                         sAssemblyVersion = sa[1].Trim();
                     if (sAssemblyVersion != null && sAssemblyVersion != "")
                     {
                         Assembly assemblyObject = Assembly.Load(sAssemblyVersion);
                         object[] myAttributes = assemblyObject.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                         if (myAttributes != null && myAttributes.Length > 0)
                         {
                             // Only the first attribute returned is read.
                             AssemblyFileVersionAttribute afv = myAttributes[0] as AssemblyFileVersionAttribute;
                             if (afv != null)
                             {
                                 fileversion = afv.Version;
                             }
                         }
                     }
                 }
             }
             return fileversion;
         }
         public string getProviderAssemblyVersion(string InvariantName)
         {
             if (dt == null)
                 throw new ArgumentNullException();
             string fileversion = null;       
             string sAssemblyVersion = null;
          
             DataRow row = dt.Rows.Find(InvariantName);
             if (row != null)
             {
                 object AssemblyQualifiedName = row["AssemblyQualifiedName"];
                 if (AssemblyQualifiedName != null)
                 {
                     string s = AssemblyQualifiedName.ToString();
                     string[] sa = new string[2];
                     char[] ch = new char[] { ',' };
                     sa = (s.Split(ch, 2));
                     if (sa.Length > 1)
                         sAssemblyVersion = sa[1].Trim();
                     if (sAssemblyVersion != null && sAssemblyVersion != "")
                     {
                         Assembly assemblyObject = Assembly.Load(sAssemblyVersion);
                         String fullName = assemblyObject.FullName;
                         string fullNameArr = fullName.ToString();
                         char[] fullNameSeparators = new char[] { ',' };
                         string[] fullNameParts =new string[2];
                         fullNameParts =fullNameArr.Split(fullNameSeparators);
                         fileversion = fullNameParts[1];
                     }
                 }
             }
             return fileversion;
         }

         public bool CheckProvider(string InvariantName, string Version) 
         {
             if (dt == null)
                 throw new ArgumentNullException();


             // The first matching row decides. With Version null, a name match alone returns true;
             // otherwise the scan continues until a matching row also passes the version check.
             foreach (DataRow row in dt.Rows)
             {
                 if (CheckProviderWithInvariantName(row, InvariantName))
                 {
                     if (Version == null)
                     {
                         return true;
                     }
                     else
                     {
                         if (CheckProviderVersion(row, Version))
                             return true;
                     }
                 }
             }
             return false;
         }

         private bool CheckProviderWithInvariantName(DataRow TheRow, string InvariantName)
         {
             foreach (DataColumn column in dt.Columns)
             {
                 string sName = column.ColumnName.ToString();
                 if (sName == "InvariantName")
                 {
                     string sInvariantName = TheRow[column].ToString();
                     // string.Compare without options is case-sensitive and culture-sensitive.
                     if (string.Compare(sInvariantName, InvariantName) == 0)
                     {
                         return true;
                     }
                 }
             }
             return false;
         }
         private bool CheckProviderVersion(DataRow TheRow, string Version)
         {
             foreach (DataColumn column in dt.Columns)
             {
                 string sName = column.ColumnName.ToString();
                 if (sName == "AssemblyQualifiedName")
                 {
                     string sAssemblyVersion = TheRow[column].ToString();
                     string versionText = "Version=" + Version;
                     int versionIndex = sAssemblyVersion.IndexOf(versionText, StringComparison.Ordinal);
                     int versionEnd = versionIndex + versionText.Length;
                     if (versionIndex >= 0 && (versionEnd == sAssemblyVersion.Length || !Char.IsDigit(sAssemblyVersion[versionEnd])))
                     {
                         return true;
                     }
                 }
             }
             return false;
         }
    }
}
