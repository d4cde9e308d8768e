using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace VellaVo.Tests.Support
{
	static class FreshInstall
	{
		// Android's preferences start empty, in a data folder of the tests' own: the user's stay untouched.
		[ModuleInitializer]
		internal static void Init()
		{
			// A module initializer runs before any test code reads preferences. Each run gets a
			// new temporary folder.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("vellavo-tests-").FullName);
		}
	}
}
