/*
 * Offers a LogHelper whose WriteToFile takes a message and a name and discards both.
 */
using System;
using System.Runtime.CompilerServices;

namespace BaseScript
{
    public class LogHelper
    {

        static public void WriteToFile(String strString, String strPatch)

        {
        }
    }
}
