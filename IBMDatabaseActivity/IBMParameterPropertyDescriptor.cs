using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace IBMDatabaseActivity
{
   /// <summary>
   /// One command parameter shown as a property of the activity in the designer's grid. Its value
   /// is kept in the activity's ParameterBindings under the parameter's name, where Execute reads
   /// it; a value may be an ActivityBind, which binds the parameter to a workflow member.
   /// </summary>
   internal sealed class IBMParameterPropertyDescriptor : PropertyDescriptor
   {
      private Type parameterType;

      public IBMParameterPropertyDescriptor(string name, Type parameterType, Attribute[] attributes)
         : base(name, attributes)
      {
         this.parameterType = parameterType;
      }

      public override Type ComponentType
      {
         get { return typeof(IBMDatabase); }
      }

      public override Type PropertyType
      {
         get { return this.parameterType; }
      }

      public override bool IsReadOnly
      {
         get { return false; }
      }

      public override bool CanResetValue(object component)
      {
         return false;
      }

      public override void ResetValue(object component)
      {
      }

      public override bool ShouldSerializeValue(object component)
      {
         return true;
      }

      public override object GetValue(object component)
      {
         WorkflowParameterBinding binding = GetBinding(component, false);

         if (binding == null)
            return null;
         if (binding.IsBindingSet(WorkflowParameterBinding.ValueProperty))
            return binding.GetBinding(WorkflowParameterBinding.ValueProperty);
         return binding.Value;
      }

      public override void SetValue(object component, object value)
      {
         WorkflowParameterBinding binding = GetBinding(component, true);

         if (value is ActivityBind)
            binding.SetBinding(WorkflowParameterBinding.ValueProperty, (ActivityBind)value);
         else
            binding.Value = value;
         OnValueChanged(component, EventArgs.Empty);
      }

      /// <summary>
      /// The activity's binding of this parameter, added to ParameterBindings when create is set
      /// and none exists yet.
      /// </summary>
      private WorkflowParameterBinding GetBinding(object component, bool create)
      {
         IBMDatabase activity = component as IBMDatabase;

         if (activity == null)
            return null;
         if (activity.ParameterBindings.Contains(this.Name))
            return activity.ParameterBindings[this.Name];
         if (!create)
            return null;

         WorkflowParameterBinding binding = new WorkflowParameterBinding(this.Name);
         activity.ParameterBindings.Add(binding);
         return binding;
      }
   }
}
