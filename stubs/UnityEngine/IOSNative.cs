// Stands in for the iOS static linking of "__Internal": DllImport("__Internal") in a script
// assembly resolves to the native iOS purchase plugin stand-in libiosiap.so (stubs/native/iosiap.c)
// built beside this assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    internal static class IOSNative
    {
        static readonly HashSet<Assembly> s_registered = new HashSet<Assembly>();

        internal static void RegisterFor(Assembly asm)
        {
            lock (s_registered)
            {
                if (!s_registered.Add(asm)) return;
                NativeLibrary.SetDllImportResolver(asm, Resolve);
            }
        }

        static IntPtr Resolve(string name, Assembly asm, DllImportSearchPath? path)
        {
            if (name != "__Internal") return IntPtr.Zero;
            string dir = Path.GetDirectoryName(typeof(IOSNative).Assembly.Location);
            return NativeLibrary.Load(Path.Combine(dir, "libiosiap.so"));
        }
    }
}
