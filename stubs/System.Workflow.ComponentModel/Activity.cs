// Stand-in for Windows Workflow Foundation 3's activity model (System.Workflow.ComponentModel):
// dependency properties kept per object, event handlers and bindings kept under their property, the
// activity's name, parent and Execute, a composite activity's children (a component, as a designer
// host sites it), and the parameter bindings a root activity reads and writes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: InternalsVisibleTo("System.Workflow.Runtime")]

namespace System.Workflow.ComponentModel
{
	[Flags]
	public enum DependencyPropertyOptions : byte
	{
		ReadOnly = 2,
		Metadata = 8
	}

	public class PropertyMetadata
	{
		private DependencyPropertyOptions options;

		public PropertyMetadata(DependencyPropertyOptions options)
		{
			this.options = options;
		}

		internal DependencyPropertyOptions Options
		{
			get { return options; }
		}
	}

	public sealed class DependencyProperty
	{
		private string name;
		private Type propertyType;
		private PropertyMetadata metadata;

		private DependencyProperty(string name, Type propertyType, PropertyMetadata metadata)
		{
			this.name = name;
			this.propertyType = propertyType;
			this.metadata = metadata;
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
		{
			return new DependencyProperty(name, propertyType, null);
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
		{
			return new DependencyProperty(name, propertyType, defaultMetadata);
		}

		public string Name
		{
			get { return name; }
		}

		internal object DefaultValue
		{
			get { return propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null; }
		}

		internal bool IsReadOnly
		{
			get { return metadata != null && (metadata.Options & DependencyPropertyOptions.ReadOnly) != 0; }
		}
	}

	public abstract class DependencyObject : IComponent
	{
		private Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
		private Dictionary<DependencyProperty, ActivityBind> bindings = new Dictionary<DependencyProperty, ActivityBind>();

		public event EventHandler Disposed;

		public ISite Site { get; set; }

		public void Dispose()
		{
			if (Disposed != null)
				Disposed(this, EventArgs.Empty);
		}

		public ActivityBind GetBinding(DependencyProperty dependencyProperty)
		{
			ActivityBind bind;
			return bindings.TryGetValue(dependencyProperty, out bind) ? bind : null;
		}

		public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
		{
			bindings[dependencyProperty] = bind;
		}

		public bool IsBindingSet(DependencyProperty dependencyProperty)
		{
			return bindings.ContainsKey(dependencyProperty);
		}

		public object GetValue(DependencyProperty dependencyProperty)
		{
			object value;
			if (values.TryGetValue(dependencyProperty, out value))
				return value;
			return dependencyProperty.DefaultValue;
		}

		public void SetValue(DependencyProperty dependencyProperty, object value)
		{
			if (dependencyProperty.IsReadOnly)
				throw new ArgumentException("The property " + dependencyProperty.Name + " is read-only.");
			values[dependencyProperty] = value;
		}

		protected void SetReadOnlyPropertyValue(DependencyProperty dependencyProperty, object value)
		{
			values[dependencyProperty] = value;
		}

		public void AddHandler(DependencyProperty dependencyEvent, object value)
		{
			values[dependencyEvent] = Delegate.Combine(GetValue(dependencyEvent) as Delegate, (Delegate)value);
		}

		public void RemoveHandler(DependencyProperty dependencyEvent, object value)
		{
			values[dependencyEvent] = Delegate.Remove(GetValue(dependencyEvent) as Delegate, (Delegate)value);
		}
	}

	public enum ActivityExecutionStatus : byte
	{
		Closed = 3
	}

	/// <summary>
	/// The context an activity runs in; the activity here asks nothing of it.
	/// </summary>
	public sealed class ActivityExecutionContext
	{
		internal ActivityExecutionContext()
		{
		}
	}

	public class Activity : DependencyObject
	{
		private string name;
		private CompositeActivity parent;

		public Activity()
		{
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// The composite activity this one was added to; null for a workflow's root.
		/// </summary>
		public CompositeActivity Parent
		{
			get { return parent; }
			internal set { parent = value; }
		}

		protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Calls the handlers added under the event's property with the given sender and arguments.
		/// </summary>
		protected internal void RaiseEvent(DependencyProperty dependencyEvent, object sender, EventArgs e)
		{
			Delegate handlers = GetValue(dependencyEvent) as Delegate;
			if (handlers != null)
				handlers.DynamicInvoke(sender, e);
		}

		/// <summary>
		/// Runs this activity as the root of a workflow and returns its final status.
		/// </summary>
		internal ActivityExecutionStatus ExecuteRoot()
		{
			return Execute(new ActivityExecutionContext());
		}
	}

	public class CompositeActivity : Activity
	{
		private ActivityCollection activities;

		public CompositeActivity()
		{
			activities = new ActivityCollection(this);
		}

		public ActivityCollection Activities
		{
			get { return activities; }
		}
	}

	/// <summary>
	/// A composite activity's children; an activity added becomes the owner's child.
	/// </summary>
	public sealed class ActivityCollection : List<Activity>
	{
		private CompositeActivity owner;

		public ActivityCollection(CompositeActivity owner)
		{
			this.owner = owner;
		}

		public new void Add(Activity item)
		{
			item.Parent = owner;
			base.Add(item);
		}
	}

	/// <summary>
	/// Binds a property to a member (Path) of another activity (Name) of the workflow.
	/// </summary>
	public sealed class ActivityBind
	{
		private string name;
		private string path;

		public ActivityBind(string name, string path)
		{
			this.name = name;
			this.path = path;
		}

		public string Name
		{
			get { return name; }
		}

		public string Path
		{
			get { return path; }
		}
	}

	public sealed class WorkflowParameterBinding : DependencyObject
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(WorkflowParameterBinding));
		private string parameterName;

		public WorkflowParameterBinding(string parameterName)
		{
			this.parameterName = parameterName;
		}

		internal string ParameterName
		{
			get { return parameterName; }
		}

		public object Value
		{
			get { return GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}
	}

	public sealed class WorkflowParameterBindingCollection : KeyedCollection<string, WorkflowParameterBinding>
	{
		private Activity ownerActivity;

		public WorkflowParameterBindingCollection(Activity ownerActivity)
		{
			this.ownerActivity = ownerActivity;
		}

		protected override string GetKeyForItem(WorkflowParameterBinding item)
		{
			return item.ParameterName;
		}
	}
}
