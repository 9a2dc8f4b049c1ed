/*
 * Global language state: the selected language starts as NONE, and the default language is the
 * first entry of the used languages list.
 */
using UnityEngine;
using JohJSON;

public static class Globalizer
{
    public enum Language
    {
        NONE,
        ENGLISH,
        JAPANESE,
        SWEDISH,
        DANISH
    }

    public static Globalizer.Language selectedLanguage = Globalizer.Language.NONE;
    public static Globalizer.Language defaultLanguage { get { return usedLanguages[0]; } }
    public static Language[] usedLanguages = 
    {
       Language.ENGLISH 
    };
}
