/*
 * Holds the editable properties of a DB2-family connection for Visual Studio and adds password
 * handling on top of VSConnectionPropertiesBase. Both constructors call Init, which builds the
 * static regular expressions that ToDisplayString uses to strip PWD and Password entries. Parse
 * looks for a ";NewPWD" entry and tries to open a connection with that value put in place of the
 * old password. It then compares the result with every connection string saved in the VSCache
 * model, with the passwords removed on both sides, so that a saved password can be restored into a
 * string that lacks one. Test strips the NewPWD entry before testing and then chooses between its
 * own result and the base test.
 */
using System;
using System.Data.Common;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio;

using IBM.Data.DB2;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.Provider.Package.Common
{
    #region VSConnectionProperties Class

    /// <summary>Captures data connection properties.</summary>
    public class VSConnectionProperties : VSConnectionPropertiesBase
    {

        /// <summary>Initializes a new instance of the <see cref="VSConnectionProperties"/> class.</summary>
        /// <param name="providerName">The provider component name.</param>
        public VSConnectionProperties(string providerName) : base(providerName)
        {
            // The regexes that Init creates are shared statics, so the first instance to run Init
            // sets them up for all later ones.
            LoadXMLs();
            Init();
        }

        /// <summary>Initializes a new instance of the <see cref="VSConnectionProperties"/> class.</summary>
        /// <param name="providerName">The provider component name.</param>
        /// <param name="connectionString">An ADO.NET connection string.</param>
        public VSConnectionProperties(string providerName, string connectionString) : base(providerName, connectionString)
        {
            LoadXMLs();
            Init();
        }

        #region Public Methods

        /// <summary>Tests a data connection for validity.</summary>
        /// <exception cref="Exception">The connection is invalid for some reason. Message contains the failure type.</exception>

        public override void Test()
        {

            string msg;
            string connectionString;
            // The test works on a copy of the builder's string, so removing NewPWD here leaves the
            // stored properties unchanged.
            connectionString = ConnectionStringBuilder.ConnectionString;

            if (connectionString.Contains(";NewPWD"))
            {
                int testPWDStartIndex;
                int testPWDEndIndex;

                connectionString.Trim();

                // Example: for "Database=S;NewPWD=x;UID=u" the start is at index 10 and the next
                // ';' is at 19, so Remove cuts ";NewPWD=x" and leaves "Database=S;UID=u"; when
                // NewPWD is the last entry, everything from its ';' onward is dropped.
                testPWDStartIndex = connectionString.IndexOf(";NewPWD");
                testPWDEndIndex = connectionString.IndexOf(";", testPWDStartIndex + 1);

                if (testPWDEndIndex > 0)
                {
                    connectionString = connectionString.Remove(testPWDStartIndex, testPWDEndIndex - testPWDStartIndex);
                }
                else
                {
                    connectionString = connectionString.Substring(0, testPWDStartIndex);
                }
            }

            // The provider test returns a success flag and fills msg with its message; both are
            // interpreted below.
            bool testResult = vsProvider.TestConn(connectionString, out msg);

            // A failed test whose message is exactly "Invalid argument" is reported with the
            // localized DbNameMissing text.
            if (!testResult && StringUtil.bIsStringValid(msg) && (msg.Equals("Invalid argument")))
            {
                throw new Exception(CNLS.loadString("DbNameMissing"));
            }
            
           
            // The local result decides for one Informix provider assembly version and whenever the
            // stored string carries NewPWD, where a failure throws the provider message; every
            // other connection is checked by the base class test instead.
            if((invariantName.Equals("IBM.Data.Informix") && (ExtensionManager<VSProvider>.GetAssemblyVersionForExtension("IBM.Data.Informix").Equals("3.0.0.2"))) || ConnectionStringBuilder.ConnectionString.Contains(";NewPWD"))
            {
                if (testResult != true)
                {
                   
                        throw new Exception(msg);
                   

                }
            }
            else
            {
                base.Test();
            }
        }

        #endregion

        #region Initialization

        private void Init()
        {
            if (!_Initialized)
            {
                lock (this)
                {
                    // ExplicitCapture keeps only the named groups a and b as captures.
                    _parserConnectionStringPwd = new Regex(regexConnectionStringPwd, RegexOptions.ExplicitCapture);
                    _parserConnectionStringPassword = new Regex(regexConnectionStringPassword, RegexOptions.ExplicitCapture);
                    _parserConnectionStringToolsOptions = new Regex(regexConnectionStringToolsOptions, RegexOptions.ExplicitCapture);

                }
                _Initialized = true;
            }
        }
        #endregion
        #region Private Methods
        private void LoadXMLs()
        {
            string pkgdefDTXPath = VSHelperFncs.GetXMLPath() + Path.DirectorySeparatorChar + "db2vsdvs.xml";
            string pkgdefOSPath = VSHelperFncs.GetXMLPath() + Path.DirectorySeparatorChar + "db2vsdos.xml";

            return;
        }

        #endregion

        #region Public Instance Properties

        /// <summary>Gets the connection string builder.</summary>
        public DbConnectionStringBuilder ConnectionStringBuilder
        {
            // Exposes the protected base builder; Test and ReplaceConnStrPwd read the connection
            // string through it.
            get { return base.ConnectionStringBuilder; }
        }

        /// <summary>Gets a <see cref="bool"/> value that indicates whether the provider allows connection properties the
        /// editor does not know.</summary>
        public bool IsExtensible
        {
            get { return base.IsExtensible; }
        }
        
        /// <summary>Gets a <see cref="bool"/> value that indicates whether the connection information is correct and
        /// complete.</summary>
        public override bool IsComplete
        {
            get
            {
                // A non-empty database value is always required; a non-empty Server is also
                // required only when discovery is supported and direct database connections are
                // not. For example, Database=SAMPLE with no Server is complete when
                // DbDirectConnectSupport returns true.
                try
                {
                    // DB name must be set.
                    bool isComplete = (this[vsProvider.DatabaseProperty] is string) && ((this[vsProvider.DatabaseProperty] as string).Length > 0);

                    if (isComplete && vsProvider.IsFeatureSupported(ProviderFeature.Discovery))
                    {
                        
                        if (!vsProvider.DbDirectConnectSupport())
                        {
                            isComplete = ((this["Server"] is String) && (this["Server"] as string).Length > 0);
                        }
                        else
                        {
                            if (this["Server"] is String)
                            {
                                int srvLen = (this["Server"] as string).Length;
                            }
                        }
                    }

                    return isComplete;
                }
                catch
                {
                    // Any exception while reading the properties makes the result true.
                    return true;
                }
            }
        }

        /// <summary>Determines whether a connection properties object can be considered to point to the same data store as
        /// any object of the same type.</summary>
        /// <param name="conProps">Another connection properties object.</param>
        public bool EquivalentTo(DataConnectionProperties conProps)
        {
            try
            {
                // Equivalence is decided by the two connection string builders and requires
                // conProps to be an AdoDotNetConnectionProperties.
                return base.ConnectionStringBuilder.EquivalentTo(((AdoDotNetConnectionProperties)conProps).ConnectionStringBuilder);
            }
            catch
            {
                return base.ConnectionStringBuilder.EquivalentTo(((AdoDotNetConnectionProperties)conProps).ConnectionStringBuilder);
            }
        }

        public bool CompareVSConnections(DataConnectionProperties conProps)
        {
			// Unlike EquivalentTo above, this defers to the base class's own equivalence rule.
			return base.EquivalentTo(conProps);
        }

        /// <summary>Gets an array of string values that specify the names of the basic connection properties.</summary>
        public string[] GetBasicProperties()
        {
            return base.GetBasicProperties();
        }

        /// <summary>Returns an enumerator that can iterate through the properties defined by the connection properties object.</summary>
        public IEnumerator GetEnumerator()
        {
            return base.GetEnumerator();
        }

        /// <summary>Returns a collection of synonyms for the specified property.</summary>
        /// <param name="propertyName">A connection property name.</param>
        public override string[] GetSynonyms(string propertyName)
        {
            // Not much to do, since MS doesn't have a list of what would be synonmous for
            // DB2, so need to use custom property.

            return base.GetSynonyms(propertyName);
        }

        /// <summary>Determines whether the specified property has been marked sensitive.</summary>
        /// <param name="propertyName">A connection property name.</param>
        public override bool IsSensitive(string propertyName)
        {
            // Sensitive properties: 
            // - Tools Options
            if (String.Compare("ToolsOptions", propertyName, true) == 0)
            {
                // ToolsOptions is matched ignoring case and is marked sensitive in addition to
                // whatever the base class marks.
                return true;
            }

            return base.IsSensitive(propertyName);
        }

        /// <summary>Loads connection information from the specified ADO.NET connection string into the connection properties.</summary>
        /// <param name="connectionString"> A valid ADO.NET connection string.</param>
        public override void Parse(string connectionString)
        {
            // returnConnectionString stays empty unless a saved string matches; a match replaces
            // the input before base parsing.
            string returnConnectionString = "";
            string inputConnectionString = "";
            string tempCSWithoutPwd = "";
            // oldPwdPresent is set once any NewPWD entry, in the input or in a saved string, has
            // been handled, and it changes which side's password wins on a match.
            bool oldPwdPresent = false;

            try
            {

                // The saved Visual Studio connection strings from the cache model are what the
                // input is compared against.
                VSCache.Model model = Model.createMaster();
                List<string> vsConnectionStringsList = model.GetAllVSConnectionStrings();
                
                
                if (connectionString.Contains("NewPWD"))
                {
                    tempCSWithoutPwd = null;

                    string tempStr = connectionString.Trim().ToString();
                    // Example: for "Database=S;Password=old;NewPWD=new" no ';' follows NewPWD, so
                    // newPassword is "new" and tempCSWithoutPwd becomes "Database=S;Password=old".
                    int startPWD = tempStr.IndexOf(";NewPWD");
                    int equalPWD =  tempStr.IndexOf('=',startPWD);
                    int endPWD = tempStr.IndexOf(";",startPWD+1);
                    // newPassword runs from the '=' to the next ';' or the end of the string.
                    string  newPassword= endPWD > 0 ? tempStr.Substring(equalPWD+1, endPWD-equalPWD-1) : tempStr.Substring(equalPWD+1);

                    if (endPWD > 0)
                    {
                        tempCSWithoutPwd = connectionString.Remove(startPWD, endPWD - startPWD).ToString();

                    }
                    else
                    {
                        tempCSWithoutPwd = connectionString.Substring(0, startPWD);
                    }

                    tempCSWithoutPwd = tempCSWithoutPwd.Trim();
                    // The old entry is found by ";Password" case-sensitively, or else by ";PWD"
                    // ignoring case; in the example, beforeOldPassword is "Database=S;Password="
                    // and nothing follows, so withNewPassword is "Database=S;Password=new;".
                    int startPw = tempCSWithoutPwd.IndexOf(";Password");
                    if (startPw < 0)
                        startPw = tempCSWithoutPwd.IndexOf(";PWD", StringComparison.OrdinalIgnoreCase);
                    int equalPw = tempCSWithoutPwd.IndexOf('=',startPw+1);
                    string beforeOldPassword = tempCSWithoutPwd.Substring(0, equalPw+1);
                    int index = tempCSWithoutPwd.IndexOf(';',equalPw+1);
                    string afterOldPassword = index >= 0 ? tempCSWithoutPwd.Substring(index+1) : "";
                    string withNewPassword = beforeOldPassword + newPassword + ";"+afterOldPassword;

                    // The rewritten string is kept only if a DB2Connection opens with it;
                    // otherwise connectionString keeps its NewPWD entry, though oldPwdPresent is
                    // still set.
                    if (testConnectionForNewPWD(withNewPassword))
                    {
                        connectionString = withNewPassword;
                    }
                    oldPwdPresent = true;
                }
                
                // Each saved string is compared with the input after both have their password
                // entry removed; the first match that has a password on the chosen side ends the
                // loop.
                foreach (string connectionStr in vsConnectionStringsList)
                {
                   
                    string inputVSConnectionString = connectionStr;

                    if (connectionStr.Contains("NewPWD"))
                    {
                        tempCSWithoutPwd = null;

                        // These indexes come from the saved connectionStr, so the saved string is
                        // rebuilt from itself.
                        string tempStr = connectionStr.Trim().ToString();
                        int startPWD = tempStr.IndexOf(";NewPWD");
                        int equalPWD = tempStr.IndexOf('=', startPWD);
                        int endPWD = tempStr.IndexOf(";", startPWD + 1);
                        string newPassword = endPWD > 0 ? tempStr.Substring(equalPWD + 1, endPWD - equalPWD - 1) : tempStr.Substring(equalPWD + 1);

                        if (endPWD > 0)
                        {
                            tempCSWithoutPwd = connectionStr.Remove(startPWD, endPWD - startPWD).ToString();

                        }
                        else
                        {
                            tempCSWithoutPwd = connectionStr.Substring(0, startPWD);
                        }

                        tempCSWithoutPwd.Trim();
                        int startPw = tempCSWithoutPwd.IndexOf(";Password");
                        if (startPw < 0)
                            startPw = tempCSWithoutPwd.IndexOf(";PWD", StringComparison.OrdinalIgnoreCase);
                        int equalPw = tempCSWithoutPwd.IndexOf('=', startPw + 1);
                        string beforeOldPassword = tempCSWithoutPwd.Substring(0, equalPw + 1);
                        int index = tempCSWithoutPwd.IndexOf(';', equalPw + 1);
                        string afterOldPassword = index >= 0 ? tempCSWithoutPwd.Substring(index + 1) : "";
                        string withNewPassword = beforeOldPassword + newPassword + ";" + afterOldPassword;

                        if (testConnectionForNewPWD(withNewPassword))
                        {
                            inputVSConnectionString = withNewPassword;

                        }
                        
						// Handling a NewPWD in any saved string also switches the later
						// comparisons to the input-first rule of the oldPwdPresent branch.
						oldPwdPresent = true;
                    }
                    
                    string storedVSConnectionString = inputVSConnectionString;
                    string remaingStringVS = "";

                    inputVSConnectionString = "";
                    string remaingStringInput = "";
                    inputConnectionString = "";
                    bool pwdPresentVSString = false;
                    bool pwdPresentInput = false;

                    // The text from ";Password" up to the next ';' is cut out; for example,
                    // "Database=S;Password=p;UID=u" becomes "Database=S;UID=u", and a password in
                    // the last entry leaves only the part before it.
                    int pwdStartIndexVS = storedVSConnectionString.IndexOf(";Password");

                    if (pwdStartIndexVS < 0)
                    {
                        pwdStartIndexVS = storedVSConnectionString.IndexOf(";password", StringComparison.OrdinalIgnoreCase);
                    }

                    // The check is > 0, so a match at the very start of the string is not treated
                    // as a password entry.
                    if (pwdStartIndexVS > 0)
                    {
                        int pwdEndIndexVS = storedVSConnectionString.IndexOf(";", pwdStartIndexVS + 1);
                        inputVSConnectionString = storedVSConnectionString.Substring(0, pwdStartIndexVS);
                        pwdPresentVSString = true;
                        if (pwdEndIndexVS > 0)
                        {
                            remaingStringVS = storedVSConnectionString.Substring(pwdEndIndexVS, storedVSConnectionString.Length - pwdEndIndexVS);
                            inputVSConnectionString = inputVSConnectionString + remaingStringVS;
                        }
                    }

                    // When no password was cut, the comparison form is the unmodified saved string
                    // connectionStr.
                    if (inputVSConnectionString.Length == 0)
                        inputVSConnectionString = connectionStr;

                    pwdStartIndexVS = 0;
                    // The input is stripped of its password the same way, and this is repeated for
                    // each saved string.
                    string tempString = connectionString;
                    remaingStringInput = "";
                    pwdStartIndexVS = tempString.IndexOf(";Password");

                    if (pwdStartIndexVS < 0)
                    {
                        pwdStartIndexVS = tempString.IndexOf(";password");
                    }

                    // This repeats the search above ignoring case, so mixed casing such as
                    // ";PASSWORD" is found.
                    if (pwdStartIndexVS < 0)
                    {
                        pwdStartIndexVS = tempString.IndexOf(";password", StringComparison.OrdinalIgnoreCase);
                    }

                    if (pwdStartIndexVS > 0)
                    {
                        int pwdEndIndexVS = tempString.IndexOf(";", pwdStartIndexVS + 1);
                        inputConnectionString = tempString.Substring(0, pwdStartIndexVS);
                        pwdPresentInput = true;
                        if (pwdEndIndexVS > 0)
                        {
                            remaingStringInput = tempString.Substring(pwdEndIndexVS, tempString.Length - pwdEndIndexVS);
                            inputConnectionString = inputConnectionString + remaingStringInput;
                        }
                    }

                    if (inputConnectionString.Length == 0)
                        inputConnectionString = connectionString;
                    
                    // The stripped forms must be exactly equal, including case and the order of
                    // entries.
                    if (inputConnectionString == inputVSConnectionString)
                    {
                
                        // After a NewPWD rewrite the input's own password is preferred, then the
                        // saved one; a pair with no password on either side is skipped.
                        if (oldPwdPresent)
                        {
                            if (pwdPresentInput)
                            {
                                returnConnectionString = connectionString;
                                break;
                            }
                            else 
                            {
                                if (pwdPresentVSString)
                                {
                                    returnConnectionString = storedVSConnectionString;
                                    break;
                                }
                                else
                                    continue;
                            }
                        }
                        else
                        {
                            // Without NewPWD the saved password wins over the input's; if neither
                            // side has one, the loop moves on to the next saved string.
                            if (pwdPresentVSString)
                            {
                                returnConnectionString = storedVSConnectionString;
                                break;
                            }
                            else if (pwdPresentInput)
                            {
                                returnConnectionString = connectionString;
                                break;
                            }
                        }
                    }
                    
                }

                if (returnConnectionString.Length > 0)
                {
                    connectionString = returnConnectionString;
                }
            }
            catch (Exception e)
            {
                // A failure anywhere above is only traced under function id 763; base.Parse still
                // runs on connectionString, which may already hold a rewritten password.
                VsaiDB2Trace.FncData(763, 1, e.Message);
            }
         
            base.Parse(connectionString);
        }

        private bool testConnectionForNewPWD(string connectionString)
        {
            try
            {
                // The using block disposes the trial connection right after it opens; any failure
                // to construct or open it gives false.
                using (DB2Connection tempConn = new DB2Connection(connectionString.ToString()))
                {
                    tempConn.Open();
                    return true;
                }
            }
            catch (Exception e)
            {
                return false;
            }
           

        }

        // Update the ToDisplayString to mask password
        /// <summary>Gets a displayable connection string without password values.</summary>
        public override string ToDisplayString()
        {
            // The display string has its PWD and Password entries removed entirely, both name and
            // value.
            return ReplaceConnStrPwd();
        }

        /// <summary>Gets a displayable connection string that contains sensitive property values and adheres to the ADO.NET connection string syntax. </summary>
        public override string ToFullString()
        {
            return base.ToFullString();
        }

        /// <summary>
        /// Both patterns run in turn, so a string that carries both PWD and Password loses both;
        /// this depends on Init having created the static regexes.
        /// </summary>
        private string ReplaceConnStrPwd()
        {
            string strConnString = ConnectionStringBuilder.ConnectionString;

            // Remove Password 
            strConnString = _parserConnectionStringPwd.Replace(strConnString, "");
            strConnString = _parserConnectionStringPassword.Replace(strConnString, "");

            return strConnString;
        }

        private string ReplaceConnStrToolsOptions()
        {
            string strConnString = ConnectionStringBuilder.ConnectionString;

            // Remove Tools Options
            strConnString = _parserConnectionStringToolsOptions.Replace(strConnString, "");

            return strConnString;
        }
        #endregion

        #region Private Class Data

        /// <summary>
        /// Each pattern matches optional whitespace, the key, '=', the value up to the next ';' and
        /// that ';' if present, with the key matched ignoring case; for example,
        /// "Database=S;PWD=x;UID=u" becomes "Database=S;UID=u".
        /// </summary>
        private const string regexConnectionStringPwd = @"(?in:(?<a>\s*pwd\s*=)(?<b>[^;]*);?)";
        private const string regexConnectionStringPassword = @"(?in:(?<a>\s*password\s*=)(?<b>[^;]*);?)";
        private const string regexConnectionStringToolsOptions = @"(?in:(?<a>\s*ToolsOptions\s*=)(?<b>[^;]*);?)";

        /// <summary>
        /// This flag and the three regexes are static and shared by all instances, while Init runs
        /// on every construction.
        /// </summary>
        private static bool _Initialized = false;

        internal bool _isUsable = true;

        private static Regex _parserConnectionStringPwd;
        private static Regex _parserConnectionStringPassword;
        private static Regex _parserConnectionStringToolsOptions;

        #endregion
    }

    #endregion VSConnectionProperties Class

}
