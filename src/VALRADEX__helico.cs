/*
 * Runs a scripted helicopter start-up and shut-down. INI settings become per-model Helico
 * profiles, key presses arm a stage, and a 250 ms timer works with the per-frame Tick to carry it
 * out. Key handlers set countdowns, the pending action and the sequence name. OnTimedEvent counts
 * these down and ramps palerotationspeed. OnTick reacts to zeros by starting or stopping sounds
 * and advancing the sequence, and it copies the blade speed onto the vehicle. The expected order
 * is I, then numpad Add, then numpad Subtract, and a LemonUI menu toggles the panel, debug text
 * and INI reload.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using System.Drawing;
using System.Diagnostics;
using System.Media;
#region NAudio
using NAudio;
using NAudio.Wave;
#endregion
#region Gta
using GTA;
using GTA.Native;
using GTA.Math;
using GTA.UI;
#endregion

namespace BaseScript
{
    public class BaseScript : Script
    {
        #region LemonUi
        /// <summary>
        /// Static copies of the values LogHelper computes; fileVersion appears in the start log
        /// line and the debug subtitle.
        /// </summary>
        public static string assemblyLocation = Assembly.GetExecutingAssembly().Location;
        public static string fileVersion = FileVersionInfo.GetVersionInfo(assemblyLocation).FileVersion;
        /// <summary>
        /// The menu and its items are static, so they exist once for all instances. Static
        /// initialisers run in textual order, which lets useMouse below read menu.UseMouse.
        /// </summary>
        static readonly LemonUI.ObjectPool pool = new LemonUI.ObjectPool();
        static readonly LemonUI.Menus.NativeMenu menu = new LemonUI.Menus.NativeMenu("VALRADEX MOD Helico", "selectionner", "menu specifique au script.") { ItemCount = LemonUI.Menus.CountVisibility.Always };
        /// <summary>
        /// Menu_Closing reads this checkbox to decide whether to cancel closing.
        /// </summary>
        static readonly LemonUI.Menus.NativeCheckboxItem keepOpen = new LemonUI.Menus.NativeCheckboxItem("Keep Menu Open", "Keeps this menu open. The value of this checkbox is going to be checked by the Closing event of the menu.")
        {
            LeftBadge = new LemonUI.Elements.ScaledTexture("commonmenu", "shop_new_star"),
        };

        static readonly LemonUI.Menus.NativeItem affichage_panel = new LemonUI.Menus.NativeItem("affichage du panel helico", "cliquer a nouveau pour ne plus afficher");
        static readonly LemonUI.Menus.NativeItem debug = new LemonUI.Menus.NativeItem("FPS - debug", "cliquer a nouveau pour sortir du mode debugue");

        static readonly LemonUI.Menus.NativeItem pausegame = new LemonUI.Menus.NativeItem("---", " ");

        static readonly LemonUI.Menus.NativeItem rechargeini = new LemonUI.Menus.NativeItem("recharge ini", "rechargement de tout les parametres");

        static readonly LemonUI.Menus.NativeCheckboxItem useMouse = new LemonUI.Menus.NativeCheckboxItem("Use Mouse", "If the mouse should be used for selecting different items.", menu.UseMouse);
        #endregion
        #region instantiation variables
        /// <summary>
        /// Static 250 ms tick source for every countdown and for the blade-speed ramp.
        /// </summary>
        private static System.Timers.Timer aTimer;

        /// <summary>
        /// Counts ticks during a ramp and appears in the debug timer text.
        /// </summary>
        public int timer_sec;
        public int LastGameTime;
        public int elapsedGameTime;
        public Stopwatch sw;

        public LogHelper valradexLogHelper = new LogHelper();
        private bool affich_debug;
        public Keys toggle_fps;
        public int update;
        public string toggles_mode;
        public int wait_affichage;

        //helico different param
        public float inc_palesspeed;
        public float dec_palesspeed;
        public int retardtime_ignition;//0 - 2.50s
        public int retardtime_collectifup;//0,25-1s
        public int lapscommande_engineon;
        public int moncompteurfin_engineon;
        public int retardtimefin_engineon;
        public int retardtime_engine;//0-5.50s
        public int retardtimefin_engine;
        public int retardtime_collectifdown;//0-1s
        public int lapscommande_engineoff;
        public int moncompteurfin_engineoff;
        public float palesspeed_stopengine;

        /// <summary>
        /// Vehicle readings cached each frame while in a helicopter and shown on the panel.
        /// </summary>
        public float tankvol;
        public float positionangle;
        public float positionscale;
        public float bladesrpm;
        public float altitude;
        public float speed;
        public int rpm;
        public Ped playerPed;
        public string position;
        public string strobjet = "";
        public string resulttime = "";
        public Vector3 positionvehicule;
        public Vehicle playervehicule;
        private string start = "off";
        public string direction = "";

        public bool affich_panel = true;
        /// <summary>
        /// Panel text only: on after spin-up, off when a spin-down cuts the engine.
        /// </summary>
        public string ignition = "off";
        public string rotation = "off";
        /// <summary>
        /// Tells OnTimedEvent which way to ramp: collectifup, collectifdown, or empty for no ramp.
        /// </summary>
        public string monaction = "";

        /// <summary>
        /// The active profile. Every sequence reads its timings and sound names from here, and a
        /// failed load leaves this empty instance in place.
        /// </summary>
        public Helico helico_ped = new Helico();

        /// <summary>
        /// The sound waiting for retardtime to reach zero: engine, engineinit, or empty.
        /// </summary>
        private string action = "";
        public string liste_helico = "defaut";
        public int nombres_helico = 1;
        /// <summary>
        /// The display name of the last helicopter driven or entered. It is used to pick a profile
        /// on reload and is shown in debug.
        /// </summary>
        public string type_vehicule = "";

        /// <summary>
        /// Convert.ToInt32 rounds the float frame rate to the nearest integer, with halves going to
        /// even.
        /// </summary>
        public int fps = Convert.ToInt32(GTA.Game.FPS);
        public PointF pos;
        public PointF pos2;
        public TextElement texte_sec;
        public string strtexte_sec;
        public TextElement texte_timer;
        public string strtexte_timer;
        /// <summary>
        /// Stage name, one of engineondebut, engineon, enginedebut, engine, engineoffdebut,
        /// engineoff or engineinit. Only engine unlocks the throttle and the accelerate and
        /// decelerate sounds.
        /// </summary>
        public string sequence = "";
        public string sequence2 = "";
        public string sequence_pause = "";
        public CustomSprite panel_radiooff;
        public CustomSprite panel_radioon;
        /// <summary>
        /// 0 draws the radio-off sprite; any other value draws the radio-on sprite.
        /// </summary>
        public int panelradio;
        public CustomSprite panel_engineoff;
        public CustomSprite panel_engineon;

        public CustomSprite panel_collectif;
        public CustomSprite panel_collectif100;
        public CustomSprite panel_compas;
        public CustomSprite panel_compasfix;
        /// <summary>
        /// Chooses the engine sprite: 1 panel_engineoff, 2 panel_engineon, 3 panel_collectif, 4
        /// panel_collectif100. The key handlers and the timer set it as stages change.
        /// </summary>
        public int panel;
        /// <summary>
        /// Blade speed the timer ramps within 0..1; OnTick writes it to the helicopter every frame.
        /// </summary>
        public float palerotationspeed;
        public int intervalcommandcompt;
        /// <summary>
        /// Remaining ramp ticks. While this is above zero, OnTick also forces the blade speed and
        /// checks the stop threshold.
        /// </summary>
        public int lapscommande;
        public int moncompteurfin;

        //helico - param
        public Helico[] tab_helico;
        /// <summary>
        /// Pre-delay in ticks before the ramp begins; the timer counts it down first.
        /// </summary>
        public int retard;
        /// <summary>
        /// Ticks until the pending action's sound starts.
        /// </summary>
        private int retardtime;
        /// <summary>
        /// Ticks until the current stage stops the previous sound and moves to its next name.
        /// </summary>
        private int retardtimefin;

        //helico - sound
        public SoundPlayer soundplayer1;
        /// <summary>
        /// soundplayer1 carries the looped engine sound and soundplayer2 the looped ignition sound.
        /// The key handlers replace both with players for the active profile.
        /// </summary>
        public SoundPlayer soundplayer2;
        private readonly WaveFileReader s_engineon;
        private WaveChannel32 wc_engineon;
        private DirectSoundOut player_engineon;
        private readonly WaveFileReader s_engine;
        private readonly WaveChannel32 wc_engine;
        private readonly DirectSoundOut player_engine;
        private readonly WaveFileReader s_engineoff;
        private WaveChannel32 wc_engineoff;
        private DirectSoundOut player_engineoff;
        private readonly WaveFileReader s_accelerate;
        private WaveChannel32 wc_accelerate;
        private DirectSoundOut player_accelerate;
        private readonly WaveFileReader s_decelerate;
        private WaveChannel32 wc_decelerate;
        private DirectSoundOut player_decelerate;
        private readonly WaveFileReader s_radio;
        private readonly WaveChannel32 wc_radio;
        private readonly DirectSoundOut player_radio;
        #endregion
        #region main
        public BaseScript()
        {
            // Logged before any setting is read, so the log shows a start even when loading fails.
            LogHelper.WriteToFile("lancement VALRADEX GTA V Base Script  - version : " + fileVersion, "BaseScript");
            try
            {
                // Relative path, resolved against the game's working directory. Missing keys take
                // the defaults given in each call.
                ScriptSettings config = ScriptSettings.Load(".\\Scripts\\VALRADEX.ini");
                toggles_mode = config.GetValue<string>("SETTINGS", "toggles_mode", "");
                toggle_fps = config.GetValue<Keys>("SETTINGS", "toggle_fps", Keys.F7);
                update = config.GetValue<int>("SETTINGS", "counter_update_speed", 0);
                wait_affichage = config.GetValue<int>("SETTINGS", "wait_affichage", 100);
                liste_helico = config.GetValue<string>("SETTINGS", "liste_helico", "defaut");
                nombres_helico = config.GetValue<int>("SETTINGS", "nombres_helico", 1);
                // The size comes straight from nombres_helico. Zero makes tab_helico[0] below
                // throw, and a negative count makes this line throw; both reach the catch and
                // leave helico_ped as the empty profile.
                tab_helico = new Helico[nombres_helico];
                LogHelper.WriteToFile(" => " + nombres_helico.ToString() + " " + liste_helico, "BaseScript");

                for (int i = 0; i < tab_helico.Length; i++)
                {
                    tab_helico[i] = new Helico();
                    // Profiles come from sections HELICO0 through HELICOn-1. A missing section
                    // yields every default, including the name defaut.
                    tab_helico[i].Nom = config.GetValue<string>("HELICO" + i.ToString(), "nom_helico", "defaut");
                    tab_helico[i].Inc_palesspeed = config.GetValue<float>("HELICO" + i.ToString(), "inc_palesspeed", 0.001f);
                    tab_helico[i].Dec_palesspeed = config.GetValue<float>("HELICO" + i.ToString(), "dec_palesspeed", 0.001f);

                    tab_helico[i].Engineinit = config.GetValue<string>("HELICO" + i.ToString(), "son_engineinit", "ignition.wav");
                    // The ×4 scaling converts the INI value into 250 ms timer ticks, so 1 in the
                    // file means four ticks, one second.
                    tab_helico[i].Retard_init = config.GetValue<int>("HELICO" + i.ToString(), "retard_init", 0) * 4;//0-2.50s converti en 10ms
                    tab_helico[i].Retardfin_init = config.GetValue<int>("HELICO" + i.ToString(), "retardfin_init", 0);

                    tab_helico[i].Retard_collectifup = config.GetValue<int>("HELICO" + i.ToString(), "retard_collectifup", 0) * 4;//0,25-1s converti en 10ms
                    tab_helico[i].Engineon = config.GetValue<string>("HELICO" + i.ToString(), "son_engineon", "engineon.wav");
                    tab_helico[i].Dureeengineon = config.GetValue<int>("HELICO" + i.ToString(), "duree_engineon", 100);
                    tab_helico[i].Lapscommande_engineon = config.GetValue<int>("HELICO" + i.ToString(), "lapscommande_engineon", 10000);//nombres de passages en seconde
                    tab_helico[i].Moncompteurfin_engineon = config.GetValue<int>("HELICO" + i.ToString(), "moncompteurfin_engineon", 58);//reglage au jugé
                    tab_helico[i].Retardfin_engineon = config.GetValue<int>("HELICO" + i.ToString(), "retardfin_engineon", 1000);

                    tab_helico[i].Engine = config.GetValue<string>("HELICO" + i.ToString(), "son_engine", "engine.wav");
                    tab_helico[i].Retard_engine = config.GetValue<int>("HELICO" + i.ToString(), "retard_engine", 1400) * 4;//0-5.50s
                    tab_helico[i].Retardfin_engine = config.GetValue<int>("HELICO" + i.ToString(), "retardfin_engine", 50);
                    tab_helico[i].Accelerate = config.GetValue<string>("HELICO" + i.ToString(), "son_accelerate", "accelerate.wav");
                    tab_helico[i].Decelerate = config.GetValue<string>("HELICO" + i.ToString(), "son_decelerate", "decelerate.wav");

                    tab_helico[i].Retard_collectifdown = config.GetValue<int>("HELICO" + i.ToString(), "retard_collectifdown", 0) * 4;//0-1s
                    tab_helico[i].Engineoff = config.GetValue<string>("HELICO" + i.ToString(), "son_engineoff", "engineoff.wav");
                    tab_helico[i].Dureeengineoff = config.GetValue<int>("HELICO" + i.ToString(), "duree_engineoff", 100);
                    tab_helico[i].Lapscommande_engineoff = config.GetValue<int>("HELICO" + i.ToString(), "lapscommande_engineoff", 10000);//nombres de passages en seconde
                    tab_helico[i].Moncompteurfin_engineoff = config.GetValue<int>("HELICO" + i.ToString(), "moncompteurfin_engineoff", 40);//reglage au jugé
                    tab_helico[i].Palesspeed_stopengine = config.GetValue<float>("HELICO" + i.ToString(), "palesspeed_stopengine", 0.05f);

                    // Durations are scaled after all reads, and the rates below use the scaled
                    // values: the default 100 becomes 400 and the rate 1/400.
                    tab_helico[i].Dureeengineon = tab_helico[i].Dureeengineon * 4;//converti en 10ms
                    tab_helico[i].Dureeengineoff = tab_helico[i].Dureeengineoff * 4;//converti en 10ms
                    tab_helico[i].Inc_palesspeedauto = 1f / tab_helico[i].Dureeengineon;
                    tab_helico[i].Dec_palesspeedauto = 1f / tab_helico[i].Dureeengineoff;
                    // strobjet keeps the property dump of the last profile logged.
                    strobjet = PropertyList(tab_helico[i]);
                    LogHelper.WriteToFile(" => " + strobjet, "BaseScript");
                }
                // The first profile stays active until a vehicle entry or a reload matches another
                // name.
                helico_ped = tab_helico[0];

            }
            catch (Exception ex)
            {
                // Any failure in the block is logged and shown for 2500 ms. Construction then goes
                // on with whatever was assigned before the failure.
                LogHelper.WriteToFile("erreur chargement du fichier .ini : " + ex.ToString(), "BaseScript");
                GTA.UI.Screen.ShowSubtitle("~r~ERROR ~w~chargement .ini file, ~b~etes vous sure que le fichier ini existe et est complet.  ~r~erreur: \n" + ex.ToString(), 2500);
            }

            // System.Timers raises Elapsed on a thread-pool thread every 250 ms. The countdowns
            // and blade speed are therefore changed off the game thread and read by OnTick without
            // locking.
            aTimer = new System.Timers.Timer();
            aTimer.Interval = 250;
            aTimer.Elapsed += OnTimedEvent;
            aTimer.AutoReset = true;
            aTimer.Enabled = true;

            //event script
            Tick += OnTick;
            KeyDown += OnKeyDown;
            KeyUp += OnKeyUp;
            Aborted += OnAborted;
            // An interval of 0 runs OnTick on every game frame, which the per-frame control
            // blocking and blade override rely on.
            Interval = 0;
            //Audio
            s_engineon = new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engineon);
            s_engine = new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engine);
            wc_engine = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engine));
            player_engine = new DirectSoundOut();
            player_engine.Init(wc_engine);
            s_engineoff = new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engineoff);
            s_accelerate = new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\accelerate.wav");
            s_decelerate = new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\decelerate.wav");
            s_radio = new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\radio.wav");
            wc_radio = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\radio.wav"));
            player_radio = new DirectSoundOut();
            player_radio.Init(wc_radio);
            // Initial players for the first profile; the spin-up and ignition keys rebuild them
            // for whichever profile is then active.
            soundplayer1 = new SoundPlayer(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engine);
            soundplayer2 = new SoundPlayer(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engineinit);
            // Replaced every frame in OnTick; this value only covers the time before the first
            // tick.
            playerPed = Game.Player.Character;


            //LemonUI
            menu.Shown += Menu_Shown;
            menu.Closing += Menu_Closing;
            affichage_panel.Activated += Setaffichage_panel;
            debug.Activated += Setdebug;
            pausegame.Activated += Setpausegame;
            rechargeini.Activated += Rechargeini;
            useMouse.CheckboxChanged += UseMouse_CheckboxChanged;
            // Places the menu 500 pixels from the right edge of the game resolution.
            menu.Offset = new PointF(GTA.UI.Screen.Resolution.Width - 500, 5);
            menu.Add(keepOpen);
            menu.Add(debug);
            menu.Add(affichage_panel);
            menu.Add(pausegame);
            menu.Add(rechargeini);
            menu.Add(useMouse);
            // The menu must be in the pool for pool.Process in OnTick to draw it and handle its
            // input.
            pool.Add(menu);
            //StopWatch
            sw = new Stopwatch();

            pos2 = new PointF(10, 10);
            strtexte_timer = "timer";
            texte_timer = new TextElement(strtexte_timer, pos2, 0.5f, Color.White, GTA.UI.Font.Monospace, Alignment.Left, false, false);
            texte_timer.Enabled = true;

            pos = new PointF(60, 180);
            // Initial caption only. OnTick rebuilds it every frame and shows 360 minus the heading
            // instead of the raw value used here.
            strtexte_sec = "Radio : \n\nturbine stats \n engine : " + ignition + "\n Pales RPM : " + Convert.ToInt32(bladesrpm).ToString() + "\n fuel : " + Convert.ToInt32(tankvol).ToString();
            strtexte_sec = strtexte_sec + "\n position \n altitude : " + Convert.ToInt32(altitude).ToString() + " m \n speed : " + Convert.ToInt32(speed).ToString() + "\n compas : " + direction + " : " + Convert.ToInt32(positionangle).ToString();
            texte_sec = new TextElement(strtexte_sec, pos, 0.5f, Color.White, GTA.UI.Font.Monospace, Alignment.Center, false, false);
            texte_sec.Enabled = true;

            //gestion du panel
            try
            {
                // The radio sprites share one position, as do the four engine sprites, and OnTick
                // picks which to draw each frame. An exception here leaves the sprites after the
                // failing one unassigned.
                panel_radiooff = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\RadioOff.PNG", new SizeF(40, 40), new PointF(140, 180));
                panel_radioon = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\RadioOn.PNG", new SizeF(40, 40), new PointF(140, 180));
                panel_engineoff = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\panel1.png", new SizeF(40, 40), new PointF(140, 220));
                panel_engineon = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\panel2.png", new SizeF(40, 40), new PointF(140, 220));
                panel_collectif = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\panel3.png", new SizeF(40, 40), new PointF(140, 220));
                panel_collectif100 = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\panel4.png", new SizeF(40, 40), new PointF(140, 220));
                panel_compas = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\capspanel.png", new SizeF(175, 175), new PointF(10, 410));
                panel_compas.Enabled = true;
                panel_compasfix = new CustomSprite(".\\Scripts\\VALRADEX\\VALRADEX_panel\\centrecapspanel.png", new SizeF(120, 120), new PointF(38, 438));
                panel_compasfix.Enabled = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteToFile("erreur commande gta" + ex.ToString(), "");
                GTA.UI.Screen.ShowSubtitle("~r~ERROR ~w~commande gta.  ~r~erreur: \n" + ex.ToString(), 5000);
            }

            LogHelper.WriteToFile("Fin du lancement et de l'initialisation valradex GTA V Base Script", "BaseScript");
        }
        /// <summary>
        /// Runs only when the garbage collector finalises the instance, on its own thread.
        /// OnAborted performs the same shutdown when the script is stopped.
        /// </summary>
        ~BaseScript()
        {
            aTimer.Enabled = false;
            aTimer.Stop();
            aTimer.Dispose();
            LogHelper.WriteToFile("Fin de valradex GTA V Base Script", "BaseScript");
        }
        #endregion
        #region printproperties
        /// <summary>
        /// Uses reflection to list each public property of obj as a "Name: value" line. Fields are
        /// not included, and a null value prints as nothing after the colon.
        /// </summary>
        public string PropertyList(object obj)
        {
            var builder = new StringBuilder();
            foreach (var info in obj.GetType().GetProperties())
            {
                builder.AppendLine(info.Name + ": " + info.GetValue(obj, null)?.ToString());
            }
            return builder.ToString();
        }
        #endregion
        #region reload ini file
        /// <summary>
        /// Repeats the constructor's load and replaces tab_helico with new profiles. The sound
        /// readers and the radio output built in the constructor keep their files.
        /// </summary>
        public void Recharge_ini()
        {
            try
            {
                LogHelper.WriteToFile("rechargement du fichier .ini", "Recharge_ini");
                ScriptSettings config = ScriptSettings.Load(".\\Scripts\\VALRADEX.ini");
                toggles_mode = config.GetValue<string>("SETTINGS", "toggles_mode", "");
                toggle_fps = config.GetValue<Keys>("SETTINGS", "toggle_fps", Keys.F7);
                update = config.GetValue<int>("SETTINGS", "counter_update_speed", 0);
                wait_affichage = config.GetValue<int>("SETTINGS", "wait_affichage", 100);
                liste_helico = config.GetValue<string>("SETTINGS", "liste_helico", "defaut");
                nombres_helico = config.GetValue<int>("SETTINGS", "nombres_helico", 1);
                tab_helico = new Helico[nombres_helico];
                LogHelper.WriteToFile(" => " + nombres_helico.ToString() + " " + liste_helico, "Recharge_ini");

                for (int i = 0; i < tab_helico.Length; i++)
                {
                    tab_helico[i] = new Helico();
                    tab_helico[i].Nom = config.GetValue<string>("HELICO" + i.ToString(), "nom_helico", "defaut");
                    tab_helico[i].Inc_palesspeed = config.GetValue<float>("HELICO" + i.ToString(), "inc_palesspeed", 0.001f);
                    tab_helico[i].Dec_palesspeed = config.GetValue<float>("HELICO" + i.ToString(), "dec_palesspeed", 0.001f);

                    tab_helico[i].Engineinit = config.GetValue<string>("HELICO" + i.ToString(), "son_engineinit", "ignition.wav");
                    tab_helico[i].Retard_init = config.GetValue<int>("HELICO" + i.ToString(), "retard_init", 0) * 4;//0-2.50s converti en 10ms
                    tab_helico[i].Retardfin_init = config.GetValue<int>("HELICO" + i.ToString(), "retardfin_init", 0);

                    tab_helico[i].Retard_collectifup = config.GetValue<int>("HELICO" + i.ToString(), "retard_collectifup", 0) * 4;//0,25-1s converti en 10ms
                    tab_helico[i].Engineon = config.GetValue<string>("HELICO" + i.ToString(), "son_engineon", "engineon.wav");
                    tab_helico[i].Dureeengineon = config.GetValue<int>("HELICO" + i.ToString(), "duree_engineon", 100);
                    tab_helico[i].Lapscommande_engineon = config.GetValue<int>("HELICO" + i.ToString(), "lapscommande_engineon", 10000);//nombres de passages en seconde
                    tab_helico[i].Moncompteurfin_engineon = config.GetValue<int>("HELICO" + i.ToString(), "moncompteurfin_engineon", 58);//reglage au jugé
                    tab_helico[i].Retardfin_engineon = config.GetValue<int>("HELICO" + i.ToString(), "retardfin_engineon", 1000);

                    tab_helico[i].Engine = config.GetValue<string>("HELICO" + i.ToString(), "son_engine", "engine.wav");
                    tab_helico[i].Retard_engine = config.GetValue<int>("HELICO" + i.ToString(), "retard_engine", 1400) * 4;//0-5.50s
                    tab_helico[i].Retardfin_engine = config.GetValue<int>("HELICO" + i.ToString(), "retardfin_engine", 50);
                    tab_helico[i].Accelerate = config.GetValue<string>("HELICO" + i.ToString(), "son_accelerate", "accelerate.wav");
                    tab_helico[i].Decelerate = config.GetValue<string>("HELICO" + i.ToString(), "son_decelerate", "decelerate.wav");

                    tab_helico[i].Retard_collectifdown = config.GetValue<int>("HELICO" + i.ToString(), "retard_collectifdown", 0) * 4;//0-1s
                    tab_helico[i].Engineoff = config.GetValue<string>("HELICO" + i.ToString(), "son_engineoff", "engineoff.wav");
                    tab_helico[i].Lapscommande_engineoff = config.GetValue<int>("HELICO" + i.ToString(), "lapscommande_engineoff", 10000);//nombres de passages en seconde
                    tab_helico[i].Dureeengineoff = config.GetValue<int>("HELICO" + i.ToString(), "duree_engineoff", 100);
                    tab_helico[i].Moncompteurfin_engineoff = config.GetValue<int>("HELICO" + i.ToString(), "moncompteurfin_engineoff", 40);//reglage au jugé
                    tab_helico[i].Palesspeed_stopengine = config.GetValue<float>("HELICO" + i.ToString(), "palesspeed_stopengine", 0.05f);

                    tab_helico[i].Dureeengineon = tab_helico[i].Dureeengineon * 4;//converti en 10ms
                    tab_helico[i].Dureeengineoff = tab_helico[i].Dureeengineoff * 4;//converti en 10ms
                    tab_helico[i].Inc_palesspeedauto = 1f / tab_helico[i].Dureeengineon;
                    tab_helico[i].Dec_palesspeedauto = 1f / tab_helico[i].Dureeengineoff;
                    strobjet = PropertyList(tab_helico[i]);
                    LogHelper.WriteToFile(" => " + strobjet, "Recharge_ini");
                }
                // Resets to the first profile, then reselects by the last recorded display name
                // when in a helicopter. The loop runs 1..n and indexes i - 1, covering 0 to n-1,
                // with later matches winning.
                helico_ped = tab_helico[0];
                if (playerPed.IsInHeli)
                {
                    for (int i = 1; i <= nombres_helico; i++)
                    {
                        if (type_vehicule == tab_helico[i - 1].Nom)
                        {
                            helico_ped = tab_helico[i - 1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteToFile("erreur rechargement du fichier .ini : " + ex.ToString(), "Recharge_ini");
                GTA.UI.Screen.ShowSubtitle("~r~ERROR ~w~rechargement .ini file, ~b~etes vous sure que le fichier ini existe.  ~r~erreur: \n" + ex.ToString(), 2500);
            }
        }
        #endregion
        #region LemonUi event
        private void Menu_Shown(object sender, EventArgs e)
        {
        }
        private void Menu_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the menu on screen while the checkbox is ticked.
            e.Cancel = keepOpen.Checked;
        }

        private static void UseMouse_CheckboxChanged(object sender, EventArgs e)
        {
            // Applies the checkbox to every menu in the pool, not only this one.
            pool.ForEach<LemonUI.Menus.NativeMenu>(m => m.UseMouse = useMouse.Checked);
        }
        private void Setpausegame(object sender, EventArgs e)
        {
        }
        private void Setaffichage_panel(object sender, EventArgs e)
        {
            // Flips the flag that OnTick checks before drawing the panel.
            if (affich_panel == true)
            {
                affich_panel = false;
            }
            else
            {
                if (affich_panel == false)
                {
                    affich_panel = true;
                }
            }
        }
        /// <summary>
        /// Flips the flag that shows the debug timer text and subtitle.
        /// </summary>
        private void Setdebug(object sender, EventArgs e)
        {
            if (affich_debug == true)
            {
                affich_debug = false;
            }
            else
            {
                if (affich_debug == false)
                {
                    affich_debug = true;
                }
            }
        }
        #endregion
        #region menu reload
        private void Rechargeini(object sender, EventArgs e)
        {
            this.Recharge_ini();
        }
        #endregion
        #region timer
        public void Updatetimer()
        {
            int currentGameTime = Game.GameTime;
            // Time since the previous call. The first call measures from game time 0 because
            // LastGameTime starts at 0; 1500 ms formats as 00:00:01.500.
            int deltaGameTime = currentGameTime - LastGameTime;
            this.LastGameTime = currentGameTime;
            resulttime = TimeSpan.FromMilliseconds(deltaGameTime).ToString(@"hh\:mm\:ss\.fff");
        }
        #endregion
        #region sound
        static public void PlayAudio_helico()
        {
            // Plays the fixed engineon.wav through a new SoundPlayer, whatever profile is active.
            var s = new SoundPlayer(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\engineon.wav");
            s.Play();
        }
        #endregion
        #region test
        private void DrawText(string text, float x, float y)
        {
        }
        #endregion
        #region event script (Tick,Aborted,Timedevent,keydown,keyup)
        private void OnAborted(object sender, EventArgs e)
        {
            // Stops the shared timer so OnTimedEvent no longer changes state after the script is
            // aborted.
            aTimer.Enabled = false;
            aTimer.Stop();
            aTimer.Dispose();
            LogHelper.WriteToFile("Fin de valradex GTA V Base Script", "BaseScript");
        }
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // timer_sec counts ticks during a ramp. It is reset to 0 in the same call whenever no
            // ramp is running, so the debug timer reads 0 at rest.
            timer_sec = timer_sec + 1;
            // Each counter stops at zero because it is decremented only while nonzero. A negative
            // INI value would keep falling and never reach the zero that OnTick waits for.
            if (retardtimefin != 0) retardtimefin--;
            if (retardtime != 0) retardtime--;
            // retard is a pre-delay: while it is above zero, only it is decremented and the ramp
            // is held.
            if (retard == 0)
            {
                if (lapscommande > 0)
                {
                    // Adds one step per tick; with defaults this is 0.0025 × 0.001 = 0.0000025, so
                    // 400 ticks end at 0.001. The clamp keeps the speed within 0..1.
                    if (monaction == "collectifup")
                    {
                        lapscommande--;
                        palerotationspeed = palerotationspeed + helico_ped.Inc_palesspeedauto * helico_ped.Inc_palesspeed;
                        if (palerotationspeed < 0) palerotationspeed = 0f;
                        if (palerotationspeed > 1f) palerotationspeed = 1f;
                    }
                    if (monaction == "collectifdown")
                    {
                        lapscommande--;
                        // Mirrors the spin-up step downward, clamped at 0.
                        palerotationspeed = palerotationspeed - (helico_ped.Dec_palesspeedauto * helico_ped.Dec_palesspeed);
                        if (palerotationspeed < 0) palerotationspeed = 0f;
                        if (palerotationspeed > 1f) { palerotationspeed = 1f; }
                    }
                }
                else
                {
                    if (monaction == "collectifdown")
                    {
                        start = "off";
                        panel = 1;
                    }
                    monaction = "";
                    sw.Stop();
                    // Formats the stopwatch time for the debug subtitle, for example 2500 ms as
                    // 00:00:02.500.
                    resulttime = TimeSpan.FromMilliseconds(sw.ElapsedMilliseconds).ToString(@"hh\:mm\:ss\.fff");
                    timer_sec = 0;
                }
            }
            else
            {
                // The ramp only starts on the tick after retard reaches zero.
                retard--;
            }
        }
        private void OnTick(object sender, EventArgs e)
        {
            // DisableControlThisFrame lasts one frame, so it repeats every tick. The throttle
            // stays blocked in any helicopter until the sequence reaches engine.
            if (playerPed.IsInHeli && sequence != "engine")
            {
                GTA.Game.DisableControlThisFrame(GTA.Control.VehicleAccelerate);
            }
            // Draws the LemonUI menu and processes its input every frame.
            pool.Process();
            fps = Convert.ToInt32(GTA.Game.FPS);
            // Refreshed each frame so the script follows a changed player character.
            playerPed = GTA.Game.Player.Character;
            position = GTA.Game.Player.Character.Position.ToString();

            if (playerPed.IsInVehicle() && playerPed.IsInHeli)
            {
                positionvehicule = GTA.Game.Player.Character.Position;
                // Forcing the blade speed every frame stops the game from driving the rotor
                // itself; the value comes from the timer's ramp.
                playerPed.CurrentVehicle.HeliBladesSpeed = palerotationspeed;
                // Scaled to 0–100 for display. The default ramp peak of 0.001 gives 0.1, which the
                // panel rounds to 0.
                bladesrpm = playerPed.CurrentVehicle.HeliBladesSpeed * 100;

                // Recorded so a reload can reselect the profile and debug can show it.
                type_vehicule = playerPed.CurrentVehicle.DisplayName;
                altitude = playerPed.CurrentVehicle.HeightAboveGround;
                speed = playerPed.CurrentVehicle.Speed;
                tankvol = playerPed.CurrentVehicle.FuelLevel;
                positionangle = playerPed.Heading;

                // Heading bands map 90 to W, 180 to S and 270 to E. Headings in the one-degree
                // gaps between bands, such as 69.5, leave direction at its previous text.
                if (positionangle > 21 & positionangle < 69) direction = "NW";
                if (positionangle >= 70 & positionangle <= 110) direction = "W";
                if (positionangle > 111 & positionangle < 159) direction = "SW";
                if (positionangle >= 160 & positionangle <= 200) direction = "S";
                if (positionangle > 201 & positionangle < 249) direction = "SE";
                if (positionangle >= 250 & positionangle <= 290) direction = "E";
                if (positionangle > 291 & positionangle < 339) direction = "NE";
                if (positionangle >= 340 | positionangle <= 20) direction = "N";
            }

            // Everything below needs the player to be the driver. The countdown checks run in any
            // driven vehicle, not only helicopters.
            if (playerPed.IsInVehicle() && playerPed.CurrentVehicle.Driver == playerPed)
            {
                if (affich_panel && playerPed.IsInHeli)
                {
                    playerPed.CurrentVehicle.HeliBladesSpeed = palerotationspeed;
                    strtexte_sec = "Radio : \n\nturbine stats \n engine : " + ignition + "\n Pales RPM : " + Convert.ToInt32(bladesrpm).ToString() + "\n fuel : " + Convert.ToInt32(tankvol).ToString();
                    // The number shown is 360 minus the heading, so a heading of 90 reads 270.
                    strtexte_sec = strtexte_sec + "\n position \n altitude : " + Convert.ToInt32(altitude).ToString() + "m \n speed : " + Convert.ToInt32(speed).ToString() + "\n compas : " + direction + " : " + Convert.ToInt32(360.0 - positionangle).ToString();
                    texte_sec.Caption = strtexte_sec;
                    texte_sec.Draw();
                    panel_compasfix.Draw();
                    // The compass image turns by the raw heading while the fixed centre image is
                    // drawn beneath it.
                    panel_compas.Rotation = positionangle;
                    panel_compas.Draw();

                    if (panelradio == 0)
                    {
                        panel_radiooff.Enabled = true;
                        panel_radiooff.Draw();
                    }
                    else { panel_radioon.Enabled = true; panel_radioon.Draw(); }

                    // The off sprite is drawn whenever start is off, panel is 1 or the rotor reads
                    // zero. A sprite for panel 2, 3 or 4 can then be drawn over it at the same
                    // spot.
                    if (start == "off" | panel == 1 | bladesrpm == 0)
                    {
                        panel_engineoff.Enabled = true;
                        panel_engineoff.Draw();
                    }
                    if (panel == 2)
                    {
                        panel_engineon.Enabled = true;
                        panel_engineon.Draw();
                    }
                    if (panel == 3)
                    {
                        panel_collectif.Enabled = true;
                        panel_collectif.Draw();
                    }
                    if (panel == 4)
                    {
                        panel_collectif100.Enabled = true;
                        panel_collectif100.Draw();
                    }
                }

                ////pas d'attente sur la fin  d'activité//////////
                if (retardtimefin == 0)
                {/////sequence//////
                    // Runs once retardtimefin is zero and before the retardtime block below, so a
                    // stage set there moves on no earlier than the next frame. Each stage stops
                    // the sound that came before it: the start-up sound before engine, the engine
                    // loop before engineoff, the ignition loop before engineon.
                    if (sequence == "enginedebut")
                    {
                        {
                            player_engineon.Stop();
                            sequence = "engine";
                        }
                    }
                    if (sequence == "engineoffdebut")
                    {
                        {
                            soundplayer1.Stop();
                            sequence = "engineoff";
                        }
                    }
                    if (sequence == "engineondebut")
                    {
                        {
                            soundplayer2.Stop();
                            sequence = "engineon";
                        }
                    }
                }
                ////////Execution des son apres le delai d'attente ///////////
                if (retardtime == 0)
                {
                    // When the spin-up delay ends, the engine loop starts. Retardfin_engineon then
                    // counts down before the start-up sound stops and the sequence becomes engine.
                    if (action == "engine")
                    {                            
                        panel = 4;
                        soundplayer1.PlayLooping();                            
                        retardtimefin = helico_ped.Retardfin_engineon;
                        sequence = "enginedebut";
                        action = "";
                        retardtime = 0;
                    }
                    // After the ignition delay, the ignition sound loops until the spin-up key's
                    // engineondebut stage stops it.
                    if (action == "engineinit")
                    {
                        soundplayer2.PlayLooping();                            
                        sequence = "engineinit";
                        action = "";
                        retardtime = 0;
                    }
                }
                ///////////event du montage/////////
                if (lapscommande > 0)
                {
                    playerPed.CurrentVehicle.HeliBladesSpeed = palerotationspeed;
                    // A spin-down that falls below the threshold switches the engine off, zeroes
                    // tank health and makes the helicopter invincible. With the defaults, the ramp
                    // peaks at 0.001, below 0.05, so this fires on the first frame after the key,
                    // even during the pre-delay.
                    if (monaction == "collectifdown" && palerotationspeed < helico_ped.Palesspeed_stopengine)
                    {
                        playerPed.CurrentVehicle.IsEngineRunning = false;
                        playerPed.CurrentVehicle.PetrolTankHealth = 0;
                        playerPed.CurrentVehicle.IsInvincible = true;
                        ignition = "off";
                        panel = 2;
                    }
                }
            }
            //affichage de la barre de commande
            if (affich_debug == true)
            {
                strtexte_timer = "timer : " + timer_sec.ToString();
                texte_timer.Caption = strtexte_timer;
                texte_timer.Draw();
                // The subtitle is reissued each frame with a lifetime of wait_affichage ms, so it
                // stays up while debug is on.
                GTA.UI.Screen.ShowSubtitle("FPS: " + fps + " / vers : " + fileVersion + " / " + type_vehicule + "  " + helico_ped.Nom + "   / " + monaction + " / duree : " + resulttime + " / retard : " + retard.ToString() + "-" + retardtime.ToString() + " / lapscomm" + lapscommande.ToString() + "-" + intervalcommandcompt.ToString(), wait_affichage);
            }
            //changement de modele d'helico//
            if (GTA.Game.IsControlPressed(GTA.Control.Enter))//sortie des modes helico pour is repasser en mode helico( mode script)
            {
                // Runs on every frame the Enter control is held, so the lookup and its log line
                // repeat while the control stays down. It acts only when start is off or the
                // player is on foot.
                if (start == "off" || !playerPed.IsInVehicle())
                {
                    // Gets the vehicle the player is getting into. A null result, when not
                    // entering one, skips the rest.
                    playervehicule = Function.Call<Vehicle>(Hash.GET_VEHICLE_PED_IS_ENTERING, playerPed);
                    if (playervehicule != null)
                    {
                        type_vehicule = playervehicule.DisplayName;
                        LogHelper.WriteToFile(" => " + playervehicule.ToString() + " " + type_vehicule + " " + playervehicule.Model.ToString(), "OnKeyDown");
                        if (playervehicule.Model.IsHelicopter)
                        {
                            Function.Call(Hash.SET_VEHICLE_ENGINE_ON, playervehicule, false, false, true);
                            playervehicule.HeliBladesSpeed = 0;
                            playervehicule.IsInvincible = true;
                            ignition = "off";

                            // Falls back to the first profile; the loop then keeps the last
                            // profile whose Nom equals the display name, so a repeated name
                            // resolves to the later section.
                            helico_ped = tab_helico[0];
                            for (int i = 0; i < nombres_helico; i++)
                            {
                                if (type_vehicule == tab_helico[i].Nom)
                                {
                                    helico_ped = tab_helico[i];
                                    LogHelper.WriteToFile(" => " + helico_ped.Nom + " " + tab_helico[i].Nom, "OnKeyDown");
                                }
                            }
                        }
                        //sortie du mode script helico
                        else { Function.Call(Hash.SET_VEHICLE_ENGINE_ON, playervehicule, false, true, false); }
                    }
                }
            }
            // Each throttle release builds a fresh reader and output for the active profile's
            // accelerate sound. The sound therefore follows profile changes.
            if (GTA.Game.IsControlJustReleased(GTA.Control.VehicleAccelerate) && sequence == "engine" && playerPed.IsInHeli)
            {
                wc_accelerate = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Accelerate));
                player_accelerate = new DirectSoundOut();
                if (player_accelerate.PlaybackState != PlaybackState.Playing)
                {
                    player_accelerate.Init(wc_accelerate);
                    player_accelerate.Play();
                }
            }
            // Same pattern for the brake control and the decelerate sound.
            if (GTA.Game.IsControlJustReleased(GTA.Control.VehicleBrake) && sequence == "engine" && playerPed.IsInHeli)
            {
                wc_decelerate = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Decelerate));
                player_decelerate = new DirectSoundOut();
                if (player_decelerate.PlaybackState != PlaybackState.Playing)
                {
                    player_decelerate.Init(wc_decelerate);
                    player_decelerate.Play();
                }
            }
        }
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Same entry check as the Enter control branch in OnTick, triggered by the F key.
            if (e.KeyCode == Keys.F)
            {
                if (start == "off" || !playerPed.IsInVehicle())
                {
                    playervehicule = Function.Call<Vehicle>(Hash.GET_VEHICLE_PED_IS_ENTERING, playerPed);
                    if (playervehicule != null)
                    {
                        type_vehicule = playervehicule.DisplayName;
                        LogHelper.WriteToFile(" => " + playervehicule.ToString() + " " + type_vehicule + " " + playervehicule.Model.ToString(), "OnKeyDown");
                        if (playervehicule.Model.IsHelicopter)
                        {
                            Function.Call(Hash.SET_VEHICLE_ENGINE_ON, playervehicule, false, false, true);
                            playervehicule.HeliBladesSpeed = 0;
                            playervehicule.IsInvincible = true;
                            ignition = "off";

                            helico_ped = tab_helico[0];
                            for (int i = 0; i < nombres_helico; i++)
                            {
                                if (type_vehicule == tab_helico[i].Nom)
                                {
                                    helico_ped = tab_helico[i];
                                    LogHelper.WriteToFile(" => " + helico_ped.Nom + " " + tab_helico[i].Nom, "OnKeyDown");
                                }
                            }
                        }
                        //sortie du mode script helico
                        else { Function.Call(Hash.SET_VEHICLE_ENGINE_ON, playervehicule, false, true, false); }

                    }
                }
            }
        }
        private void OnKeyUp(object sender, KeyEventArgs e)
        {         
            // toggle_fps, F7 unless the INI sets another key, shows or hides the menu.
            if (e.KeyCode == toggle_fps)
            {
                if (menu.Visible == false)
                {
                    menu.Visible = true;
                }
                else { menu.Visible = false; }
            }
            if (e.KeyCode == Keys.Add)
            {
                if (start == "on" && playerPed.IsInHeli)
                {
                    // Rebuilt from the active profile, because the constructor's player used the
                    // first profile's sound.
                    soundplayer1 = new SoundPlayer(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engine);
                    wc_engineon = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engineon));
                    player_engineon = new DirectSoundOut();
                    player_engineon.Init(wc_engineon);
                    player_engineon.Play();
                    sequence = "engineondebut";
                    panel = 3;
                    // retardtimefin sets when the ignition loop stops and retardtime sets when the
                    // engine loop starts; both count timer ticks.
                    retardtimefin = helico_ped.Retardfin_init;
                    action = "engine";
                    fps = Convert.ToInt32(GTA.Game.FPS);                    
                    retardtime = helico_ped.Retard_engine;
                    // Engine running with full tank health, and blades reset to 0 so the ramp
                    // starts from rest.
                    playerPed.CurrentVehicle.IsEngineRunning = true;
                    ignition = "on";
                    playerPed.CurrentVehicle.PetrolTankHealth = 1000;
                    playerPed.CurrentVehicle.HeliBladesSpeed = 0;
                    monaction = "collectifup";
                    // The ramp waits retard ticks, then runs lapscommande ticks. With defaults
                    // that is 0 ticks and then 400 ticks, about 100 seconds.
                    retard = helico_ped.Retard_collectifup;
                    lapscommande = helico_ped.Dureeengineon;
                    moncompteurfin = helico_ped.Moncompteurfin_engineon;
                    // Stopped when the ramp ends, giving the duration shown in debug.
                    sw.Start();
                }
            }
            if (e.KeyCode == Keys.Subtract)
            {
                if (start == "on" && playerPed.IsInHeli)
                {
                    wc_engineoff = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engineoff));
                    player_engineoff = new DirectSoundOut();
                    player_engineoff.Init(wc_engineoff);
                    player_engineoff.Play();
                    sequence = "engineoffdebut";
                    panel = 3;
                    // Here retardtimefin delays stopping the engine loop.
                    retardtimefin = helico_ped.Retardfin_engine;
                    monaction = "collectifdown";
                    // Spin-down ramp. When it ends, the timer sets start to off and panel to 1.
                    retard = helico_ped.Retard_collectifdown;
                    lapscommande = helico_ped.Dureeengineoff;
                    moncompteurfin = helico_ped.Moncompteurfin_engineoff;

                    sw.Start();
                }
            }
            if (e.KeyCode == Keys.Multiply)
            {
                if (playerPed.IsInHeli)
                {
                    // A position above zero is treated as playing. panelradio picks the radio
                    // sprite that OnTick draws.
                    if (player_radio.GetPosition() > 0)
                    {
                        player_radio.Stop();
                        panelradio = 0;
                    }
                    else { player_radio.Play(); panelradio = 1; }
                }
            }
            // Z and S play the same accelerate and decelerate sounds that releasing the throttle
            // or brake control plays.
            if (e.KeyCode == Keys.Z)
            {
                if (sequence == "engine" && playerPed.IsInHeli)
                {
                    wc_accelerate = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Accelerate));
                    player_accelerate = new DirectSoundOut();
                    if (player_accelerate.PlaybackState != PlaybackState.Playing)
                    {
                        player_accelerate.Init(wc_accelerate);
                        player_accelerate.Play();
                    }
                }
            }
            if (e.KeyCode == Keys.S)
            {
                if (sequence == "engine" && playerPed.IsInHeli)
                {
                    wc_decelerate = new WaveChannel32(new WaveFileReader(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Decelerate));
                    player_decelerate = new DirectSoundOut();
                    if (player_decelerate.PlaybackState != PlaybackState.Playing)
                    {
                        player_decelerate.Init(wc_decelerate);
                        player_decelerate.Play();
                    }
                }
            }
            if (e.KeyCode == Keys.I)
            {
                if (playerPed.IsInVehicle() && playerPed.IsInHeli)
                {
                    // Only the first press from off switches the native engine off and clears
                    // invincibility. Later presses just rearm the ignition.
                    if (start == "off")
                    {
                        start = "on";
                        // Acts on playervehicule, the vehicle captured when the player entered,
                        // rather than on CurrentVehicle.
                        Function.Call(Hash.SET_VEHICLE_ENGINE_ON, playervehicule, false, false, true);
                        playerPed.CurrentVehicle.HeliBladesSpeed = 0;
                        playerPed.CurrentVehicle.IsInvincible = false;
                    }
                    // New player for the active profile's ignition sound. OnTick starts it once
                    // Retard_init ticks have passed.
                    soundplayer2 = new SoundPlayer(".\\Scripts\\VALRADEX\\VALRADEX_sounds\\" + helico_ped.Engineinit);
                    action = "engineinit";
                    retardtime = helico_ped.Retard_init;
                    panel = 2;
                }
            }
        }
        #endregion
    }
}
