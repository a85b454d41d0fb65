/*
 * Exposes a data object's properties to a property grid with localisable display attributes, and
 * keeps a sorted list of property commands for it. UIPropertyClass implements
 * ICustomTypeDescriptor by forwarding to TypeDescriptor with noCustomTypeDesc set to true, so
 * those calls read the class's own metadata instead of calling back into these methods. Each
 * property descriptor is wrapped in UIPropertyBase and cached on the first GetProperties call.
 * EndInit fills PropertyCommands once from the browsable properties. CheckConstraintProperties
 * provides virtual stub properties for subclasses to override, and TableKeyProperties stores a
 * formatted key type and supplies its drop-down values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.DirectoryServices;
using System.Drawing.Design;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.Win32;

namespace IBM.Data.Tools.Property //added for the VS 9
{
    #region UIPropertyClass

    public class UIPropertyClass : ICustomTypeDescriptor
    {
        /// <summary>
        /// Cache of wrapped descriptors shared by both GetProperties overloads; once set it is
        /// never rebuilt.
        /// </summary>
        private PropertyDescriptorCollection globalizedProps;
        /// <summary>
        /// Backing field for PropertyCommands, created on first access so EndInit and
        /// FillPropCommColl never see null.
        /// </summary>
        PropertyCommands _PropertyCommands;
        #region UIPropertyClass

        [Browsable(false)]
        public PropertyCommands PropertyCommands
        {
            get
            {
                if (_PropertyCommands == null)
                {
                    _PropertyCommands = new PropertyCommands();
                }
                return _PropertyCommands;
            }
        }

        #endregion UIPropertyClass

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// This method is used to get all the buttons enabled or disabled respectively
        /// </summary>
        /// <returns></returns>
        public PropertyCommand[] GetPropertyCommands()
        {
            // Passing true reads the class's metadata directly, bypassing this descriptor's own
            // GetProperties and its UIPropertyBase wrappers.
            PropertyDescriptorCollection listVals = TypeDescriptor.GetProperties(this, true);
            PropertyCommand[] pcs = new PropertyCommand[listVals.Count];
            for (int i = 0; i < listVals.Count; i++)
            {

                // One entry per property, including non-browsable ones, in the order
                // TypeDescriptor returns them; unlike FillPropCommColl nothing is filtered or
                // sorted.
                pcs[i] = new PropertyCommand(listVals[i].Name, listVals[i].IsBrowsable,listVals[i].IsReadOnly);

            }
            return pcs;

        }
        protected void FillPropCommColl()
        {


            PropertyDescriptorCollection listVals = TypeDescriptor.GetProperties(this, true);

            PropertyCommand pc;


            foreach (PropertyDescriptor pd in listVals)
            {
                #region 173221 - ** FP2 RI Internal: DTP SOURCE: VIRTUAL: Padded empty spaces get truncated for CHAR/VARCHAR in SP body
                // Design-time-only properties are skipped, so they get no command entry.
                if (pd.DesignTimeOnly == false)
                #endregion                 
                {
                    // Only browsable properties outside the "Property Control" category become
                    // commands; a property with no Category attribute reports the default category
                    // and is kept.
                    if (pd.IsBrowsable == true && (pd.Category != "Property Control"))
                    {
                        pc = new PropertyCommand(pd.Name, pd.IsBrowsable, pd.IsReadOnly);
                        PropertyCommands.Add(pc);

                    }
                }
            }

            // Sorting runs after every entry is added, so the collection's final order never
            // depends on the reflection order of the properties.
            PropertyCommands.Sort();
        }

        public virtual void BeginInit()
        {

        }
        public virtual void EndInit()
        {
            // Filling only when empty keeps a second EndInit call from adding every command twice.
            if (this.PropertyCommands.Count == 0)
            {
                FillPropCommColl();
            }
        }
        /// <summary>
        /// Attempts to determine what buttons for this object
        ///    </summary>
        /// <returns></returns>
        public virtual void EnableDisableProperties()
        {

        }
        public virtual void EnableDisableProperties_Initialize()
        {

        }
        public virtual void EnableDisableProperties_Create()
        {

        }

        public virtual void EnableDisableProperties_Alter()
        {

        }

        public AttributeCollection GetAttributes()
        {
            return (TypeDescriptor.GetAttributes(this, true));
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return (TypeDescriptor.GetConverter(this, true));
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {

            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {

            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return (TypeDescriptor.GetEvents(this, true));
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return (TypeDescriptor.GetEvents(this, attributes, true));
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Whichever overload runs first decides the cached set: if this filtered call comes
            // first, a later unfiltered GetProperties() returns the same filtered set, and the
            // reverse also holds.
            if (globalizedProps == null)
            {
                // The true flag again avoids recursing into this method through TypeDescriptor.
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
                // Building from a null array gives an empty collection that still accepts Add.
                globalizedProps = new PropertyDescriptorCollection(null);

                foreach (PropertyDescriptor t in props)
                {
                    // Each descriptor is wrapped together with this instance, so the grid sees the
                    // wrapper's view of the property.
                    globalizedProps.Add(new UIPropertyBase(this, t));
                }
            }
            return globalizedProps;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (globalizedProps == null)
            {
                // Same build as the filtered overload but with every property; it fills the same
                // cache.
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
                globalizedProps = new PropertyDescriptorCollection(null);

                foreach (PropertyDescriptor t in props)
                {
                    globalizedProps.Add(new UIPropertyBase(this, t));
                }
            }
            return globalizedProps;
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor's owner is this object itself, so grid edits are applied to this
            // instance.
            return this;
        }
    }
    #endregion UIPropertyClass    
    #region Check Constraint Properties
    /// <summary>
    /// Base shape for check-constraint property pages: each property returns null or false and
    /// drops assigned values until a subclass overrides it.
    /// </summary>
    public class CheckConstraintProperties : UIPropertyClass
    {
        #region Constructors and Destructors
        public CheckConstraintProperties()
        {
        }

        /// <summary>
        /// The constraint argument is ignored here; subclasses that need it must store it
        /// themselves.
        /// </summary>
        public CheckConstraintProperties(IConstraint cc)
        {
        }
        #endregion

        //080313 datacare : made this virtual
        [Browsable(false)]
        public virtual IConstraint ContainedObject
        {
            // No constraint is held at this level, so callers get null unless overridden.
            get { return null; }
            set { }
        }
        //080313 datacare : made this virtual
        [Editor(typeof(string), typeof(string))]
        [DisplayName("CHK_CONST_NAME")]
        [Category("CHK_CONST_GENERAL")]
        [Description("CHK_CONST_NAME_Desc")]
        public virtual string Name       
	    {
            get { return null; }
            set { }
	    } 
        //080313 datacare : made this virtual
        [Description("CHK_CONST_ENFORCE_Desc")]
        [TypeConverter(typeof(Boolean))]
        [DisplayName("CHK_CONST_ENFORCE")]
        [Category("CHK_CONST_GENERAL")]
        [Browsable(false)]
        public virtual Boolean EnforceForInsertsAndUpdates       
	    {
            get { return false; }
            set { }
	    }
        //080313 datacare : made this virtual
        [Description("CHK_CONST_COMMENT_Desc")]
        [Editor(typeof(string), typeof(string))]
        [DisplayName("CHK_CONST_COMMENT")]
        [Category("CHK_CONST_GENERAL")]
        public virtual string Comment    
	    {
            get { return null; }
            set { }
	    }
        //080313 datacare : made this virtual
        [Editor(typeof(string), typeof(string))]
        [Category("CHK_CONST_GENERAL")]
        [ReadOnly(true)]
        [Browsable(false)]        
        [Description("CHK_CONST_EXPRESSION_Desc")]        
        [DisplayName("CHK_CONST_EXPRESSION")]
        public virtual string Expression 
	    {
            get { return null; }
            set { }
	    }
        
        //080313 datacare : made this virtual
        public virtual void AddPropertyCommands()
		{
             // The public entry point only forwards to the protected hook, which is empty in this
             // class, so the result depends on subclasses.
             AddSubClassPropertyCommands();
            }

        //080313 datacare : made this virtual
        protected virtual void AddSubClassPropertyCommands()
        {
        }
    }
    #endregion

    #region TableKeyProperties
    /// <summary>
    /// Key property page whose KeyType is chosen from a localized list of primary, unique and
    /// foreign key labels.
    /// </summary>
    public class TableKeyProperties : UIPropertyClass
    {

        #region Constructors

        public TableKeyProperties()//added in version 9
        {

        }
         private void setDefaults()//post Beta1 feedback
        {
            // Assigning through the property, not the field, sends the localized primary-key label
            // through the same formatting as user input.
            KeyType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("KEYS_LIST_PKEY");
           
        }
        #endregion

        #region  Properties defined in the designtime.dll interface
        /// <summary>
        /// Holds either null or a value already passed through FormatUserIdentifier.
        /// </summary>
        protected string m_KeyType;
        [Description("KEYS_LIST_TYPE_Desc")]
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("KEYS_LIST_TYPE")]
        [Category("KEYS_LIST_GENERAL")]
        public virtual string KeyType
        {
            get
            {
                return m_KeyType;
            }
            set
            {
                // Null, empty or whitespace-only input such as "   " clears the key type to null
                // instead of formatting it.
                if (value == null || (value.Trim().Length == 0))
                {
                    m_KeyType = null;
                    return;
                }

                m_KeyType = SQLIdentifierFormatter.FormatUserIdentifier(value); //datacare
            }
        }
        #endregion Properties defined in the designtime.dll interface
        public virtual Object QueryListBox(String whichProp)
        {
            // Delegates to the overridable check so subclasses can add lists for their own
            // properties.
            return CheckWithTheSubClass(whichProp);
        }
        //080313 datacare : made this virtual
        protected virtual Object CheckWithTheSubClass(String whichProp)
        {
            Object[] aVals = null;
            // The match is against the localized display label, not the property name, so
            // whichProp must carry that same label; a null whichProp throws here.
            if (whichProp.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("KEYS_LIST_TYPE")))
            {
                // Exactly three choices are returned, in the order primary, unique, foreign; any
                // other property name returns null.
                aVals = new Object[3];

                aVals[0] = IBM.Data.Tools.Utilities.Common.CNLS.loadString("KEYS_LIST_PKEY");
                aVals[1] = IBM.Data.Tools.Utilities.Common.CNLS.loadString("KEYS_LIST_UKEY");
                aVals[2] = IBM.Data.Tools.Utilities.Common.CNLS.loadString("KEYS_LIST_FKEY");
            }
            return aVals;

        }
    }
    #endregion TableKeyProperties
}
