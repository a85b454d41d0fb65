/*
 * Represents a database routine with sorted maps of parameters and outputs, and builds SQL text
 * from them. BuildParameters walks the parameters in key order to fill the parameter signature and
 * type list, BuildOutputs fills the output list, and BuildInvocation fills the invocation list.
 * Each result is cached and read back through its accessor, so GetCreateStatement and
 * GetInvocationText run the matching builder before reading it. Whether the connection supports
 * the DataTypeLike feature decides between declaration and definition text. The IsPlatform methods
 * test the parent connection's platform name, and Copy clones parameters and privileges.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    [Guid("B18C2BE0-B9F2-43c4-8C37-174AD2FBC463")]
    public class Routine : ServerObject
    {
        /// <summary>
        /// Debug mode starts as DISALLOW; isDebugEnabled is a separate flag that BuildParameters
        /// sets.
        /// </summary>
        public DebugModeOptions DebugMode = DebugModeOptions.DISALLOW;
        public enum DebugModeOptions
        {
            ALLOW,
            DISALLOW,
            DISABLE
        }

        /// <summary>
        /// Both maps are kept in key order, so the built text lists entries in key order; every
        /// value is cast to Parameter.
        /// </summary>
        protected SortedList parameters;
        protected SortedList outputs;
        /// <summary>
        /// Cached text from the Build methods: null until built, and reset to null when the
        /// parameter or output map is replaced.
        /// </summary>
        protected string parameterSignature;
        protected string parameterTypes;
        protected string invocationList;
        protected string language;
        protected string remarks;
        protected string specificName;
        protected string schema;
        protected string outputList;
        protected bool isDebugEnabled;

        public static int SmallLimit = 10;
        public static int MediumLimit = 18;
        public static int LargeLimit = 128;

        public Routine()
        {
            parameters = new SortedList();
            outputs = new SortedList();
            // Resets the static Parameter.InstanceCount each time a routine is constructed; the
            // count is shared by all routines, not kept per routine.
            Parameter.InstanceCount = 0;
        }

        public Routine(Core routineCore) : base(routineCore) 
        {
            parameters = new SortedList();
            outputs = new SortedList();
            Parameter.InstanceCount = 0;
        }        

        /// <summary>
        /// True only when the parent is a DataConn whose trimmed platform name equals the ToString
        /// of the matching DbPlatformName member. No parent, a parent of another type, or a null or
        /// blank name gives false.
        /// </summary>
        public bool IsPlatform3()
        {
            DataConn conn = this.Parent as DataConn;
            if (conn != null && conn.DbPlatformName != null)
            {
                if (conn.DbPlatformName.Trim().Length == 0)
                {
                    return false;
                }
                return conn.DbPlatformName.Trim().Equals(DbPlatformName.DB2_LUW.ToString());
            }
            return false;
        }
        
        /// <summary>
        /// Same test as IsPlatform3, against another DbPlatformName member.
        /// </summary>
        public bool IsPlatform1()
        {
            DataConn conn = this.Parent as DataConn;

            if (conn != null && conn.DbPlatformName != null)
            {
                if (conn.DbPlatformName.Trim().Length == 0)
                {
                    return false;
                }
                return conn.DbPlatformName.Trim().Equals(DbPlatformName.DB2_ZOS.ToString());
            }
            return false;
        }

        /// <summary>
        /// Same test again, against a third DbPlatformName member.
        /// </summary>
        public bool IsPlatform2()
        {
            DataConn conn = this.Parent as DataConn;
            if (conn != null && conn.DbPlatformName != null)
            {
                if (conn.DbPlatformName.Trim().Length == 0)
                {
                    return false;
                }
                return conn.DbPlatformName.Trim().Equals(DbPlatformName.DB2_IISERIES.ToString());
            }
            return false;
        }
        /// <summary>
        /// Returns null here regardless of the specificName field that SpecificName returns.
        /// </summary>
        public virtual string
        GetSpecificName()
        {
            return null;
        }

        public virtual string Schema()
        {
            return this.schema;
        }

        public virtual void SetSchema(string value)
        {
            this.schema = value;
        }

        public virtual string SpecificName()
        {
            return this.specificName;
        }

        public virtual void SetSpecificName(string value)
        {
            this.specificName = value;
        }

        public virtual string Language()
        {
            return this.language;
        }

        public virtual void SetLanguage(string value)
        {
            this.language = value;
        }

        public virtual string Remarks()
        {
            return this.remarks;
        }

        public virtual void SetRemarks(string value)
        {
            this.remarks = value;
        }

        /// <summary>
        /// A null or blank schema leaves qualifier null, which adds nothing when concatenated.
        /// Schema S, name F and signature "A INT" give "S.F(A INT)", and no schema gives "F(A
        /// INT)". The cached signature is used as is and is not rebuilt here.
        /// </summary>
        public virtual string QualifiedSignature()
        {
            string qualifier = null;
            if (this.GetSchemaName() != null && this.GetSchemaName().Trim().Length != 0)
            {
                qualifier = this.GetSchemaName() + ".";
            }
            return qualifier + Name + "(" + this.ParameterSignature() + ")";
        }

        public bool IsDebugEnabled()
        {
            return this.isDebugEnabled;
        }

        public void SetDebugEnabled(bool value)
        {
            this.isDebugEnabled = value;
        }

        /// <summary>
        /// Rebuilds the parameter signature before formatting it like QualifiedSignature, so the
        /// result reflects the current parameters; the messages come from BuildParameters.
        /// </summary>
        public virtual string GetCreateStatement(VSConnection conn, out string messages)
        {
            string qualifier = null;
            messages = "";
            if (this.GetSchemaName() != null && this.GetSchemaName().Trim().Length != 0)
            {
                qualifier = this.GetSchemaName() + ".";
            }
            this.BuildParameters(conn, out messages);
            return qualifier + Name + "(" + this.ParameterSignature() + ")";
        }

        /// <summary>
        /// Builds the outputs first and returns only the output list, not a call with the routine
        /// name; with no outputs the result is null.
        /// </summary>
        public virtual string GetInvocationText(VSConnection conn, out string messages)
        {
            messages = "";
            this.BuildOutputs(conn, out messages);
            return this.OutputList();
        }

        /// <summary>
        /// Uses the cached type list, e.g. name F and types "INTEGER, CHAR" give "F(INTEGER,
        /// CHAR)"; before BuildParameters has run, the cache is null and the result is "F()".
        /// </summary>
        public string TypedSignature()
        {
            return Name + "(" + this.ParameterTypes() + ")";
        }

        public virtual string ParameterSignature()
        {
            return this.parameterSignature;
        }

        public virtual void SetParameterSignature(string value)
        {
            this.parameterSignature = value;
        }

        public virtual string OutputList()
        {
            return this.outputList;
        }

        public virtual void SetOutputList(string value)
        {
            this.outputList = value;
        }

        public virtual string ParameterTypes()
        {
            return this.parameterTypes;
        }

        public virtual void SetParameterTypes(string value)
        {
            this.parameterTypes = value;
        }

        public virtual string InvocationList()
        {
            return this.invocationList;
        }

        public virtual void SetInvocationList(string value)
        {
            this.invocationList = value;
        }

        public virtual SortedList GetParameters()
        {
            return parameters;
        }

        /// <summary>
        /// Clears both cached strings so text from the old map is not returned; they stay null
        /// until BuildParameters runs again.
        /// </summary>
        public virtual void SetParameters(SortedList value)
        {
            this.SetParameterSignature(null);
            this.SetParameterTypes(null);
            parameters = value;
        }

        public virtual SortedList Outputs()
        {
            return outputs;
        }

        /// <summary>
        /// Clears the cached output list for the same reason.
        /// </summary>
        public virtual void SetOutputs(SortedList value)
        {
            this.SetOutputList(null);
            outputs = value;
        }

        public void BuildParameters(VSConnection conn, out string messages)
        {
            messages = "";
            // With no parameters the signature, the type list and the debug flag are all cleared.
            if (parameters == null || parameters.Count == 0)
            {
                this.SetParameterSignature(null);
                this.SetParameterTypes(null);
                this.SetDebugEnabled(false);
                return;
            }

            string message = "";
            // Both caches start at null, which the first concatenation treats as empty text, so
            // the loop below builds each string from scratch.
            this.SetParameterSignature(null);
            this.SetParameterTypes(null);
            this.SetDebugEnabled(false);
            foreach (object key in parameters.Keys)
            {
                message = "";
                Parameter parameter = (Parameter)parameters[key];
                // Without DataTypeLike support each parameter gives its declaration; with it, the
                // for-bit-data flag is cleared first and the definition is used instead.
                if (!conn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DataTypeLike))
                {
                    this.SetParameterSignature(this.ParameterSignature() + parameter.GetDeclaration(conn, out message) + " , ");
                }
                else
                {
                    parameter.SetForBitData(false);
                    this.SetParameterSignature(this.ParameterSignature() + parameter.GetDefinition(conn, out message) + " , ");
                }

                if (!conn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DataTypeLike))
                {
                    this.SetParameterTypes(this.ParameterTypes() + parameter.GetTypeDefinition(conn) + ", ");
                }
                else
                {
                    // A parameter whose DataTypeStyle matches the localized LIKE resource text,
                    // compared without regard to case, turns the debug flag on.
                    if (string.Compare(parameter.DataTypeStyle, ResourceStrings.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), true) == 0)
                    {
                        this.SetDebugEnabled(true);
                    }
                    string referenceMessage;
                    this.SetParameterTypes(this.ParameterTypes() + parameter.BuildReferencesClause(false, conn, out referenceMessage) + ", ");
                    message = message + referenceMessage;
                }

                // Each parameter's own message is appended, so warnings from all parameters are
                // kept in key order.
                if (message != null && message.Length != 0)
                {
                    messages = messages + message;
                }
            }
            // Cutting two characters removes the last comma: signature "A INT , B INT , " becomes
            // "A INT , B INT " and types "INTEGER, CHAR, " become "INTEGER, CHAR". The loop ran at
            // least once, so neither string is null here.
            this.SetParameterSignature(this.ParameterSignature().Substring(0, this.ParameterSignature().Length - 2));
            this.SetParameterTypes(this.ParameterTypes().Substring(0, this.ParameterTypes().Length - 2));
        }

        /// <summary>
        /// Same pattern as BuildParameters, applied to the outputs map and building only the output
        /// list.
        /// </summary>
        public void BuildOutputs(VSConnection conn, out string messages)
        {
            messages = "";
            if (outputs == null || outputs.Count == 0)
            {
                this.SetOutputList(null);
                return;
            }

            string message = "";
            this.SetOutputList(null);
            foreach (object key in outputs.Keys)
            {
                message = "";
                Parameter output = (Parameter)outputs[key];
                // Each output's default value is cleared before its text is built, so the output
                // text is produced with no default value.
                output.SetDefaultValue(null);
                if (!conn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DataTypeLike))
                {
                    this.SetOutputList(this.OutputList() + output.GetDeclaration(conn, out message) + " , ");
                }
                else
                {
                    this.SetOutputList(this.OutputList() + output.GetDefinition(conn, out message) + " , ");
                }

                if (message != null && message.Length != 0)
                {
                    messages = messages + message;
                }
            }
            // Removes the comma of the last " , " entry, as in BuildParameters.
            this.SetOutputList(this.OutputList().Substring(0, this.OutputList().Length - 2));
        }

        /// <summary>
        /// Returns the call text, made of the qualifier, the name and each parameter's references
        /// clause joined by bare commas, e.g. "S.F(a,b)"; with no parameters it returns "S.F()" and
        /// leaves the invocation cache unchanged.
        /// </summary>
        public string BuildInvocation(VSConnection conn, out string messages)
        {
            messages = "";
            string qualifier = null;
            if (this.GetSchemaName() != null && this.GetSchemaName().Trim().Length != 0)
            {
                qualifier = this.GetSchemaName() + ".";
            }

            if (parameters == null || parameters.Count == 0)
            {
                return qualifier + Name + "()";
            }

            this.SetInvocationList(null);
            foreach (object key in parameters.Keys)
            {
                Parameter parameter = (Parameter)parameters[key];
                string message;
                this.SetInvocationList(this.InvocationList() + parameter.BuildReferencesClause(false, conn, out message) + ",");
                messages = messages + message;
            }
            // Drops the single trailing comma.
            this.SetInvocationList(this.InvocationList().Substring(0, this.InvocationList().Length - 1));
            return qualifier + Name + "(" + this.InvocationList() + ")";
        }

        /// <summary>
        /// Starts from base.Clone and gives the copy its own parameter map of cloned Parameter
        /// objects under the same keys, and its own list of cloned Privilege objects. Errors are
        /// traced, and the copy built so far is returned.
        /// </summary>
        public override Core Copy()
        {
            Routine tempCore = base.Clone() as Routine;
            try
            {
                tempCore.parameters = new SortedList();
                foreach (DictionaryEntry childEntry in this.parameters)
                {
                    Parameter value = childEntry.Value as Parameter;
                    Parameter tmpValue = value.Clone() as Parameter;
                    tempCore.parameters.Add(childEntry.Key, tmpValue);
                }

                // A new list is always created, so a source with no privileges gives the copy an
                // empty list rather than a shared or null one.
                tempCore.PrivilegeList = new List<IPrivilege>();
                if (base.PrivilegeList != null)
                {
                    for (int i = 0; i < base.PrivilegeList.Count; i++)
                    {
                        Privilege tmp = base.PrivilegeList[i] as Privilege;
                        Privilege tmpClonePrivilege = (Privilege)tmp.Clone();
                        tempCore.PrivilegeList.Add(tmpClonePrivilege);
                    }
                }

                if (this.outputs != null)
                {
                    tempCore.outputs = new SortedList();
                    foreach (DictionaryEntry outputEntry in this.outputs)
                    {
                        Parameter output = outputEntry.Value as Parameter;
                        Parameter tmpOutput = output.Clone() as Parameter;
                        tempCore.outputs.Add(outputEntry.Key, tmpOutput);
                    }
                }

            }
            catch (Exception Ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSROUTINES).TraceError, "Error in clone of RoutinesCore");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSROUTINES).TraceError, Ex.Message);
            }
            return tempCore;
        }

    }
}
