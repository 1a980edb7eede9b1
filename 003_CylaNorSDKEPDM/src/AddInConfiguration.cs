/*
 * Persists a typed settings object as compressed JSON in a named vault dictionary, and moves it to
 * or from a user-chosen JSON file through file dialogs. Each dictionary entry is keyed by the
 * type's full name, optionally followed by "|" and a hash. A sibling key ending in ".Guid" holds a
 * fresh GUID written on every Save. Load compares that stored GUID with the one held in the
 * AddInConfiguration<T> wrapper and deserializes only when they differ, so repeated loads skip
 * unchanged settings. Save, Load and Delete must be given the same type, dictionary name and hash
 * for their keys to match.
 */
using System;
using System.Windows.Forms;

using EdmLib;

using Newtonsoft.Json;

using CylaNor.SDK.Extensions;

namespace CylaNor.SDK.EPDM
{
    public static class AddInConfiguration
    {
        /// <summary>
        /// Removes both the JSON entry and its ".Guid" sibling, creating the dictionary first if it
        /// does not exist. Example: with T = Foo.Bar and hash "|A", the hash becomes "A" and the
        /// keys removed are "Foo.Bar|A" and "Foo.Bar|A.Guid".
        /// </summary>
        public static void Delete<T>(IEdmVault11 vault, string dictionaryName, string hash = "")
        {
            IEdmDictionary5 d = (vault.GetDictionary(dictionaryName, false) != null) ? vault.GetDictionary(dictionaryName, false) : vault.GetDictionary(dictionaryName, true);

            // A single leading "|" is stripped so callers may pass the hash with or without its
            // separator; an empty hash gives keys with no "|" at all.
            if (hash.StartsWith("|")) hash = hash.Substring(1);

            try
            {
                d.StringRemoveAt(typeof(T).FullName + ((hash == "") ? "" : "|" + hash));
                d.StringRemoveAt(typeof(T).FullName + ((hash == "") ? "" : "|" + hash) + ".Guid");
            }
            catch (Exception fE)
            {
                // Dictionary failures are shown in a vault message box instead of being thrown to
                // the caller.
                vault.MsgBox(0, fE.Message, EdmMBoxType.EdmMbt_OKOnly, "");
            }
        }

        /// <summary>
        /// Writes only the wrapped obj as indented JSON; the GUID is not exported. Cancelling the
        /// dialog, or ending it with an empty file name, returns without opening any file.
        /// </summary>
        public static void Export<T>(AddInConfiguration<T> addInConfiguration, string fileExtension, string filterName, string dialogTitle)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.CheckPathExists = true;
            saveFileDialog.DefaultExt = fileExtension;
            saveFileDialog.Filter = filterName + "|*." + fileExtension;
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.SupportMultiDottedExtensions = true;
            saveFileDialog.Title = dialogTitle;

            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            if (string.IsNullOrEmpty(saveFileDialog.FileName)) return;

            using System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog.OpenFile());

            try
            {
                sw.Write(JsonConvert.SerializeObject(addInConfiguration.obj, Formatting.Indented));
            }
            catch (JsonException fE)
            {
                MessageBox.Show(fE.Message);
            }

            sw.Close();
        }

        /// <summary>
        /// Returns null when the dialog is cancelled or no file is chosen. On a JSON error the
        /// message is shown, and the returned wrapper keeps its default-constructed obj and its new
        /// random GUID.
        /// </summary>
        public static AddInConfiguration<T> Import<T>(string fileExtension, string filterName, string dialogTitle)
        {
            AddInConfiguration<T> vReturn = new AddInConfiguration<T>();

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = fileExtension;
            ofd.Filter = filterName + "|*." + fileExtension;
            ofd.Multiselect = false;
            ofd.SupportMultiDottedExtensions = true;
            ofd.Title = dialogTitle;

            if (ofd.ShowDialog() != DialogResult.OK) return null;
            if (string.IsNullOrEmpty(ofd.FileName)) return null;

            System.IO.StreamReader sr = new System.IO.StreamReader(ofd.OpenFile());

            try
            {
                vReturn.obj = JsonConvert.DeserializeObject<T>(sr.ReadToEnd());
            }
            catch (JsonException fE)
            {
                MessageBox.Show(fE.Message);
            }

            sr.Close();

            return vReturn;
        }

        /// <summary>
        /// A null wrapper is replaced by a new one whose random GUID cannot match a stored one, so
        /// the first call reads the data. If the dictionary does not exist, nothing is read and the
        /// wrapper keeps its current obj.
        /// </summary>
        public static void Load<T>(ref AddInConfiguration<T> AddInConfiguration, IEdmVault11 vault, string dictionaryName, string hash = "")
        {
            if (AddInConfiguration == null) AddInConfiguration = new AddInConfiguration<T>();

            IEdmDictionary5 d = vault.GetDictionary(dictionaryName, false);

            if (hash.StartsWith("|")) hash = hash.Substring(1);
            if (d != null)
            {
                string guid;

                d.StringGetAt(typeof(T).FullName + ((hash == "") ? "" : "|" + hash) + ".Guid", out guid);
                // With no stored GUID a random one is used instead; it differs from the wrapper's,
                // so the JSON entry is still read if present.
                if (guid == null) guid = Guid.NewGuid().ToString();
                if (AddInConfiguration.guid.ToString() != guid)
                {
                    string inputJSON;

                    d.StringGetAt(typeof(T).FullName + ((hash == "") ? "" : "|" + hash), out inputJSON);
                    // Missing JSON leaves both obj and the wrapper's GUID untouched.
                    if (inputJSON == null) return;

                    try
                    {
                        // Decompress reverses the Compress applied by Save before the text is
                        // parsed.
                        AddInConfiguration.obj = JsonConvert.DeserializeObject<T>(inputJSON.Decompress());
                    }
                    catch (JsonException fE)
                    {
                        vault.MsgBox(0, fE.Message, EdmMBoxType.EdmMbt_OKOnly, "");
                    }

                    // The GUID is recorded even after a JSON error, so the same stored version is
                    // not parsed again on the next Load.
                    AddInConfiguration.guid = new Guid(guid);
                }
            }
        }

        /// <summary>
        /// Writes the GUID key before the JSON key, then stores the same GUID in the wrapper. A
        /// following Load with the same keys therefore sees a match and skips deserializing.
        /// </summary>
        public static void Save<T>(ref AddInConfiguration<T> AddInConfiguration, IEdmVault11 Vault, string dictionaryName, string hash = "")
        {
            IEdmDictionary5 d = (Vault.GetDictionary(dictionaryName, false) != null) ? Vault.GetDictionary(dictionaryName, false) : Vault.GetDictionary(dictionaryName, true);
            Guid guid = Guid.NewGuid();

            if (hash.StartsWith("|")) hash = hash.Substring(1);

            try
            {
                d.StringSetAt(typeof(T).FullName + ((hash == "") ? "" : "|" + hash) + ".Guid", guid.ToString());
                d.StringSetAt(typeof(T).FullName + ((hash == "") ? "" : "|" + hash), JsonConvert.SerializeObject(AddInConfiguration.obj).Compress());
            }
            catch (JsonException fE)
            {
                Vault.MsgBox(0, fE.Message, EdmMBoxType.EdmMbt_OKOnly, "");
                // Serialization runs after the GUID key is written, so on this path the stored
                // GUID is new but the wrapper keeps its old one; the next Load sees a mismatch and
                // rereads the stored JSON.
                return;
            }

            AddInConfiguration.guid = guid;
        }
    }

    /// <summary>
    /// Pairs a settings object with the GUID of the stored version it was last loaded from or saved
    /// as. obj is created through Activator.CreateInstance, so T needs a public parameterless
    /// constructor or must be a value type.
    /// </summary>
    public class AddInConfiguration<T> : ICloneable
    {
        public Guid guid = Guid.NewGuid();
        public T obj = Activator.CreateInstance<T>();

        public object Clone()
        {
            // Deep-copies obj by a JSON round trip, so only what Json.NET serializes carries over;
            // the GUID is copied as is.
            return new AddInConfiguration<T>() { guid = this.guid, obj = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(this.obj)) };
        }
    }
}
