/*
 * Writes exceptions to trace output with an add-on prefix, can rethrow after logging, and spots
 * file-not-found Win32 errors by their native error code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace ObroTec.Code
{
    public static class ExceptionHelper
    {
        public static void Handle(Exception ex)
        {
            Trace.WriteLine(string.Format("Evernote SimpleTap Addon: An error occured: {0}", ex));
        }

        public static void HandleAndThrow(Exception ex)
        {
            // Logs first, so the trace keeps a record even if the caller swallows the rethrown
            // exception.
            Handle(ex);
            throw ex;
        }

        public static bool IsFileNotFoundException(Win32Exception ex)
        {
            // 2 = ERROR_FILE_NOT_FOUND
            return ex.NativeErrorCode == 2;
        }
    
    }
}
