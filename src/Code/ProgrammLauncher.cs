/*
 * Starts an external program in one of four modes, passing the mode's command-line switch, or
 * opens a web page when the program is not registered or cannot be found. Launch checks the App
 * Paths registry entries before starting the process by its bare name. Its errors are logged
 * through ExceptionHelper and become a false result, so callers only ever see a boolean.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Win32;

namespace ObroTec.Code
{
    public static class ProgrammLauncher
    {
        public const string ExecFile = "Evernote";

        public const string NewNoteCmdArg = "/NewNote";
        public const string NewInkNoteCmdArg = "/NewInkNote";
        public const string NewWebCamNoteCmdArg = "/NewWebCamNote";
        /// <summary>
        /// A null switch leaves the arguments empty, so the program starts without a switch.
        /// </summary>
        public const string OpenMainScreenCmdArg = null;

        public const string ProgrammSiteUrl = "http://go.notes.example/launcher";

        public const string ProgrammRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Evernote.exe";
        public const string ProgrammRegistryKeyWow64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\Evernote.exe";
        
        public static bool Launch(LaunchMode mode)
        {
            try
            {
                // A missing registration counts as success: the site is opened instead and true is
                // returned.
                if (!IsProgrammInstalled())
                {
                    OpenProgrammSite();
                    return true;
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = ExecFile;
                startInfo.Arguments = GetCommandLineArgs(mode);
                Process.Start(startInfo);

                return true;
            }
            catch (Win32Exception ex)
            {
                // The registry entry can exist while the executable is gone; that case gets the
                // same site fallback, while any other Win32 error is logged and reported as
                // failure.
                if (ExceptionHelper.IsFileNotFoundException(ex))
                {
                    try
                    {
                        OpenProgrammSite();
                        return true;
                    }
                    catch (Exception siteEx)
                    {
                        ExceptionHelper.Handle(siteEx);
                        return false;
                    }
                }

                ExceptionHelper.Handle(ex);
                return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
                return false;
            }
        }

        private static bool IsProgrammInstalled()
        {
            RegistryKey appKey = Registry.LocalMachine.OpenSubKey(ProgrammRegistryKey);
            if (appKey == null) // seems to be x64
            {
                appKey = Registry.LocalMachine.OpenSubKey(ProgrammRegistryKeyWow64);
            }

            // A using block accepts a null key, so disposal only happens when one of the two
            // lookups opened a key.
            using (appKey)
            {
                return appKey != null;
            }
        }

        private static void OpenProgrammSite()
        {
            try
            {
                Process.Start(ProgrammSiteUrl);
            }
            catch (Win32Exception)
            {
                // Reached when starting the URL directly fails with a Win32 error; the browser is
                // then started with the URL as its argument.
                Process.Start("IExplore.exe", ProgrammSiteUrl);
            }
        }

        private static string GetCommandLineArgs(LaunchMode mode)
        {
            switch (mode)
            {
                case LaunchMode.OpenMainScreen: 
                    return OpenMainScreenCmdArg;
                case LaunchMode.NewTextNote:
                    return NewNoteCmdArg;
                case LaunchMode.NewInkNote:
                    return NewInkNoteCmdArg;
                case LaunchMode.NewWebCamNote:
                    return NewWebCamNoteCmdArg;
                default:
                    // Thrown inside Launch's try block, so an unmapped mode ends as a logged false
                    // rather than an escaping exception.
                    throw new ArgumentException("Unexpected Launch Mode: " + mode, "mode");
            }
        }
    }
}
