// Stand-in for the package framework's IVsAggregatableProjectFactoryCorrected
// (Microsoft.VisualStudio.Shell.Flavor): the shell's IVsAggregatableProjectFactory with the
// project objects passed as raw IUnknown pointers.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Shell.Flavor
{
    [ComImport]
    [Guid("44569501-2AD0-4966-9BAC-12B799A1CED6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsAggregatableProjectFactoryCorrected
    {
        [PreserveSig]
        int GetAggregateProjectType([In, MarshalAs(UnmanagedType.LPWStr)] string fileName, [MarshalAs(UnmanagedType.BStr)] out string projectTypeGuid);

        [PreserveSig]
        int PreCreateForOuter([In] IntPtr outerProjectIUnknown, out IntPtr projectIUnknown);
    }
}
