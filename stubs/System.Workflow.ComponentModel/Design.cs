// Stand-in for Windows Workflow Foundation 3's activity designer (System.Workflow.ComponentModel.
// Design): a designer host makes it from the activity's Designer attribute and initialises it with
// the activity; it filters the activity's properties, and it hears of changes to the activity
// through the host's component change service.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace System.Workflow.ComponentModel.Design
{
	public class ActivityDesigner : IDesigner, IDesignerFilter
	{
		private Activity activity;

		public Activity Activity
		{
			get { return activity; }
		}

		protected virtual void Initialize(Activity activity)
		{
			this.activity = activity;
			IComponentChangeService changes = activity.Site == null ? null : activity.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (changes != null)
			{
				changes.ComponentChanged += delegate(object sender, ComponentChangedEventArgs e)
				{
					if (e.Component == activity)
						OnActivityChanged(new ActivityChangedEventArgs(activity, e.Member));
				};
			}
		}

		protected virtual void PreFilterProperties(IDictionary properties)
		{
		}

		protected virtual void OnActivityChanged(ActivityChangedEventArgs e)
		{
		}

		IComponent IDesigner.Component
		{
			get { return activity; }
		}

		DesignerVerbCollection IDesigner.Verbs
		{
			get { return new DesignerVerbCollection(); }
		}

		void IDesigner.DoDefaultAction()
		{
		}

		void IDesigner.Initialize(IComponent component)
		{
			Initialize((Activity)component);
		}

		/// <summary>
		/// Does nothing in this stub, so the ComponentChanged handler that Initialize adds stays on
		/// the change service; WF3's ActivityDesigner releases its event handlers when it is
		/// disposed.
		/// </summary>
		void IDisposable.Dispose()
		{
		}

		void IDesignerFilter.PreFilterProperties(IDictionary properties)
		{
			PreFilterProperties(properties);
		}

		void IDesignerFilter.PreFilterAttributes(IDictionary attributes)
		{
		}

		void IDesignerFilter.PreFilterEvents(IDictionary events)
		{
		}

		void IDesignerFilter.PostFilterAttributes(IDictionary attributes)
		{
		}

		void IDesignerFilter.PostFilterEvents(IDictionary events)
		{
		}

		void IDesignerFilter.PostFilterProperties(IDictionary properties)
		{
		}
	}

	public class ActivityChangedEventArgs : EventArgs
	{
		private Activity activity;
		private MemberDescriptor member;

		public ActivityChangedEventArgs(Activity activity, MemberDescriptor member)
		{
			this.activity = activity;
			this.member = member;
		}

		public Activity Activity
		{
			get { return activity; }
		}

		public MemberDescriptor Member
		{
			get { return member; }
		}
	}
}
