/*
 * Re-exposes a tk2dUIItem's up, down, click and release events as four Action fields that callers
 * can assign. It subscribes on enable and unsubscribes on disable, so re-enabling does not stack
 * handlers. A click first plays a clip chosen by clickSounds.Random() through TwoDAudio, when an
 * instance exists, with a random second argument between 0.8 and 1. Only then does it invoke
 * onClicked. The handlers are virtual so subclasses can extend them.
 */
using UnityEngine;
using System;
using Hello.Validation;
using Hello;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(tk2dUIItem))]
public class Hello2dButton : ValidatableMonoBehaviour
{
    public string label { get; set; }
    public Action onDown;
    public Action onUp;
    public Action onClicked;
    public Action onRelease;

    tk2dUIItem _uiItem;

    protected virtual void OnEnable()
    {
        _uiItem = GetComponent<tk2dUIItem>();

        // Method groups are subscribed here and removed in OnDisable; each forwards to its Action
        // only when that Action is non-null.
        _uiItem.OnUp += OnUp;
        _uiItem.OnDown += OnDown;
        _uiItem.OnClick += OnClicked;
        _uiItem.OnRelease += OnRelease;
    }

    protected virtual void OnDisable()
    {
        _uiItem.OnUp -= OnUp;
        _uiItem.OnDown -= OnDown;
        _uiItem.OnClick -= OnClicked;
        _uiItem.OnRelease -= OnRelease;
    }

    protected virtual void OnUp()
    {
        if (onUp != null) onUp();
    }

    protected virtual void OnDown()
    {
        if (onDown != null) onDown();
    }

    protected virtual void OnClicked()
    {
        // The sound plays before the callback runs.
        if (TwoDAudio.instance != null)
            TwoDAudio.instance.PlayPositionIndependentSound(
				TwoDAudio.instance.clickSounds.Random(), 
                UnityEngine.Random.Range(0.8f, 1));

        if (onClicked != null) onClicked();
    }
 
    protected virtual void OnRelease()
    {
        if (onRelease != null) onRelease();
    }

    public void ClearCallbacks()
    {
        // Only the Action fields are cleared; the tk2dUIItem subscriptions stay, so events still
        // arrive but forward to nothing.
        onUp = null;
        onDown = null;
        onClicked = null;
        onRelease = null;
    }

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {

    }
}
