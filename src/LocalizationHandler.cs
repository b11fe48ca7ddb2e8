using System;
using System.Collections.Generic;

/// <summary>
/// Class that handles the localization of a HMI 
/// </summary>
public class LocalizationHandler
{
    //*********************************************
    //** members	
    //*********************************************
    /// <summary>
    /// List of the names of all the dictionaries of texts 
    /// in a language that have been added, in the foreseen 
    /// resolution preference.
    /// </summary>
    List<string> dictionaryNames = new List<string>();

    /// <summary>
    /// Dictionary which relates the all the names with the 
    /// corresponding dictionaries of texts 
    /// in each language.
    /// </summary>
    Dictionary<string, Dictionary<string, string>> m_LanguageTextsOfDictionaries = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Dictionary of all the texts in each language
    /// </summary>
    Dictionary<string, string> m_CurrentLanguageTexts = new Dictionary<string, string>();

    /// <summary>
    /// Dictionary of all the references being used in each text 
    /// of each of the languages. Keys and references are in lower-case (not case sensitive)
    /// </summary>
    Dictionary<string, string> m_CurrentReferencedKeys = new Dictionary<string, string>();

    /// <summary>
    /// Dictionary of all the texts in each language
    /// </summary>
    Dictionary<string, string> m_CurrentDictionaryOfKeys = new Dictionary<string, string>();


    //*********************************************
    //** public methods
    #region public methods

    /// <summary>
    /// Add dictionaries with the translation for multi-language support from a Dictionary of Dictionaries
    /// </summary>
    /// <param name="languageTextsOfDictionaries">The Dictionary of the dictionaries of texts in the new languages to be included</param>
    public void AddLanguageTexts(Dictionary<string, Dictionary<string, string>> languageTextsOfDictionaries)
    {
        // Each topic is stored first, and the merged texts are rebuilt once at the end rather than
        // per topic.
        foreach (string dictionaryName in languageTextsOfDictionaries.Keys)
        {
            AddLanguageTextsNoRecalculate(dictionaryName, languageTextsOfDictionaries[dictionaryName]);
        }

        RecalculateCurrentLanguageTexts();
    }

    /// <summary>
    /// Add dictionaries with the given dictionaries 
    /// </summary>
    /// <param name="languageTexts">The dictionary of texts of resolution preference with the corresponding name</param>
    public void AddLanguageTexts(string topic, Dictionary<string, string> languageTexts)
    {
        AddLanguageTextsNoRecalculate(topic, languageTexts);

        RecalculateCurrentLanguageTexts();
    }

    /// <summary>
    /// Removes all the multi-language supports, including the list of references as well
    /// </summary>
    public void RemoveAllLanguageTexts()
    {
        RemoveLanguageTexts(new List<string>(this.dictionaryNames));
    }

    /// <summary>
    /// Removes the multi-language supports of the given collection of dictionaries
    /// </summary>
    /// <param name="dictionaryNames">The collection of names of dictionaries to be removed </param>
    public void RemoveLanguageTexts(List<string> dictionaryNames)
    {
        foreach (string dictionaryName in dictionaryNames)
        {
            RemoveLanguageTextsNoRecalculate(dictionaryName);
        }
        RecalculateCurrentLanguageTexts();
    }

    /// <summary>
    /// Removes the text for a given dictionary 
    /// </summary>
    /// <param name="dictionaryName">The name of dictionary of texts with the references removed </param>
    public void RemoveLanguageTexts(string dictionaryName)
    {
        RemoveLanguageTextsNoRecalculate(dictionaryName);

        RecalculateCurrentLanguageTexts();
    }

    /// <summary>
    /// Gets the translated text, according to the native language, corresponding to given key 
    /// </summary>
    /// <param name="key"> The language agnostic key to search the text for </param>
    /// <param name="variables">Optional. Variables sent by the user so they habe been already computed in order to return the text</param>
    /// <returns>The translated text or an empty string </returns>
    public string Get(string key, Dictionary<string, string> variables = null)
    {
        // Lookup is case-insensitive because keys were lowered when merged. An unknown key returns
        // an empty string.
        string text = string.Empty;
        string lowKey = key.ToLower();
        if (!string.IsNullOrEmpty(lowKey))
        {
            if (m_CurrentLanguageTexts.ContainsKey(lowKey))
            {
                text = m_CurrentLanguageTexts[lowKey];
            }
        }

        if (!string.IsNullOrEmpty(text))
        {
            if (variables != null)
            {
                foreach (string varName in variables.Keys)
                {
                    // Only the first "{name}" occurrence per variable is replaced, matched
                    // case-insensitively. For "Hi {n}!", pos is 3 and posEnd is 5, the closing
                    // brace.
                    int pos = text.ToLower().IndexOf("{" + varName.ToLower() + "}");
                    int posEnd = pos + varName.Length + 1;
                    if (pos >= 0 && posEnd < text.Length)
                    {
                        string left = string.Empty;
                        if (pos > 0)
                        {
                            left = text.Substring(0, pos);
                        }

                        // The value goes in as given. A variable handled later in the loop can
                        // still replace a placeholder that this value introduces.
                        left = left + variables[varName];
                        // Text after the closing brace is kept only if there is any. "Hi {n}" has
                        // Length 6 and posEnd 5, so no tail is added.
                        if (posEnd < text.Length - 1)
                        {
                            left = left + text.Substring(posEnd + 1);
                        }

                        text = left;
                    }
                }
            }
        }

        return text;
    }

    /// <summary>
    /// Gets the collection of dictionaries with all the currently supported language translations
    /// </summary>
    /// <returns>The Dictionary with all the texts by the supported languages</returns>
    public Dictionary<string, string> GetLanguageTexts()
    {
        // Returns the live dictionary. Edits by callers change lookups and are wiped at the next
        // recalculation.
        return m_CurrentLanguageTexts;
    }

    /// <summary>
    /// Gets the all the indirections references of keys of all the texts in any of the dictionaries.
    /// </summary>
    /// <returns>The Dictionary of all the references indirections of each  of the texts, or empty set it not specified</returns>
    public Dictionary<string, string> GetReferencedKeys()
    {
        return m_CurrentReferencedKeys;
    }

    /// <summary>
    /// Gets all the dictionaries of all the texts in any of the dictionaries.
    /// </summary>
    /// <returns>The Dictionary with all the zone names of each of the texts, or empty set it not specified</returns>
    public Dictionary<string, string> GetDictionaryOfKeys()
    {
        return m_CurrentDictionaryOfKeys;
    }

    /// <summary>
    /// Gets the referenced key corresponding to a given key .
    /// </summary>
    /// <param name="key">The key sent to retrieve the associated value</param>
    /// <returns>The value corresponding to the key, or the same key if not defined</returns>
    public string GetReferencedKey(string key)
    {
        // Falls back to the key exactly as passed, not lower-cased.
        string referencedKey = key;
        string lowKey = key.ToLower();
        if (m_CurrentReferencedKeys.ContainsKey(lowKey))
        {
            referencedKey = m_CurrentReferencedKeys[lowKey];
        }

        return referencedKey;
    }

    /// <summary>
    /// Gets the name of the dicctionary defining a given key
    /// </summary>
    /// <param name="key">The key sent to retrieve the dicitonary from</param>
    /// <returns>The name of the dictionary where this key is defined, or an empty string if not defined</returns>
    public string GetDictionaryOfKey(string key)
    {
        string dictionary = string.Empty;
        string lowKey = key.ToLower();
        if (m_CurrentDictionaryOfKeys.ContainsKey(lowKey))
        {
            dictionary = m_CurrentDictionaryOfKeys[lowKey];
        }

        return dictionary;
    }
    #endregion

    //*********************************************
    //** private methods
    #region private methods

    /// <summary>
    /// Removes the translation for a given dictionary of translations 
    /// in a language for the HMI without forcing a complete
    /// recalculation
    /// ///</summary>
    /// <param name="dictionaryName">The name of the dictionary to be removed </param>
    void RemoveLanguageTextsNoRecalculate(string dictionaryName)
    {
        // Unknown names are ignored.
        if (m_LanguageTextsOfDictionaries.ContainsKey(dictionaryName))
        {
            m_LanguageTextsOfDictionaries.Remove(dictionaryName);
        }
        dictionaryNames.Remove(dictionaryName);
    }

    /// <summary>
    /// Add a dictionary with the translation for multi-language support in a given language
    /// without forcing a complete recalculation
    /// ///</summary>
    /// <param name="languageTexts">The dictionary of texts of resolution preference with the corresponding name</param>
    void AddLanguageTextsNoRecalculate(string dictionaryName, Dictionary<string, string> languageTexts)
    {
        // A null set of texts is ignored. Re-adding an existing name replaces its texts but keeps
        // its original precedence position.
        if (languageTexts != null)
        {
            m_LanguageTextsOfDictionaries[dictionaryName] = languageTexts;
            if (!dictionaryNames.Contains(dictionaryName))
            {
                dictionaryNames.Add(dictionaryName);
            }
        }
    }

    /// <summary>
    /// Recalculates the multi-language supports, according to the order in which the resolutions have been added
    /// </summary>
    void RecalculateCurrentLanguageTexts()
    {
        // Full rebuild, where dictionaries later in dictionaryNames override earlier ones per
        // lowered key. If "ui" maps "OK" to "Accept" and a later "menu" maps "ok" to "Fine", the
        // result is "Fine" from "menu".
        m_CurrentLanguageTexts.Clear();
        m_CurrentReferencedKeys.Clear();
        m_CurrentDictionaryOfKeys.Clear();

        Dictionary<string, string> tmpTexts = new Dictionary<string, string>();
        foreach (string dictionaryName in dictionaryNames)
        {
            if (m_LanguageTextsOfDictionaries.ContainsKey(dictionaryName))
            {
                Dictionary<string, string> currentTexts = m_LanguageTextsOfDictionaries[dictionaryName];

                foreach (string key in currentTexts.Keys)
                {
                    // note that it replaces the keys already defined for overriden resolutions
                    string loweredKey = key.ToLower();
                    // Keys that differ only in case collapse into one entry, and the last one
                    // iterated wins.
                    tmpTexts[loweredKey] = currentTexts[key];

                    // in addition to all the translations, maintain a reference of the dictionary they belong to
                    m_CurrentDictionaryOfKeys[loweredKey] = dictionaryName;
                }
            }
        }

        foreach (string key in tmpTexts.Keys)
        {
            string value = tmpTexts[key];
            string referencedKey;
            string resultantText;
            ResolveReferences(tmpTexts, key, value, out referencedKey, out resultantText);
            // copy the texts to the proper dictionary
            m_CurrentLanguageTexts[key] = resultantText;

            // if the value of the key was modified, add a referece into our dictionary
            if (!string.IsNullOrEmpty(referencedKey))
            {
                // Only an empty key is skipped, because referencedKey starts as the key itself.
                // Unreferenced keys therefore map to themselves.
                m_CurrentReferencedKeys[key] = referencedKey;

                // we also need to maintain the dictionary around for this reference so we can recreate references back to the corresponding dictionary when changing language
                m_CurrentDictionaryOfKeys[key] = m_CurrentDictionaryOfKeys[referencedKey];
            }
        }
    }

    /// <summary>
    /// Resolve the corresponding text of the key considering all the references found 
    /// within the dictionary
    /// </summary>
    /// <param name="dictionary">The dictionary of translations</param>
    /// <param name="key">The language agnostic key to search the text for</param>
    /// <param name="value">The corresponding text in the unique languages </param>
    /// <param name="referencedKey">The referenced key computed or the same key in case none is defined</param>
    /// <param name="referencedValue">The resultant text considering all of the references or the same value in case none is defined</param>
    static void ResolveReferences(Dictionary<string, string> dictionary, string key, string value, out string referencedKey, out string referencedValue)
    {
        // Only a value that is entirely "{otherkey}" is followed, and it is followed repeatedly
        // until a key repeats. With a = "{b}", b = "{c}" and c = "Go", a resolves to key "c" and
        // text "Go".
        referencedKey = key;
        referencedValue = value;
        HashSet<string> visitedKeys = new HashSet<string> { key };
        // key references are specified between curly braces
        while (!string.IsNullOrEmpty(referencedValue) && referencedValue.Length > 2 && referencedValue.Substring(0, 1) == "{" && referencedValue.Substring(referencedValue.Length - 1, 1) == "}")
        {
            // The inner name is lowered to match the lowered keys. "{}" fails the length check and
            // stays literal text.
            string indirectedKey = referencedValue.Substring(1, referencedValue.Length - 2).ToLower();

            // if the text just specifies the indirection to a key that does not exist, ore reference whatever we have so far and get out
            if (!dictionary.ContainsKey(indirectedKey) || !visitedKeys.Add(indirectedKey))
            {
                // A missing or repeated target keeps what was resolved so far. a = "{zz}" with no
                // zz stays "{zz}" under key a, and a = "{a}" stays "{a}".
                break;
            }

            // follow the path of keys indirections
            referencedKey = indirectedKey;
            referencedValue = dictionary[referencedKey];
        }
    }
    #endregion
}
