/*
 * Looks up its key in the globalization string database for every used language, reports each
 * language lacking the key, and writes the selected language's string into the attached tk2d text
 * mesh. Validation and UpdateString perform the same lookup; only validation first checks that the
 * database exists and stops if it doesn't.
 */
using UnityEngine;
using Hello;

[RequireComponent(typeof(tk2dTextMesh))]
public class Globalizedtk2dTextMesh : ValidatableMonoBehaviour {
  /// <summary>
  /// key to identify textMesh in the Globalization Text sheet
  /// </summary>
  public string key;
  public tk2dFontData japaneseFont;
  public tk2dFontData englishFont;

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    GlobalizationStringDatabase stringDatabase = AttributeDatabase.instance.GetAttribute<GlobalizationStringDatabase>("GlobalizationStringDatabase");
    if (!ValidateNotNull(stringDatabase, typeof(GlobalizationStringDatabase), "*"))
      return;

    // Every used language is checked, not only the selected one, so missing translations are
    // reported even when they are not displayed.
    Globalizer.usedLanguages.ForEach(p => {
      string result = stringDatabase.GetString(key, p);
      if (ValidateNotNull(result, string.Format("key {0} does not exist in language {1}", key, p)) && p == Globalizer.selectedLanguage) {
        GetComponent<tk2dTextMesh>().text = result;
      }
    });
  }

  public void UpdateString() {
    GlobalizationStringDatabase stringDatabase = AttributeDatabase.instance.GetAttribute<GlobalizationStringDatabase>("GlobalizationStringDatabase");

    Globalizer.usedLanguages.ForEach(p => {
      string result = stringDatabase.GetString(key, p);
      if (ValidateNotNull(result, string.Format("key {0} does not exist in language {1}", key, p)) && p == Globalizer.selectedLanguage) {
        GetComponent<tk2dTextMesh>().text = result;
      }
    });
  }
}
