namespace valvivex.interaction.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Tool
    {
        /// <summary>
        /// Převedení z UTF-8 do stringu base64
        /// </summary>
        public static string ToBase64(string value) => Base64.Encode(value);
    }
}
