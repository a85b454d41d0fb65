// Stand-in for Windows Workflow Foundation 3's validation (System.Workflow.ComponentModel.Compiler):
// the validator an activity names in its ActivityValidator attribute, the errors it returns (the
// base validator finds none), and the ValidationOption marks on an activity's properties.
using System;
using System.Collections.ObjectModel;

namespace System.Workflow.ComponentModel.Compiler
{
	public enum ValidationOption
	{
		None,
		Optional,
		Required
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ValidationOptionAttribute : Attribute
	{
		private ValidationOption validationOption;

		public ValidationOptionAttribute(ValidationOption validationOption)
		{
			this.validationOption = validationOption;
		}

		public ValidationOption ValidationOption
		{
			get { return validationOption; }
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityValidatorAttribute : Attribute
	{
		private string validatorTypeName;

		public ActivityValidatorAttribute(Type validatorType)
		{
			validatorTypeName = validatorType.AssemblyQualifiedName;
		}

		public string ValidatorTypeName
		{
			get { return validatorTypeName; }
		}
	}

	public class ValidationManager : IServiceProvider
	{
		private IServiceProvider serviceProvider;

		public ValidationManager(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		public object GetService(Type serviceType)
		{
			return serviceProvider == null ? null : serviceProvider.GetService(serviceType);
		}
	}

	public sealed class ValidationError
	{
		private string errorText;
		private string propertyName;

		private ValidationError(string errorText, string propertyName)
		{
			this.errorText = errorText;
			this.propertyName = propertyName;
		}

		public string ErrorText
		{
			get { return errorText; }
		}

		public string PropertyName
		{
			get { return propertyName; }
		}

		public static ValidationError GetNotSetValidationError(string propertyName)
		{
			return new ValidationError("Property '" + propertyName + "' is not set.", propertyName);
		}
	}

	public sealed class ValidationErrorCollection : Collection<ValidationError>
	{
		public ValidationErrorCollection()
		{
		}

		public ValidationErrorCollection(ValidationErrorCollection value)
		{
			foreach (ValidationError error in value)
				Add(error);
		}
	}

	public class Validator
	{
		public virtual ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			return new ValidationErrorCollection();
		}
	}

	/// <summary>
	/// Adds no checks in this stub and returns the base validator's empty collection, whereas WF3's
	/// ActivityValidator validates the activity itself, its name among other things, and reports
	/// what it finds.
	/// </summary>
	public class ActivityValidator : Validator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			return base.Validate(manager, obj);
		}
	}
}
