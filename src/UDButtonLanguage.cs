/*
 * Sets a language button's tag to the name of the other language, using strings set in the
 * inspector.
 */
using UnityEngine;

public class UDButtonLanguage : UDButton {

	[SerializeField] private tk2dTextMesh languageTag;
  [SerializeField] private string english;
  [SerializeField] private string japanese;

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    base.OnValidateComponent(pResultHandler);
    languageTag = GetElement<tk2dTextMesh>("LanguageTag");
  }

	public void SetSprite(Globalizer.Language language) {
    /*
     * LanguageTag should show the language that user NOT currently using
     * */
    if(language == Globalizer.Language.ENGLISH) {
      languageTag.text = japanese;
    } else if(language == Globalizer.Language.JAPANESE) {
      languageTag.text = english;
    }
	}
}
