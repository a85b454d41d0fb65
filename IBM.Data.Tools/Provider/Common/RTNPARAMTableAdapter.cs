using System.Data.Common;
using System.ComponentModel;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Represents the adapter that was fills a dataset with results of a table query.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.ToolboxItem(true)]
    [System.ComponentModel.DataObjectAttribute(true)]
    public class RTNPARAMTableAdapter : System.ComponentModel.Component, IRTNPARAMTableAdapter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RTNPARAMTableAdapter()
        {
        }
    }
}
