using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using IBM.Data.DB2;
using static IBM.Data.DB2.DB2Enumerator;
using System.IO;
using System.Security.Cryptography;
namespace IBM.Data.Tools.db2vcxml
{
  public class Db2ServerLister
  {

    #region Methods

    //constructor
    public Db2ServerLister()
    {
    }

    public static Hashtable Cache = new Hashtable();

    public static string DefaultHost = "localhost";

    public static char ServerSeparator = ':';
    // returns a DataSet of the servers in the enumerated instance list; this machine is always included
    public static DataSet BuildServersDataSet(ArrayList configArray)
    {
      DataTable dt = new DataTable(CacheElem.SERVER.ToString());

      DataSet ds = null;

      string serve = null;
      bool IsSelf = false;

      try
      {
        dt.Columns.Add(CacheElem.HOSTNAME.ToString());

        if (configArray != null)
        {
          foreach (DB2EnumInstance enumInst in configArray)
          {
            if (enumInst != null)
            {
              serve = enumInst.Server;
              if (StringUtils.HasText(serve))
              {
                if (!IsSelf)
                {
                  string[] d = serve.Split(ServerSeparator);
                  if ((d != null) && (d.GetLength(0) != 0))
                  {
                    if (String.Compare(d[0].ToString(), GetLocalHostName(), true) == 0)
                    {

                      serve = DefaultHost.ToString();

                      IsSelf = true;
                    }
                  }
                }
                DataRow dr = dt.NewRow();
                dr[CacheElem.HOSTNAME.ToString()] = serve;

                dt.Rows.Add(dr);
              }

            }
          }


          // make into dataset after, so that we can add self, for this AC, to Tables
          if (IsSelf == false)
          {
            DataRow dr = dt.NewRow();
            dr[CacheElem.HOSTNAME.ToString()] = DefaultHost.ToString();

            dt.Rows.Add(dr);
          }

          ds = new DataSet(CacheElem.SERVERS.ToString());



          ds.Tables.Add(dt);

        }

      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }
      return ds;

    }

    // EFFECTS: returns a dataset of the database aliases in the enumerated database list
    public static DataSet BuildDatabasesDataSet(ArrayList configArray)
    {

      DataTable dt = new DataTable("DBALIAS");

      DataSet ds = null;

      try
      {
        dt.Columns.Add(CacheElem.NAME.ToString());

        DataRow dr = null;

        string dbNm = null;

        if (configArray != null && configArray.Count != 0)
        {
          foreach (DB2EnumDatabase enumDB in configArray)
          {
            if (enumDB != null)
            {

              dbNm = enumDB.Database;

              if (StringUtils.HasText(dbNm))
              {

                dr = dt.NewRow();
                dr[CacheElem.NAME.ToString()] = dbNm;

                dt.Rows.Add(dr);
              }

            }
          }

          // make into dataset after the loop
          ds = new DataSet(CacheElem.DATABASES.ToString());



          ds.Tables.Add(dt);

        }

      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return ds;

    }


    // returns an ArrayList of the host names parsed from the xml file at XMLpath
    // returns an empty list if XMLpath is empty or cannot be parsed
    public static ArrayList ReadHostNames(string XMLpath)
    {
      ArrayList servers = new System.Collections.ArrayList();

      string servNm = null;

      try
      {
        XmlDocument xRoot = new XmlDocument();

        // uses util method for error handling
        if (StringUtils.HasText(XMLpath) && XmlSettingsHelper.TryParseXml(XMLpath, out xRoot) == true)
        {
          if (xRoot != null && xRoot.DocumentElement != null && xRoot.DocumentElement.ChildNodes != null)
          {
            foreach (XmlNode xNode in xRoot.DocumentElement.ChildNodes)
            {
              servNm = null;

              foreach (XmlNode xNodeChild in xNode.ChildNodes)
              {

                if (String.Compare(xNodeChild.Name, CacheElem.HOSTNAME.ToString()) == 0)
                {
                  servNm = xNodeChild.InnerText;
                }


              }
              if (StringUtils.HasText(servNm))
              {
                servers.Add(servNm);
              }
            }

          }
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }
      return servers;
    }


    // sub parser of above, for DBs.
    public static ArrayList ReadNamedValues(string XMLpath, string serverToCheck)
    {
      ArrayList databases = new System.Collections.ArrayList();

      string dbNm = null;

      try
      {
        XmlDocument xRoot = new XmlDocument();

        // uses util method for error handling
        if (StringUtils.HasText(XMLpath) && XmlSettingsHelper.TryParseXml(XMLpath, out xRoot) == true)
        {
          if (xRoot != null && xRoot.DocumentElement != null && xRoot.DocumentElement.ChildNodes != null)
          {
            foreach (XmlNode xNode in xRoot.DocumentElement.ChildNodes)
            {
              dbNm = null;
              foreach (XmlNode xNodeChild in xNode.ChildNodes)
              {

                if (String.Compare(xNodeChild.Name, CacheElem.NAME.ToString()) == 0)
                {
                  dbNm = xNodeChild.InnerText;
                }


              }
              if (StringUtils.HasText(dbNm))
              {
                databases.Add(dbNm);
              }

            }

          }

        }

      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return databases;

    }

    // helper method to return the address of the given host list's first entry, or of this machine (default)
    public static string ResolveHostAddress(string[] d)
    {
      string ret = "";

      string hostname = "";

      try
      {

        // default case
        if (d == null || d.Length == 0)
        {
          // attempt to get the hostname of dns
          hostname = System.Net.Dns.GetHostName();
        }
        // 8.2 change: hardcoded to just pick the first NIC
        else
        {
          hostname = d[0];
        }

        // then, attempt to find and return the NIC (which matches the hostname in connection)
        if (StringUtils.HasText(hostname))
        {
          System.Net.IPHostEntry ip = System.Net.Dns.GetHostEntry(hostname);
          System.Net.IPAddress[] adds = ip.AddressList;

          // HARDCODE: we just return the first address in this case, since we don't know any better
          if (adds != null)
          {
            if (adds.Length > 0)
            {
              ret = adds[0].ToString();
            }
          }

        }

      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return ret;
    }

    // helper method to return the hostname of localhost.  try..catch to return "" instead of throwing
    // in case where DNS fails.
    public static string GetLocalHostName()
    {
      string value = "";
      try
      {
        value = System.Net.Dns.GetHostName();
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return value;

    }
    public static bool IsLocalHost(string p1)
    {
      bool ret = false;
      try
      {
        // equality check, with static ignore case
        if (StringUtils.HasText(p1) && String.Compare(p1, DefaultHost, true) == 0)
          ret = true;

      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return ret;
    }
    public static string GetCurrentTimestamp()
    {
      return DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
    }


    #endregion

  }
  public class CryptoHelper
  {

    #region Methods

    public CryptoHelper()
    {
    }

    public static DESCryptoServiceProvider DesProvider = new DESCryptoServiceProvider();

    public static byte[] DesKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };

    public static byte[] DesIv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };


    // EFFECTS: helper method that converts string to byte array, UTF16 (rather than UTF8)
    public static byte[] GetUnicodeBytes(string str)
    {
      System.Text.UnicodeEncoding ue = new System.Text.UnicodeEncoding();

      return ue.GetBytes(str);
    }

    // EFFECTS: encrypts the input string, strText, into an output file given by url
    public static bool EncryptToFile(string url, string strText)
    {
      bool ret = false;

      if (url != null)
      {
        if (url.Length != 0 && strText != null && strText.Length != 0)
        {
          try
          {

            // 1. Create the file in the specified URL.
            using (FileStream fstream = new FileStream(url, FileMode.Create, FileAccess.Write))
            {

            // 2. Converts the String to be encrypted in a byte array.
            byte[] buffer = GetUnicodeBytes(strText);

            ICryptoTransform encrypt = DesProvider.CreateEncryptor(DesKey, DesIv);

            // 3. Create the CryptoStream.
            CryptoStream cs = new CryptoStream(fstream, encrypt, CryptoStreamMode.Write);

            // 4. Write to the file 
            cs.Write(buffer, 0, buffer.Length);

            // 5. Close the stream.
            cs.Close();
            }

            ret = true;

          }
          catch (Exception)
          {
            ret = false;
          }

        }

      }

      return ret;

    }

    // MODIFIES: strText
    // EFFECTS: decrypts the input file into an output string
    public static bool DecryptFromFile(string url, out string strText)
    {
      bool ret = false;

      strText = null;

      if (url != null)
      {
        if (url.Length != 0)
        {
          try
          {
            // 1. Open the file in the specified URL.
            FileStream fstream = new FileStream(url, FileMode.Open, FileAccess.Read);

            // 2. Decrypts the string in the file.
            ICryptoTransform decrypt = DesProvider.CreateDecryptor(DesKey, DesIv);

            CryptoStream cstream = new CryptoStream(fstream, decrypt, CryptoStreamMode.Read);

            // 3. Read out the decrypted text, as a string
            using (StreamReader reader = new StreamReader(cstream, new System.Text.UnicodeEncoding()))
            {
              strText = reader.ReadToEnd();
            }
            ret = true;

          }
          catch (Exception)
          {
            ret = false;
          }

        }
      }



      return ret;
    }


    // MODIFIES: ret_byteArr
    // EFFECTS: encrypt the byteArr into an output byte array (i.e. ret_byteArr).
    // Use instead of echoing to URL (takes more space) during init.
    public static bool DesEncrypt(byte[] byteArr, out byte[] ret_byteArr)
    {

      bool ret = false;

      ret_byteArr = null;


      byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      byte[] iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

      try
      {


        SymmetricAlgorithm algo = new DESCryptoServiceProvider();

        algo.Key = key;

        algo.IV = iv;

        algo.Mode = CipherMode.ECB;

        algo.Padding = PaddingMode.PKCS7;

        ICryptoTransform encrypt = algo.CreateEncryptor(key, iv);


        ret_byteArr = encrypt.TransformFinalBlock(byteArr, 0, byteArr.GetLength(0));

        if (ret_byteArr != null) ret = true;
      }
      catch
      {
        ret = false;
      }
      return ret;


    }

    public static void DesDecrypt(byte[] byteArr, out byte[] ret_byteArr)
    {

      byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      byte[] iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };


      SymmetricAlgorithm algo = new DESCryptoServiceProvider();

      algo.Key = key;

      algo.IV = iv;

      algo.Mode = CipherMode.ECB;

      algo.Padding = PaddingMode.PKCS7;


      ICryptoTransform decrypt = algo.CreateDecryptor(key, iv);


      ret_byteArr = decrypt.TransformFinalBlock(byteArr, 0, byteArr.Length);


    }



    // EFFECTS: encrypts the input text (one byte per character) into the output byte array
    public static bool TryEncryptText(string userPath, out byte[] ret_byteArr)
    {
      bool ret = false;

      byte[] byteArr = new byte[userPath.Length];

      ret_byteArr = null;


      try
      {

        if (StringUtils.HasText(userPath))
        {
          for (int i = 0; i < userPath.Length; i++)
          {
            byteArr[i] = Convert.ToByte(userPath[i]);
          }
          if (DesEncrypt(byteArr, out ret_byteArr))
          {
            ret = true;
          }
        }

      }
      catch
      {
        ret = false;
      }

      return ret;

    }

    #endregion

  }
}
