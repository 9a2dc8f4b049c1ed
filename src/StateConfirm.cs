/*
 * Confirmation dialog state. The caller fills onOK, onCancel and question before Begin, which
 * shows only the buttons whose callbacks are set and brings the confirm view in. Escape runs
 * onCancel, or onOK when there is no cancel.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public class StateConfirm : UDBaseState
{
	internal System.Action onOK;
	internal System.Action onCancel;
	internal string question;

	public override void Begin()
    {
		if (onCancel == null && question == null)
		{
			Debug.LogError("too much null");
		}

		ViewConfirmBox confirmView = viewManager.GetView<ViewConfirmBox>();
        confirmView.labelQuestion.text = question;
		confirmView.buttonOK.gameObject.SetActive(onOK != null);
        confirmView.buttonOK.onClicked = onOK;
		confirmView.buttonCancel.gameObject.SetActive(onCancel != null);
        confirmView.buttonCancel.onClicked = onCancel;

		var localPos = confirmView.okRoot.localPosition;

		// With only OK shown, its root is centered at x 0; otherwise it goes back to the view's
		// stored base position beside Cancel.
		if (onCancel == null)
		{
			localPos.x = 0;
		}
		else
		{
			localPos.x = confirmView.okRootBasePosX;
		}
		confirmView.okRoot.localPosition = localPos;

		viewManager.TransitionIn(confirmView);
    }

    public override void End()
    {

    }

    public override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			if (onCancel != null)
			{
				onCancel();
			}
			else if (onOK != null)
			{
				onOK ();
			}
        }
    }

    public override IList<IDependency> GetDependencies()
    {
        return new IDependency[]
            {
                new GamePoolsDependency(),
                new GUIDependency(session)
            };
    }
}
