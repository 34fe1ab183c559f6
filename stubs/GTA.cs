// Stand-in for GTA V with ScriptHookVDotNet v3 (namespaces GTA, GTA.Native, GTA.Math, GTA.UI):
// only the members the script calls. The game's world is one player ped and the one vehicle that
// Host places beside it; the renderer writes what is drawn into Host.Drawn, the current frame.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GTA.Math;

namespace GTA
{
    public abstract class Script
    {
        internal bool m_running = true;

        public event EventHandler Tick;
        public event EventHandler Aborted;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        /// <summary>
        /// Stored but never read, unlike ScriptHookVDotNet, where it sets the wait between Tick
        /// events.
        /// </summary>
        public int Interval { get; set; }

        public void Abort()
        {
            if (!m_running) return;
            m_running = false;
            Aborted?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseTick() { Tick?.Invoke(this, EventArgs.Empty); }
        internal void RaiseKey(bool down, KeyEventArgs e) { (down ? KeyDown : KeyUp)?.Invoke(this, e); }
    }

    public sealed class ScriptSettings
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static ScriptSettings Load(string filename)
        {
            var settings = new ScriptSettings();
            if (!File.Exists(filename)) return settings;
            string section = "";
            foreach (string raw in File.ReadAllLines(filename))
            {
                string line = raw.Trim();
                int equal = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2).Trim();
                else if (equal > 0) settings.m_values[section + "]" + line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
            }
            return settings;
        }

        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            string text;
            if (!m_values.TryGetValue(section + "]" + name, out text)) return defaultvalue;
            try
            {
                if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), text, true);
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is OverflowException)
            {
                return defaultvalue;
            }
        }
    }

    public enum Control { Enter, VehicleAccelerate, VehicleBrake, FrontendUp, FrontendDown, FrontendAccept, FrontendCancel }

    public static class Game
    {
        public static Player Player = new Player();
        public static float FPS;
        public static int GameTime;

        public static bool IsControlPressed(Control control) { return Host.Pressed.Contains(control) && !Host.Disabled.Contains(control); }
        public static bool IsControlJustReleased(Control control) { return Host.Released.Contains(control) && !Host.Disabled.Contains(control); }
        public static void DisableControlThisFrame(Control control) { Host.Disabled.Add(control); }
    }

    public sealed class Player
    {
        public Ped Character = new Ped();
    }

    public sealed class Ped
    {
        internal Vehicle m_entering;
        public Vector3 Position;
        public Vehicle CurrentVehicle;

        public bool IsInVehicle() { return CurrentVehicle != null; }
        public bool IsInHeli { get { return CurrentVehicle != null && CurrentVehicle.Model.IsHelicopter; } }
        /// <summary>
        /// The vehicle's heading, or 0 on foot, unlike the game, where a ped has its own heading.
        /// </summary>
        public float Heading { get { return CurrentVehicle != null ? CurrentVehicle.Heading : 0f; } }
    }

    public struct Model
    {
        private readonly string m_name;
        public readonly bool IsHelicopter;

        public Model(string name, bool helicopter) { m_name = name; IsHelicopter = helicopter; }
        public override string ToString() { return m_name; }
    }

    public sealed class Vehicle
    {
        internal bool m_autostart = true;
        public string DisplayName;
        public Model Model;
        public Ped Driver;
        public bool IsEngineRunning;
        public bool IsInvincible;
        public float HeliBladesSpeed;
        public float PetrolTankHealth = 1000f;
        public float FuelLevel = 65f;
        public float HeightAboveGround;
        public float Speed;
        public float Heading;
    }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;

        public override string ToString() { return "X:" + X + " Y:" + Y + " Z:" + Z; }
    }
}

namespace GTA.Native
{
    public enum Hash : ulong { GET_VEHICLE_PED_IS_ENTERING, SET_VEHICLE_ENGINE_ON }

    public static class Function
    {
        public static T Call<T>(Hash hash, params object[] arguments)
        {
            // Only these two hashes have an effect; any other does nothing and yields null, where
            // the game runs the native.
            object result = null;
            if (hash == Hash.GET_VEHICLE_PED_IS_ENTERING) result = ((Ped)arguments[0]).m_entering;
            if (hash == Hash.SET_VEHICLE_ENGINE_ON)
            {
                var vehicle = (Vehicle)arguments[0];
                vehicle.IsEngineRunning = (bool)arguments[1];
                vehicle.m_autostart = !(bool)arguments[3];
            }
            return (T)result;
        }

        public static void Call(Hash hash, params object[] arguments) { Call<object>(hash, arguments); }
    }
}

namespace GTA.UI
{
    public enum Font { Monospace }
    public enum Alignment { Left, Center }

    public static class Screen
    {
        /// <summary>
        /// Fixed in this stub; ScriptHookVDotNet reports the game's current resolution.
        /// </summary>
        public static Size Resolution { get { return new Size(1920, 1080); } }

        /// <summary>
        /// duration is ignored and the subtitle lands only in the current frame's record, while the
        /// game keeps it shown for duration milliseconds.
        /// </summary>
        public static void ShowSubtitle(string message, int duration) { Host.Drawn.Add("subtitle: " + message); }
    }

    public class TextElement
    {
        public string Caption;
        public bool Enabled;

        /// <summary>
        /// Only the caption is kept; the layout and style arguments the game draws with are
        /// ignored.
        /// </summary>
        public TextElement(string caption, PointF position, float scale, Color color, Font font, Alignment alignment, bool shadow, bool outline)
        {
            Caption = caption;
        }

        public void Draw() { if (Enabled) Host.Drawn.Add("text: " + Caption); }
    }

    public class CustomSprite
    {
        private readonly string m_file;
        public bool Enabled;
        public float Rotation;

        public CustomSprite(string filename, SizeF size, PointF position)
        {
            File.OpenRead(filename).Dispose();
            m_file = filename.Substring(filename.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        public void Draw() { if (Enabled) Host.Drawn.Add("sprite: " + m_file + " rotation " + Rotation); }
    }
}
