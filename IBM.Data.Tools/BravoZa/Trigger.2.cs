/*
 * Holds a trigger's catalog description in plain fields with get/set pairs, fills them from one
 * catalog XML node in LoadXml, and passes create, alter, drop and UI property work to the
 * TriggerObjectProvider reached through the parent connection. LoadXml maps one-letter or
 * full-word codes for timing, event and granularity to localized resource strings, so those fields
 * hold display text rather than SQL keywords. Copy clones the object and then clones each child
 * into the copy's Children list. The server calls need Parent set: Create expects a ServerObject
 * parent whose own Parent is a DataConn, while the other calls expect Parent itself to be a
 * DataConn.
 */
using System;
using System.Xml;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;

//This file defines all the Classes, Methods and Properties of Trigger Object
namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// The Trigger class defines system independent properties and methods of a 
    /// Trigger Object.
    /// </summary>
    public class Trigger : ServerObject, ITrigger
    {
        /// <summary>
        /// Keyword text for timing and granularity; LoadXml stores localized resource strings in
        /// the fields instead of these constants.
        /// </summary>
        public const string TimingBefore = "BEFORE";
        public const string TimingAfter = "AFTER";
        public const string TimingInsteadOf = "INSTEAD OF";
        public const string GranularityRow = "FOR EACH ROW";
        public const string GranularityStatement = "FOR EACH STATEMENT";

        /// <summary>
        /// TriggerTime, TriggerEvent and Frequency receive localized display text from LoadXml,
        /// while Granularity receives a TRIGGER_MODE member name.
        /// </summary>
        protected string TriggerTime;
        protected string TriggerEvent;
        protected string Frequency;
        protected string Granularity;
        protected string Condition;
        protected string Schema;
        protected string Body;
        protected string OldRow;
        protected string NewRow;
        protected string OldTable;
        protected string NewTable;
        protected DateTime CreateTime;
        protected string Definer;
        protected string Qualifier;
        protected string Alias;
        protected string Reference;
        /// <summary>
        /// Keyed children kept in sorted key order; the constructor creates it empty, so
        /// GetChildren returns a usable list unless SetChildren is given null.
        /// </summary>
        protected SortedList Children;

        public Trigger()
        {
            Children = new SortedList();
        }

        public string GetTriggerTime()
        {
            return TriggerTime;
        }

        public void SetTriggerTime(string value)
        {
            TriggerTime = value;
        }

        public string GetTriggerEvent()
        {
            return TriggerEvent;
        }

        public void SetTriggerEvent(string value)
        {
            TriggerEvent = value;
        }

        public string GetFrequency()
        {
            return Frequency;
        }

        public void SetFrequency(string value)
        {
            Frequency = value;
        }

        public string GetGranularity()
        {
            return Granularity;
        }

        public void SetGranularity(string value)
        {
            Granularity = value;
        }

        public string GetCondition()
        {
            return Condition;
        }

        public void SetCondition(string value)
        {
            Condition = value;
        }

        public string GetSchema()
        {
            return Schema;
        }

        public void SetSchema(string value)
        {
            Schema = value;
        }

        public string GetOldRow()
        {
            return OldRow;
        }

        public void SetOldRow(string value)
        {
            OldRow = value;
        }

        public string GetNewRow()
        {
            return NewRow;
        }

        public void SetNewRow(string value)
        {
            NewRow = value;
        }

        public string GetOldTable()
        {
            return OldTable;
        }

        public void SetOldTable(string value)
        {
            OldTable = value;
        }

        public string GetNewTable()
        {
            return NewTable;
        }

        public void SetNewTable(string value)
        {
            NewTable = value;
        }

        public DateTime GetCreateTime()
        {
            return CreateTime;
        }

        public void SetCreateTime(DateTime value)
        {
            CreateTime = value;
        }

        public string GetDefiner()
        {
            return Definer;
        }

        public void SetDefiner(string value)
        {
            Definer = value;
        }

        public string GetQualifier()
        {
            return Qualifier;
        }

        public void SetQualifier(string value)
        {
            Qualifier = value;
        }

        public string GetEntries()
        {
            return Alias;
        }

        public void SetAlias(string value)
        {
            Alias = value;
        }

        public string GetReference()
        {
            return Reference;
        }

        public void SetReference(string value)
        {
            Reference = value;
        }

        public SortedList GetChildren()
        {
            return Children;
        }

        /// <summary>
        /// Stores the reference, not a copy, so later changes to the caller's list show up in this
        /// trigger.
        /// </summary>
        public void SetChildren(SortedList value)
        {
            Children = value;
        }

        public string GetBody()
        {
            return Body;
        }

        public void SetBody(string value)
        {
            Body = value;
        }

        /// <summary>
        /// Fills the trigger properties from the XML node returned by the catalog query.
        /// </summary>
        /// <param name="xmlNode">The node holding the trigger description</param>
        /// <param name="openMode">The mode the designer was opened in</param>
        public void LoadXml(XmlNode xmlNode, Core.DesignerOpenMode openMode)
        {
            // A null node leaves every field untouched; an exception while reading is traced and
            // swallowed, so fields read before the failing element have new values and later ones
            // keep their old values.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
            if (xmlNode == null)
                return;

            string strValue = "";
            try
            {
                // Each element is optional, and a missing or blank one leaves its field as it was;
                // the name uses FormatModelIdentifierNoTrim while schema, definer and qualifier
                // use FormatModelIdentifier.
                XmlNode node = xmlNode.SelectSingleNode("TRIGNAME");
                if (node != null && node.InnerXml.Trim().Length != 0)
                    Name = SQLIdentifierFormatter.FormatModelIdentifierNoTrim(node.InnerXml);

                node = xmlNode.SelectSingleNode("TRIGSCHEMA");
                if (node != null && node.InnerXml.Trim().Length != 0)
                    SetSchemaName(SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml));

                node = xmlNode.SelectSingleNode("DEFINER");
                if (node != null && node.InnerXml.Trim().Length != 0)
                    SetDefiner(SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml));

                node = xmlNode.SelectSingleNode("QUALIFIER");
                if (node != null && node.InnerXml.Trim().Length != 0)
                    SetQualifier(SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml));

                node = xmlNode.SelectSingleNode("TRIGTIME");
                if (node != null)
                {
                    // Matching is case-insensitive through ToUpper, so "b" and "before" both map
                    // to the before text; instead-of matches only the letter I, and any other code
                    // leaves TriggerTime unchanged.
                    string time = node.InnerXml.ToUpper();
                    if (time.Equals("B") || time.Equals("BEFORE"))
                        SetTriggerTime(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE"));
                    else if (time.Equals("A") || time.Equals("AFTER"))
                        SetTriggerTime(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER"));
                    else if (time.Equals("I"))
                        SetTriggerTime(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF"));
                }

                node = xmlNode.SelectSingleNode("TRIGEVENT");
                if (node != null)
                {
                    // I, U and D or the full words map to the localized insert, update and delete
                    // text; any other value leaves the event field unchanged.
                    string triggerEvent = node.InnerXml.ToUpper();
                    if (triggerEvent.Equals("I") || triggerEvent.Equals("INSERT"))
                        SetTriggerEvent(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT"));
                    else if (triggerEvent.Equals("U") || triggerEvent.Equals("UPDATE"))
                        SetTriggerEvent(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE"));
                    else if (triggerEvent.Equals("D") || triggerEvent.Equals("DELETE"))
                        SetTriggerEvent(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE"));
                }

                node = xmlNode.SelectSingleNode("GRANULARITY");
                if (node != null)
                {
                    // This element feeds the Frequency field, not Granularity: S or STATEMENT
                    // gives the statement text, and R or ROW gives the each-row text.
                    string granularity = node.InnerXml.ToUpper();
                    if (granularity.Equals("S") || granularity.Equals("STATEMENT"))
                        SetFrequency(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_STMT"));
                    else if (granularity.Equals("R") || granularity.Equals("ROW"))
                        SetFrequency(ResourceStrings.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW"));
                }

                node = xmlNode.SelectSingleNode("TRIGMODE");
                if (node != null && node.InnerXml.Trim().Length != 0)
                {
                    // Any non-blank mode starts as the DB2SQL member name and switches to DB2ROW
                    // only on a case-insensitive exact match, so "db2row" gives "DB2ROW" and
                    // anything else gives "DB2SQL".
                    SetGranularity(TRIGGER_MODE.DB2SQL.ToString());
                    if (node.InnerXml.ToUpper().Equals("DB2ROW"))
                        SetGranularity(TRIGGER_MODE.DB2ROW.ToString());
                }

                // Resetting first means a node without a CONDITION element ends with an empty
                // condition; a non-blank one is wrapped, so "N.X > 0" becomes "When (N.X > 0 )".
                SetCondition("");
                node = xmlNode.SelectSingleNode("CONDITION");
                if (node != null && !node.InnerXml.Trim().Equals(""))
                    SetCondition("When (" + node.InnerXml + " )");

                // When a TEXT element exists, its content after CleanupSpecialChars replaces the
                // condition set just above, since strValue is still empty before the append.
                node = xmlNode.SelectSingleNode("TEXT");
                if (node != null)
                {
                    strValue += node.InnerXml;
                    UIUtilities.CleanupSpecialChars(ref strValue);
                    SetCondition(strValue);
                }

                node = xmlNode.SelectSingleNode("REMARKS");
                if (node != null && node.InnerXml.Trim().Length != 0)
                {
                    strValue = node.InnerXml;
                    UIUtilities.CleanupSpecialChars(ref strValue);
                    Comment = strValue;
                }

                node = xmlNode.SelectSingleNode("CREATE_TIME");
                // DateTime.TryParse parses with the current culture; empty or unparsable text
                // leaves the creation time unset, and the transition names and the action-flag
                // reset are still read.
                DateTime createTime;
                if (node != null && DateTime.TryParse(node.InnerXml, out createTime))
                    SetCreateTime(createTime);

                // The old-row, new-row, old-table and new-table names are each stored after
                // CleanupSpecialChars, and a blank element keeps the previous value.
                node = xmlNode.SelectSingleNode("OLDROW");
                if (node != null && node.InnerXml.Trim().Length != 0)
                {
                    strValue = node.InnerXml;
                    UIUtilities.CleanupSpecialChars(ref strValue);
                    SetOldRow(strValue);
                }

                node = xmlNode.SelectSingleNode("NEWROW");
                if (node != null && node.InnerXml.Trim().Length != 0)
                {
                    strValue = node.InnerXml;
                    UIUtilities.CleanupSpecialChars(ref strValue);
                    SetNewRow(strValue);
                }

                node = xmlNode.SelectSingleNode("OLDTABLE");
                if (node != null && node.InnerXml.Trim().Length != 0)
                {
                    strValue = node.InnerXml;
                    UIUtilities.CleanupSpecialChars(ref strValue);
                    SetOldTable(strValue);
                }

                node = xmlNode.SelectSingleNode("NEWTABLE");
                if (node != null && node.InnerXml.Trim().Length != 0)
                {
                    strValue = node.InnerXml;
                    UIUtilities.CleanupSpecialChars(ref strValue);
                    SetNewTable(strValue);
                }

                // The action flag is cleared to NONE only for the Open mode; other modes keep
                // whatever flag the object already had.
                if (openMode.Equals(Core.DesignerOpenMode.Open))
                    SetActionFlag(ACTION_FLAG.NONE.ToString());
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceError, ex.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
        }

        /// <summary>
        /// Creates a copy of this trigger together with its child objects.
        /// </summary>
        public override Core Copy()
        {
            // Children are cloned one by one into the copy's list under the same keys, and entries
            // that are not Core are skipped; any exception is traced and the copy as far as it was
            // built, possibly null, is returned.
            Trigger copy = null;
            try
            {
                copy = base.Clone() as Trigger;
                IEnumerator keys = GetChildren().Keys.GetEnumerator();
                while (keys.MoveNext())
                {
                    Core child = GetChildren()[keys.Current] as Core;
                    if (child != null)
                    {
                        Core childCopy = child.Clone();
                        copy.GetChildren().Add(keys.Current, childCopy);
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceError, ex.StackTrace);
            }
            return copy;
        }

        public override int Create(string strObjectOwner)
        {
            // Reaches the provider through two parent levels; a parent chain of other types raises
            // InvalidCastException to the caller, and the provider's integer result is passed back
            // unchanged.
            return ((DataConn)((ServerObject)Parent).Parent).VsConnInst.TriggerObjectProvider.ExecuteCreateObject(this, strObjectOwner);
        }

        public override int Alter(IServerCore original, string strObjectOwner)
        {
            // The original object must implement ITrigger, or the cast throws before the provider
            // is called.
            return ((DataConn)Parent).VsConnInst.TriggerObjectProvider.ExecuteAlterObject(this, (ITrigger)original, strObjectOwner);
        }

        public override int Drop(string strObjectOwner)
        {
            return ((DataConn)Parent).VsConnInst.TriggerObjectProvider.ExecuteDropObject(this, strObjectOwner);
        }

        public override UIPropertyClass ProcessTriggerActions()
        {
            // Returns the provider's current UI property set as it stands, without asking the
            // provider to build or fill it.
            return ((DataConn)Parent).VsConnInst.TriggerObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Asks the provider to create its UI property instance first, then returns the provider's
        /// property set.
        /// </summary>
        public override UIPropertyClass GetDependencies()
        {
            ((DataConn)Parent).VsConnInst.TriggerObjectProvider.CreateUIParamPropertyInst();
            return ((DataConn)Parent).VsConnInst.TriggerObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Lets the provider fill its UI properties from this trigger before they are returned.
        /// </summary>
        public override UIPropertyClass InitializeUIProperties()
        {
            ((DataConn)Parent).VsConnInst.TriggerObjectProvider.InitializeUIParamPropertyInst(this);
            return ((DataConn)Parent).VsConnInst.TriggerObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// The explicit values fix the integer order, so code casting to or from int sees INSERT as
        /// 0 through SELECT as 3.
        /// </summary>
        public enum TRIGGER_EVENTLIST : int
        {
            INSERT = 0,
            UPDATE = 1,
            DELETE = 2,
            SELECT = 3,
        }

        /// <summary>
        /// LoadXml stores the member name through ToString, not the integer value.
        /// </summary>
        public enum TRIGGER_MODE : int
        {
            DB2SQL = 0,
            DB2ROW = 1,
        }
    }
}    //namespace IBM.Data.Tools.BravoZa
