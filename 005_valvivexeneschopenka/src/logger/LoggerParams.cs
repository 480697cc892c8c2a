namespace valvivex.eneschopenka.logger
{
    /// <summary>
    /// Pojmenovaná hodnota pro zápis do logu
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LoggerParams
    {
        public string name { get; }

        public object value { get; }

        public LoggerParams(string name, object value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
