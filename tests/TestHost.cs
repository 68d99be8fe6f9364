using System;
using System.Reflection;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace TrafficSoftware.Tests
{
    static class TestHost
    {
        /// <summary>
        /// The program reads its files at AppDomain.BaseDirectory + "data/...", which .NET gives with
        /// a closing separator; the test runner's domain under Mono has none, so it is added once
        /// before any test runs.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseBaseFolderWithSeparator()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            if (domain.BaseDirectory.EndsWith("/") || domain.BaseDirectory.EndsWith("\\"))
                return;
            PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance);
            ((AppDomainSetup)setup.GetValue(domain)).ApplicationBase = domain.BaseDirectory + "/";
        }
    }
}
