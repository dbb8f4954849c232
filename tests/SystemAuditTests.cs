/*
 * Checks the Outlook version audit by registering a folder under the App Paths key for OUTLOOK.EXE
 * and then calling IsOutlookVersionValid. Each case writes a fresh folder holding either no file
 * or an OUTLOOK.EXE whose file version resource is the given string. Every case overwrites the
 * same registry value, so the latest call decides what the audit sees. The cases show the rule:
 * major 12 is valid, major 11 needs a build of at least 5510, and major 10 fails even with a
 * higher build.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.Win32;
using Xunit;

namespace VALNEVIK.Huxley.MsOffice.Integration.Tests
{
    /// <summary>
    /// Mono keeps its registry in files; these tests point it at a folder of their own before the
    /// first registry call, so they stay in one class.
    /// </summary>
    public class SystemAuditTests
    {
        private const string AppPaths = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths";
        /// <summary>
        /// Shared by every test in the class; it holds both the registry files and each registered
        /// folder.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        static SystemAuditTests()
        {
            // A static constructor runs before any member of the class is used, so the variable is
            // set before the tests first touch the registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        }

        /// <summary>
        /// Registers a folder holding an OUTLOOK.EXE of that file version, or none when version is null.
        /// </summary>
        private static bool AuditWithOutlook(string version)
        {
            string folder = Path.Combine(Root, Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            if (version != null)
            {
                // The assembly is only saved, never loaded. The file version attribute together
                // with DefineVersionInfoResource gives the written file a version resource
                // carrying the given string.
                AssemblyBuilder outlook = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("OUTLOOK"), AssemblyBuilderAccess.Save, folder);
                outlook.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyFileVersionAttribute).GetConstructor(new[] { typeof(string) }), new object[] { version }));
                outlook.DefineDynamicModule("OUTLOOK.EXE", "OUTLOOK.EXE");
                outlook.DefineVersionInfoResource();
                outlook.Save("OUTLOOK.EXE");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPaths + @"\OUTLOOK.EXE"))
                key.SetValue("Path", folder + Path.DirectorySeparatorChar);
            return new SystemAudit.SystemAudit().IsOutlookVersionValid();
        }

        [Fact]
        public void Outlook2003ServicePackTwoIsValid()
        {
            Assert.True(AuditWithOutlook("11.0.5510"));
        }

        [Theory]
        [InlineData("12.0.0", true)]
        [InlineData("11.0.5509", false)]
        [InlineData("10.9.9999", false)]
        public void OnlyALaterMajorVersionOrALaterBuildOfVersion11IsValid(string version, bool valid)
        {
            Assert.Equal(valid, AuditWithOutlook(version));
        }

        [Fact]
        public void AMissingOutlookIsNotValid()
        {
            Assert.False(AuditWithOutlook(null));

            // Deleting the key leaves no registered path at all, and that case is also expected to
            // be not valid.
            Registry.LocalMachine.DeleteSubKeyTree(AppPaths + @"\OUTLOOK.EXE");
            Assert.False(new SystemAudit.SystemAudit().IsOutlookVersionValid());
        }
    }
}
