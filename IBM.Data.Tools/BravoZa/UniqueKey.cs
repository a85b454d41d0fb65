using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using System.Xml.Serialization;
using IBM.Data.Tools.Provider.Common;
namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// Summary description for UniqueKey.
	/// </summary>
	public class UniqueKey : ColumnsCore, IUniqueKey
	{
		protected string m_originalName;
		/// <summary>
		/// New keys count as unique until the XML or a caller sets otherwise.
		/// </summary>
		protected bool m_isUnique = true;
		
		public UniqueKey()
		{
			
		}
		
		public string OriginalName
		{
			get
			{
				return m_originalName;
			}
			set
			{
				m_originalName = value;
			}
		}	
		
		[XmlElement(DataType="bool")]
		public bool IsUnique
		{
			get
			{
				return m_isUnique;
			}
			set
			{
				m_isUnique = value;
			}
		}
		/// <summary>
		/// Passes the create statement to the connection's unique-key provider; the result is
		/// whatever count that provider returns.
		/// </summary>
		public override int ExecuteCreateObject(string sql) 
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.UniqueKeysObjectProvider.ExecuteCreateObject(this,sql);
		}

		/// <summary>
		/// The new object is cast to IUniqueKey, so passing any other kind of object throws an
		/// InvalidCastException.
		/// </summary>
		public override int ExecuteAlterObject(IServerCore newDbObject,string sql) 
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.UniqueKeysObjectProvider.ExecuteAlterObject(this,(IUniqueKey) newDbObject,sql);
		}
		
		public override int ExecuteDropObject(string sql) 
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.UniqueKeysObjectProvider.ExecuteDropObject(this,sql);
		}
		public override UIPropertyClass GetUIColumnPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.UniqueKeysObjectProvider.UIParamPropertiesInst;
		}
		
		/// <summary>
		/// The provider builds a fresh property instance first, and that same instance is then read
		/// back and returned.
		/// </summary>
		public override UIPropertyClass CreateUIParamPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			d.VsConnInst.UniqueKeysObjectProvider.CreateUIParamPropertyInst();
			return d.VsConnInst.UniqueKeysObjectProvider.UIParamPropertiesInst;
		}
		
		/// <summary>
		/// The provider is filled from this key before its shared property instance is returned.
		/// </summary>
		public override UIPropertyClass InitializeUIParamPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			d.VsConnInst.UniqueKeysObjectProvider.InitializeUIParamPropertyInst(this);
			return d.VsConnInst.UniqueKeysObjectProvider.UIParamPropertiesInst;
		}
	}
}
