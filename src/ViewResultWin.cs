/*
 * Result view for a won level. When validated, it looks up its text meshes and two buttons, and
 * for each of three stars a yellow sprite, a sequence player and a sound effect pool. The fields
 * are internal and hold no logic here, so other code in the assembly fills and drives them.
 */
using UnityEngine;
using Hello.Validation;
using KnodSequences;

public class ViewResultWin : View {
	internal Globalizedtk2dTextMesh globalizedLevelCompleteText;

	internal string levelCoreName = string.Empty;
	internal tk2dTextMesh levelLabel;

	internal UDButton buttonContinue;
	internal UDButton buttonRetry;

	internal tk2dSprite starLevelCompleteYellow;
	internal tk2dSprite starNoScarsYellow;
	internal tk2dSprite starPickupsTakenYellow;

	internal KnodSequencePlayer starLevelCompleteSequence;
	internal KnodSequencePlayer starNoScarsSequence;
	internal KnodSequencePlayer starPickupsTakenSequence;

	internal KnodSequenceEffectPool starLevelCompleteSoundPool;
	internal KnodSequenceEffectPool starNoScarsSoundPool;
	internal KnodSequenceEffectPool starPickupsTakenSoundPool;

	internal tk2dTextMesh number1;
	internal tk2dTextMesh number2;
	internal tk2dTextMesh number3;
	internal tk2dTextMesh number4;
	internal tk2dTextMesh number5;
	internal tk2dTextMesh number6;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.globalizedLevelCompleteText = GetElement<Globalizedtk2dTextMesh>("*/Text");
		this.levelLabel = GetElement<tk2dTextMesh>("*/TextMeshLevelEn");

		this.buttonContinue = GetElement<UDButton>("*/ButtonContinue");
		this.buttonRetry = GetElement<UDButton>("*/ButtonRetry");

		this.starLevelCompleteYellow = GetElement<tk2dSprite>("*/StarLevelCompleteYellow");
		this.starNoScarsYellow = GetElement<tk2dSprite>("*/StarNoScarsYellow");
		this.starPickupsTakenYellow = GetElement<tk2dSprite>("*/StarPickupsTakenYellow");

		// These paths walk down from a direct child named _Sequences instead of searching at any
		// depth.
		this.starLevelCompleteSequence = GetElement<KnodSequencePlayer>("_Sequences/SequenceStarLevelComplete");
		this.starNoScarsSequence = GetElement<KnodSequencePlayer>("_Sequences/SequenceStarNoScars");
		this.starPickupsTakenSequence = GetElement<KnodSequencePlayer>("_Sequences/SequenceStarPickupsTaken");

		// The sound pools are assets taken from the attribute database, not from the view's
		// hierarchy.
		this.starLevelCompleteSoundPool = GetAttribute<KnodSequenceEffectPool>("SoundStarLevelCompletePool");
		this.starNoScarsSoundPool = GetAttribute<KnodSequenceEffectPool>("SoundStarNoScarsPool");
		this.starPickupsTakenSoundPool = GetAttribute<KnodSequenceEffectPool>("SoundStarPickupsTakenPool");

		this.number1 = GetElement<tk2dTextMesh>("*/Number1");
		this.number2 = GetElement<tk2dTextMesh>("*/Number2");
		this.number3 = GetElement<tk2dTextMesh>("*/Number3");
		this.number4 = GetElement<tk2dTextMesh>("*/Number4");
		this.number5 = GetElement<tk2dTextMesh>("*/Number5");
		this.number6 = GetElement<tk2dTextMesh>("*/Number6");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
