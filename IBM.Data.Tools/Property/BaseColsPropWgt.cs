using System;
using System.Collections;
using System.Collections.Generic;
using IBM.Data.Tools.BravoZa;
using System.ComponentModel;
using Microsoft.VisualStudio;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Data;
using System.Reflection;
using Microsoft.Win32;
using IBM.Data.Tools.Provider.Common;
using Microsoft.VisualStudio.Shell.Interop;

namespace IBM.Data.Tools.Property
{
	/// <summary>
	/// This class consists of blueprint/shell for UDF Return Type property
	/// </summary>
	public class UDFReturnTypeProperties : UIPropertyClass
	{
        /// <summary>
        /// Data type list
        /// </summary>
        private List<string> dataTypes;

        /// <summary>
        /// Contains a VSConnection object
        /// </summary>
        protected VSConnection vsConnInst;

        /// <summary>
        /// Default constructor
        /// </summary>
        public UDFReturnTypeProperties()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param"></param>
        public UDFReturnTypeProperties(IParameter param)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConn"></param>
        public UDFReturnTypeProperties(VSConnection vsConn)
        {
            // Due to the semantic needs, throw new ArgumentException() if
            // null is passed
            if (vsConn == null)
            {
                // A null connection is rejected here because the data type list below is read from
                // it; the exception message is just the class name.
                throw new System.ArgumentException("UDFReturnTypeProperties");
            }

            VsConnInst = vsConn;
            // The supported data types are fetched once, when the object is built; later changes
            // reach this object only through ListOfDataTypes.
            this.dataTypes = vsConn.GetSupportedDataTypes();
        }

        /// <summary>
        /// VSConnInst
        /// </summary>
        [Browsable(false)]
        public VSConnection VsConnInst
        {
            set { vsConnInst = value; }
            get { return vsConnInst; }
        }

        /// <summary>
        /// ListOfDataTypes
        /// </summary>
        [Browsable(false)]
        public List<string> ListOfDataTypes
        {
            // Replaces the list fetched in the constructor; no copy is made, so the caller and
            // this object share the same list.
            set { dataTypes = value; }
            get { return dataTypes; }
        }


        /// <summary>
        /// _containedObject
        /// </summary>
        [Browsable(false)]
        public virtual IParameter ContainedObject
        {
            // The base class holds no wrapped object: the getter always returns null and the
            // setter discards the value, so a subclass must override both.
            get { return null; }
            set { }
        }

        /// <summary>
        /// the name of the instance
        /// </summary>
        [
        Editor(typeof(string), typeof(string)),
        Browsable(true),
        ReadOnly(false),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME"),
        Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc"),
        ]
        public virtual string Name
        { get { return null; } set { } }

        /// <summary>
        /// Data type
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(PropertyCombo), typeof(UITypeEditor)),
        DisplayName("UDFRTNTYPE_WGT_DATA_TYPE"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc"),
        ]
        public virtual string DataType
        { get { return null; } set { } }
        
        /// <summary>
        /// DataTypeSchema
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(string), typeof(string)),
        DisplayName("TABCOLS_WGT_DATATYPE_SCHEMA"),
        Category("TABCOLS_WGT_GENERAL"),
        Description("TABCOLS_WGT_DATATYPE_SCHEMA_Desc")
        ]
        public virtual string DataTypeSchema
        { get {return null;} set { } }

        /// <summary>
        /// Length
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("UDFRTNTYPE_WGT_LENGTH"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_LENGTH_Desc"),
        ]
        public virtual int Length
        { get { return 0; } set { } }

        /// <summary>
        /// Precision
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("UDFRTNTYPE_WGT_PRECISION"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_PRECISION_Desc"),
        ]
        public virtual int Precision
        { get { return 0; } set { } }

        /// <summary>
        /// Scale
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("UDFRTNTYPE_WGT_SCALE"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_SCALE_Desc"),
        ]
        public virtual int Scale
        { get { return 0; } set { } }
        
        /// <summary>
        /// IsBinaryData
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        TypeConverter( typeof(bool) ),
        DisplayName("UDFRTNTYPE_WGT_BINARY_DATA"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc"),
        ]
        public virtual bool IsBinaryData
        { get { return true; } set { } }

        /// <summary>
        /// Units
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(PropertyList)),
        DisplayName("UDFRTNTYPE_WGT_UNITS"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_UNITS_Desc"),
        ]
        public virtual string Units
        { get { return null; } set { } }

        /// <summary>
        /// Comment for the column of a table
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(string), typeof(string)),
        DisplayName("UDFRTNTYPE_WGT_COMMENT"),
        Category("UDFRTNTYPE_WGT_GENERAL"),
        Description("UDFRTNTYPE_WGT_COMMENT_Desc"),
        ]
        public virtual string Comment
        { get { return null; } set { } }
        
        /// <summary>
        /// StartIndex
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("TABCOLS_WGT_START_INDEX"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("TABCOLS_WGT_START_INDEX_Desc"),
        ]
        public virtual int StartIndex
        { get { return 0; } set { } }

        /// <summary>
        /// TimeQualifier
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(string), typeof(string)),
        DisplayName("TABCOLS_WGT_TIME_QUALIFIER"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("TABCOLS_WGT_TIME_QUALIFIER_Desc"),
        ]
        public virtual string TimeQualifier
        { get { return null; } set { } }

        /// <summary>
        /// Storage
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(string), typeof(string)),
        DisplayName("TABCOLS_WGT_Storage"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("TABCOLS_WGT_Storage_Desc"),
        ]
        public virtual string Storage
        { get { return null; } set { } }
 
	    /// <summary>
        /// Reserve
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("TABCOLS_WGT_Reserve"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("TABCOLS_WGT_Reserve_Desc"),
        ]
        public virtual int Reserve
        { get { return 0; } set { } }

        #region CheckThisOut
        /// <summary>
        /// DataTypeStyle
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(PropertyList)),
        DisplayName("IDS_PARAM_SPECIFY_DTYPE"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("IDS_PARAM_SPECIFY_DTYPE_DESC"),
        ]
        public virtual string DataTypeStyle
        { get { return null; } set { } }

        /// <summary>
        /// ReferencesType
        /// </summary>
        [
        Category("IDS_PARAM_REF"),
        TypeConverter(typeof(PropertyList)),
        DisplayName("IDS_PARAM_REF_TYPE"),
        Description("IDS_PARAM_REF_TYPE_DESC"),
        ]
        public virtual string References_Type
        { get { return null; } set { } }
        
        /// <summary>
        /// ReferencesDefaultNull
        /// </summary>
        [
        TypeConverter( typeof(bool) ),
        Category("IDS_PARAM_REF"),
        DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL"),
        Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC"),
        ]
        public virtual bool References_DefaultNull
        { get { return false; } set { } }
        
        #endregion

        /// <summary>
        /// QueryListBox
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        public virtual object QueryListBox(string whichProp)
        {
            // PropertyCombo and PropertyList find this method by reflection, by its name, and pass
            // the property's DisplayName string, not its member name. Renaming the method, or
            // changing a DisplayName, changes which list is offered.
            return CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// CheckWithTheSubClass
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        protected virtual object CheckWithTheSubClass(string whichProp)
        {
            // Null means "no list for this property". A subclass returns a ListBox or other
            // Control for PropertyCombo, or an ICollection for PropertyList.
            return null;
        }

        /// <summary>
        /// AddPropertyCommands
        /// </summary>
        public virtual void AddPropertyCommands()
        {
            // Template hook: callers use this public method and subclasses add their commands by
            // overriding the protected one.
            AddSubClassPropertyCommands();
        }

        /// <summary>
        /// AddSubClassPropertyCommands
        /// </summary>
        protected virtual void AddSubClassPropertyCommands()
        { }

        /// <summary>
        /// returns the return value for properties that have button in the PropertyGrid
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        public virtual Form QueryDialog(string whichProp)
        {
            // Null means "no dialog for this property"; PropertyButton then returns an empty
            // string as the edited value.
            return null;
        }
	}

    /// <summary>
    /// Modal dialog editor for the PropertyGrid
    /// </summary>
    public class PropertyButton : UITypeEditor
    {
        /// <summary>
        /// GetEditStyle
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // A modal button is offered only when there is an instance to ask for a dialog;
            // otherwise the default style of the base editor applies.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;
            else
                return base.GetEditStyle(context);
        }

        IWindowsFormsEditorService m_Service;

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            Form form = null;
            // The service is taken fresh on each edit and kept in the field only for the length of
            // this call.
            m_Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (m_Service != null)
            {
                object obj = context.Instance;
                object objRet = null;

                // QueryDialog is looked up on the edited instance by reflection and called with
                // the DisplayName, so the instance class needs a public method of that exact name
                // and signature.
                objRet = obj.GetType().InvokeMember("QueryDialog", BindingFlags.InvokeMethod, null, obj,
                    new object[] { context.PropertyDescriptor.DisplayName });

                // With no dialog, the result is an empty string, which replaces the current value
                // rather than keeping it.
                if (objRet == null)
                    return "";
                else
                {
                    form = (Form)objRet;

                    // The returned Form must expose a public read/write property named QueryValue.
                    // It is set before the dialog is shown so the dialog opens with the current
                    // value.
                    objRet.GetType().InvokeMember("QueryValue", BindingFlags.SetProperty, null, objRet, 
                        new object[] { value });

                    // ShowDialog blocks until the dialog closes.
                    m_Service.ShowDialog(form);
                }
            }

            // QueryValue is read back after the dialog closes, whichever button closed it, so the
            // dialog itself decides what a cancel leaves in QueryValue.
            object prop = form.GetType().InvokeMember("QueryValue", BindingFlags.GetProperty, null, form,
                    new object[] { });
            value = prop;
            // The base UITypeEditor returns the value it is given, so the final result is whatever
            // QueryValue held.
            return base.EditValue(context, provider, value);
        }
    }

    /// <summary>
    /// This is a custom type converter
    /// </summary>
    public class PropertyList : StringConverter
    {
        /// <summary>
        /// This method returns Standard Values for the property
        /// </summary>
        /// <param name="context">TypeDescriptor Context</param>
        /// <returns>Standard Values Collection</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            object obj = context.Instance;
            object objRet = null;

            // QueryListBox is called by reflection with the DisplayName, and its result is cast to
            // ICollection, so for properties using this converter it has to return a collection,
            // such as a list of strings.
            objRet = obj.GetType().InvokeMember("QueryListBox", BindingFlags.InvokeMethod, null, obj,
                new object[] { context.PropertyDescriptor.DisplayName });

            return new StandardValuesCollection((ICollection)objRet);
        }

        /// <summary>
        /// GetStandardValuesSupported
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Always true, so the grid always shows a drop-down for properties using this
            // converter.
            return true;
        }

        /// <summary>
        /// GetStandardValuesExclusive
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the grid accepts only values from the list and free text cannot be
            // typed in.
            return true;
        }
    }

    /// <summary>
    /// This class implements the drop down combo box
    /// This class acts as the editor for the PropertyGrid UI
    /// In here, a custom UI for CHAR and VARCHAR can also be made available
    /// </summary>
    public class PropertyCombo : UITypeEditor
    {
        /// <summary>
        /// the Service variable
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;

        /// <summary>
        /// DropDown control
        /// </summary>
        private Control lbox = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyCombo()
        { }        

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Without a context, an instance or a provider there is nothing to ask for a list, so
            // the value is returned unchanged.
            if (context == null)
                return value;

            if (context.Instance == null)
                return value;

            if (provider == null)
                return value;

            ListBox lb = null;

            // Get the object of our IWindowsFormsEditorService.
            edSvc = (IWindowsFormsEditorService)provider.GetService(
                   typeof(IWindowsFormsEditorService));

            // Ask the instance for the control to show for this property.
            object obj = context.Instance;
            object objRet = null;

            // The instance's QueryListBox is called by reflection with the DisplayName; the result
            // may be a ListBox, another Control, or null.
            objRet = obj.GetType().InvokeMember("QueryListBox", BindingFlags.InvokeMethod, null, obj,
                new object[] { context.PropertyDescriptor.DisplayName });

            // The test is on the runtime type name, so a class derived from ListBox has a
            // different name. It is then treated as a plain Control and gets no selection
            // handling.
            if (objRet != null && objRet.GetType().Name.Equals("ListBox"))
                lbox = (ListBox)objRet;
            else
                lbox = (Control)objRet;

            // Call the DropDownControl method, and pass in our window
            //   by upcasting it to a Control object.
            // The DropDownControl method will do all the work of showing our
            //   control near the properties grid.
            if (lbox != null)
            {
                if (lbox.GetType().Name.Equals("ListBox"))
                {
                    lb = (ListBox)lbox;
                    lb.BorderStyle = BorderStyle.None;
                    // The handler closes the drop-down as soon as an item is picked, so a single
                    // click is enough to commit a choice.
                    lb.SelectedIndexChanged += new EventHandler(this.lbox_SelectedIndexChanged);
                }
            }

            // DropDownControl blocks until the drop-down closes, either through CloseDropDown or
            // by losing focus.
            edSvc.DropDownControl(lbox);

            // If an item was selected, return it. Otherwise, return the old value
            //   passed into this method. This ensures that simply opening and
            //   closing the control won't destroy the current data.
            if (lb != null)
            {
                // With no selection the old value is kept, so opening and closing the list changes
                // nothing. A selection is always returned as its ToString text.
                if (lb.SelectedItem != null)
                    value = lb.SelectedItem.ToString();
            }

            return value;
        }
     
        /// <summary>
        /// this functions closes the dropdown as soon as an item
        /// is selected from the dropdown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // edSvc is the service saved by the most recent EditValue call; the check covers a
            // selection change that happens before any edit has started.
            if (edSvc != null)
                edSvc.CloseDropDown();
        }
        
        /// <summary>
        /// GetEditStyle
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The drop-down is offered only when there is an instance whose QueryListBox can be
            // asked for a control.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;
            else
                return base.GetEditStyle(context);
            // Return values can be:
            //   DropDown - to show a drop-down window below our property in the grid
            //   Modal    - to bring up a separate, resizable dialog
            //   None     - to disable this functionality
        }
    }

    /// <summary>
    /// This class consists of blueprint/shell for UniqueKey properties
    /// </summary>
    public class UniqueKeyProperties : TableKeyProperties
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public UniqueKeyProperties()
            : base()
        {
        }

        /// <summary>
        /// Constructor with key
        /// </summary>
        /// <param name="key">Key IBMObject</param>
        public UniqueKeyProperties(IUniqueKey key)
            : base()
        {
        }
        #endregion

        #region Data Exchange
        /// <summary>
        /// _containedObject
        /// </summary>
        [Browsable(false)]
        public virtual IUniqueKey ContainedObject
        {
            // Like the other wrappers, the base class holds no key: the getter always returns null
            // and the setter discards the value, so a subclass must override both.
            get { return null; }
            set { }
        }
        #endregion

        #region Property Exchange
        /// <summary>
        /// Name
        /// </summary>
        [
        Editor(typeof(string), typeof(string)),
        Browsable(true),
        ReadOnly(false),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("KEYS_LIST_NAME"),
        Description("KEYS_LIST_NAME_Desc"),
        ]
        public virtual string Name
        { get { return null; } set { } }

        #region Specs
        /// <summary>
        /// IsUnique
        /// </summary>
        [
        Browsable(false),
        ReadOnly(false),
        TypeConverter(typeof(bool)),
        Category("KEYS_LIST_UKEY_SPECS"),
        DisplayName("KEYS_LIST_IS_UNIQUE"),
        Description("KEYS_LIST_IS_UNIQUE_Desc"),
        ]
        public virtual bool IsUnique
        { get { return false; } set { } }
        #endregion
        #endregion

        #region Miscellaneous Stuff
        /// <summary>
        /// Columns
        /// </summary>
        [
        Browsable(false),
        ReadOnly(true),
        Editor(typeof(string), typeof(string)),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("KEYS_LIST_COLUMNS"),
        Description("KEYS_LIST_COLUMNS_Desc"),
        ]
        public virtual SortedList Columns
        { get { return null; } set { } }
        #endregion

        /// <summary>
        /// AddPropertyCommands
        /// </summary>
        public virtual void AddPropertyCommands()
        {
            // Template hook: callers use this public method and subclasses add their commands by
            // overriding the protected one.
            AddSubClassPropertyCommands();
        }

        /// <summary>
        /// AddSubClassPropertyCommands
        /// </summary>
        protected virtual void AddSubClassPropertyCommands()
        { }
    }

    /// <summary>
    /// This class consists of blueprint/shell for OLEDB TableFunctionColumn properties
    /// </summary>
    public class OLEDBTblFnColumnProperties : UIPropertyClass
    {
        /// <summary>
        /// Data type list
        /// </summary>
        private List<string> dataTypes;

        /// <summary>
        /// Contains a VSConnection object
        /// </summary>
        protected VSConnection vsConnInst;

        /// <summary>
        /// Default constructor
        /// </summary>
        public OLEDBTblFnColumnProperties()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param"></param>
        public OLEDBTblFnColumnProperties(IParameter param)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConn"></param>
        public OLEDBTblFnColumnProperties(VSConnection vsConn)
        {
            // Due to the semantic needs, throw new ArgumentException() if
            // null is passed
            if (vsConn == null)
            {
                // A null connection is rejected because the supported data types are read from it
                // just below.
                throw new System.ArgumentException("OLEDBTblFnColumnProperties");
            }

            VsConnInst = vsConn;
            // Fetched once, at construction; ListOfDataTypes can replace it later with a shared
            // list.
            this.dataTypes = vsConn.GetSupportedDataTypes();
        }

        /// <summary>
        /// VSConnInst
        /// </summary>
        [Browsable(false)]
        public VSConnection VsConnInst
        {
            set { vsConnInst = value; }
            get { return vsConnInst; }
        }

        /// <summary>
        /// ListOfDataTypes
        /// </summary>
        [Browsable(false)]
        public List<string> ListOfDataTypes
        {
            set { dataTypes = value; }
            get { return dataTypes; }
        }

        /// <summary>
        /// _containedObject
        /// </summary>
        [Browsable(false)]
        public virtual IParameter ContainedObject
        {
            // Always returns null and ignores the value unless a subclass overrides it.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Data type
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(PropertyCombo), typeof(UITypeEditor)),
        DisplayName("SPPARAM_WGT_DATA_TYPE"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("OLEDBCOL_WGT_COL_TYPE_DESC"),
        ]
        public virtual string DataType
        { get { return null; } set { } }
        
        /// <summary>
        /// Length
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("SPPARAM_WGT_LENGTH"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("OLEDBCOL_WGT_COL_LENGTH_DESC"),
        ]
        public virtual int Length
        { get { return 0; } set { } }

        /// <summary>
        /// Precision
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("SPPARAM_WGT_PRECISION"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("OLEDBCOL_WGT_COL_PRECISION_DESC"),
        ]
        public virtual int Precision
        { get { return 0; } set { } }

        /// <summary>
        /// Scale
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        Editor(typeof(int), typeof(int)),
        DisplayName("SPPARAM_WGT_SCALE"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("OLEDBCOL_WGT_COL_SCALE_DESC"),
        ]
        public virtual int Scale
        { get { return 0; } set { } }

        /// <summary>
        /// Units
        /// </summary>
        [
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(PropertyList)),
        DisplayName("SPPARAM_WGT_UNITS"),
        Category("SPPARAM_WGT_GENERAL"),
        Description("OLEDBCOL_WGT_COL_UNIT_DESC"),
        ]
        public virtual string Units
        { get { return null; } set { } }

        /// <summary>
        /// QueryListBox
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        public virtual object QueryListBox(string whichProp)
        {
            // Called by reflection from PropertyCombo and PropertyList with the property's
            // DisplayName, so the name and signature must stay as they are.
            return CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// CheckWithTheSubClass
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        protected virtual object CheckWithTheSubClass(string whichProp)
        {
            // Null means no list for this property; a subclass supplies a Control for combo
            // editors or an ICollection for list converters.
            return null;
        }

        /// <summary>
        /// AddPropertyCommands
        /// </summary>
        public virtual void AddPropertyCommands()
        {
            AddSubClassPropertyCommands();
        }

        /// <summary>
        /// AddSubClassPropertyCommands
        /// </summary>
        protected virtual void AddSubClassPropertyCommands()
        { }

        /// <summary>
        /// returns the return value for properties that have button in the PropertyGrid
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        public virtual Form QueryDialog(string whichProp)
        {
            // Null means no dialog; PropertyButton then sets the property to an empty string.
            return null;
        }
    }    
}
