/*
 * Tests BaseScript through the Host stub. Each test writes an ini file, places a vehicle, starts
 * the one Script of the assembly, then presses keys and runs frames. It then checks the script's
 * fields, the vehicle's state, the lines drawn in the latest frame and the log files. Host is
 * static and keeps its scripts list between tests, so every test must end in Dispose, which aborts
 * what it started. WaitUntil and Select poll real frames, so timings come from the stopwatch and
 * Thread.Sleep, not from a simulated clock.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GTA;
using Xunit;

namespace BaseScript.Tests
{
    // Each test starts BaseScript as the game does and aborts it; the script's menu and timer are static,
    // so the tests run one after the other in this one class.
    public class BaseScriptTests : IDisposable
    {
        // HELICO1 lacks some keys and has a value that does not convert; both take the code's default
        private const string Ini = @"[SETTINGS]
wait_affichage = abc
nombres_helico = 2
[HELICO0]
nom_helico = defaut
inc_palesspeed = 1.0
dec_palesspeed = 1.0
retard_init = 0
retardfin_init = 2
retard_collectifup = 0
duree_engineon = 1
retardfin_engineon = 2
retard_engine = 1
retardfin_engine = 2
duree_engineoff = 1
palesspeed_stopengine = 0.3
[HELICO1]
nom_helico = MAVERICK
inc_palesspeed = 3
dec_palesspeed = 3
duree_engineon = 1
duree_engineoff = 1
retard_engine = zero
";
        /// <summary>
        /// Computed once when the class loads: the file version with dots turned into underscores,
        /// then the current day as dd-MM-yyyy. The tests expect the script to name its log the same
        /// way.
        /// </summary>
        private static readonly string LogFile = "Scripts/RSH/" + BaseScript.fileVersion.Replace(".", "_") + "_" + DateTime.Now.ToString("dd-MM-yyyy") + ".log";
        private Vehicle m_vehicle;
        private BaseScript m_script;

        /// <summary>
        /// The ini is written before Host.Start because the first test reads parsed values right
        /// after Start, so the script reads the file when it is created. Single throws unless the
        /// assembly holds exactly one concrete Script subclass. Host.Place also gives the player a
        /// new Ped, so each test starts on foot.
        /// </summary>
        private BaseScript Start(string vehicle, bool helicopter, string ini = Ini)
        {
            File.WriteAllText("Scripts/VALRADEX.ini", ini);
            m_vehicle = Host.Place(vehicle, helicopter);
            m_script = (BaseScript)Host.Start(typeof(BaseScript).Assembly).Single();
            return m_script;
        }

        /// <summary>
        /// The frame comes first so that Drawn shows the current state. If a menu line is shown, F7
        /// closes it, because the menu is static and would otherwise stay open into the next test.
        /// </summary>
        public void Dispose()
        {
            Host.Frame();
            if (Shows("menu: ")) Host.Press(Keys.F7);
            Host.Abort();
            // the script's looping sounds outlive it, and Mono loops them on a busy thread when it has no sound card
            m_script?.soundplayer1.Stop();
            m_script?.soundplayer2.Stop();
        }

        /// <summary>
        /// Drawn is cleared at the start of every Host.Frame, so this only sees what the latest
        /// frame drew, matched as a substring of any line.
        /// </summary>
        private static bool Shows(string text) { return Host.Drawn.Any(line => line.Contains(text)); }

        /// <summary>
        /// Each round runs at least one frame of about 16 ms, and normally about 50 ms. With 100
        /// rounds the wait lasts about five seconds at most. The final assert turns a timeout into
        /// a test failure.
        /// </summary>
        private static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++) Host.Run(50);
            Assert.True(condition());
        }

        /// <summary>
        /// The highlighted item is drawn as a line that starts with " &gt; " and ends with its
        /// text. Each Down press runs two frames. The item must lie within six steps below the
        /// current selection, or the assert fails.
        /// </summary>
        private static void Select(string item)
        {
            Func<bool> selected = () => Host.Drawn.Any(line => line.StartsWith(" > ") && line.EndsWith(item));
            for (int i = 0; i < 6 && !selected(); i++) Host.Press(Keys.Down);
            Assert.True(selected());
        }

        /// <summary>
        /// Reads a private instance field by name. A name that does not exist makes GetField return
        /// null, and GetValue then throws.
        /// </summary>
        private static object Field(BaseScript script, string name)
        {
            return typeof(BaseScript).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);
        }

        private BaseScript StartEngine()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            Host.Press(Keys.I);
            Host.Press(Keys.Add);
            WaitUntil(() => script.sequence == "engine" && m_vehicle.HeliBladesSpeed == 1f);
            return script;
        }

        [Fact]
        public void Start_reads_each_profile_with_the_defaults_of_the_code_and_logs_it()
        {
            BaseScript script = Start("MAVERICK", true);

            // wait_affichage = abc does not convert, so the test expects 100. toggle_fps is absent
            // from the file, so the test expects F7. Before any vehicle is entered, the active
            // profile is the first one.
            Assert.Equal(2, script.tab_helico.Length);
            Assert.Equal(100, script.wait_affichage);
            Assert.Equal(Keys.F7, script.toggle_fps);
            Assert.Same(script.tab_helico[0], script.helico_ped);
            Helico maverick = script.tab_helico[1];
            Assert.Equal("MAVERICK", maverick.Nom);
            // MAVERICK's duree_engineon = 1 is expected as 4. Its retard_engine = zero does not
            // convert, so the test expects 1400 * 4 = 5600, and the log must show the same number.
            Assert.Equal(4, maverick.Dureeengineon);
            Assert.Equal(0.25f, maverick.Inc_palesspeedauto);
            Assert.Equal(1400 * 4, maverick.Retard_engine);
            Assert.Equal(1000, maverick.Retardfin_engineon);
            Assert.Equal("engine.wav", maverick.Engine);
            string log = File.ReadAllText(LogFile);
            Assert.Contains("Nom: MAVERICK", log);
            Assert.Contains("Retard_engine: 5600", log);
        }

        /// <summary>
        /// BUZZARD has no section of its own, so the defaut profile (HELICO0) is expected.
        /// </summary>
        [Theory]
        [InlineData("MAVERICK", "MAVERICK")]
        [InlineData("BUZZARD", "defaut")]
        public void Entering_a_helicopter_holds_it_and_picks_the_profile_of_its_name(string vehicle, string profile)
        {
            BaseScript script = Start(vehicle, true);
            Host.Press(Keys.F);

            Assert.Same(m_vehicle, Game.Player.Character.CurrentVehicle);
            Assert.False(m_vehicle.IsEngineRunning);
            Assert.Equal(0f, m_vehicle.HeliBladesSpeed);
            Assert.True(m_vehicle.IsInvincible);
            Assert.Equal("off", script.ignition);
            Assert.Equal(profile, script.helico_ped.Nom);
        }

        [Fact]
        public void Getting_out_with_the_engine_off_and_in_again_holds_the_helicopter_again()
        {
            // Three presses of F: in, out with the engine off, then in again.
            BaseScript script = Start("MAVERICK", true);
            Host.Press(Keys.F);
            Host.Press(Keys.F);
            Host.Press(Keys.F);

            Assert.Same(m_vehicle, Game.Player.Character.CurrentVehicle);
            Assert.Equal("MAVERICK", script.helico_ped.Nom);
        }

        [Fact]
        public void Entering_a_car_starts_its_engine_the_normal_way()
        {
            // For a car, Host's autostart runs the engine on entry. The test expects the script
            // not to stop it and not to make the car invincible.
            Start("BLISTA", false);
            Host.Press(Keys.F);

            Assert.True(m_vehicle.IsEngineRunning);
            Assert.False(m_vehicle.IsInvincible);
        }

        [Fact]
        public void Ignition_shows_panel_2_and_loops_its_sound_after_its_delay()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            Host.Press(Keys.I);

            Assert.Equal(2, script.panel);
            Assert.False(m_vehicle.IsInvincible);
            Assert.True(Shows("panel2.png"));
            WaitUntil(() => script.sequence == "engineinit");
        }

        [Fact]
        public void Engine_start_needs_the_ignition_then_ramps_the_blades_up_to_full()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            // Without the ignition, Add must leave the engine off. Only the second Add, after I,
            // starts it.
            Host.Press(Keys.Add);
            Assert.False(m_vehicle.IsEngineRunning);

            Host.Press(Keys.I);
            Host.Press(Keys.Add);
            Assert.True(m_vehicle.IsEngineRunning);
            Assert.Equal(1000f, m_vehicle.PetrolTankHealth);
            Assert.Equal("on", script.ignition);
            Assert.Equal(3, script.panel);
            WaitUntil(() => script.panel == 4);
            WaitUntil(() => script.sequence == "engine" && m_vehicle.HeliBladesSpeed == 1f);
            Assert.True(Shows("panel4.png"));
        }

        [Fact]
        public void Engine_stop_ramps_the_blades_down_and_stops_the_engine_below_its_threshold()
        {
            BaseScript script = StartEngine();
            // Subtract stops the engine. The waits then follow the ramp down until the engine
            // stops, and later until panel 1 shows with the blades at 0.
            Host.Press(Keys.Subtract);

            WaitUntil(() => !m_vehicle.IsEngineRunning);
            Assert.Equal(0f, m_vehicle.PetrolTankHealth);
            Assert.True(m_vehicle.IsInvincible);
            Assert.Equal("off", script.ignition);
            Assert.Equal(2, script.panel);
            WaitUntil(() => script.panel == 1 && m_vehicle.HeliBladesSpeed == 0f);
            // With the ignition off again, Add must not restart the engine.
            Host.Press(Keys.Add);
            Assert.False(m_vehicle.IsEngineRunning);
        }

        [Fact]
        public void Blades_stay_between_0_and_1_when_a_step_overshoots()
        {
            // MAVERICK's inc and dec values of 3 make steps that pass the ends of the range. The
            // test waits until no command or action is pending, then runs one more frame so the
            // clamped value is what it reads.
            BaseScript script = Start("MAVERICK", true);
            Host.Press(Keys.F);
            Host.Press(Keys.I);
            Host.Press(Keys.Add);
            WaitUntil(() => script.lapscommande == 0 && script.monaction == "");
            Host.Frame();
            Assert.Equal(1f, m_vehicle.HeliBladesSpeed);

            Host.Press(Keys.Subtract);
            WaitUntil(() => script.lapscommande == 0 && script.monaction == "");
            Host.Frame();
            Assert.Equal(0f, m_vehicle.HeliBladesSpeed);
        }

        [Fact]
        public void Radio_starts_and_shows_its_sprite()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            Assert.True(Shows("RadioOff.PNG"));

            Host.Press(Keys.Multiply);
            Assert.Equal(1, script.panelradio);
            Assert.True(Shows("RadioOn.PNG"));
        }

        [Fact]
        public void Accelerate_and_decelerate_sounds_play_once_the_engine_runs()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            Host.Press(Keys.I);
            Host.Press(Keys.Z);
            Assert.Null(Field(script, "player_accelerate"));

            Host.Press(Keys.Add);
            WaitUntil(() => script.sequence == "engine");
            Host.Press(Keys.Z);
            Host.Press(Keys.S);
            Assert.NotNull(Field(script, "player_accelerate"));
            Assert.NotNull(Field(script, "player_decelerate"));
        }

        [Fact]
        public void Hud_shows_the_state_and_turns_the_compass_with_the_heading()
        {
            Start("defaut", true);
            Host.Press(Keys.F);
            // The test expects the compass to read 360 minus the heading: a heading of 25 gives
            // 335, under NW, with the panel sprite turned by 25.
            m_vehicle.Heading = 25f;
            m_vehicle.FuelLevel = 40f;
            m_vehicle.HeightAboveGround = 120f;
            Host.Frame();

            string hud = Host.Drawn.Single(line => line.StartsWith("text: Radio"));
            Assert.Contains("engine : off", hud);
            Assert.Contains("fuel : 40", hud);
            Assert.Contains("altitude : 120m", hud);
            Assert.Contains("compas : NW : 335", hud);
            Assert.True(Shows("sprite: capspanel.png rotation 25"));
            Assert.True(Shows("panel1.png"));
        }

        [Fact]
        public void Compass_letters_change_at_their_edges()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            // Each pair sits two degrees apart across one boundary, so 20 must still read N and 22
            // must read NW. Appending the heading to both sides makes a failure name the heading
            // that broke.
            var edges = new[] { 20f, 22f, 68f, 70f, 110f, 112f, 158f, 160f, 200f, 202f, 248f, 250f, 290f, 292f, 338f, 340f };
            var letters = new[] { "N", "NW", "NW", "W", "W", "SW", "SW", "S", "S", "SE", "SE", "E", "E", "NE", "NE", "N" };
            for (int i = 0; i < edges.Length; i++)
            {
                m_vehicle.Heading = edges[i];
                Host.Frame();
                Assert.Equal(letters[i] + " at " + edges[i], script.direction + " at " + edges[i]);
            }
        }

        [Fact]
        public void Menu_opens_with_F7_and_its_items_toggle_the_panel_and_the_mouse()
        {
            BaseScript script = Start("defaut", true);
            Host.Press(Keys.F);
            Host.Press(Keys.F7);
            Assert.True(Shows("menu: VALRADEX MOD Helico"));

            // The first Return hides the HUD panel and the second shows it again. Selecting "---"
            // must change nothing.
            Select("affichage du panel helico");
            Host.Press(Keys.Return);
            Assert.False(Shows("text: Radio"));
            Host.Press(Keys.Return);
            Assert.True(Shows("text: Radio"));

            Select("---");
            Host.Press(Keys.Return);
            Assert.True(Shows("text: Radio"));

            Select("Use Mouse");
            Host.Press(Keys.Return);
            Assert.True(Shows("menu: VALRADEX MOD Helico (mouse)"));
            Host.Press(Keys.Return);
            Assert.False(Shows("(mouse)"));

            Host.Press(Keys.F7);
            Assert.False(Shows("menu: "));
        }

        [Fact]
        public void Keep_menu_open_cancels_the_close_while_checked()
        {
            Start("defaut", true);
            Host.Press(Keys.F7);
            Select("Keep Menu Open");
            Host.Press(Keys.Return);
            // Back is mapped to FrontendCancel. While Keep Menu Open is checked, cancel must leave
            // the menu shown. Unchecking it with Return lets the next Back close the menu.
            Host.Press(Keys.Back);
            Assert.True(Shows("menu: "));

            Host.Press(Keys.Return);
            Host.Press(Keys.Back);
            Assert.False(Shows("menu: "));
        }

        [Fact]
        public void Debug_item_shows_the_timer_and_the_debug_subtitle()
        {
            Start("MAVERICK", true);
            Host.Press(Keys.F);
            Host.Press(Keys.F7);
            Select("FPS - debug");
            Host.Press(Keys.Return);
            Assert.True(Shows("text: timer : "));
            Assert.True(Shows("subtitle: FPS: "));
            // The debug subtitle must carry the file version and the helicopter's name.
            Assert.True(Shows("/ vers : " + BaseScript.fileVersion + " / MAVERICK  MAVERICK "));

            Host.Press(Keys.Return);
            Assert.False(Shows("subtitle: FPS: "));
            Assert.False(Shows("text: timer"));
        }

        [Fact]
        public void Recharge_ini_reloads_the_values_and_the_profile_of_the_helicopter()
        {
            BaseScript script = Start("MAVERICK", true);
            Host.Press(Keys.F);
            // The Replace drops duree_engineoff from HELICO1 and sets duree_engineon to 3. After
            // the reload the test expects 12, scaled like 1 to 4 before, and 400 for the missing
            // key. The helicopter already entered must keep the reloaded MAVERICK profile.
            File.WriteAllText("Scripts/VALRADEX.ini", Ini.Replace("duree_engineon = 1\nduree_engineoff = 1\nretard_engine = zero", "duree_engineon = 3\nretard_engine = zero"));
            Host.Press(Keys.F7);
            Select("recharge ini");
            Host.Press(Keys.Return);

            Assert.Equal(12, script.tab_helico[1].Dureeengineon);
            Assert.Equal(400, script.tab_helico[1].Dureeengineoff);
            Assert.Same(script.tab_helico[1], script.helico_ped);
            Assert.Contains("rechargement du fichier .ini", File.ReadAllText(LogFile));
        }

        [Fact]
        public void Recharge_ini_takes_the_profiles_added_to_the_file()
        {
            // The script starts with only one profile, so MAVERICK falls back to defaut. After the
            // file lists two profiles, the reload must grow the table and switch to the new
            // MAVERICK entry.
            BaseScript script = Start("MAVERICK", true, Ini.Replace("nombres_helico = 2", "nombres_helico = 1"));
            Host.Press(Keys.F);
            File.WriteAllText("Scripts/VALRADEX.ini", Ini);
            Host.Press(Keys.F7);
            Select("recharge ini");
            Host.Press(Keys.Return);

            Assert.Equal(2, script.tab_helico.Length);
            Assert.Same(script.tab_helico[1], script.helico_ped);
        }

        [Fact]
        public void Abort_stops_the_timer_and_logs_the_end()
        {
            BaseScript script = StartEngine();
            Host.Press(Keys.Subtract);
            Host.Abort();
            // After Abort, lapscommande must not change over 600 ms, which shows the script's
            // timer no longer runs. The last log line must be the end message.
            int lapscommande = script.lapscommande;
            Thread.Sleep(600);

            Assert.Equal(lapscommande, script.lapscommande);
            Assert.EndsWith("Fin de valradex GTA V Base Script", File.ReadAllLines(LogFile).Last());
        }

        [Fact]
        public void Public_calls_write_the_logs_and_time_the_game()
        {
            BaseScript script = Start("defaut", true);
            LogHelper.WriteToFile("message du test", "Tests");
            // The expected log line holds the time with four fractional digits, then the caller's
            // tag after ON, then the message.
            Assert.Matches(new Regex(@"^\[\d\d/\d\d/\d{4} \d\d:\d\d:\d\d\.\d{4} ON Tests\] : message du test$"), File.ReadAllLines(LogFile).Last());

            LogWriter.LogWrite("entree du test");
            // LogWriter writes to its own file, named from the unchanged file version.
            string entries = File.ReadAllText("Scripts/RSH/log_" + BaseScript.fileVersion + ".txt");
            Assert.Contains("Log Entry : ", entries);
            Assert.Contains("  :entree du test", entries);

            // The frame sets Game.GameTime. Setting LastGameTime 1500 ms earlier must make
            // Updatetimer format 00:00:01.500. The static audio call only has to return without
            // throwing.
            Host.Frame();
            script.LastGameTime = Game.GameTime - 1500;
            script.Updatetimer();
            Assert.Equal("00:00:01.500", script.resulttime);
            BaseScript.PlayAudio_helico();
        }
    }
}
