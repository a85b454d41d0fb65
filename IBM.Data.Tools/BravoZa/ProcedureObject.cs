/*
 * A routine with Kind Procedure whose name hook forces isRowTyped off before parameters load, so
 * its derived columns become resultParameters. The hook reads PROCNAME and PROCSCHEMA without the
 * SqlPatternBuilder.b step that other loaders apply.
 */
namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Runtime.InteropServices;
  using System.Xml;
  using IBM.Data.Tools.db2vcmui.nongui;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;

  [Guid("581099AC-F3AB-4216-8647-5114B7CF14A2")]
  public class ProcedureObject : RoutineObject
  {
    public ProcedureObject(System.Xml.XmlNode definition, System.Xml.XmlNode reference) : base(definition, reference)
    {
    }

    protected override void Initialize()
    {
      base.Initialize();
      this.isRowTyped = false;
      this.Kind = ObjectKind.Procedure;
    }

    protected override void GetRawName()
    {
      this.isRowTyped = false;
      this.SetRawName(SqlPatternBuilder.a(this.definitionNode, "PROCNAME"));
      this.SetSchema(SqlPatternBuilder.a(this.definitionNode, "PROCSCHEMA"));
    }
  }
}
