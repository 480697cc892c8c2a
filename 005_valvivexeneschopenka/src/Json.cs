using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Rozšíření o JSON
    /// </summary>
    [ComVisible(false)]
    public class Json : JObject, IDisposable
    {
        /// <summary>
        /// Poslední zachycená výjimka
        /// </summary>
        public Exception lastException { get; private set; }

        /// <summary>
        /// Načte JSON ze souboru
        /// </summary>
        /// <param name="fileName">Název souboru</param>
        /// <returns>Příjmová: úspěch<newpara/>
        /// Poslední zachycená výjimka je lastException<newpara/>
        /// Prerekvizity: Žádné<newpara/>
        /// Dopředná: lastException<newpara/><newpara/></returns>
        public bool Load(string fileName)
        {
            // lastException is reset on every call, so it describes only this call.
            lastException = null;
            bool result = true;
            // A missing file returns false with lastException still null.
            if (!File.Exists(fileName))
            {
                result = false;
                return result;
            }

            try
            {
                // Properties are merged into this object. A key that already exists makes Add
                // throw, and the properties merged before it stay.
                foreach (var item in JObject.Parse(System.IO.File.ReadAllText(fileName)))
                    Add(item.Key, item.Value);
            }
            catch (Exception ex)
            {
                result = false;
                lastException = ex;
            }
            return result;
        }

        /// <summary>
        /// Uloží JSON do souboru
        /// </summary>
        /// <param name="fileName">Název souboru</param>
        /// <param name="silent">Tichý režim bez uživatelských otázek <br/>
        ///     Default: False</param>
        /// <returns>Příjmová: úspěch<newpara/>
        /// Poslední zachycená výjimka je lastException<newpara/>
        /// Prerekvizity: Žádné<newpara/>
        /// Dopředná: lastException<newpara/><newpara/></returns>
        /// <remarks>
        ///     Pokud není operace silent, tak se v případě chybějící složky uživatele ptá zda má složku vytvořit
        /// </remarks>
        public bool Save(string fileName, bool silent = false)
        {
            bool result = true;
            lastException = null;

            //zajištění zda existuje cesta k souboru, a pokud ne, vytvoříme ji
            var dir = System.IO.Path.GetDirectoryName(fileName);
            // A file name without a directory part gives an empty dir and skips the check.
            if (!String.IsNullOrWhiteSpace(dir) && !Directory.Exists(dir))
            {
                DialogResult chce = DialogResult.None;
                if (!silent)
                {
                    string question = $"Adresář '{dir}' pro uložení souboru neexistuje.\nChcete ji vytvořit?";
                    chce = MessageBox.Show(null, question, "Dotaz", System.Windows.Forms.MessageBoxButtons.YesNo);
                }
                // In silent mode the directory is created without asking. If the user declines,
                // the method returns false with lastException null.
                if (chce == DialogResult.Yes || silent)
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                    }
                    catch (Exception ex)
                    {
                        lastException = ex;
                        // This message box is shown even in silent mode.
                        MessageBox.Show(null, $"Adresář '{dir}' se nepodařilo vytvořit.", "Chyba");
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            try
            {
                // ToString() writes indented JSON and replaces any existing file.
                File.WriteAllText(fileName, ToString());
            }
            catch (Exception ex)
            {
                lastException = ex;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Vrací zda je JSON prázdný
        /// </summary>
        /// <returns>Příjmová: Je JSON prázdnej<newpara/>
        /// Poslední zachycená výjimka je lastException<newpara/>
        /// Prerekvizity: Žádné<newpara/>
        /// Dopředná: lastException<newpara/><newpara/></returns>
        public bool IsEmpty()
        {
            bool result = true;
            lastException = null;
            try
            {
                // Count is the number of top-level properties only.
                result = (Count == 0);
            }
            catch (Exception ex)
            {
                lastException = ex;
            }
            return result;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization. The JSON content stays as it is.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Vrací hodnotu jednoho atributu v JSONu na základě XPathu (key)
        /// </summary>
        /// <param name="key">Hledaný xpath</param>
        /// <returns>Hodnota uzlu</returns>
        public string SelectValue(string key)
        {
            // A missing token gives an empty string. The string cast throws ArgumentException for
            // an object or array token.
            string result = "";

            // načteme nový uzel
            JToken jTK = this.SelectToken(key);
            if (jTK != null)
                result = (string)jTK;

            return result;
        }

        /// <summary>
        /// Vrací hodnotu jednoho atributu v JSONu na základě XPathu (key)
        /// </summary>
        /// <param name="source">Zdroj</param>
        /// <param name="key">Hledaný xpath</param>
        /// <returns>Hodnota uzlu</returns>
        public static string SelectValue(JObject source, string key)
        {
            string result = "";

            // načteme nový uzel
            JToken jTK = source?.SelectToken(key);
            if (jTK != null)
                result = (string)jTK;

            return result;
        }

        /// <summary>
        /// Vrací hodnotu jednoho atributu v JSONu na základě XPathu (key)
        /// </summary>
        /// <param name="source">Zdroj</param>
        /// <param name="key">Hledaný xpath</param>
        /// <returns>Hodnota uzlu</returns>
        public static string SelectValue(JToken source, string key)
        {
            string result = "";

            // načteme nový uzel
            JToken jTK = source?.SelectToken(key);
            if (jTK != null)
                result = (string)jTK;

            return result;
        }

        /// <summary>
        /// Přidá objekt do pole
        /// </summary>
        /// <param name="path">Cesta k poli</param>
        /// <param name="item">Hodnota k přidání</param>
        public void AddObjectToArray(string path, JToken item)
        {
            // Indexes a direct property by name rather than by path. The property must exist and
            // hold a JArray, or the cast or Add fails.
            JArray arr = (JArray) this[path];
            arr.Add(item);
        }

        /// <summary>
        /// Vybere prvek pole
        /// </summary>
        /// <param name="path">Cesta k prvku</param>
        /// <returns></returns>
        public JToken SelectOrCreateArray(string path)
        {
            JToken jtk = null;
            jtk = this.SelectToken(path);
            // When nothing matches, a top-level property named exactly as path is added, holding
            // an empty array. An existing token is returned unchanged, even if it is not an array.
            if (jtk == null)
            {
                this.Add(new JProperty(path, JsonConvert.DeserializeObject<JArray>("[]")));
                jtk = this[path];
            }

            return jtk;
        }
    }

}
