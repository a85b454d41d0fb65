/*
 * Represents a primary key that hands its create, alter and drop SQL, and its UI property
 * requests, to the primary-key provider of its owning connection. Each method casts Parent to
 * DataConn and reaches the provider through VsConnInst, so Parent must be a DataConn or the cast
 * throws. The three UI methods all return the provider's UIParamPropertiesInst, and differ only in
 * whether it is first created, first initialised from this key, or returned as it is.
 */
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Xml.Serialization;
using System.Xml;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.BravoZa
{
    public class PrimaryKey : ColumnsCore, IPrimaryKey
    {
        /// <summary>
        /// Starts true, so a new key counts as unique until IsUnique is set otherwise.
        /// </summary>
        protected bool m_isUnique = true;

        /// <summary>
        /// Parameterless constructor, needed for serialization
        /// </summary>
        public PrimaryKey() { }

        /// <summary>
        /// Gets and Sets the default value for IsUnique property
        /// </summary>
        [XmlElement(DataType = "bool")]
        public bool IsUnique
        {
            get { return m_isUnique; }
            set { m_isUnique = value; }
        }

        public override int ExecuteCreateObject(string sql)
        {
            return ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.ExecuteCreateObject(this, sql);
        }

        public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
        {
            // newDbObject is cast to IPrimaryKey, so passing any other IServerCore throws an
            // InvalidCastException.
            return ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.ExecuteAlterObject(this, (IPrimaryKey)newDbObject, sql);
        }

        public override int ExecuteDropObject(string sql)
        {
            return ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.ExecuteDropObject(this, sql);
        }

        public override UIPropertyClass GetUIColumnPropertyInst()
        {
            return ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.UIParamPropertiesInst;
        }

        public override UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.CreateUIParamPropertyInst();
            return ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.UIParamPropertiesInst;
        }

        public override UIPropertyClass InitializeUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.InitializeUIParamPropertyInst(this);
            // The provider is initialised with this key before its instance is read back.
            return ((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider.UIParamPropertiesInst;
        }
    }
}
