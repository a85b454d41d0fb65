/*
 * Base for all catalog objects. A constructor hands the XML nodes to Setup, which resets names and
 * flags, lets the subclass's Initialize set its kind, default name and collections, and then fills
 * the object from the definition node if there is one, otherwise from the reference node. Create
 * chooses which subclass to build for a kind. Every name setter passes its value through
 * SqlPatternBuilder.c. The static nameCounter is shared by all subclasses, so generated default
 * names get distinct suffixes. A leading @ or : raises the deferred flag, which then freezes the
 * raw name.
 */
namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Runtime.InteropServices;
  using System.Xml;
  using IBM.Data.Tools.db2vcmui.nongui;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;
  using IBM.Data.Tools.Utilities.Common;

  [Guid("C2CFCA8D-F94E-4c7f-8FA8-479E29AEA559")]
  public class DbObject
  {
    public const string ParamSuffix = "_Param";
    public const string ColumnNamePrefix = "COLUMN_NAME";
    public const string TableNamePrefix = "TABLE_NAME";
    public const string ViewNamePrefix = "VIEW_NAME";
    public const string DefaultNamePrefix = "SomeUniqueName";
    private string rawName;
    private string schema;
    private string displayName;
    private string specificName;
    public ObjectKind Kind;
    public DataType2 DataType;
    public XmlNode definitionNode;
    public XmlNode referenceNode;
    public string Description;
    public bool IsEnabled;
    /// <summary>
    /// Shared by every subclass and advanced each time a default name is generated, so TABLE_NAME,
    /// VIEW_NAME, COLUMN_NAME and FUNCTION_ names each get a fresh suffix.
    /// </summary>
    protected static int nameCounter;
    /// <summary>
    /// Set when the raw name arrived with a leading @ or :; while it is set, SetRawName ignores new
    /// names.
    /// </summary>
    protected bool isDeferred;

    /// <summary>
    /// Builds the subclass mapped to the kind, passing it both nodes. Any kind without a branch,
    /// such as View or Schema, yields a plain DbObject.
    /// </summary>
    public static DbObject Create(ObjectKind kind, XmlNode definition, XmlNode reference)
    {
      if (kind.Equals(ObjectKind.Table))
      {
        return new TableObject2(definition, reference);
      }
      if (kind.Equals(ObjectKind.Column))
      {
        return new ColumnObject(definition, reference);
      }
      if (kind.Equals(ObjectKind.Package))
      {
        return new SizedTypedNode(definition, reference);
      }
      if (kind.Equals(ObjectKind.Index))
      {
        return new ParameterNode(definition, reference);
      }
      if (kind.Equals(ObjectKind.Trigger))
      {
        return new Function(definition, reference);
      }
      if (kind.Equals(ObjectKind.Function))
      {
        return new RoutineObject(definition, reference);
      }
      if (kind.Equals(ObjectKind.Alias))
      {
        return new TypedNode(definition, reference);
      }
      if (kind.Equals(ObjectKind.Procedure))
      {
        return new ProcedureObject(definition, reference);
      }
      return new DbObject(definition, reference);
    }

    /// <summary>
    /// Compares SQL identifiers. If only one side is double-quoted, its quotes are dropped and the
    /// two are compared case-sensitively. Two quoted names must match exactly, quotes included. Two
    /// unquoted names match ignoring case. A blank or null on either side is never a match.
    /// Example: "Abc" against ABC is false, while Abc against ABC is true.
    /// </summary>
    public static bool NamesMatch(string first, string second)
    {
      if (first == null || first.Trim().Length == 0)
      {
        return false;
      }
      if (second == null || second.Trim().Length == 0)
      {
        return false;
      }
      first = first.Trim();
      second = second.Trim();
      if (first.StartsWith("\""))
      {
        if (!second.StartsWith("\""))
        {
          first = first.Substring(1, first.Length - 2);
        }
        return first.Equals(second);
      }
      else
      {
        if (second.StartsWith("\""))
        {
          second = second.Substring(1, second.Length - 2);
          return second.Equals(first);
        }
      }
      return first.ToUpper().Equals(second.ToUpper());
    }

    /// <summary>
    /// Used by subclass constructors that load from a DataRow. Setup runs here with no nodes, so
    /// the subclass's Initialize and LoadReference run before the subclass constructor body.
    /// </summary>
    public DbObject()
    {
      this.SetRawName("SomeUniqueName" + nameCounter++);
      this.Setup((System.Xml.XmlNode)null, (System.Xml.XmlNode)null);
    }

    public virtual string GetLabel()
    {
      return this.GetFullName();
    }

    public DbObject(System.Xml.XmlNode definition, System.Xml.XmlNode reference)
    {
      this.Setup(definition, reference);
    }

    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// Returns null unless a subclass overrides it, as RoutineObject does.
    /// </summary>
    public virtual DbObject Copy()
    {
      return null;
    }

    /// <summary>
    /// Order matters here. Fields are reset first, then the virtual Initialize sets the subclass
    /// defaults, and only then does LoadDefinition or LoadReference read the nodes, so loaded
    /// values override the defaults. This runs inside the base constructor, before any subclass
    /// constructor body.
    /// </summary>
    private void Setup(System.Xml.XmlNode definition, System.Xml.XmlNode reference)
    {
      this.SetDeferred(false);
      this.IsEnabled = false;
      this.definitionNode = definition;
      this.referenceNode = reference;
      this.SetRawName((string)null);
      this.SetDisplayName((string)null);
      this.SetSpecificName((string)null);
      this.Kind = ObjectKind.None;
      this.Initialize();
      // When both nodes are given, the definition wins; the reference node is stored but not
      // loaded.
      if (this.definitionNode != null)
      {
        this.DataType = new DataType2();
        this.ParseDataType(this.definitionNode);
        this.LoadDefinition();
      }
      else
      {
        this.DataType = DataType2.a(DataType2.q);
        this.DataType.d(256);
        this.LoadReference();
      }
    }

    public void LoadMessage(string key, string[] arguments)
    {
      this.Description = ResourceStrings.loadString(key, arguments);
    }

    public string GetRawName()
    {
      return this.rawName;
    }

    /// <summary>
    /// Once deferred, the name stays frozen until SetDeferred(false). A leading @ or : is stripped
    /// and sets the flag: ":P1" becomes P1, and later calls are ignored.
    /// </summary>
    public void SetRawName(string name)
    {
      if (this.IsDeferred())
      {
        return;
      }
      this.rawName = SqlPatternBuilder.c(name);
      if (this.rawName != null)
      {
        if (this.rawName.StartsWith("@") || this.rawName.StartsWith(":"))
        {
          this.SetDeferred(true);
          this.rawName = this.rawName.Substring(1);
        }
      }
    }

    public virtual bool IsDeferred()
    {
      return this.isDeferred;
    }

    public virtual void SetDeferred(bool deferred)
    {
      this.isDeferred = deferred;
    }

    public string GetDisplayName()
    {
      return this.displayName;
    }

    public void SetDisplayName(string name)
    {
      // A null name falls back to the raw name as it is at this moment; later changes to the raw
      // name are not reflected.
      if (name == null)
      {
        this.displayName = this.GetRawName();
        return;
      }
      this.displayName = SqlPatternBuilder.c(name);
    }

    public string GetSpecificName()
    {
      return this.specificName;
    }

    public void SetSpecificName(string name)
    {
      this.specificName = SqlPatternBuilder.c(name);
    }

    public virtual void SetDataType(string typeName)
    {
      this.DataType = DataType2.a(typeName);
    }

    public virtual void ParseDataType(System.Xml.XmlNode node)
    {
      this.DataType = this.DataType.a(node);
    }

    public virtual string GetFullName()
    {
      return this.GetRawName();
    }

    public string GetSchema()
    {
      return this.schema;
    }

    public void SetSchema(string schemaName)
    {
      this.schema = SqlPatternBuilder.c(schemaName);
    }

    public virtual void LoadDefinition()
    {
    }

    public virtual void LoadReference()
    {
    }

    /// <summary>
    /// Subclasses override this; TableObject2 and ColumnObject also restore the display name from
    /// the raw name.
    /// </summary>
    public virtual void Reset()
    {
      this.Description = null;
    }

    public enum ObjectKind
    {
      Table,
      Column,
      Function,
      Sequence,
      Index,
      Alias,
      Package,
      None,
      Procedure,
      Trigger,
      Tablespace,
      View,
      Synonym,
      Schema
    }
  }
}
