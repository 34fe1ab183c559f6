// Example host: does the game's part, nothing more. Run it from a folder that holds Scripts/:
//   mono example.exe <vehicle display name> <heli|car> <step>...
// a step is a Keys name (the key is pressed and released) or a number of milliseconds the game runs.
using System;
using System.Windows.Forms;
using GTA;

namespace Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            Vehicle vehicle = Host.Place(args[0], args[1] == "heli");
            Host.Start(typeof(BaseScript.BaseScript).Assembly);
            Show("start", vehicle);
            for (int i = 2; i < args.Length; i++)
            {
                int milliseconds;
                if (int.TryParse(args[i], out milliseconds)) Host.Run(milliseconds);
                else Host.Press((Keys)Enum.Parse(typeof(Keys), args[i], true));
                Show(args[i], vehicle);
            }
            Host.Abort();
        }

        static void Show(string step, Vehicle vehicle)
        {
            Console.WriteLine("== " + step);
            Host.Drawn.ForEach(Console.WriteLine);
            Console.WriteLine("vehicle " + vehicle.DisplayName + ": engine " + (vehicle.IsEngineRunning ? "on" : "off")
                + ", blades " + vehicle.HeliBladesSpeed.ToString("0.00") + ", invincible " + vehicle.IsInvincible);
        }
    }
}
