/*
 * Declares an XML schema component with a settable XmlSource string, as IXmlSchema does.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface IXmlSchemaComponent : IColumnsCore
  {
    string XmlSource
    {
      get;
      set;
    }
  }
}
