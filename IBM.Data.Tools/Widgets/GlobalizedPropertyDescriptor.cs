/*
 * Wraps an existing property descriptor so that a property grid shows translated category, display
 * name and description text, and copies the originals when no translation is found. Each text
 * getter looks up the base descriptor's own text as a resource ID through CNLS.loadString and
 * keeps the result in a field. Read-only state can be overridden per property by the
 * PropertyCommands of the owning GlobalizedClassAttribute. Every other member passes through to
 * the wrapped descriptor. Two expandable converters let the designer write PropertyCommand and
 * CategoryCommand values into generated code as constructor calls.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
namespace IBM.Data.Tools.Widgets
{
	class GlobalizedPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor basePropertyDescriptor;
		/// <summary>
		/// Attribute whose PropertyCommands table, keyed by property name, can override IsReadOnly.
		/// </summary>
		private GlobalizedClassAttribute instance;
		/// <summary>
		/// Last text produced by Category or DisplayName; both getters write this field.
		/// </summary>
		private string localizedName = "";
		/// <summary>
		/// Last text produced by Description.
		/// </summary>
		private string localizedDescription = "";

		public GlobalizedPropertyDescriptor(GlobalizedClassAttribute instance, PropertyDescriptor basePropertyDescriptor) : base(basePropertyDescriptor)
		{
			this.instance = instance;
			this.basePropertyDescriptor = basePropertyDescriptor;
		}

		public override bool CanResetValue(object component)
		{
			return basePropertyDescriptor.CanResetValue(component);
		}

		public override Type ComponentType
		{
            get { return basePropertyDescriptor.ComponentType; }
		}

		public override string Category
		{
			get
			{
				// The resource ID always ends up being the base descriptor's category text.
				string resourceID = "";
				if (resourceID.Length == 0)
				{
					resourceID = basePropertyDescriptor.Category;
				}
				string localized = null;
				// Any exception from the lookup leaves localized null, so the untranslated
				// category is used.
				try
				{
					localized = Utilities.Common.CNLS.loadString(resourceID);
                    // A result of "UnknownID" or "NLS_Internal_Error" counts as no translation.
                    if (localized.Equals("UnknownID"))
						localized = null;

					if (localized == "NLS_Internal_Error")
						localized = null;
				}
				catch (Exception ex)
				{
					// ignore
				}

				this.localizedName = localized ?? basePropertyDescriptor.Category;

                return localizedName;
			}
		}

		public override string DisplayName
		{
			get
			{
				// When the stored text already equals the base display name, no lookup is made and
				// the base name is returned.
				if (localizedName.Equals(basePropertyDescriptor.DisplayName))
				{
					return basePropertyDescriptor.DisplayName;
				}

				string resourceID = "";
				if (resourceID.Length == 0)
				{
					resourceID = basePropertyDescriptor.DisplayName;
				}
				string localized = null;
				try
				{
					localized = Utilities.Common.CNLS.loadString(resourceID);
					if (localized.Equals("UnknownID"))
						localized = null;
				
					if (localized == "NLS_Internal_Error")
						localized = null;
				}
				catch (Exception ex)
				{
					// ignore
				}

				// Falls back to the base display name when the lookup failed or found nothing.
				this.localizedName = localized ?? basePropertyDescriptor.DisplayName;

				return localizedName;
			}
		}

		public override string Description
		{
			get
			{
				// Skips the resource lookup once the stored description matches the base text.
				if (localizedDescription.Equals(basePropertyDescriptor.Description))
				{
					return basePropertyDescriptor.Description;
				}

				string resourceID = "";
				if (resourceID.Length == 0)
				{
					resourceID = basePropertyDescriptor.Description;
				}
				string localized = null;
				try
				{
					localized = Utilities.Common.CNLS.loadString(resourceID);
					if (localized.Equals("UnknownID"))
						localized = null;
					
					if (localized == "NLS_Internal_Error")
						localized = null;
				}
				catch (Exception ex)
				{
					// ignore
				}

				// Falls back to the base description when no translation was returned.
				this.localizedDescription = localized ?? basePropertyDescriptor.Description;

				return localizedDescription;
			}
		}

		public override object GetValue(object component)
		{
			return basePropertyDescriptor.GetValue(component);
		}

		public override bool IsReadOnly
		{
			get
			{
				// When an entry exists for this property's name, its ReadOnly flag wins over the
				// wrapped descriptor's.
				PropertyCommand pc = (PropertyCommand) instance.PropertyCommands[this.Name];
				if (pc != null)
					return pc.ReadOnly;
				else
					return basePropertyDescriptor.IsReadOnly;
			}
		}

		public override string Name
		{
			get { return basePropertyDescriptor.Name; }
		}

		public override Type PropertyType
		{
            get { return basePropertyDescriptor.PropertyType; }
		}

		public override void ResetValue(object component)
		{
			basePropertyDescriptor.ResetValue(component);
		}

		public override bool ShouldSerializeValue(object component)
		{
			// Reports every value as needing serialization, whether or not it differs from its
			// default.
			return true;
		}

		public override void SetValue(object component, object value)
		{
			basePropertyDescriptor.SetValue(component, value);
		}
	}

	/// <summary>
	/// Makes the code serializer emit a PropertyCommand as a call to its (string, bool, bool)
	/// constructor.
	/// </summary>
	class PropertyCommandConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(InstanceDescriptor))
				return true;
			else
				return base.CanConvertTo(context, destType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object value, Type destType)
		{
			if (destType == typeof(InstanceDescriptor))
			{
				ConstructorInfo cInfo = typeof(PropertyCommand).GetConstructor(new Type[]{ typeof(string), typeof(bool), typeof(bool) });
				object[] args = new object[3];
				args[0] = ((PropertyCommand) value).Name;
				args[1] = ((PropertyCommand) value).Visible;
				args[2] = ((PropertyCommand) value).ReadOnly;
				// The true flag marks the three arguments as a complete description of the object.
				return new InstanceDescriptor(cInfo, args, true);
			}
			else
				return base.ConvertTo(context, info, value, destType);
		}
	}

	/// <summary>
	/// Emits a CategoryCommand as a call to its (string, bool) constructor with name and
	/// visibility.
	/// </summary>
	class CategoryCommandConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(InstanceDescriptor))
				return true;
			else
				return base.CanConvertTo(context, destType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object value, Type destType)
		{
			if (destType == typeof(InstanceDescriptor))
			{
				ConstructorInfo cInfo = typeof(CategoryCommand).GetConstructor(new Type[]{ typeof(string), typeof(bool) });
				object[] args = new object[2];
				args[0] = ((CategoryCommand) value).Name;
				args[1] = ((CategoryCommand) value).Visible;
				return new InstanceDescriptor(cInfo, args, true);
			}
			else
				return base.ConvertTo(context, info, value, destType);
		}
	}
}
