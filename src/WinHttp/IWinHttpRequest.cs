/*
 * Declares a COM automation request object for .NET code, bound to the COM type by its GUID rather
 * than by its .NET name. Each DispId fixes which dispatch member a call reaches. A caller opens a
 * request with a method and URL, may set headers and timeouts, sends an optional body, can wait
 * for the response, and then reads the status code and the body as text or as a raw variant.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WinHttp
{
    [ComImport]
    [TypeIdentifier]
    [Guid("016FE2EC-B2C8-45F8-B23B-39E53A75396B")]
    public interface IWinHttpRequest
    {
        /// <summary>
        /// Async and the other optional object parameters are marshalled as VARIANTs, so leaving
        /// them out sends a missing-value VARIANT instead of a typed argument.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Open([MarshalAs(UnmanagedType.BStr), In] string Method, [MarshalAs(UnmanagedType.BStr), In] string Url, [Optional, MarshalAs(UnmanagedType.Struct), In] object Async);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetRequestHeader([In, MarshalAs(UnmanagedType.BStr)] string Header, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Send([Optional, MarshalAs(UnmanagedType.Struct), In] object Body);
        [DispId(7)]
        int Status { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)] get; }
        [DispId(9)]
        string ResponseText { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(10)]
        object ResponseBody { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool WaitForResponse([Optional, MarshalAs(UnmanagedType.Struct), In] object Timeout);
        /// <summary>
        /// The four timeouts are plain ints passed in this order: name resolution, connect, send,
        /// receive.
        /// </summary>
        [DispId(0x10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetTimeouts([In] int ResolveTimeout, [In] int ConnectTimeout, [In] int SendTimeout, [In] int ReceiveTimeout);
    }
}
