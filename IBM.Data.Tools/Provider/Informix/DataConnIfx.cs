/*
 * Adds two Informix settings to DataConn, a query timeout and a current schema, and copies them
 * onto the model connection after the base class has set it up. Only the timeout is written to
 * XML, as the TIMEOUT attribute.
 */
using System;
using System.Xml.Serialization;
using IBM.Data.Tools.db2vcxml;
using System.Data.Common;

using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix 
{
    public class DataConnIfx : DataConn
    {
        private int timeout;
        private string currentSchema;

        public DataConnIfx ()
        {
        }

        public DataConnIfx(
            VSConnection           vsConn          , 
            string                 dbPlatformName    , 
            string                 dbPlatformVersion   ) : 
            base(                  vsConn          , 
                                   dbPlatformName    ,
                                   dbPlatformVersion )  
        { 
        }

        /// <summary>
        /// Throws ArgumentException on a null modelConn; otherwise the base initialization runs,
        /// then Timeout and DefaultOwner take this object's values, so an unset schema passes null.
        /// </summary>
        public override void InitializeModelConnection (ref ModelConn modelConn)
        {
            if(modelConn == null)
            {
                throw new ArgumentException ( "InitializeModelConnection" ) ;				
            }

            base.InitializeModelConnection(ref modelConn);

            modelConn.Timeout = Timeout;
            modelConn.DefaultOwner = currentSchema;
        } 

        /// <summary>
        /// Excluded from XML, so after deserialization the schema stays null until it is assigned
        /// again.
        /// </summary>
        [XmlIgnore]
        public string CurrentSchema
        {
            get{ return currentSchema; }
            set { currentSchema = value; }
        }

        [XmlAttribute ( "TIMEOUT" , DataType = "int" )]
        public int Timeout
        {
            get{ return timeout ; }
            set{ timeout  = value; }
        }

    }//end class

}//end namespace
