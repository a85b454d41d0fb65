/*
 * Declares an XML schema object holding its source as a settable XmlSource string.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface IXmlSchema : IColumnsCore
  {
    string XmlSource
    {
      get;
      set;
    }
  }
}
