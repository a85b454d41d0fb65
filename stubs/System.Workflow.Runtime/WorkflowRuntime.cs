// Stand-in for Windows Workflow Foundation 3's workflow runtime (System.Workflow.Runtime): creates
// a workflow from its root activity type with the named arguments set on the root's properties,
// runs the root activity when the instance starts, and reports completion (with the root's public
// properties as output parameters) or termination (with the exception).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Workflow.ComponentModel;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Workflow.Runtime
{
	public class WorkflowCompletedEventArgs : EventArgs
	{
		private Dictionary<string, object> outputParameters;

		internal WorkflowCompletedEventArgs(Dictionary<string, object> outputParameters)
		{
			this.outputParameters = outputParameters;
		}

		public Dictionary<string, object> OutputParameters
		{
			get { return outputParameters; }
		}
	}

	public class WorkflowTerminatedEventArgs : EventArgs
	{
		private Exception exception;

		internal WorkflowTerminatedEventArgs(Exception exception)
		{
			this.exception = exception;
		}

		public Exception Exception
		{
			get { return exception; }
		}
	}

	public sealed class WorkflowInstance
	{
		private WorkflowRuntime runtime;
		private Activity root;

		internal WorkflowInstance(WorkflowRuntime runtime, Activity root)
		{
			this.runtime = runtime;
			this.root = root;
		}

		/// <summary>
		/// Runs the root activity on the calling thread; the runtime's events are raised before
		/// Start returns.
		/// </summary>
		public void Start()
		{
			try
			{
				root.ExecuteRoot();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				runtime.OnTerminated(new WorkflowTerminatedEventArgs(e));
				return;
			}
			// The outputs are the public properties of the root's type and of the activity types it
			// derives from (a workflow subclassing an activity keeps its outputs), not those of the
			// workflow model itself.
			Dictionary<string, object> outputs = new Dictionary<string, object>();
			foreach (PropertyInfo property in root.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.GetIndexParameters().Length == 0 && property.DeclaringType.Assembly != typeof(Activity).Assembly)
					outputs[property.Name] = property.GetValue(root, null);
			}
			runtime.OnCompleted(new WorkflowCompletedEventArgs(outputs));
		}
	}

	public class WorkflowRuntime : IDisposable
	{
		public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
		public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;

		public WorkflowRuntime()
		{
		}

		/// <summary>
		/// A new root activity of the given type, each named argument set on the root's public
		/// property of that name.
		/// </summary>
		public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
		{
			Activity root = (Activity)Activator.CreateInstance(workflowType);
			if (namedArgumentValues != null)
			{
				foreach (KeyValuePair<string, object> argument in namedArgumentValues)
				{
					PropertyInfo property = workflowType.GetProperty(argument.Key, BindingFlags.Public | BindingFlags.Instance);
					if (property == null || !property.CanWrite)
						throw new ArgumentException("The workflow has no settable property " + argument.Key + ".");
					property.SetValue(root, argument.Value, null);
				}
			}
			return new WorkflowInstance(this, root);
		}

		internal void OnCompleted(WorkflowCompletedEventArgs e)
		{
			if (WorkflowCompleted != null)
				WorkflowCompleted(this, e);
		}

		internal void OnTerminated(WorkflowTerminatedEventArgs e)
		{
			if (WorkflowTerminated != null)
				WorkflowTerminated(this, e);
		}

		public void Dispose()
		{
		}
	}
}
