/*
 * Describes a stored-procedure parameter as a set of virtual, attribute-annotated properties that
 * a property grid can show in general, LIKE, REFERENCES and table-specific groups. In this base
 * class every getter returns a fixed default (null, 0, true or false) and every setter discards
 * its value, so real values appear only where a subclass overrides them. The VSConnection
 * constructor stores the connection and its supported data type names. QueryListBox and
 * AddPropertyCommands each forward to a protected virtual hook, so subclasses change behaviour by
 * overriding CheckWithTheSubClass and AddSubClassPropertyCommands.
 */
namespace IBM.Data.Tools.Property
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Resources;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using IBM.Data.Tools;
    using IBM.Data.Tools.BravoZa;
    using Microsoft.VisualStudio.VSHelp;
    using IBM.Data.DB2;
    using IBM.Data.Tools.Provider.Common;

    public class SPParamProperties : UIPropertyClass
    {
        /// <summary>
        /// Set only by the VSConnection constructor or the VsConnInst setter; protected so
        /// subclasses can reach it directly, and null after either of the other two constructors.
        /// </summary>
        protected VSConnection vsConnInst;

        [Browsable(false)]
        public VSConnection VsConnInst 
        { 
            get { return vsConnInst; }
            set { vsConnInst = value; } 
        }

        /// <summary>
        /// Filled from the connection's GetSupportedDataTypes; stays null unless the VSConnection
        /// constructor ran or ListOfDataTypes was assigned.
        /// </summary>
        private List<string> dataTypes;


        [Browsable(false)]
        public List<string> ListOfDataTypes
        {
            get { return dataTypes; }
            set { dataTypes = value; }
        }

        #region CONTRUCTORS
        /// <summary>
        /// Leaves both the connection and the data type list null, so code reading ListOfDataTypes
        /// must allow for null.
        /// </summary>
        public SPParamProperties()
        { }

        /// <summary>
        /// The parameter argument is neither stored nor read, so this gives the same state as the
        /// parameterless constructor.
        /// </summary>
        public SPParamProperties(IParameter param)
        { }
        public SPParamProperties(VSConnection vsConn)
        {
            // A null connection is rejected before anything is stored, so an instance built this
            // way starts with a non-null VsConnInst; the exception message holds only the class
            // name.
            if (vsConn == null)
            {
                throw new ArgumentException("SPParamProperties");
            }
            VsConnInst = vsConn;
            // Read only here, right after the connection is stored; nothing else in this class
            // refreshes the list.
            dataTypes = vsConn.GetSupportedDataTypes();
        }
        #endregion

        /// <summary>
        /// Hidden from the grid; the base getter returns null and the setter drops the value, so a
        /// subclass wrapping an IParameter must override both.
        /// </summary>
        [Browsable(false)]
        virtual public IParameter ContainedObject
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// The Description, Category and DisplayName strings are passed to the attributes exactly
        /// as written; this class does not translate them into display text.
        /// </summary>
        [Description("SPPARAM_WGT_MODE_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("SPPARAM_WGT_MODE")]
        virtual public string Mode
        {
            get { return null; }
            set { }
        }

        #region GENERAL
        /// <summary>
        /// The getter returns null in this base class, so a grid bound to a plain SPParamProperties
        /// shows this and the other string rows empty.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("SPPARAM_WGT_COLUMN_NAME_Desc")]
        [DisplayName("SPPARAM_WGT_COLUMN_NAME")]
        virtual public string Name
        {
            set { }
            get
            {
                return null;
            }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("SPPARAM_WGT_DATA_TYPE_Desc")]
        [DisplayName("SPPARAM_WGT_DATA_TYPE")]
        virtual public string DataType
        {
            get { return null; }
            set { }
        }
        /// <summary>
        /// Filed under TABCOLS_WGT_GENERAL rather than SPPARAM_WGT_GENERAL, so a grid groups this
        /// row apart from its neighbours.
        /// </summary>
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_DATATYPE_SCHEMA_Desc")]
        [DisplayName("TABCOLS_WGT_DATATYPE_SCHEMA")]
        virtual public string DataTypeSchema
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Length, Precision and Scale return 0 and ignore writes here, so a value typed into the
        /// grid reverts on the next read unless a subclass overrides them.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_LENGTH_Desc")]
        [DisplayName("SPPARAM_WGT_LENGTH")]
        virtual public int Length
        {
            get { return 0; }
            set { }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_PRECISION_Desc")]
        [DisplayName("SPPARAM_WGT_PRECISION")]
        virtual public int Precision
        {
            get { return 0; }
            set { }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_SCALE_Desc")]
        [DisplayName("SPPARAM_WGT_SCALE")]
        virtual public int Scale
        {
            get { return 0; }
            set { }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(bool))]
        [Description("SPPARAM_WGT_BINARY_DATA_Desc")]
        [DisplayName("SPPARAM_WGT_BINARY_DATA")]
        virtual public bool IsBinaryData
        {
            // The base default is true, not false, so binary data reads as on until a subclass
            // overrides the getter.
            get { return true; }
            set
            {
            }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [Description("SPPARAM_WGT_UNITS_Desc")]
        [DisplayName("SPPARAM_WGT_UNITS")]
        virtual public string Units
        {
            get { return null; }
            set { }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("SPPARAM_WGT_COMMENT_Desc")]
        [DisplayName("SPPARAM_WGT_COMMENT")]
        virtual public string Comment
        {
            get { return null; }
            set { }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        virtual public string DataTypeStyle
        {
            get
            { return null; }
            set { }
        }
        #endregion

        #region LIKE
        [Category("IDS_PARAM_LIKE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        virtual public string Like_OwnerName
        {
            get { return null; }
            set { }
        }
        [Category("IDS_PARAM_LIKE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        virtual public string Like_TableName
        {
            get { return null; }
            set { }
        }

        [Category("IDS_PARAM_LIKE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        virtual public string Like_ColumnName
        {
            get { return null; }
            set { }
        }


        #endregion

        #region REFERENCES
        [Category("IDS_PARAM_REF")]
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        virtual public string References_Type
        {
            get { return null; }
            set { }
        }

        [Category("IDS_PARAM_REF")]
        [TypeConverter(typeof(bool))]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        virtual public bool References_DefaultNull
        {
            get { return false; }
            set { }
        }

        #endregion

        #region TABLE SPECIFIC PROPERTIES

        /// <summary>
        /// The table-specific rows carry the SPPARAM_WGT_GENERAL category, so the grid lists them
        /// among the general rows rather than under their own heading.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        virtual public string DefaultValue
        {
            get { return null; }
            set { }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        virtual public int StartIndex
        {
            get { return 0; }
            set { }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        virtual public string TimeQualifier
        {
            get { return null; }
            set { }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_Storage_Desc")]
        [DisplayName("TABCOLS_WGT_Storage")]
        virtual public string Storage
        {
            get { return null; }
            set { }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [DisplayName("TABCOLS_WGT_Reserve")]
        virtual public int Reserve
        {
            get { return 0; }
            set { }
        }




        #endregion


        #region Implementation of a form for the 'Dialog' style property
        /// <summary>
        /// Returns whatever CheckWithTheSubClass gives for the property name; in this class that is
        /// null, so callers must handle a null result.
        /// </summary>
        virtual public object QueryListBox(String whichProp)
        {
            return CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// Override point for per-property list data keyed by whichProp; the base returns null for
        /// every name.
        /// </summary>
        virtual protected object CheckWithTheSubClass(String whichProp)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Overriding the protected hook is enough to add commands without changing this public
        /// method.
        /// </summary>
        virtual public void AddPropertyCommands()
        {
            AddSubClassPropertyCommands();
        }
        #region Default No Implemention; expected to the Subclass when needed

        /// <summary>
        /// Empty in the base class, so AddPropertyCommands on a plain instance does nothing.
        /// </summary>
        virtual protected void AddSubClassPropertyCommands()
        {
        }

        /// <summary>
        /// Gives no form for any property name; callers must treat null as no dialog to show.
        /// </summary>
        virtual public Form QueryDialog(String whichProp)
        {
            return null;
        }
        #endregion

    }
}
