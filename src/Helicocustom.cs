/*
 * Holds one helicopter's tuning profile: sound file names, countdown lengths in 250 ms timer
 * ticks, and blade-speed rates. BaseScript builds one profile per INI section, scaling several
 * values by four and deriving the two auto rates. It then picks the profile whose Nom equals the
 * vehicle's display name and reads it through the properties while sequences run. Every property
 * reads or writes the public field beside it, so both routes reach the same storage.
 */
namespace BaseScript
{
    public class Helico
    {
        /// <summary>
        /// Compared exactly, case included, with the vehicle's DisplayName when a profile is
        /// chosen. The first profile serves as the fallback when nothing matches.
        /// </summary>
        public string nom_helico;
        /// <summary>
        /// Multiplier on inc_palesspeedauto. Each timer tick raises the blade speed by their
        /// product, so with the default 0.001 and a 400-tick spin-up, each tick adds 0.0000025.
        /// </summary>
        public float inc_palesspeed;
        /// <summary>
        /// Same role as inc_palesspeed for the spin-down ramp, subtracting instead of adding.
        /// </summary>
        public float dec_palesspeed;
        /// <summary>
        /// File name only; the loader prefixes the sounds folder. It loops once the ignition
        /// countdown ends.
        /// </summary>
        public string son_engineinit;
        /// <summary>
        /// Ignition countdown in 250 ms ticks. The loader multiplies the INI value by four, so 2 in
        /// the file waits 8 ticks.
        /// </summary>
        public int retard_init;
        public int retardfin_init;
        /// <summary>
        /// Ticks the timer counts down before the spin-up ramp changes the blade speed at all.
        /// </summary>
        public int retard_collectifup;
        public string son_engineon;
        /// <summary>
        /// Length of the spin-up ramp in ticks after the loader's ×4 scaling. It seeds the ramp
        /// counter, and its reciprocal gives inc_palesspeedauto; zero ends the ramp on the first
        /// tick.
        /// </summary>
        public int duree_engineon;
        public int lapscommande_engineon;
        public int moncompteurfin_engineon;
        /// <summary>
        /// Ticks between starting the looped engine sound and stopping the start-up sound. This
        /// value is not scaled by four.
        /// </summary>
        public int retardfin_engineon;
        public string son_engine;
        /// <summary>
        /// Ticks from the spin-up key until the looped engine sound starts; the default 1400
        /// becomes 5600 after scaling.
        /// </summary>
        public int retard_engine;
        public int retardfin_engine;
        public string son_accelerate;
        public string son_decelerate;
        public int retard_collectifdown;
        public string son_engineoff;
        public int duree_engineoff;
        public int lapscommande_engineoff;
        public int moncompteurfin_engineoff;
        /// <summary>
        /// Blade-speed threshold. During a spin-down, once the speed drops below it, the engine is
        /// switched off and the tank health set to zero.
        /// </summary>
        public float palesspeed_stopengine;

        /// <summary>
        /// Derived as 1 / duree_engineon, so the default 400 ticks gives 0.0025. A zero duration
        /// gives float infinity rather than an exception.
        /// </summary>
        public float inc_palesspeedauto;
        /// <summary>
        /// Derived the same way from duree_engineoff.
        /// </summary>
        public float dec_palesspeedauto;

        public string Nom
        {
            get { return nom_helico; }
            set { nom_helico = value; }
        }
        public float Inc_palesspeed
        {
            get { return inc_palesspeed; }
            set { inc_palesspeed = value; }
        }
        public float Dec_palesspeed
        {
            get { return dec_palesspeed; }
            set { dec_palesspeed = value; }
        }
        public string Engineinit
        {
            get { return son_engineinit; }
            set { son_engineinit = value; }
        }
        public int Retard_init
        {
            get { return retard_init; }
            set { retard_init = value; }
        }
        public int Retardfin_init
        {
            get { return retardfin_init; }
            set { retardfin_init = value; }
        }
        public int Retard_collectifup
        {
            get { return retard_collectifup; }
            set { retard_collectifup = value; }
        }
        public string Engineon
        {
            get { return son_engineon; }
            set { son_engineon = value; }
        }
        /// <summary>
        /// The raw INI value is held only briefly; the loader overwrites it with four times itself
        /// before deriving the rate.
        /// </summary>
        public int Dureeengineon
        {
            get { return duree_engineon; }
            set { duree_engineon = value; }
        }
        public int Lapscommande_engineon
        {
            get { return lapscommande_engineon; }
            set { lapscommande_engineon = value; }
        }
        public int Moncompteurfin_engineon
        {
            get { return moncompteurfin_engineon; }
            set { moncompteurfin_engineon = value; }
        }
        public int Retardfin_engineon
        {
            get { return retardfin_engineon; }
            set { retardfin_engineon = value; }
        }
        public string Engine
        {
            get { return son_engine; }
            set { son_engine = value; }
        }
        public int Retard_engine
        {
            get { return retard_engine; }
            set { retard_engine = value; }
        }
        public int Retardfin_engine
        {
            get { return retardfin_engine; }
            set { retardfin_engine = value; }
        }
        public string Accelerate
        {
            get { return son_accelerate; }
            set { son_accelerate = value; }
        }
        public string Decelerate
        {
            get { return son_decelerate; }
            set { son_decelerate = value; }
        }
        public int Retard_collectifdown
        {
            get { return retard_collectifdown; }
            set { retard_collectifdown = value; }
        }
        public string Engineoff
        {
            get { return son_engineoff; }
            set { son_engineoff = value; }
        }
        public int Dureeengineoff
        {
            get { return duree_engineoff; }
            set { duree_engineoff = value; }
        }
        public int Lapscommande_engineoff
        {
            get { return lapscommande_engineoff; }
            set { lapscommande_engineoff = value; }
        }
        public int Moncompteurfin_engineoff
        {
            get { return moncompteurfin_engineoff; }
            set { moncompteurfin_engineoff = value; }
        }
        public float Palesspeed_stopengine
        {
            get { return palesspeed_stopengine; }
            set { palesspeed_stopengine = value; }
        }
        public float Inc_palesspeedauto
        {
            get { return inc_palesspeedauto; }
            set { inc_palesspeedauto = value; }
        }
        public float Dec_palesspeedauto
        {
            get { return dec_palesspeedauto; }
            set { dec_palesspeedauto = value; }
        }
    }
}
