/*
 * Contract whose implementers report whether a data provider is installed.
 */
namespace IBM.VSAI.Install
{
    using System.Runtime.InteropServices;

    [Guid("A9D2BC92-AB3A-43e0-AD97-D4EFC044C521")]
    public interface DetectProviderClass
    {
        bool isProviderInstalled();
    }
}
