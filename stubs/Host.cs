// Stand-in for the game running ScriptHookVDotNet v3, the part a host drives: it places the vehicle
// beside the player, loads the scripts, turns key presses into the game's controls and key events,
// runs the frames that raise Tick, and keeps what the current frame shows. Not ScriptHookVDotNet's API.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GTA
{
    public static class Host
    {
        private static readonly Stopwatch m_clock = Stopwatch.StartNew();
        private static readonly List<Script> m_scripts = new List<Script>();
        private static Vehicle m_vehicle;
        private static readonly Dictionary<Keys, Control> m_controls = new Dictionary<Keys, Control>
        {
            { Keys.F, Control.Enter }, { Keys.Z, Control.VehicleAccelerate }, { Keys.S, Control.VehicleBrake },
            { Keys.Up, Control.FrontendUp }, { Keys.Down, Control.FrontendDown },
            { Keys.Return, Control.FrontendAccept }, { Keys.Back, Control.FrontendCancel },
        };
        internal static readonly HashSet<Control> Pressed = new HashSet<Control>();
        internal static readonly HashSet<Control> Released = new HashSet<Control>();
        internal static readonly HashSet<Control> Disabled = new HashSet<Control>();

        // what the current frame shows
        public static readonly List<string> Drawn = new List<string>();

        public static Vehicle Place(string displayName, bool helicopter)
        {
            Game.Player = new Player();
            Pressed.Clear();
            Released.Clear();
            m_vehicle = new Vehicle { DisplayName = displayName, Model = new Model(displayName, helicopter) };
            return m_vehicle;
        }

        // as ScriptHookVDotNet does: every script class of the assembly is created
        public static List<Script> Start(Assembly assembly)
        {
            List<Script> started = assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Script)) && !t.IsAbstract)
                .Select(t => (Script)Activator.CreateInstance(t)).ToList();
            m_scripts.AddRange(started);
            return started;
        }

        // key down, a frame while it is held, key up, the frame after its release; Enter gets in or out
        public static void Press(Keys key)
        {
            Ped ped = Game.Player.Character;
            Control control;
            bool isControl = m_controls.TryGetValue(key, out control);
            if (isControl) Pressed.Add(control);
            bool enter = isControl && control == Control.Enter;
            bool leaving = enter && ped.IsInVehicle();
            if (enter && !leaving) ped.m_entering = m_vehicle;
            RaiseKey(true, key);
            Run(0);
            if (isControl) { Pressed.Remove(control); Released.Add(control); }
            if (leaving)
            {
                ped.CurrentVehicle.Driver = null;
                ped.CurrentVehicle = null;
            }
            if (ped.m_entering != null)
            {
                ped.CurrentVehicle = ped.m_entering;
                ped.CurrentVehicle.Driver = ped;
                ped.m_entering = null;
                if (ped.CurrentVehicle.m_autostart) ped.CurrentVehicle.IsEngineRunning = true;
            }
            RaiseKey(false, key);
            Run(0);
        }

        public static void Run(int milliseconds)
        {
            long end = m_clock.ElapsedMilliseconds + milliseconds;
            do
            {
                Thread.Sleep(16);
                Frame();
            } while (m_clock.ElapsedMilliseconds < end);
        }

        public static void Frame()
        {
            int now = (int)m_clock.ElapsedMilliseconds;
            if (now > Game.GameTime) Game.FPS = 1000f / (now - Game.GameTime);
            Game.GameTime = now;
            Drawn.Clear();
            Disabled.Clear();
            foreach (Script script in m_scripts.Where(s => s.m_running)) script.RaiseTick();
            Released.Clear();
        }

        public static void Abort()
        {
            foreach (Script script in m_scripts) script.Abort();
        }

        private static void RaiseKey(bool down, Keys key)
        {
            foreach (Script script in m_scripts.Where(s => s.m_running)) script.RaiseKey(down, new KeyEventArgs(key));
        }
    }
}
