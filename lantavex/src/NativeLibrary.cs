/*
 * Declares the entry points of the native tunnel.dll as static extern methods, so managed code
 * reaches the library only through this class. Every pointer argument and result is a bare IntPtr,
 * so the marshaller converts no strings, callbacks or structures. The caller owns the allocation
 * and lifetime of whatever each address refers to. No declaration sets a calling convention or
 * character set, and none records the native last-error value.
 */
using System;
using System.Runtime.InteropServices;

namespace lantavex
{
    public static class NativeLibrary
    {
        /// <summary>
        /// ExactSpelling = false lets the runtime also look for an ANSI-suffixed variant of the
        /// export name when the plain name is absent. PreserveSig = true hands back the native int
        /// or pointer unchanged instead of turning it into an exception. The same settings repeat
        /// on every declaration below.
        /// </summary>
        [DllImport("tunnel.dll", EntryPoint = "verbose_base", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern int verbose_base(IntPtr msg);

        /// <summary>
        /// Parameters such as onMessage are plain addresses. A function pointer obtained from a
        /// managed delegate stays valid only while that delegate remains referenced, and the same
        /// holds for the two parameters of siin_start_service.
        /// </summary>
        [DllImport("tunnel.dll", EntryPoint = "tunnel_server_new", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern IntPtr tunnel_server_new(IntPtr admins, IntPtr onMessage);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_server_open", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern int tunnel_server_open(IntPtr server, int port);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_server_accept", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern IntPtr tunnel_server_accept(IntPtr server, IntPtr user_data);

        /// <summary>
        /// peer is passed by reference so the native side can write a second result into the
        /// caller's variable alongside the returned pointer.
        /// </summary>
        [DllImport("tunnel.dll", EntryPoint = "tunnel_server_next_message", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern IntPtr tunnel_server_next_message(IntPtr server, ref IntPtr peer);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_server_close", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern void tunnel_server_close(IntPtr server);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_server_free", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern void tunnel_server_free(IntPtr server);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_peer_get_ip", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern IntPtr tunnel_peer_get_ip(IntPtr peer);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_message_count", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern int tunnel_message_count(IntPtr msg);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_message_index", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern IntPtr tunnel_message_index(IntPtr msg, int index);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_message_free", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern void tunnel_message_free(IntPtr msg);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_message_add", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern IntPtr tunnel_message_add(IntPtr tunnel_message, IntPtr str_msg);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_peer_sendMessage", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern int tunnel_peer_sendMessage(IntPtr peer, IntPtr msg);

        [DllImport("tunnel.dll", EntryPoint = "tunnel_peer_close", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern void tunnel_peer_close(IntPtr peer);

        [DllImport("tunnel.dll", EntryPoint = "siin_start_service", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
        public static extern void siin_start_service(IntPtr onStart, IntPtr onStop);

    }
}
