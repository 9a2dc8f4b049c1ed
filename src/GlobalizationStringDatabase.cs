/*
 * A localized string table built from one JSON asset per used language during validation and read
 * by key at run time. Each asset's top-level properties become key-value pairs in a collection
 * tagged with its language. The shared instance is found by name in the attribute database.
 */
using UnityEngine;
using Hello.Validation;
using System.Collections.Generic;
using System;

public class GlobalizationStringDatabase : GameAttribute
{
	[Serializable]
    public class StringCollection
    {
		[Serializable]
		public class KeyValuePair
		{
			public string key;
			public string value;

		}

        public Globalizer.Language language;
        public List<KeyValuePair> strings = new List<KeyValuePair>();
        public tk2dFontData font;
    }


    public List<StringCollection> languages;
    
    public override void OnValidateAttribute(ValidationResultHandler pResultHandler)
    {
        // Cleared first, so a language whose asset fails to compile ends up with no strings at
        // all.
        this.languages.Clear();

        foreach (Globalizer.Language language in Globalizer.usedLanguages)
        {
            JohJSON.JSONNode node;

            if (CompileJSON(String.Format("{0}_{1}", this.name, language), out node))
            {
                StringCollection collection = CreateStringCollection(node, language);

                this.languages.Add(collection);
            }
        }
    }

    private StringCollection CreateStringCollection(JohJSON.JSONNode compiledJSON, Globalizer.Language lan)
    {
        StringCollection collection = new StringCollection();

        collection.language = lan;
    
        // Only top-level properties are read, each value taken as text.
        foreach (KeyValuePair<string, JohJSON.JSONNode> pair in compiledJSON.dictionaryValues)
        {
            collection.strings.Add(new StringCollection.KeyValuePair() { key = pair.Key, value = pair.Value.asText });
        }
        return collection;
    }

    /// <summary>
    /// NONE means the currently selected language; an unknown language or key returns null, and
    /// with duplicate keys the first one wins.
    /// </summary>
    public string GetString(string pKey, Globalizer.Language pLanguage = Globalizer.Language.NONE)
    {
        if (pLanguage == Globalizer.Language.NONE)
        {
            pLanguage = Globalizer.selectedLanguage;
        }

        StringCollection collection = languages.Find((StringCollection p) => { return p.language == pLanguage; });

        if (collection == null)
        {
            return null;
        }

        StringCollection.KeyValuePair pair = collection.strings.Find((StringCollection.KeyValuePair p) => { return p.key == pKey; });

        if (pair == null)
        {
            return null;
        }

        return pair.value;
    }

    public static GlobalizationStringDatabase instance
    {
        get
        {
            // Each read calls Resources.Load through AttributeDatabase.instance and searches its
            // list by name.
            return AttributeDatabase.instance.GetAttribute<GlobalizationStringDatabase>("GlobalizationStringDatabase");
            
        }
    }

    
}
