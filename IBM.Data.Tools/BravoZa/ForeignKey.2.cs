/*
 * Defines a container node with child and sibling lists, and a foreign key definition. ForeignKey
 * keeps the referenced schema and table, the update and delete rules, and a sorted map of matching
 * columns. Its setters turn null or blank text into null and pass other text through
 * getValidString. Create, Alter, Drop and the property methods all cast Parent to DataConn and
 * delegate to that connection's foreign key provider, so a key needs a DataConn parent before any
 * of them is called. Copy clones the key and rebuilds the column map.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System; 
    using System.Collections;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.Property; 
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    [Guid("F639A42F-FFC4-4268-889E-73430F590F83")]
    public class ContainerNode : DbObject
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them without checks.
        /// </summary>
        public ArrayList Children;
        public ArrayList Siblings;
        public DbObject Parent;

        public ContainerNode()
        {
            Children = new ArrayList();
            Siblings = new ArrayList();
            this.Parent = null;
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Kind = DbObject.ObjectKind.Schema;
        }
    }    

    public class ForeignKey : TableObject, IForeignKey 
    {
        /// <summary>
        /// Referential action keywords used as rule values; a new key starts with NoAction for both
        /// rules.
        /// </summary>
        public const string NoAction = "NO ACTION";
        public const string Restrict = "RESTRICT";
        public const string Cascade = "CASCADE";
        public const string SetNull = "SET NULL";
        public const string SetDefault = "SET DEFAULT";
        protected string referencedSchema;
        protected string referencedTable;
        protected string updateRule;
        protected string deleteRule;
        /// <summary>
        /// Matching columns sorted by key; Copy expects every value to be a string.
        /// </summary>
        private SortedList matchingcols;
        protected string name;

        public ForeignKey()
        {
            matchingcols = new SortedList();
            this.updateRule = NoAction;
            this.deleteRule = NoAction;
        }

        /// <summary>
        /// Reads and writes the name field directly, with none of the trimming or validation the
        /// setters below apply.
        /// </summary>
        public string ReferenceKey { 
            get { return name; }
            set { name = value; }
        }

        public string getReferencedSchema()
        {
            return referencedSchema;
        }
        public void SetReferencedSchema(string ReferencedSchema)
        {
            // Null and whitespace-only input both clear the schema, so an empty reference is
            // stored as null, never as an empty string.
            if (ReferencedSchema == null)
            {
                referencedSchema = null;
                return;
            }
            else if (ReferencedSchema.Trim().Length == 0)
            {
                referencedSchema = null;
                return;
            }
            referencedSchema = SqlPatternBuilder.getValidString(ReferencedSchema);
        }

        public string ReferencedTable()
        {
            return referencedTable;
        }
        /// <summary>
        /// Same rule as SetReferencedSchema: null or blank clears the table, and other text goes
        /// through getValidString.
        /// </summary>
        public void SetReferencedTable(string ReferencedTable)
        {
            if (ReferencedTable == null)
            {
                referencedTable = null;
                return;
            }
            else if (ReferencedTable.Trim().Length == 0)
            {
                referencedTable = null;
                return;
            }
            referencedTable = SqlPatternBuilder.getValidString(ReferencedTable);
        }

        public string getUpdateRule()
        {
            return this.updateRule;
        }
        /// <summary>
        /// Passing null or blank leaves the rule null; it does not restore the NO ACTION default
        /// set by the constructor.
        /// </summary>
        public void SetUpdateRule(string updateRule)
        {
            if (updateRule == null)
            {
                this.updateRule = null;
                return;
            }
            else if (updateRule.Trim().Length == 0)
            {
                this.updateRule = null;
                return;
            }
            this.updateRule = SqlPatternBuilder.getValidString(updateRule);

        }

        /// <summary>
        /// The setter follows the same null-or-blank rule as SetUpdateRule, so the delete rule can
        /// also become null.
        /// </summary>
        public string DeleteRule
        {
            get { return deleteRule; }
            set 
            {
                if (value == null)
                {
                    deleteRule = null;
                    return;
                }
                else if (value.Trim().Length == 0)
                {
                    deleteRule = null;
                    return;
                }
                deleteRule = SqlPatternBuilder.getValidString(value);
            }
        }

        public virtual SortedList getMatchingColumns()
        {
            return matchingcols;
        }
        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later changes the caller makes to
        /// that list show here.
        /// </summary>
        public virtual void SetColumns(SortedList matchingColumns)
        {
            matchingcols = matchingColumns;
        }

        public override int Create(string command)
        {            
            // Parent must be a DataConn: any other type fails the cast, and a null parent fails on
            // VsConnInst.
            return ((DataConn)Parent).VsConnInst.ForeignKeysObjectProvider.ExecuteCreateObject(this, command);
        }

        public override int Alter(IServerCore obj_CurEditCore, string command)
        {
            // The current edit object must also implement IForeignKey, because it is cast before
            // it is passed with this key to the provider.
            return ((DataConn)Parent).VsConnInst.ForeignKeysObjectProvider.ExecuteAlterObject(this, (IForeignKey)obj_CurEditCore, command);
        }

        public override int Drop(string command)
        {
            return ((DataConn)Parent).VsConnInst.ForeignKeysObjectProvider.ExecuteDropObject(this, command);
        }

        public override UIPropertyClass getUIParamPropertyClass()
        {
            DataConn dc = (DataConn)Parent;
            return dc.VsConnInst.ForeignKeysObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Calls CreateUIParamPropertyInst before reading UIParamPropertiesInst; the order matters
        /// because the property read afterwards is the one that call prepared.
        /// </summary>
        public override UIPropertyClass getUIParamPropertiesForCreate()
        {
            DataConn dc = (DataConn)Parent;
            dc.VsConnInst.ForeignKeysObjectProvider.CreateUIParamPropertyInst();
            return dc.VsConnInst.ForeignKeysObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Same order as above, except the provider is first given this key.
        /// </summary>
        public override UIPropertyClass InitializeUIProperties()
        {
            DataConn dc = (DataConn)Parent;
            dc.VsConnInst.ForeignKeysObjectProvider.InitializeUIParamPropertyInst(this);
            return dc.VsConnInst.ForeignKeysObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Builds a parenthesized, comma-separated list from the values of ColumnsByName, e.g.
        /// values A and B give "( A, B )"; a null or empty map returns null.
        /// </summary>
        public string BuildColumnList2()
        {
            string RefKeyNames = null;

            try{
                if (ColumnsByName == null)
                    return null;

                foreach (object key in ColumnsByName.Keys)
                {
                    string tempkey = "";
                    // Each value must be a string. Any other value throws, the error is traced,
                    // and the method returns the text built so far without parentheses, e.g. "A,
                    // ".
                    tempkey = (string)ColumnsByName[key];
                    RefKeyNames += (tempkey + ", ");
                }
                if (RefKeyNames != null)
                {
                    // Cuts the final ", " left by the last entry.
                    RefKeyNames = RefKeyNames.Substring(0, RefKeyNames.Length - 2);    
                    RefKeyNames = "( " + RefKeyNames + " )";
                }
                
            }
            catch(Exception Ex){
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSIBMTL).TraceError, Ex.Message);
            }

            return RefKeyNames;
        }

        public override Core Copy()
        {
            // If base.Copy does not return a ForeignKey, the as-cast gives null and that null is
            // returned.
            ForeignKey tempCore = base.Copy() as ForeignKey;
            if (tempCore != null)
            {
                ForeignKey tempCoreSub = (ForeignKey)tempCore;
                try
                {
                    // A new SortedList gives the copy its own map, so adding or removing columns
                    // on one key leaves the other unchanged; null values are not carried over.
                    tempCoreSub.matchingcols = new SortedList();
                    foreach (object key in this.matchingcols.Keys)
                    {
                        string value = (string)(this.matchingcols[key]);
                        if (value != null)
                            tempCoreSub.matchingcols.Add(key, value);
                    }
                }
                catch (Exception Ex)
                {
                    // A failure here is only traced, and the partly filled copy is still returned.
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSIBMTL).TraceError, "Error occurred during clone of ForeignKey object");
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSIBMTL).TraceError, Ex.Message);
                }
            }
            return tempCore;
        } 
    }
}
