/*
 * Appends timestamped lines to a per-day log file under Scripts/RSH, relative to the working
 * directory, with a name that starts with the assembly's file version. Write failures are shown on
 * screen instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BaseScript
{
    public class LogHelper
    {
        private static readonly string assemblyLocation = Assembly.GetExecutingAssembly().Location;
        private static readonly string fileVersion = FileVersionInfo.GetVersionInfo(assemblyLocation).FileVersion;

        public static void WriteToFile(string errorMessage, string className)
        {
            string fileName = string.Format("{0:dd-MM-yyyy}.log", DateTime.Now);
            fileName = fileName.Replace("/", "-");
            // A file version a.b.c.d gives a name of a_b_c_d_ followed by the day as dd-MM-yyyy
            // and .log, so each day and each build gets its own file.
            fileName = fileVersion.Replace(".","_") + "_" + fileName;

            string folderPath = Path.GetFullPath("./Scripts/RSH/");
            string filePath = string.Format("{0}{1}", folderPath,fileName);

            try
            {
                if (!File.Exists(filePath))
                {
                    File.Create(filePath).Close();
                }

                // The second argument appends, so earlier entries from the same day are kept.
                using (StreamWriter sw = new StreamWriter(filePath, true))
                {
                    sw.WriteLine(string.Format("[{0} ON {1}] : {2}", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff"), className, errorMessage));
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an absent RSH folder, ends here, so logging never aborts
                // the caller; the message stays on screen for 2500 ms.
                GTA.UI.Screen.ShowSubtitle("~r~ERROR ~w~ecriture log file" + "   ~r~erreur: \n" + ex.ToString(), 2500);
            }
        }
    }
}
