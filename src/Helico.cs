/*
 * Holds one set of named settings as plain get/set properties, with no logic, validation or links
 * between members. Strings, ints and floats are stored exactly as given, so an unset string reads
 * back null and an unset number reads back zero. Some properties wrap an m_ field and others are
 * auto-properties, but callers see no difference between them.
 */
namespace BaseScript
{
    public class Helico
    {
        /// <summary>
        /// Backing fields for the wrapped properties below; each one is read and written only
        /// through its matching property, so renaming or retyping a field means changing that
        /// property as well.
        /// </summary>
        private string m_nom;
        private float m_inc_palesspeed;
        private float m_dec_palesspeed;
        private string m_engineinit;
        private int m_retard_init;
        private string m_engineon;
        private int m_dureeengineon;
        private int m_retard_collectifup;
        private int m_lapscommande_engineon;
        private int m_moncompteurfin_engineon;
        private int m_retardfin_engineon;
        private string m_engine;
        private int m_retard_engine;
        private int m_retardfin_engine;
        private string m_engineoff;
        private int m_dureeengineoff;
        private int m_retard_collectifdown;
        private int m_lapscommande_engineoff;
        private int m_moncompteurfin_engineoff;
        private float m_palesspeed_stopengine;

        /// <summary>
        /// Nom accepts null or empty strings as they are; nothing here checks or trims the value.
        /// </summary>
        public string Nom
        {
            get { return m_nom; }
            set { m_nom = value; }
        }

        /// <summary>
        /// Inc_palesspeedauto and Dec_palesspeedauto have no m_ field, unlike Inc_palesspeed and
        /// Dec_palesspeed below, so their values can only be reached through the property.
        /// </summary>
        public float Inc_palesspeedauto { get; set; }

        public float Dec_palesspeedauto { get; set; }

        public float Inc_palesspeed
        {
            get { return m_inc_palesspeed; }
            set { m_inc_palesspeed = value; }
        }

        public float Dec_palesspeed
        {
            get { return m_dec_palesspeed; }
            set { m_dec_palesspeed = value; }
        }

        public string Engineinit
        {
            get { return m_engineinit; }
            set { m_engineinit = value; }
        }

        /// <summary>
        /// Integer settings such as this one take any value, including negatives; any unit or range
        /// is left to the code that reads them.
        /// </summary>
        public int Retard_init
        {
            get { return m_retard_init; }
            set { m_retard_init = value; }
        }

        /// <summary>
        /// Retardfin_init is an auto-property, while Retard_init and the other retard values wrap
        /// m_ fields.
        /// </summary>
        public int Retardfin_init { get; set; }

        public string Engineon
        {
            get { return m_engineon; }
            set { m_engineon = value; }
        }

        public int Dureeengineon
        {
            get { return m_dureeengineon; }
            set { m_dureeengineon = value; }
        }

        public int Retard_collectifup
        {
            get { return m_retard_collectifup; }
            set { m_retard_collectifup = value; }
        }

        public int Lapscommande_engineon
        {
            get { return m_lapscommande_engineon; }
            set { m_lapscommande_engineon = value; }
        }

        public int Moncompteurfin_engineon
        {
            get { return m_moncompteurfin_engineon; }
            set { m_moncompteurfin_engineon = value; }
        }

        public int Retardfin_engineon
        {
            get { return m_retardfin_engineon; }
            set { m_retardfin_engineon = value; }
        }

        /// <summary>
        /// Engine is a string setting like Engineinit, Engineon and Engineoff, and defaults to null
        /// until assigned.
        /// </summary>
        public string Engine
        {
            get { return m_engine; }
            set { m_engine = value; }
        }

        public int Retard_engine
        {
            get { return m_retard_engine; }
            set { m_retard_engine = value; }
        }

        public int Retardfin_engine
        {
            get { return m_retardfin_engine; }
            set { m_retardfin_engine = value; }
        }

        /// <summary>
        /// Accelerate and Decelerate are string auto-properties with no m_ field; both read back
        /// null until set.
        /// </summary>
        public string Accelerate { get; set; }

        public string Decelerate { get; set; }

        public string Engineoff
        {
            get { return m_engineoff; }
            set { m_engineoff = value; }
        }

        public int Dureeengineoff
        {
            get { return m_dureeengineoff; }
            set { m_dureeengineoff = value; }
        }

        public int Retard_collectifdown
        {
            get { return m_retard_collectifdown; }
            set { m_retard_collectifdown = value; }
        }

        public int Lapscommande_engineoff
        {
            get { return m_lapscommande_engineoff; }
            set { m_lapscommande_engineoff = value; }
        }

        public int Moncompteurfin_engineoff
        {
            get { return m_moncompteurfin_engineoff; }
            set { m_moncompteurfin_engineoff = value; }
        }

        /// <summary>
        /// As with the other floats, an unset Palesspeed_stopengine reads back as zero.
        /// </summary>
        public float Palesspeed_stopengine
        {
            get { return m_palesspeed_stopengine; }
            set { m_palesspeed_stopengine = value; }
        }
    }
}
