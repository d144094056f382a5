/*
 * Loads the localized strings for one language from a tab-separated text resource and serves them
 * by LocalizationID. InitLanguage maps the operating system language to an enabled Language and
 * falls back to DefaultLanguage. SetLanguage reloads the whole table on each call. GetString falls
 * back to the id's name when no text is loaded. AdaptFont separately swaps a GUIStyle's font for a
 * sized variant taken from the scene's CommonAssets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationManager
{
        private static LocalizationManager _instance;
       
        /// <summary>
        /// Member names are used verbatim in the resource path built by LoadLocKit, so renaming one
        /// changes which folder is read.
        /// </summary>
        public enum Language
        {
            English,
            French,
            German,
            Italian,
            Spanish
        }
    
        public Language DefaultLanguage;
        public Language CurrentLanguage;

        /// <summary>
        /// UseEnglish is read only by IsLanguageSupported; InitLanguage never tests it.
        /// </summary>
        public bool UseFrench = true;
        public bool UseEnglish = true;
        public bool UseGerman = true;
        public bool UseSpanish = true;
        public bool UseItalian = true;
        
        /// <summary>
        /// Holds only the current language and is cleared and refilled on every SetLanguage call.
        /// </summary>
        private IDictionary<LocalizationID, string> _strings = new Dictionary<LocalizationID, string>();

        private LocalizationManager()
        {
        }
    
        
      
    public static LocalizationManager Instance
    {
        get
        {     
            if(_instance == null)    
            {          
                _instance = new LocalizationManager();
            }
            
            return _instance; 
        }
    }

    /// <summary>
    /// Init the language depending on the input language determined by the operating system
    /// </summary>
    public void InitLanguage()
    {
        // Checks run in the order French, German, Italian, Spanish, and the first enabled match
        // wins. Every other case, English included, uses DefaultLanguage.
        SystemLanguage language = Application.systemLanguage;
        
        if (language == SystemLanguage.French && UseFrench)
        {
            SetLanguage(LocalizationManager.Language.French);
            return;
        }
        

        if (language == SystemLanguage.German && UseGerman)
        {
            SetLanguage(LocalizationManager.Language.German);
            return;
        }

        if (language == SystemLanguage.Italian && UseItalian)
        {
            SetLanguage(LocalizationManager.Language.Italian);
            return;
        }

        if (language == SystemLanguage.Spanish && UseSpanish)
        {
            SetLanguage(LocalizationManager.Language.Spanish);
            return;
        }
             
       
            SetLanguage(DefaultLanguage);
    }
    
    public void SetLanguage(Language language)
    {        
        CurrentLanguage = language; 
        LoadLocKit();
    }

    private void LoadLocKit()
    {
        // Builds a path such as Localized/French/LocKit; a missing asset makes the text access
        // throw.
        string text = (Resources.Load("Localized/" + CurrentLanguage + "/" + "LocKit") as TextAsset).text;
        
        _strings.Clear();
        
        using (StringReader reader = new StringReader(text))
        {
            int lineCounter = 0; string line;
            while ((line = reader.ReadLine()) != null)
            {
                lineCounter++;
                
                // Everything from the first # onward is dropped, so a line starting with # becomes
                // empty and is skipped.
                int poundIndex = line.IndexOf('#');
                
                if (poundIndex != -1)
                {
                    line = line.Substring(0, poundIndex);
                }
                
                if (line.Length == 0)
                {
                    continue;
                }
                                                
                // Column one is the id name and column two the text. Extra columns are ignored,
                // and a line with no tab gets empty text.
                string[] words = line.Split('\t');                            
                                                                               
                if (words.Length != 1 && words.Length != 2)
                {
                }

                // The cast keeps only the low 8 bits of the char, so any line whose first
                // character has low byte 0xFF is skipped.
                if ((byte)line[0] == 0xFF)
                {
                    continue;
                }
                                                                
                // The first column must be an exact LocalizationID name. A line with an unknown
                // name is skipped, so the rest of the file still loads.
                if (!Enum.IsDefined(typeof(LocalizationID), words[0]))
                {
                    continue;
                }
                LocalizationID id = (LocalizationID) Enum.Parse(typeof(LocalizationID),  words[0]);

                // The first occurrence of an id wins, and later duplicates in the file are
                // ignored.
                if (!_strings.ContainsKey(id))
                {
                    _strings[id] = (words.Length >= 2) ? words[1] : string.Empty;

                    // Underscores become non-breaking spaces and the ellipsis character becomes
                    // three dots. The two characters backslash and n become a real line break.
                    _strings[id] =  _strings[id].Replace("_", "\u00A0");
                    _strings[id] =  _strings[id].Replace("…", "...");
                    _strings[id] =  _strings[id].Replace("\\n", "\n");


                }
            }
        }
    }

    public string GetString(LocalizationID id)
    {
        // Missing or empty entries return the enum name, so an unloaded id shows its own
        // identifier.
        if (_strings.ContainsKey(id) && _strings[id] != string.Empty)
        {
            return _strings[id];
        }
        return id.ToString();
    }
    
    /// <summary>
    /// Change the font size of the style according the size parameters
    /// </summary>
    /// <param name="style"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public GUIStyle AdaptFont(GUIStyle style, float size)
    {
        // CommonAssets is looked up on every call. Each branch matches the style's font by name
        // against one base font.
        CommonAssets commonAssets = UnityEngine.Object.FindObjectOfType(typeof (CommonAssets)) as CommonAssets;
        if (style.font.name.Contains(commonAssets.KronikaFont.name))
        {
            // count ends as the number of variants whose two-digit name suffix passes the test,
            // minus one, and is then used as an index, so each array must be ordered by ascending
            // suffix. With suffixes 12, 16, 20 and size 17, two pass and index 1 picks the 16.
            // This branch uses >=, so size 16 also picks it; the other branches use >, where 16
            // picks the 12. A non-numeric suffix makes Convert throw.
            int count = -1;
            foreach (Font font in  commonAssets.KronikaFonts)
            {
                if (size >= Convert.ToInt32(font.name.Substring(font.name.Length - 2)))
                {
                    count++;
                }
            }
                
            // When size is below every suffix, the style keeps its font.
            if (count > -1)
            {
                style.font = commonAssets.KronikaFonts[count];
            }
        }
        else if (style.font.name.Contains(commonAssets.GroboldLargeFont.name))
        {
            int count = -1;
            foreach (Font font in commonAssets.GroboldLargeFonts)
            {
                if (size > Convert.ToInt32(font.name.Substring(font.name.Length - 2)))
                {
                    count++;
                }
            }
                
            if (count > -1)
            {
                style.font = commonAssets.GroboldLargeFonts[count];
            }
        }
        else if (style.font.name.Contains(commonAssets.GroboldFont.name))
        {
            int count = -1;
            foreach (Font font in  commonAssets.GroboldFonts)
            {
                if (size > Convert.ToInt32(font.name.Substring(font.name.Length - 2)))
                {
                    count++;
                }
            }
                
            if (count > -1)
            {
                style.font = commonAssets.GroboldFonts[count];
            }
        }
        else if (style.font.name.Contains(commonAssets.Time.name))
        {
            int count = -1;
            foreach (Font font in commonAssets.Times)
            {
                if (size > Convert.ToInt32(font.name.Substring(font.name.Length - 2)))
                {
                    count++;
                }
            }
                
            if (count > -1)
            {
                style.font = commonAssets.Times[count];
            }
        }
        else if (style.font.name.Contains(commonAssets.Timesbd.name))
        {
            int count = -1;
            foreach (Font font in  commonAssets.Timesbds)
            {
                if (size > Convert.ToInt32(font.name.Substring(font.name.Length - 2)))
                {
                    count++;
                }
            }            
            if (count > -1)
            {
                style.font = commonAssets.Timesbds[count];
            }
        }        
        return style;
    }

    public bool IsLanguageSupported(Language lang)
    {
        switch (lang)
        {
            case Language.English:
                return UseEnglish;
            case Language.French:
                return UseFrench;
            case Language.Italian:
                return UseItalian;
            case Language.Spanish:
                return UseSpanish;
            case Language.German:
                return UseGerman;
            default:
                // Reached only by values cast from integers outside the five declared members.
                return false;
        }
    }
}
