/*
 * Appends timestamped entries to a log file named after the running assembly's file version.
 * LogWrite builds the path, creates the file if needed, opens it for appending and passes the
 * writer to AppendLog. Errors while writing are shown as an on-screen subtitle instead of being
 * thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BaseScript
{
    public class LogWriter
    {
        /// <summary>
        /// Computed once; a null file version gives the name log_.txt.
        /// </summary>
        private static readonly string assemblyLocation = Assembly.GetExecutingAssembly().Location;
        private static readonly string fileVersion = FileVersionInfo.GetVersionInfo(assemblyLocation).FileVersion;

        private static string m_logPath = string.Empty;

        public static void LogWrite(string logMessage)
        {
            // The path is relative, so the file lands under the process's working directory.
            m_logPath = ".\\Scripts\\RSH";

            if (!File.Exists(m_logPath + "\\log_" + fileVersion + ".txt"))
            {
                File.Create(m_logPath + "\\log_" + fileVersion + ".txt").Close();
            }

            try
            {
                using (StreamWriter w = File.AppendText(m_logPath + "\\log_" + fileVersion + ".txt"))
                {
                    LogWriter.AppendLog(logMessage, w);
                }
            }
            catch (Exception ex)
            {
                GTA.UI.Screen.ShowSubtitle("~r~ERROR ~w~ecriture log file" + "   ~r~erreur: \n" + ex.ToString(), 2500);
            }
        }

        private static void AppendLog(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // For message x, an entry is a blank line, "Log Entry : <time> <date>", "  :", "
                // :x" and a dashed line.
                txtWriter.Write("\r\nLog Entry : ");
                txtWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                txtWriter.WriteLine("  :");
                txtWriter.WriteLine("  :{0}", logMessage);
                txtWriter.WriteLine("-------------------------------");
            }
            catch (Exception ex)
            {
                GTA.UI.Screen.ShowSubtitle("~r~ERROR ~w~ecriture log file" + "   ~r~erreur: \n" + ex.ToString(), 2500);
            }
        }
    }
}
