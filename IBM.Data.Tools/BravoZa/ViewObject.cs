/*
 * Same as a table, but with Kind View and a VIEW_NAME default name. Initialize repeats
 * TableObject2's setup instead of calling it, so a change to one must be mirrored in the other.
 */
namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Xml;

  [Guid("6BE00110-F79B-4251-B0FC-B31B91918FA0")]
  public class ViewObject : TableObject2
  {
    public ViewObject(System.Xml.XmlNode definition, System.Xml.XmlNode reference) : base(definition, reference)
    {
    }

    protected override void Initialize()
    {
      this.Kind = ObjectKind.View;
      this.SetRawName("VIEW_NAME" + nameCounter++);
      this.SetDisplayName((string)null);
      this.SetSchema((string)null);
      this.Columns = new ArrayList();
      this.columnsByName = new SortedList();
      this.orderedColumns = new ArrayList();
      this.indexedColumns = new ArrayList();
    }
  }
}
