using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using BelreNia;

/// <summary>
/// Hands one NativePortInfo, laid out as the port manager sends it (828 bytes, UTF-16), to the
/// program's own PortDiscovery.OnPortFound and returns what it passes on: name, text and code,
/// or null when it drops the port.
/// </summary>
static class PortDiscoveryRule
{
    public static object[] Found(uint status, string name, string model, uint errorCode = 0)
    {
        Type discovery = typeof(MainForm).Assembly.GetType("PortInterop.PortDiscovery");
        FieldInfo handler = discovery.GetField("foundHandler", BindingFlags.NonPublic | BindingFlags.Static);
        object[] found = null;
        Action<Sps.Net.Port.Win32Sdk.PortInfo> collect = p => found = new object[] { p.Name, p.Description, p.Type };
        handler.SetValue(null, collect);
        byte[] info = new byte[828];
        BitConverter.GetBytes(828u).CopyTo(info, 0);
        BitConverter.GetBytes(status).CopyTo(info, 4);
        Encoding.Unicode.GetBytes(model).CopyTo(info, 8);
        Encoding.Unicode.GetBytes(model).CopyTo(info, 528);
        Encoding.Unicode.GetBytes(name).CopyTo(info, 592);
        Encoding.Unicode.GetBytes(name).CopyTo(info, 720);
        BitConverter.GetBytes(errorCode).CopyTo(info, 792);
        GCHandle pinned = GCHandle.Alloc(info, GCHandleType.Pinned);
        try
        {
            discovery.GetMethod("OnPortFound").Invoke(null, new object[] { pinned.AddrOfPinnedObject() });
        }
        finally
        {
            pinned.Free();
            handler.SetValue(null, null);
        }
        return found;
    }
}
