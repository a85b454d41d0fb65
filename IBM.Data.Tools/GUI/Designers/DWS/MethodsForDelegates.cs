/*
 * Declares delegate types for Java-style enumeration producers and zip-entry filters.
 */
using java.util;
using java.util.zip;

namespace IBM.Data.Tools.GUI.Designers.DWS
{
	public delegate java.util.Enumeration EnumerationMethod();
	public delegate bool FilterEntryMethod(java.util.zip.ZipEntry e);
}
