// Stand-in for Visual J#'s java.util.Enumeration (vjslib): the Java-style iteration that the
// add-in's EnumerationAdapter classes (DWS/MethodsForDelegates.cs, TableDesignerXML.cs)
// wrap for foreach loops, e.g. over the entries of a ZipFile.
namespace java.util
{
    public interface Enumeration
    {
        /// <summary>True while nextElement has an element left to return.</summary>
        bool hasMoreElements();

        /// <summary>Returns the next element; throws when none is left.</summary>
        object nextElement();
    }
}
