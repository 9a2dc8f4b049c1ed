/*
 * Shows a dialogue node's text and character face in a panel. When the speaking character changes,
 * the panel transitions out and back in with the new node. The same character continuing updates
 * the panel in place.
 */
using DialogueNode = Dialogue.DialogueNode;

public class DialogueActor : ShowHidePanel {
  private string character;

  private tk2dSprite face;
  private tk2dTextMesh text;
  private UnityEngine.Transform textBubble;

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    base.OnValidateComponent(pResultHandler);

    text = GetElement<tk2dTextMesh>("*/Text");
    face = GetElement<tk2dSprite>("*/Character");
    textBubble = GetElement<UnityEngine.Transform>("*/Speechbubble");
  }

  public void SetDialogueNode(DialogueNode pNode) {
    // Clearing the remembered character makes the next node always count as a new speaker.
    if (pNode == null) {
      character = string.Empty;

      TransitionOut(null);
    } else if (pNode.character != character) {
      SlowSwap(pNode);
    } else {
      Show();
      Set(pNode);
    }
  }

  private void SlowSwap(DialogueNode pNode) {
    if (state == State.HIDDEN) {
      Set(pNode);
      TransitionIn(null);
    } else {
      // State is set to SHOWING before the out transition; the new node is applied and the panel
      // brought back in from the completion callback.
      state = State.SHOWING;
      TransitionOut(() => {
        Set(pNode);
        TransitionIn(null);
      });
    }
  }

  private void Set(DialogueNode pNode) {
    character = pNode.character;
    text.text = pNode.text;
    
    textBubble.gameObject.SetActive(string.IsNullOrEmpty(text.text) == false);//targeted set to false if text is empty
    
    face.gameObject.SetActive(pNode.noFace == false);
    
    // The face is restyled only when shown; a hidden face keeps its previous look.
    if (pNode.noFace == false) {
      pNode.face.ApplyTo(face);
    }
  }
}
