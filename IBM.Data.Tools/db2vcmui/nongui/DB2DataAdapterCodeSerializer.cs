using System.ComponentModel.Design.Serialization;

namespace IBM.Data.Tools.db2vcmui.nongui
{
 using System;
 using System.ComponentModel.Design.Serialization;
 using System.Windows.Forms;
 using System.Drawing.Design;
 using System.CodeDom;


/// <summary>
/// A custom serializer for DataAdapters.
/// </summary>
public class DB2DataAdapterCodeSerializer : CodeDomSerializer
{
    /// <summary>Constructs a new instance of DB2DataAdapterCodeSerializer.</summary>
    public DB2DataAdapterCodeSerializer()
    {
    }

    /// <summary>
    /// Serializes an instance into a collection of CodeDom
    /// expressions.
    /// </summary>
    /// <param name="manager">Serialization manager.</param>
    /// <param name="value">Instance to serialize.</param>
    /// <returns>CodeDom expressions.</returns> 
    public override object Serialize(IDesignerSerializationManager manager, object value)
    {
       // Takes the serializer registered for the base type of CodeGenTbxItem, so the stock output
       // is produced first and only then extended.
       CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(CodeGenTbxItem).BaseType, typeof(CodeDomSerializer));
       object codeDomExp = serializer.Serialize(manager, value);

       // Only a statement collection can take extra statements; any other result is returned
       // untouched.
       if (codeDomExp is CodeStatementCollection)
       {
         CodeStatementCollection collection = (CodeStatementCollection)codeDomExp;
         // Inserted at index 0 so the comment precedes the generated statements; the date changes
         // on every serialization.
         collection.Insert(0, new CodeCommentStatement("This is a custom comment added by a custom serializer on " + DateTime.Now.ToLongDateString()));

         // A null expression means the instance cannot be referenced, so no call is appended.
         CodeExpression codeExp = SerializeToExpression(manager, value);
         if (codeExp != null)
         {
           // Adds a call to CustomMethod on the serialized instance, which must define that method
           // for the generated code to compile.
           CodeMethodInvokeExpression expCustom = new CodeMethodInvokeExpression(codeExp, "CustomMethod");
           collection.Add(expCustom);
         }
       }
       return codeDomExp;
    }

    /// <summary>
    /// Deserializes an instance.
    /// </summary>
    /// <param name="manager">Serialization manager.</param>
    /// <param name="codeObject">Object to deserialize.</param>
    /// <returns>The deserialized instance.</returns> 
    public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
    {
      // Uses the same base serializer as Serialize, so the added comment and call go through its
      // normal reading.
      CodeDomSerializer cs = (CodeDomSerializer)manager.GetSerializer(typeof(CodeGenTbxItem).BaseType, typeof(CodeDomSerializer));
      return (cs.Deserialize(manager, codeObject));
    }
} // CLASS
} // NS
