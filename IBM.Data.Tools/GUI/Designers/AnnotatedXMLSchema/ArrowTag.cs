/*
 * ArrowTag carries the data behind one mapping link and appears in the property panel. The
 * read-only source and target location and type come first, then editable truncation, content
 * handling, normalization, expression and condition. The attribute strings are resource keys.
 * QueryDialog, QueryValue and QueryListBox compare a property's display name with the text loaded
 * for those keys to choose an editor dialog or a list of choices. The internal fields hold the
 * link's tree node, schema object, column and table details; the main view reads currentXSRObject
 * from here.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Schema;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
    [Obfuscation( Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class ArrowTag: UIPropertyClass
    {
        internal ArrayList links = new ArrayList();
        internal int dstIdx;
        internal XmlSchemaObject currentXSRObject;
        internal TreeNode tNode;    
        /// <summary>
        /// Width and height start at -1 until they are assigned.
        /// </summary>
        internal float width = -1;
        internal float height = -1;
        internal string colName = "";
        internal string tableName = "";
        internal string schema = "" ;
        internal int tNodeId;
        internal bool hasLinks;
        protected bool m_truncate;
        protected string m_source = "";
        protected string m_sourcedt = "";
        protected string m_targte = "";
        protected string m_targetdt = "";
        private string m_Content = "";
        private string m_norm = "";
        protected string m_expression = "";
        protected string m_condition = "";
        
        /// <summary>
        /// Source and target properties are marked ReadOnly, so the grid shows them but does not
        /// allow edits.
        /// </summary>
        [ReadOnly(true)]
        [Description("AXMS_P2")]
        [DisplayName("AXMS_P2")]
        [Category("AXMS_P6")]
        public string SourceLocation
		{
            get { return m_source; }
			set { m_source = value; }
		}

        [Description("AXMS_P1")]
        [DisplayName("AXMS_P1")]
        [Category("AXMS_P6"),ReadOnly(true)]
        public string SourceDataType
		{
            get { return m_sourcedt; }
			set { m_sourcedt = value; }
		}

        [ReadOnly(true)]
        [Description("AXMS_P4")]
        [DisplayName("AXMS_P4")]
        [Category("AXMS_P6")]
        public string TargetLocation
		{
            get { return m_targte; }
			set { m_targte = value; }
		}

        [Category("AXMS_P6"),ReadOnly(true)]
        [Description("AXMS_P3")]
        [DisplayName("AXMS_P3")]
        public string TargetDataType
		{
            get { return m_targetdt; }
			set { m_targetdt = value; }
		}              

        [DisplayName("AXMS_P12")]
        [Category("AXMS_P9")]
        [Description("AXMS_P12")]
        public bool Truncate
		{
            get { return m_truncate; }
			set { m_truncate = value; }
		}

        /// <summary>
        /// The PropertyList converter offers the values that QueryListBox returns for key AXMS_P7.
        /// </summary>
        [Category("AXMS_P5")]
        [Description("AXMS_P7")]
        [DisplayName("AXMS_P7")]
        [TypeConverter(typeof(PropertyList))]
        public string ContentHandling
		{
           get { return m_Content; }
           set { m_Content = value; }
        }

        [Category("AXMS_P5")]
        [Description("AXMS_P8")]
        [DisplayName("AXMS_P8")]
        [TypeConverter(typeof(PropertyList))]
        public string Normalization
        {
            get { return m_norm; }
            set { m_norm = value; }
        }

        /// <summary>
        /// The PropertyButton editor opens the form that QueryDialog returns for key AXMS_P11.
        /// </summary>
        [Category("AXMS_P9")]
        [Description("AXMS_P11")]
        [DisplayName("AXMS_P11")]
        [Editor(typeof(PropertyButton), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expresssion
		{
            get { return m_expression; }
			set { m_expression = value; }
		}

        [Category("AXMS_P9")]
        [Description("AXMS_P10")]
        [DisplayName("AXMS_P10")]
        [Editor(typeof(PropertyButton), typeof(System.Drawing.Design.UITypeEditor))]
        public string Condition
		{
            get { return m_condition; }
            set { m_condition = value; }
        }

        public Form QueryDialog(string whichProp)
        {
            Form retval = null;
            // Matched against the loaded text, not the key, so whichProp must be the display name
            // as shown; a property matching neither key gets null.
            if (whichProp.Equals(CNLS.loadString("AXMS_P10"))){
                AnnotatedXSDCondition tempProp = new AnnotatedXSDCondition();
                tempProp.Label = CNLS.loadString("AXMS_P13");
                // Only the condition form sets IsForExpression to false; the expression form keeps
                // its default.
                tempProp.IsForExpression = false;
                tempProp.StartPosition = FormStartPosition.CenterScreen;
                tempProp.Text = CNLS.loadString("AXMS_P10");
                retval = tempProp;
            }
            // Not an else branch: if both keys loaded the same text, this form replaces the
            // condition form.
            if (whichProp.Equals(CNLS.loadString("AXMS_P11"))){
                AnnotatedXSDCondition tempProp = new AnnotatedXSDCondition();
                tempProp.Label = CNLS.loadString("AXMS_P14");
                tempProp.StartPosition = FormStartPosition.CenterScreen;
                tempProp.Text = CNLS.loadString("AXMS_P11");
                retval = tempProp;
            }

            return retval;
        }
        
        /// <summary>
        /// Same matching as QueryDialog, but only the label and position are set; the window title
        /// is left as is.
        /// </summary>
        public Form QueryValue(string whichProp)
        {
            Form retval = null;
            if (whichProp.Equals(CNLS.loadString("AXMS_P10"))){
                AnnotatedXSDCondition tempProp = new AnnotatedXSDCondition();
                tempProp.Label = CNLS.loadString("AXMS_P10");
                tempProp.StartPosition = FormStartPosition.CenterScreen;
                retval = tempProp;
            }
            if (whichProp.Equals(CNLS.loadString("AXMS_P11"))){
                AnnotatedXSDCondition tempProp = new AnnotatedXSDCondition();
                tempProp.Label = CNLS.loadString("AXMS_P11");
                tempProp.StartPosition = FormStartPosition.CenterScreen;
                retval = tempProp;
            }
            return retval;
        }

        public object QueryListBox(string whichProp)
        {
            // Always returns a list, never null; it is empty for any property other than the two
            // handled.
            ArrayList tempList = new ArrayList();
            if (whichProp.Equals(CNLS.loadString("AXMS_P7"))){
                tempList.Add("stringValue");
                tempList.Add("text");
                tempList.Add("serializeSubtree");
            }
            else if (whichProp.Equals(CNLS.loadString("AXMS_P8"))){
                tempList.Add("whitespaceStrip");
                tempList.Add("canonical");
                tempList.Add("original");
            }
            return tempList;
        }
    }
}
