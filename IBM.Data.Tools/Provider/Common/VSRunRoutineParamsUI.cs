/*
 * A user control holding a grid with columns PARMNAME, TYPE, DIRECTION and VALUE and a typed data
 * set; callers get the data set back directly or as XML.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Provider.Common
{
    public partial class VSRunRoutineParamsUI : UserControl
    {
        public VSRunRoutineParamsUI()
        {
            InitializeComponent();
        }

        public void InitializeParams(VSConnection vsConnection, DataTable dt)
        {
        }

        private void VSRunRoutineParamsUI_Load(object sender, EventArgs e)
        {

        }

        public string GetParamsXml()
        {
            // Serializes the data set's current contents as an XML string.
            return rtnParamDataSet.GetXml();
        }

        public rtnParamDataSet GetParamsDataSet()
        {
            return rtnParamDataSet;
        }
    }
}
