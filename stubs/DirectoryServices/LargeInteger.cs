// Stand-in for ADSI's handling of LargeInteger values: ADSI reads and writes them as its LargeInteger COM
// class (IADsLargeInteger). On Linux that class comes from stubs/LargeInteger (libole32.so, copied next to
// this assembly), which is loaded here under its soname "ole32.dll" so that Mono's CoCreateInstance finds it.
using System.IO;
using System.Runtime.InteropServices;

namespace System.DirectoryServices
{
	[ComImport, Guid("9068270b-0939-11d1-8be1-00c04fd8d503"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	interface IADsLargeInteger
	{
		int HighPart { get; set; }
		int LowPart { get; set; }
	}

	static class LargeInteger
	{
		static readonly Type comClass;

		[DllImport("libdl.so.2")]
		static extern IntPtr dlopen(string file, int mode);

		static LargeInteger()
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				dlopen(Path.Combine(Path.GetDirectoryName(typeof(LargeInteger).Assembly.Location), "libole32.so"), 0x102);
			comClass = Type.GetTypeFromCLSID(new Guid("927971f5-0939-11d1-8be1-00c04fd8d503"));
		}

		internal static void Load() { }

		internal static object Create(long value)
		{
			var result = (IADsLargeInteger)Activator.CreateInstance(comClass);
			result.HighPart = (int)(value >> 32);
			result.LowPart = (int)(value & 0xffffffff);
			return result;
		}

		internal static long Value(object value)
		{
			var largeInteger = (IADsLargeInteger)value;
			return (uint)largeInteger.LowPart + ((long)largeInteger.HighPart << 32);
		}
	}
}
