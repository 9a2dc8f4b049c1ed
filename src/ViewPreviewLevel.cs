/*
 * Level preview dialog with play and close buttons, a level label and three yellow star sprites,
 * all looked up during validation; levelCoreName starts empty.
 */
using UnityEngine;
using Hello.Validation;

public class ViewPreviewLevel : View {
	internal tk2dSprite starExtraMileYellow;
	internal tk2dSprite starLevelCompleteYellow;
	internal tk2dSprite starNoCargoDamangeYellow;

	internal UDButton buttonPlay;
	internal UDButton buttonBack;

	internal string levelCoreName = string.Empty;

	internal tk2dTextMesh levelLabel;

	/// <summary>
	/// Changes only the local z of the transform and keeps x and y. localPosition returns a copy of
	/// the position, so the edited value must be written back.
	/// </summary>
	private void SetStar(Transform pTransform, float pZPos) {
		var oldPos = pTransform.localPosition;
		oldPos.z = pZPos;
		pTransform.localPosition = oldPos;
	}

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.buttonPlay = GetElement<UDButton>("*/ButtonPlay");
		// buttonBack is read from the ButtonClose path.
		this.buttonBack = GetElement<UDButton>("*/ButtonClose");
		
		this.levelLabel = GetElement<tk2dTextMesh>("*/TextMeshLevelEn");
		this.starLevelCompleteYellow = GetElement<tk2dSprite>("*/StarLevelCompleteYellow");
		this.starExtraMileYellow = GetElement<tk2dSprite>("*/StarExtraMileYellow");
		this.starNoCargoDamangeYellow = GetElement<tk2dSprite>("*/StarNoCargoDamangeYellow");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
