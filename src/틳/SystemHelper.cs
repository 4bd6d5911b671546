using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace 틳
{
	public class SystemHelper
	{

		[DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
		static extern bool ConvertSidToStringSid(
			[MarshalAs(UnmanagedType.LPArray)] byte[] pSID,
			out IntPtr ptrSid);

		public static SecureString GetSecureString(String myString)
		{
            return new NetworkCredential(default, myString).SecurePassword;
        }

        public static string GetSidString(byte[] sid)
		{
			if(!ConvertSidToStringSid(sid, out IntPtr ptrSid))
				throw new Win32Exception();
			try
			{
				return Marshal.PtrToStringAuto(ptrSid);
			}
			finally
			{
				Marshal.FreeHGlobal(ptrSid);
			}
		}

		public static void CheckTLS()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework\v4.0.30319", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
                if(key != null)
                {
                    var tlsValueOld4 = key.GetValue("SchUseStrongCrypto");
                    if(tlsValueOld4 != null && tlsValueOld4.ToString() != "1")
                    {
                        key.SetValue("SchUseStrongCrypto", 1);
                        ErrorReporter.LogMessage("Changed .NETFramework 4.0.30319 to TLS 1.2 (old value was "+ (tlsValueOld4 != null ? tlsValueOld4.ToString() : null) +")..");
                    }
                }
            }
            catch { }
        }
    }
}
