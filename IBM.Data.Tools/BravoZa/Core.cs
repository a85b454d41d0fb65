using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Base for named objects: a name, a comment cleaned of special characters on every get and
    /// set, and a parent link.
    /// </summary>
    [XmlRootAttribute("IBMObject", IsNullable = false)]
    public class Core : ICore
    {
        #region MemberVariables
        protected string m_name;
        protected string m_comment;
        #endregion

        #region Constructors
        private Core parent;
        public Core Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        public Core()
        {
        }
        /// <summary>
        /// Returns false when orig is null. Names must match exactly, while a null comment and an
        /// empty one count as equal. A null Name on this object throws.
        /// </summary>
        public virtual bool IsDirty(Core orig) // compares only a few properties. Override if you'd like to compare more
        {
            if (orig == null)
                return false;

            if (this.Name.Equals(orig.Name))
            {
                if (this.Comment == null && orig.Comment == null)
                    return false;
                if (this.Comment == null && orig.Comment.Length == 0)
                    return false;
                if (orig.Comment == null && this.Comment.Length == 0)
                    return false;
                if (this.Comment != null && this.Comment.Equals(orig.Comment))
                    return false;
            }
            return true;
        }

        public Core(Core parent)
        {
            this.Parent = parent;
        }

        public virtual Core Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares everything with the
            // source except Parent.
            Core clone = this.MemberwiseClone() as Core;
            if (this.Parent != null)
                clone.Parent = this.Parent.Clone();

            return clone;
        }
        #endregion
        #region Methods
        public virtual string GetXML()
        {
            throw new NotImplementedException("IBM.Data.Tools.BravoZa.Core.GetXML not implemented");
        }

        public virtual void SetXML(String xml)
        {
            throw new NotImplementedException("IBM.Data.Tools.BravoZa.Core.SetXML not implemented");
        }
        #endregion Methods

        #region Efficiency Methods
        /// <summary>
        /// The model classes and their callers name the same two modes in several ways: opening an
        /// existing object is ALTER, copying one is CLONE. INSERT_TABLE and the two NEW_SP modes
        /// are modes of their own.
        /// </summary>
        public enum DesignerOpenMode
        {
            ALTER, CLONE, INSERT_TABLE, NEW_SP_FROM_FOLDER, NEW_SP_FROM_STANDALONE_FOLDER,
            Open = ALTER, Design = ALTER, EDIT = ALTER, DESIGN_OPEN = ALTER, DESIGNER_CREATE = ALTER,
            New = ALTER, NONE = ALTER, OBJECT_PERSISTED = ALTER, BuildCreate = ALTER,
            Clone = CLONE, DUPLICATE = CLONE
        };
        #endregion
        #region Properties
        [XmlElement(DataType = "string")]
        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        [XmlElement(DataType = "string")]
        public virtual string Comment
        {
            get
            {
                // The getter also cleans the stored field, so reading Comment can change it.
                UIUtilities.CleanupSpecialChars(ref m_comment);
                return m_comment;
            }
            set { m_comment = value; UIUtilities.CleanupSpecialChars(ref m_comment); }
        }
        #endregion Properties     
        #region Helpers

        
        /// <summary>
        /// Check if the list contains a match for the search string.
        /// Iterate through the VALUE PART of the sortedlist.
        /// The VALUE is typecast into a Core. and matched with the search string.
        /// If matched, then update matchKey and return true.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="searchObj"></param>
        /// <returns></returns>
        public static bool ContainsMatch(SortedList list, object searchObj, out int matchKey)
        {
            IEnumerator myEnumerator;
            String myStr = "";
            Core enumCore = null;
            matchKey = -1;
            try
            {
                if (searchObj == null)
                    return false;

                enumCore = searchObj as Core;

                if (enumCore == null)
                {
                    // Objects that are not Core are compared by their ToString text.
                    myStr = searchObj.ToString(); //So, searchObj must have a ToString implementation
                }
                else
                {
                    myStr = enumCore.Name;
                }


                myEnumerator = list.Keys.GetEnumerator();
                while (myEnumerator.MoveNext()) //Match the VALUE part of the sortedlist
                {
                   enumCore  = list[myEnumerator.Current] as Core;
                    if ((enumCore != null) && (0 == string.Compare(myStr.ToUpperInvariant(), enumCore.Name.ToUpperInvariant(), false)))
                    {
                        matchKey = Convert.ToInt32(myEnumerator.Current);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors, such as a key that does not convert to Int32, are shown to the user and
                // end in false, not in an exception.
                MessageBox.Show("In ContainsMatch: " + e.Message);
            }
            return false;
        } 
        
        public static string StatementSeparator
        {
            get
            {
                string temp;
                if (UserSettingsUtil.getStatementSeparator(out temp))
                    return temp;
                else // when running in Visual Studio as pure .NET
                    return "@";
            }
        }       

        public XmlNode createAndAppendNode(XmlDocument doc, String nodeTagName, XmlNode nodeToAppend)
        {
            // The element is created with no namespace; with no target node it is appended under
            // the document root.
            XmlNode tempNode = doc.CreateNode(XmlNodeType.Element, nodeTagName, "");
            if (nodeToAppend == null)
                doc.DocumentElement.AppendChild(tempNode);
            else
                nodeToAppend.AppendChild(tempNode);
            return tempNode;
        }
       


        #endregion Helpers
    } // class Core    
}
