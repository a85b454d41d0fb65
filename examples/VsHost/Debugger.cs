// VsHost: Visual Studio's debugger as the add-in asks it: a launch (IVsDebugger.LaunchDebugTargets)
// reads the targets' VsDebugTargetInfo blocks and tells what it is asked to launch, and the
// protocols the debugger debugs (SVsDebuggableProtocol), which the debugger package registers its
// own with.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VsHost
{
    static class Debugger
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        /// <summary>
        /// As Visual Studio does: each target's block is read as a VsDebugTargetInfo (its size first)
        /// and its debug engine, the class id the target names, is created to launch it. The native
        /// debug engine is not here, so each launch is told and then fails as Visual Studio's does
        /// for an engine that is not registered.
        /// </summary>
        public static int LaunchDebugTargets(uint count, IntPtr targets)
        {
            int size = Marshal.SizeOf(typeof(VsDebugTargetInfo));
            for (uint i = 0; i < count; i++)
            {
                IntPtr block = new IntPtr(targets.ToInt64() + i * size);
                if (Marshal.ReadInt32(block) != size)
                {
                    Console.WriteLine("debugger: target {0}'s block has size {1}, not a VsDebugTargetInfo's {2}", i, Marshal.ReadInt32(block), size);
                    return VSConstants.E_INVALIDARG;
                }
                // Field by field (Mono's marshaller reads no BSTR field of a structure).
                Guid engine = (Guid)Marshal.PtrToStructure(Field(block, "clsidCustom"), typeof(Guid));
                Console.WriteLine("debugger: launch {0} (launch operation {1}, flags 0x{2:X}) with debug engine {3:B}:\n{4}",
                    Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(Field(block, "bstrArg"))), (DEBUG_LAUNCH_OPERATION)Marshal.ReadInt32(Field(block, "dlo")),
                    Marshal.ReadInt32(Field(block, "grfLaunch")), engine, Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(Field(block, "bstrExe"))));
                Console.WriteLine("debugger: debug engine {0:B} is not registered", engine);
            }
            return REGDB_E_CLASSNOTREG;
        }

        private static IntPtr Field(IntPtr block, string name)
        {
            return new IntPtr(block.ToInt64() + Marshal.OffsetOf(typeof(VsDebugTargetInfo), name).ToInt64());
        }

        /// <summary>The protocols debugged (a prefix with its colon, e.g. "db2sql:").</summary>
        public static IVsDebuggableProtocol Protocols()
        {
            List<string> protocols = new List<string>();
            return StandIn.Of<IVsDebuggableProtocol>(
                ("IsProtocolDebuggable", a => protocols.Contains((string)a[0]) ? VSConstants.S_OK : VSConstants.S_FALSE),
                ("AddDebuggableProtocol", a => { protocols.Add((string)a[0]); Console.WriteLine("debugger: protocol " + a[0]); return VSConstants.S_OK; }),
                ("RemoveDebuggableProtocol", a => protocols.Remove((string)a[0]) ? VSConstants.S_OK : VSConstants.E_INVALIDARG));
        }
    }
}
