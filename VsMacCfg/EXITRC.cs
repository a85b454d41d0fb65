/*
 * Defines the tool's exit codes: zero means success and each failure has its own negative value,
 * grouped in bands of ten or a hundred.
 */
using Microsoft.Win32;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.Security.Principal;

namespace IBM.Data.Tools 
{
    #region Constants
    /// <summary>
    /// The underlying type is int, so a member can be cast straight to a process exit code.
    /// </summary>
    enum EXITRC : int
    {
        EXIT_SUCCESS = 0,
        EXIT_UNABLE_TO_OPEN_MACHINE_CONFIG = -1,
        EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG = -2,
        EXIT_UNABLE_TO_LOAD_MACHINE_CONFIG = -3,
        EXIT_INCORRECT_CLR_VERSION = -10,
        EXIT_DISPLAYED_USAGE = -11,
        EXIT_UNABLE_TO_GET_ENV_VAR = -12,
        EXIT_UNABLE_TO_GET_VSTOOLSPATH = -13,
        EXIT_UNABLE_TO_VERIFY_CLR = -14,
        EXIT_INVALID_VSTOOLSPATH_SPECIFIED = -15,
        EXIT_UNABLE_TO_GET_ENV_VAR_SEC = -16,
        EXIT_UNABLE_TO_REMOVE_PROVIDER_FROM_GAC = -20,
        EXIT_SUPPORT_FACTORIES_FAILED = -30,
        EXIT_UNABLE_TO_LOCATE_WINDIR = -40,
        EXIT_UNABLE_TO_WRITE_TO_LOGILE = -50,
        /// <summary>
        /// Registry codes start at -100, below every other band.
        /// </summary>
        REGISTRY_UNABLE_TO_OPEN_SUBKEY = -100,
        REGISTRY_SECURITY_EXCEPTION = -101,
        REGISTRY_UNABLE_TO_GET_VALUE = -102,
        /// <summary>
        /// This catch-all value lies far below every specific code.
        /// </summary>
        EXIT_UNKNOWN_ERROR = -9999
    }
    #endregion
}
