/*
 * Represents one level on a level-select map. Validation derives the mission and displayed number
 * from the object's name, finds the number, circle and lock sprites, and records the road's
 * starting color. Setting state then recolors those sprites, shows or hides the lock icon and
 * colors the road to the next level. Setup only rewrites the number text.
 */
using UnityEngine;
using CalmefenSequences;

using UDBLevelState = UDButtonLevel.State;

public class UDButtonLevel : UDButton {
  public Mission mission;

  public Color lockedColor;
  public Color unlockedColor;
  [HideInInspector]
  public Color roadStartColor;
  
  internal CalmefenSequencePlayer sequenceIn; 

  private UDBLevelState _state;
  private tk2dTextMesh levelNumber;
  private tk2dSprite levelCircle;
  private tk2dSprite levelLocked;
  public tk2dSprite roadToNextLevel;

  /// <summary>
  /// Write-only; the setter needs the sprites found in OnValidateComponent, so it must run after
  /// validation.
  /// </summary>
  public UDButtonLevel.State state 
  { 
    set 
    { 
      _state = value; 
    

      switch (_state)
      {
        case UDButtonLevel.State.LOCKED:
          // Locked levels move the number 35 units left while the lock icon is shown, and return
          // the road to its recorded color.
          levelNumber.transform.localPosition = new Vector3(-35, 0, 0);
          levelNumber.color = lockedColor;
          levelCircle.color = lockedColor;
          levelLocked.renderer.enabled = true;
          if (roadToNextLevel != null)
          {
            roadToNextLevel.color = roadStartColor;
          }
          break;
        case UDButtonLevel.State.FINISHED:
          levelNumber.transform.localPosition = Vector3.zero;
          levelNumber.color = unlockedColor;
          levelCircle.color = unlockedColor;
          levelLocked.renderer.enabled = false;
          if (roadToNextLevel != null)
          {
            // Only a finished level paints the road to the next level in the unlocked color;
            // unlocked and locked levels restore the color recorded at validation.
            roadToNextLevel.color = unlockedColor;
          }
          break;
        case UDButtonLevel.State.UNLOCKED:
          levelNumber.transform.localPosition = Vector3.zero;
          levelNumber.color = unlockedColor;
          levelCircle.color = unlockedColor;
          levelLocked.renderer.enabled = false;
          if (roadToNextLevel != null)
          {
            roadToNextLevel.color = roadStartColor;
          }
          break;
      } 
    } 
  }

  public void Setup(int pLevelNumber, bool pStarA, bool pStarB, bool pStarC) {
    levelNumber.text = pLevelNumber.ToString();
  }

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    base.OnValidateComponent(pResultHandler);

    // The mission attribute name comes from the object name, e.g. Level_3 looks up Mission_3.
    mission = GetAttribute<Mission>(name.Replace("Level", "Mission"));

    levelNumber = GetElement<tk2dTextMesh>("*/LevelNumber");
    levelLocked = GetElement<tk2dSprite>("*/IconLock");
    levelCircle = GetComponent<tk2dSprite>();

    // The name's numeric suffix is zero-based, so Level_3 shows 4; a name not of the form
    // Level_<number> makes int.Parse throw.
    levelNumber.text = (int.Parse(name.Replace("Level_", string.Empty)) + 1).ToString();

    this.sequenceIn = GetElement<CalmefenSequencePlayer>("_Sequences/SequenceIn");
    if (roadToNextLevel != null)
    {
      // Recorded so LOCKED and UNLOCKED states can put the road back to its authored color.
      roadStartColor = roadToNextLevel.color;
    }
  }

  /// <summary>
  /// Changes only the z of the local position, keeping x and y.
  /// </summary>
  private void SetStar(Transform pTransform, float pZPos) {
    Vector3 p = pTransform.localPosition;
    p.z = pZPos;
    pTransform.localPosition = p;
  }

  public enum State {
    LOCKED, FINISHED, UNLOCKED
  }
}
