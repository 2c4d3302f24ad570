/*
 * Builds a short platform tag from Environment.OSVersion: "w" plus the major version on Windows
 * platforms, "l" on Unix, and empty otherwise. GetAppAndOsVersion prefixes that tag with a fixed
 * application tag.
 */
using System;

namespace Norrivio.Xsb.UtilsImport.Utils
{
	public class OsVersion
	{
		public static string GetOsVersion()
		{
			var env = Environment.OSVersion;
			switch (env.Platform)
			{
				case PlatformID.Win32S:
				case PlatformID.Win32Windows:
				case PlatformID.Win32NT:
				case PlatformID.WinCE:
				{
					return "w" + env.Version?.Major;
				}
				case PlatformID.Unix:
				{
					return "l";
				}
			}

			return "";
		}

		public static string GetAppAndOsVersion()
		{
			return "v303os" + GetOsVersion();
		}

		public static string GetPrinterAppOsVersion(string printerString)
		{
			return GetAppAndOsVersion();
		}
	}
}
