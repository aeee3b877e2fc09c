/*
 * Resolves the current Windows user's account name to its security identifier and returns it in
 * text form. LookupAccountName is called twice: first with no buffers to learn the sizes it needs,
 * then with buffers of those sizes. The filled SID then goes to ConvertSidToStringSid. Each Win32
 * failure is rethrown as a plain Exception carrying the system message.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Principal;

namespace Uteis.Comum
{
    public static class ControlSID
    {
        [DllImport("advapi32.dll",
           CharSet = CharSet.Auto,
           SetLastError = true)]
        public static extern bool LookupAccountName
           ([In] [MarshalAs(UnmanagedType.LPTStr)] string systemName,
            [In] [MarshalAs(UnmanagedType.LPTStr)] string accountName,
            IntPtr sid,
        ref int cbSid,
            StringBuilder referencedDomainName,
        ref int cbReferencedDomainName,
        out int use);

        [DllImport("advapi32.dll",
                   CharSet = CharSet.Auto,
                   SetLastError = true)]
        internal static extern bool ConvertSidToStringSid(
            IntPtr sid,
        [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref string pStringSid);

        public static string GetSid()
        {

            string account = WindowsIdentity.GetCurrent().Name;
            var sid = IntPtr.Zero;
            var cbSid = 0;
            var referencedDomainName = new StringBuilder();
            var cbReferencedDomainName = 0;
            int use;
            var err = 0;
            string sSID = "";

            // With a null SID buffer and both sizes at zero, this call fails and writes the sizes
            // it needs into cbSid and cbReferencedDomainName.
            LookupAccountName(null, account, sid, ref cbSid, referencedDomainName, ref cbReferencedDomainName, out use);
            err = Marshal.GetLastWin32Error();
            // Only the insufficient-buffer error (122) is expected after the sizing call. Any
            // other code aborts here, before any memory is allocated.
            if (err != 122)
            {
                throw new Exception(new Win32Exception(err).Message);
            }
            referencedDomainName = new StringBuilder(cbReferencedDomainName);
            // This buffer is unmanaged memory, so each exit path below frees it before returning
            // or throwing.
            sid = Marshal.AllocHGlobal(cbSid);

            bool bRtnBool = LookupAccountName(null, account, sid, ref cbSid, referencedDomainName, ref cbReferencedDomainName, out use);

            if (!bRtnBool)
            {
                err = Marshal.GetLastWin32Error();
                Marshal.FreeHGlobal(sid);
                throw new Exception(new Win32Exception(err).Message);
            }
            bRtnBool = ConvertSidToStringSid(sid, ref sSID);

            if (!bRtnBool)
            {
                err = Marshal.GetLastWin32Error();
                Marshal.FreeHGlobal(sid);
                throw new Exception(new Win32Exception(err).Message);
            }
            Marshal.FreeHGlobal(sid);
            return sSID;
        }
    }
}
