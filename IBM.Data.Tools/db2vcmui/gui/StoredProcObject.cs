using IBM.Data.Tools.db2vcxml;
using System.Xml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.gui
{
    //===============================================================
    // Represents a stored procedure object as it exists in the  
    //	DB2 Application mode project file
    //===============================================================
    public class StoredProcObject : IBMSPObject
    {

        //===============================================================
        // Constructor where Xml is built and sent in
        //===============================================================
        public StoredProcObject()
            : base()
        {
        } // End constructor where Xml is built and sent in

        //===============================================================
        // Constructor where reading a plain node 
        //	(Raw object from the database)
        //===============================================================
        public StoredProcObject(XmlNode spNode, ModelConn mc, FormatFlags formatFlags)
            : base(spNode, mc, formatFlags)
        {
        } // End constructor where reading a plain node

        //===============================================================
        // Used to createa StoredProcedure object of this class when
        //	you can't instantiate the static method 
        //	DB2SPParser.GetTheStoredProcedureInfo() by giving it 
        //	a path to an existing file on disk
        //===============================================================
        public static StoredProcObject ClassFactory(string db2CommandString)
        {
            // Empty or whitespace input still returns an object, with no schema or name set.
            StoredProcObject ret = new StoredProcObject();

            if (db2CommandString == null || db2CommandString.Trim().Length == 0)
            {
                return ret;
            }

            // Splits at the first dot only: "S.P.X" gives schema "S" and name "P.X".
            int indx = db2CommandString.IndexOf(".");

            // We have the schemaname 
            if (indx != -1)
            {
                ret.SchemaName = db2CommandString.Substring(0, indx);
                // Length minus indx minus 1 is everything after the dot; "A.B" gives "B".
                ret.SPName = db2CommandString.Substring(indx + 1, db2CommandString.Length - indx - 1);
            }
            else
            {
                // Without a dot the schema name stays as the base class left it.
                ret.SPName = db2CommandString;
            }

            // Double quotes are removed after the split, so a dot inside a quoted name still
            // splits there.
            ret.SPName = db2vcmui.nongui.utilities.Utilities.TakeOutTheChar(ret.SPName, '\"');
            ret.SchemaName = db2vcmui.nongui.utilities.Utilities.TakeOutTheChar(ret.SchemaName, '\"');
            return ret;
        }

        //===============================================================
        // Used to instantiate this StoredProcObject from 
        //	a valid DB2Command object.  Puts input and output 
        //	DB2Params into the generic IBMSPParam structure
        //===============================================================
        public static StoredProcObject ClassFactory(DB2Command cmd)
        {
            // A null command gives null, unlike the string overload, which never returns null.
            if (cmd == null)
            {
                return null;
            }

            // The command text is parsed as schema.name, so it should hold a procedure name rather
            // than a CALL statement.
            StoredProcObject ret = ClassFactory(cmd.CommandText);

            // Replaces any parameter list with one built from the command's parameters.
            ret.ParamList = DB2SchemaConnComboBox.CovertDB2CMDParamsToDB2SPParams(cmd);
            return ret;
        }

        //===============================================================
        // Read only property that will return the fully qualified
        //	name of the procedure to sent to the DB2Command object
        //===============================================================
        public string DB2CommandString
        {
            // Always adds a dot, so an unset schema yields a name that begins with a dot.
            get { return SchemaName + "." + SPName; }
        } // End DB2 command string
    } // End class StoredProcObject
} // End namespace
