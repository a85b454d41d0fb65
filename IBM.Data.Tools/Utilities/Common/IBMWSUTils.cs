/*
 * Saves a connection string under the tools setting "WSEnabledConn", reads it back into a DB2
 * connection, and splits a slash-separated URL into a group and a file name. Each method catches
 * every exception and reports failure through its bool result.
 */
using System;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Utilities.Common
{
    public class IBMWSUtils
    {
        public static bool getEnableInfo(out VSConnection enabledConn)
        {
            bool bRet = false;
            enabledConn = null;
            try
            {
                string connStr = null;
                // A connection is built only when the setting exists and holds a valid string;
                // otherwise enabledConn stays null and false is returned.
                if (VSCache.Model.getToolsSetting("WSEnabledConn", out connStr) && StringUtil.bIsStringValid(connStr))
                {
                    VSProviderFactory objProvFactory = new VSProviderFactory();
                    enabledConn = objProvFactory.CreateConnection(connStr, "IBM.Data.DB2");
                    if(enabledConn != null)
                        bRet = true;
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        public static bool setEnableInfo(string connStr)
        {
            bool bRet = false;
            try
            {
                VSCache.Model.setToolsSetting("WSEnabledConn", connStr);
                bRet = true;
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        public static bool getGroupFromUrl(string url, out string dadxFileName, out string group)
        {
            dadxFileName = null;
            group = null;
            bool bRet = false;

            try
            {
                string[] arry = url.Split('/');
                if( arry != null && arry.Length >= 6 &&
                    StringUtil.bIsStringValid(arry[4]) && StringUtil.bIsStringValid(arry[5]))
                {
                    group = arry[4];
                    dadxFileName = arry[5];
                    bRet = true;
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }
    }
}
