/*
 * Finds the GUI views among its children, including inactive ones, and drives them. GetView
 * returns the first view of a type, SetShowingViews swaps the shown set, and Update calls
 * ManagedUpdate on every view each frame, whether active or not.
 */
using System;
using UnityEngine;

/// <summary>
/// Owns the GUI views (one per type) and shows and hides them.
/// </summary>
public class ViewManager : MonoBehaviour
{
	public T GetView<T>() where T : View
	{
		T[] views = GetComponentsInChildren<T>(true);
		T view;

		if (views.Length > 0)
		{
			view = views[0];
		}
		else
		{
			// A missing view is created inactive under this object, so later lookups find it.
			Debug.LogWarning(typeof(T).Name + " is missing from the GUI; created blank.");
			GameObject viewObject = new GameObject(typeof(T).Name);
			viewObject.SetActive(false);
			viewObject.transform.parent = transform;
			view = viewObject.AddComponent<T>();
		}

		if (!view.isValidated)
		{
			view.Validate();
		}
		return view;
	}

	public void SetShowingViews(View[] pViews)
	{
		foreach (View view in GetComponentsInChildren<View>(true))
		{
			// Views outside the list that are already hidden or hiding are left alone.
			if (Array.IndexOf(pViews, view) < 0 && (view.state == View.State.SHOWING || view.state == View.State.SHOWN))
			{
				view.TransitionOut();
			}
		}

		foreach (View view in pViews)
		{
			view.TransitionIn();
		}
	}

	public void TransitionIn(View pView, Action pOnComplete = null)
	{
		pView.TransitionIn(pOnComplete);
	}

	public void TransitionOut(View pView, Action pOnComplete = null)
	{
		pView.TransitionOut(pOnComplete);
	}

	public bool IsTransitioning()
	{
		foreach (View view in GetComponentsInChildren<View>(true))
		{
			if (view.isTransitioning)
			{
				return true;
			}
		}
		return false;
	}

	void Update()
	{
		foreach (View view in GetComponentsInChildren<View>(true))
		{
			view.ManagedUpdate();
		}
	}
}
