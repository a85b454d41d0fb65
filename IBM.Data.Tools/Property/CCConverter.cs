using System;
using System.Runtime;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;

namespace IBM.Data.Tools.Property
{
	/// <summary>
	/// Converter to allow the PropertyCommand class to be serialized to an InstanceDescriptor for
	/// generation of code in the designer.  This class extends the ExpandableObjectConverter.
	/// </summary>
	internal class PropertyCommandConverter:ExpandableObjectConverter
	{
		/// <summary>
		/// Overrides the CanConvertTo method to provide support for the InstanceDescriptor Type.
		/// </summary>
		/// <param name="context">Context of this object</param>
		/// <param name="destType">Destination type</param>
		/// <returns></returns>
		public override bool CanConvertTo (ITypeDescriptorContext context, Type destType) 
		{
			if (destType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo (context, destType);
		}

		/// <summary>
		/// Overrides the ConvertTo method to set up code generation of an InstanceDescriptor
		/// to set up a PropertyCommand in codegen.
		/// </summary>
		/// <param name="context">context</param>
		/// <param name="info">culture</param>
		/// <param name="value">value(PropertyCommand)</param>
		/// <param name="destType">Destination type(InstanceDescriptor)</param>
		/// <returns></returns>
		public override object ConvertTo (ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value, Type destType) 
		{
			if (destType == typeof(InstanceDescriptor))
			{
				// Looks up the (string, bool, bool) constructor; if PropertyCommand loses that
				// signature, ci is null and code generation fails.
				ConstructorInfo ci = typeof(PropertyCommand).GetConstructor(
					new Type[]{typeof(string),typeof(bool),typeof(bool)});
				// The argument order must match the constructor: Name, Visible, ReadOnly. The
				// final true marks the descriptor as complete, so the designer emits only the
				// constructor call and no extra property assignments.
				return new InstanceDescriptor(ci, 
					new object[]
					{((PropertyCommand)value).Name,
						 ((PropertyCommand)value).Visible,
						 ((PropertyCommand)value).ReadOnly},
					true
					);
						
					}
			// Any other target type falls back to the expandable converter's default behaviour.
			return base.ConvertTo (context, info, value, destType);
		}
	}


	/// <summary>
	/// Converter to allow the CategoryCommand class to be serialized to an InstanceDescriptor for
	/// generation of code in the designer.  This class extends the ExpandableObjectConverter.
	/// </summary>
	internal class CategoryCommandConverter:ExpandableObjectConverter
	{
		/// <summary>
		/// Overrides the CanConvertTo method to provide support for the InstanceDescriptor Type.
		/// </summary>
		/// <param name="context">Context of this object</param>
		/// <param name="destType">Destination type</param>
		/// <returns></returns>
		public override bool CanConvertTo (ITypeDescriptorContext context, Type destType) 
		{
			if (destType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo (context, destType);
		}

		/// <summary>
		/// Overrides the ConvertTo method to set up code generation of an InstanceDescriptor
		/// to set up a CategoryCommand in codegen.
		/// </summary>
		/// <param name="context">context</param>
		/// <param name="info">culture</param>
		/// <param name="value">value(CategoryCommand)</param>
		/// <param name="destType">Destination type(InstanceDescriptor)</param>
		/// <returns></returns>
		public override object ConvertTo (ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value, Type destType) 
		{
			if (destType == typeof(InstanceDescriptor))
			{
				// Requires a (string, bool) constructor on CategoryCommand; renaming or reordering
				// its parameters breaks the generated designer code.
				ConstructorInfo ci = typeof(CategoryCommand).GetConstructor(
					new Type[]{typeof(string),typeof(bool)});
				// Only Name and Visible are emitted; true marks the descriptor as complete, so no
				// other state is written into the generated code.
				return new InstanceDescriptor(ci, 
							new object[]{((CategoryCommand)value).Name,((CategoryCommand)value).Visible},
							true
							);
						
					}
			return base.ConvertTo (context, info, value, destType);
		}
	}

}
