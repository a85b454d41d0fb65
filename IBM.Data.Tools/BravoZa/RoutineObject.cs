/*
 * Represents a function, or a procedure through ProcedureObject: its name, schema, specific name,
 * remarks, return data type and parameters. LoadDefinition reads the names, then splits the
 * definition's COLUMN nodes into input parameters and result entries. The result becomes the
 * routine's own DataType when isRowTyped is set, and is otherwise kept in resultParameters.
 * CreateResultTable turns that result into a TableObject2, SignaturesMatch compares two routines,
 * and Copy builds a duplicate whose parameters are rebound to it. A public loader method hides the
 * base display-name getter, so reading the display name takes base. or a cast to DbObject.
 */
namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Xml;
  using IBM.Data.Tools.db2vcmui.nongui;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;

  [Guid("E51A98FD-F724-4ff6-86D5-A0F1D72E687B")]
  public class RoutineObject : DbObject
  {
    public ArrayList parameters;
    public string remarks;
    public System.Collections.ArrayList resultColumns;
    /// <summary>
    /// When set, a derived result column supplies the routine's DataType and CreateResultTable
    /// builds a one-column table. When clear, derived columns go to resultParameters.
    /// </summary>
    public bool isRowTyped;
    public System.Collections.ArrayList resultParameters;

    /// <summary>
    /// Two routines match when their kind, raw name (case-sensitive) and full name agree, their
    /// parameter counts are equal, and DataType2.a accepts both return types and then each
    /// parameter pair by position. Parameter names are not compared.
    /// </summary>
    public static bool SignaturesMatch(RoutineObject first, RoutineObject second)
    {
      if (first.Kind != second.Kind)
      {
        return false;
      }
      if (!((DbObject)first).GetRawName().Equals(((DbObject)second).GetRawName()))
      {
        return false;
      }
      if (!first.GetFullName().Equals(second.GetFullName()))
      {
        return false;
      }
      if (first.parameters.Count != second.parameters.Count)
      {
        return false;
      }
      // The return types are compared first; parameter types are checked only when those match.
      bool isMatch = DataType2.a(first.DataType, second.DataType);
      if (isMatch)
      {
        int index = 0;
        while (index < first.parameters.Count)
        {
          ColumnReference firstParameter = (ColumnReference)first.parameters[index];
          ColumnReference secondParameter = (ColumnReference)second.parameters[index];
          if (!DataType2.a(((IHasDataType)firstParameter).a, ((IHasDataType)secondParameter).a))
          {
            return false;
          }
          ++index;
        }
      }
      return isMatch;
    }

    public RoutineObject(System.Xml.XmlNode definition, System.Xml.XmlNode reference) : base(definition, reference)
    {
    }

    /// <summary>
    /// Produces &lt;b&gt;SCHEMA.NAME&lt;/b&gt;(q1, q2)&lt;br/&gt; followed by the remarks, where q1
    /// and q2 are the parameters' QualifiedName values. The trailing comma and space are trimmed;
    /// with no parameters the list is empty.
    /// </summary>
    public string BuildSignatureHtml()
    {
      string html = "<b>" + this.GetFullName() + "</b>(";
      string parameterList = null;
      foreach (ColumnReference parameter in this.parameters)
      {
        parameterList = parameterList + parameter.QualifiedName() + ", ";
      }
      if (parameterList != null)
      {
        parameterList = parameterList.Substring(0, parameterList.Length - 2);
      }
      html = html + parameterList + ")<br/>";
      html += this.remarks;
      return html;
    }

    /// <summary>
    /// The table is named after the routine with _TABLE appended, so GETSALES gives GETSALES_TABLE,
    /// and takes the routine's schema.
    /// </summary>
    public TableObject2 CreateResultTable()
    {
      TableObject2 table = new TableObject2(null, null);
      string tableName = base.GetRawName() + "_TABLE";
      table.SetRawName(tableName);
      table.SetDisplayName(tableName);
      table.SetSchema(this.GetSchema());
      int position = 0;
      if (!this.isRowTyped)
      {
        // Each result parameter attaches its own column; positions are renumbered 0, 1, 2 and the
        // routine link is cleared.
        foreach (ColumnReference parameter in this.resultParameters)
        {
          ColumnObject resultColumn = parameter.AttachTo(table);
          resultColumn.Position = position++;
          resultColumn.SetOwnerRoutine((RoutineObject)null);
        }
        return table;
      }
      // Row-typed case: a single column named after the routine carries the result type. It is
      // added directly rather than through AddColumn, so nameCounts stays empty. SetOwnerRoutine
      // runs last, so the column keeps the routine link and the routine's schema.
      ColumnObject column = new ColumnObject();
      column.SetRawName(base.GetRawName());
      column.SetSchema(this.GetSchema());
      column.DataType = this.DataType.a();
      column.Position = 0;
      table.indexedColumns.Add(column);
      table.columnsByName.Add(column.GetRawName(), column);
      table.Columns.Add(column);
      column.SetOwnerTable(table);
      column.SetOwnerRoutine(this);
      return table;
    }

    public override string GetLabel()
    {
      if (this.remarks != null)
      {
        return this.remarks;
      }
      return this.GetFullName();
    }

    /// <summary>
    /// Always builds a RoutineObject, even from a ProcedureObject, with Kind copied. Parameters and
    /// result parameters are rebound to the copy, resultColumns starts empty, and a null
    /// resultParameters is carried over as null.
    /// </summary>
    public override DbObject Copy()
    {
      RoutineObject copy = new RoutineObject((System.Xml.XmlNode)null, (System.Xml.XmlNode)null);
      copy.SetSpecificName(this.GetSpecificName());
      copy.SetSchema(this.GetSchema());
      copy.SetRawName(base.GetRawName());
      copy.IsEnabled = this.IsEnabled;
      copy.remarks = this.remarks;
      copy.SetDisplayName(base.GetDisplayName());
      copy.DataType = this.DataType.a();
      copy.Description = this.Description;
      copy.Kind = this.Kind;
      copy.isRowTyped = this.isRowTyped;
      copy.Kind = this.Kind;
      copy.parameters = new System.Collections.ArrayList();
      foreach (ColumnReference parameter in this.parameters)
      {
        ColumnReference parameterCopy = parameter.Rebind(copy);
        copy.parameters.Add(parameterCopy);
      }
      copy.resultColumns = new ArrayList();
      if (this.resultParameters != null)
      {
        foreach (ColumnReference resultParameter in this.resultParameters)
        {
          ColumnReference resultParameterCopy = resultParameter.Rebind(copy);
          copy.resultParameters.Add(resultParameterCopy);
        }
      }
      else
      {
        copy.resultParameters = this.resultParameters;
      }
      return copy;
    }

    protected override void Initialize()
    {
      // The default name uses the FUNCTION_ prefix and the shared counter.
      this.SetRawName("FUNCTION_" + nameCounter++);
      this.parameters = new ArrayList();
      this.resultColumns = new ArrayList();
      this.resultParameters = new ArrayList();
      this.Kind = ObjectKind.Function;
    }

    /// <summary>
    /// Does not call base.Reset, so Description is kept.
    /// </summary>
    public override void Reset()
    {
      this.resultColumns.Clear();
    }

    /// <summary>
    /// A null or blank schema is omitted, giving S.F or just F.
    /// </summary>
    public override string GetFullName()
    {
      string fullName = null;
      if (this.GetSchema() != null)
      {
        if (this.GetSchema().Trim().Length != 0)
        {
          fullName = fullName + this.GetSchema() + ".";
        }
      }
      fullName += base.GetRawName();
      return fullName;
    }

    /// <summary>
    /// Rebuilds the parameter list from the definition's COLUMNS/COLUMN children. It needs
    /// definitionNode and returns early when there is no COLUMNS child. Example: nodes P1, P2 and a
    /// derived R on a routine that is not row-typed give parameters P1 and P2, passed indexes 0 and
    /// 1 through a, and resultParameters R.
    /// </summary>
    public new void GetDisplayName()
    {
      // Both parameters and resultParameters are cleared before reloading.
      this.parameters.Clear();
      this.resultParameters.Clear();
      System.Xml.XmlNode columnsNode = this.definitionNode.SelectSingleNode("COLUMNS");
      if (columnsNode == null)
      {
        return;
      }
      System.Xml.XmlNodeList columnNodes = columnsNode.SelectNodes("COLUMN");
      int index = 0;
      foreach (System.Xml.XmlNode columnNode in columnNodes)
      {
        ColumnReference parameter = new ColumnReference(columnNode, this);
        if (parameter.IsDerived)
        {
          if (this.isRowTyped)
          {
            this.DataType = ((IHasDataType)parameter).a;
          }
          else
          {
            this.resultParameters.Add(parameter);
          }
        }
        else
        {
          this.parameters.Add(parameter);
          parameter.a(index++);
        }
      }
    }

    /// <summary>
    /// Hook for reading the routine's name from the definition. It does nothing here, so a plain
    /// RoutineObject keeps its FUNCTION_ default name; ProcedureObject overrides it.
    /// </summary>
    protected new virtual void GetRawName()
    {
      return;
    }

    /// <summary>
    /// Order matters: the name hook must run before SetDisplayName copies the raw name, and
    /// parameters load last.
    /// </summary>
    public override void LoadDefinition()
    {
      if (this.definitionNode == null)
      {
        return;
      }
      this.SetSpecificName(SqlPatternBuilder.b(SqlPatternBuilder.a(this.definitionNode, "SPECIFICNAME")));
      this.remarks = SqlPatternBuilder.a(this.definitionNode, "REMARKS");
      this.GetRawName();
      this.SetDisplayName(base.GetRawName());
      this.GetDisplayName();
    }

    public override void LoadReference()
    {
      if (this.referenceNode == null)
      {
        return;
      }
      this.SetRawName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "NAME"))));
      this.SetSchema(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "SCHEMA"))));
      this.SetSpecificName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "SPECIFIC_NAME"))));
      // The display name comes from CORRELATION_NAME and otherwise falls back to the raw name.
      this.SetDisplayName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "CORRELATION_NAME"))));
      if (base.GetDisplayName() != null)
      {
        return;
      }
      this.SetDisplayName(base.GetRawName());
    }
  }
}
