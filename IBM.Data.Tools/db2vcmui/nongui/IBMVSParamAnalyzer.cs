/*
 * Loads a function's parameters into a SortedList of IBMVSParamObject keyed by Order and keeps a
 * comma-separated ID of them. Each object comes from IBMVSParamObject.ClassFactory, using the
 * language of the file analyzer three Parent steps up. SelfInitialize later hands XML parameter
 * data to the object with the matching order.
 */
using System;


using EnvDTE;
using System.ComponentModel.Design;
using System.Collections;
using System.Data.SqlTypes;
using IBM.Data.Tools.db2vcmui.nongui;

using System.Xml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using Utilities= IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;


namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSParamAnalyzer
    {
        private IBMVSMethodAnalyzer m_parent;


        private SortedList m_paramList;

        private string m_id;

        public IBMVSParamAnalyzer(IBMVSMethodAnalyzer method)
        {
            Parent = method;
            // Loading runs in the constructor and needs Parent already set, since it reads
            // Parent.VSMethod.
            ParameterList = LoadTheParameters();




        }

        public SortedList ParameterList
        {
            get { return m_paramList; }
            set { m_paramList = value; }
        }

        public string ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public SortedList LoadTheParameters()
        {
            SortedList params_list = new SortedList();
            int i = 0;

            ID = "";

            foreach (CodeParameter param in Parent.VSMethod.Parameters)
            {
                string lang = Parent.Parent.Parent.Language;
                // i is the zero-based position, so the first parameter is created with 0.
                IBMVSParamObject pObj = IBMVSParamObject.ClassFactory(lang, this, param, i++);
                params_list.Add(pObj.Order, pObj);
                ID = ID + pObj.ID + ", ";
            }
            if (ID.Trim().Length != 0)
            {

                // Drops the trailing ", "; e.g. IDs X and Y build "X, Y, " and end as "X, Y". With
                // no parameters, ID stays empty.
                ID = ID.Substring(0, ID.Length - 2);
            }
            return params_list;
        }

        public string GenerateTheParamListID()
        {
            // Rebuilds ID from ParameterList but keeps the trailing ", ", e.g. "X, Y, ", and a
            // null list yields an empty ID.
            ID = "";
            if (ParameterList == null) return ID;
            for (int i = 0; i < ParameterList.Count; i++)
            {
                IBMVSParamObject p = (IBMVSParamObject)ParameterList.GetByIndex(i);
                ID = ID + p.ID + ", ";
            }
            return ID;


        }

        public IBMVSMethodAnalyzer Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Ok. This method is sort of overloaded so these comments might be confusing. 
        /// It actually SELECTS only those nodes matching the criteria and ASSIGNs them to SELF.
        /// </summary>
        /// <param name="paramNode"></param>
        public void SelfInitialize(XmlNode paramNode)
        {
            //If the method doesn't have any parameters then what is the point in proceeding
            if (ParameterList.Count == 0) return;
            
            XmlNodeList mlist = paramNode.SelectNodes(IBMVSParamObject.ParamElems.CLR_PARAM.ToString());
            foreach (XmlNode currParam in mlist)
            {
                // ORDER must parse as an integer or int.Parse throws, and nodes whose order
                // matches no loaded parameter are skipped.
                int key1 = int.Parse(utilities.Utilities.GetChildNodeToInt(currParam, "ORDER"));
                if (ParameterList.Contains(key1))
                {
                    IBMVSParamObject p = (IBMVSParamObject)ParameterList[key1];
                    p.SelfInitialize(currParam);
                }
            }

        }


    }
}
