/*
 * Keeps this object active at Start only when its language matches the selected one.
 */
using UnityEngine;

public class GlobalizedGameObject : MonoBehaviour {

	public Globalizer.Language language;

	void Start () {
		this.gameObject.SetActive(language == Globalizer.selectedLanguage);
	}
}
