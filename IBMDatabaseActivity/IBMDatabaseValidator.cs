/*
 * Checks an IBMDatabase when its workflow is validated: on top of the base checks, it reports a
 * missing connection string unless that property is bound.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using System.Windows.Forms.Design;

namespace IBMDatabaseActivity
{
   public sealed class IBMDatabaseValidator : ActivityValidator
   {
      public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
      {

         IBMDatabase activity = obj as IBMDatabase;
         ValidationErrorCollection validationErrors = new ValidationErrorCollection(base.Validate(manager, obj));

         // validate only when this activity is added to an activity tree
         if (activity.Parent == null)
         {
            // An activity without a parent gets only the base errors.
            return validationErrors;
         }

         // check connection string
         if (activity.ConnectionString == null || activity.ConnectionString.Length == 0)
         {
            // An empty value is accepted when a binding supplies it at run time.
            if (activity.GetBinding(IBMDatabase.ConnectionStringProperty) == null)
            {
               validationErrors.Add(ValidationError.GetNotSetValidationError(IBMDatabase.ConnectionStringProperty.Name));
            }
         }

         return validationErrors;
      }
   }
}
