/*
 * Reports whether the installed Outlook meets a minimum version. It reads the installation path of
 * OUTLOOK.EXE from the machine-wide App Paths registry key and reads the executable's file
 * version. It then compares that version with the major, minor and build constants.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using VALNEVIK.Huxley.MsOffice.Integration;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.MsOffice.Integration.SystemAudit
{
    public class SystemAudit : ISystemAudit
    {
        const int OUTLOOK_2003_MAJOR_VER = 11;
        const int OUTLOOK_2003_MINOR_VER = 0;
        const int OUTLOOK_2003_BUILD_VER = 5510;

        public bool IsOutlookVersionValid()
        {  
            try
            {
                RegistryKey rkey = Registry.LocalMachine;
                // The chained lookups go straight down the key tree; only the final OUTLOOK.EXE
                // key is checked for null below.
                rkey = rkey.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey("Windows"
                                          ).OpenSubKey("CurrentVersion").OpenSubKey("App Paths").OpenSubKey("OUTLOOK.EXE");

                if (rkey != null)
                {
                    // The Path value is joined directly to the file name, so it must end with a
                    // directory separator.
                    System.Version version = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(
                        rkey.GetValue("Path").ToString() + "OUTLOOK.EXE").FileVersion.ToString());

                    // Traced against the constants: 11.0.5510 and 11.0.6000 pass, 11.0.5000 fails
                    // the build test, and any major version of 12 or more passes through the
                    // second branch.
                    if ((version.Major == OUTLOOK_2003_MAJOR_VER) && (version.Minor >= OUTLOOK_2003_MINOR_VER)
                        && (version.Build >= OUTLOOK_2003_BUILD_VER))
                    {
                        return true;
                    }
                    else if (version.Major > OUTLOOK_2003_MAJOR_VER)
                    {
                        return true;
                    }
                }
                
                return false;
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            return false;
        }

    }
}
