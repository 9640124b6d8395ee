// Points the engine stand-in's saves and data path (SNIPER_DATA) at a fresh temp folder before any test touches the engine.
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class TestData
{
    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("SNIPER_DATA", Directory.CreateTempSubdirectory("snipercity").FullName);
    }
}
