/*
 * Holds an object at an offset from a parent PixelPerfectDistance and scales that offset to screen
 * pixels; the links form a tree. A root node gets a PixelPerfectDistanceUpdater, which calls
 * UpdateDistance when the screen resizes or the root moves. Each update repositions the node from
 * its parent and then recurses into its children. Awake wires the tree from the top down: it wakes
 * descendant nodes directly and adds a node to any descendant PixelPerfect that lacks one. Offsets
 * are sampled from world positions only the first time.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Pixel Kit/PixelPerfect/PixelPerfectDistance")]
public class PixelPerfectDistance : MonoBehaviour
{
    [SerializeField]
    Vector3 _offset;
    public PixelPerfectDistance Parent;
    [SerializeField]
    bool isOffsetSampled = false;
    [SerializeField]
    List<PixelPerfectDistance> _children;
    /// <summary>
    /// Not serialized, so it resets to 1 on load; UpdateDistance reapplies it.
    /// </summary>
    float RelativeScale = 1;
    /// <summary>
    /// Parents call their descendants' Awake directly, so Unity's own Awake call may arrive later
    /// and must do nothing.
    /// </summary>
    bool isAwake = false;

    public bool Vertical = true;
    public bool Horizontal = true;

    void Awake()
    {
        if (isAwake)
            return;

        // A node that is its own parent would make IsInHierarchy and the child updates recurse on
        // themselves.
        if (Parent == this)
            Parent = null;

        // When Parent is already set, this removes the node from that parent's child list and adds
        // it back, resampling the offset only on first wake.
        SetParent(Parent, !isOffsetSampled);

        // The true flag includes inactive descendants. The result also contains this component,
        // hence the check below.
        PixelPerfectDistance[] pixelPerfectDistance = GetComponentsInChildren<PixelPerfectDistance>(true);
        for (int i = 0; i < pixelPerfectDistance.Length; i++)
            if (pixelPerfectDistance[i] != this)
                pixelPerfectDistance[i].Awake();

        PixelPerfect[] pixelPerfect = GetComponentsInChildren<PixelPerfect>();
        for (int i = 0; i < pixelPerfect.Length; i++)
            if (pixelPerfect[i].GetComponent<PixelPerfectDistance>() == null)
                pixelPerfect[i].gameObject.AddComponent<PixelPerfectDistance>().SetParent(this, !isOffsetSampled);

        isOffsetSampled = true;
        isAwake = true;
    }

    public void SetOffset(Vector3 pOffset)
    {
        _offset = pOffset;
        UpdateDistance();
    }

    public Vector3 GetOffset()
    {
        return _offset;
    }

    public void SetParent(PixelPerfectDistance pNewParent, bool pSampleOffset)
    {
        // Leaves the old parent's list first, so a node is never listed under two parents. A null
        // parent makes the node a root, which gets a single updater.
        if (Parent != null)
            Parent.RemoveChild(this);

        Parent = pNewParent;

        if (Parent == null)
        {
            if (gameObject.GetComponent<PixelPerfectDistanceUpdater>() == null)
                gameObject.AddComponent<PixelPerfectDistanceUpdater>();
        }
        else
        {
            if (pSampleOffset)
                _offset = transform.position - Parent.transform.position;

            Parent.AddChild(this);
        }
    }

    public void SetRelativeScale(float pRelativeScale)
    {
        RelativeScale = pRelativeScale;
        if (Parent != null)
        {
            PixelPerfect pixelPerfect = gameObject.GetComponent<PixelPerfect>();

            // Example: parent at (100,50), offset (20,10), scale 1, ScaleMultiplier 2 and 0.5
            // units per pixel give a factor of 1, so the target is (120,60).
            Vector3 parentPositionWithOffset = Parent.transform.position + PixelPerfectManager.ScaleToPixelPerfect(_offset * pRelativeScale);
            Vector3 currentPosition;
            // With a PixelPerfect present, it starts from that component's unsnapped position and
            // writes back through SetPosition so the result is snapped once.
            if (pixelPerfect == null)
                currentPosition = transform.position;
            else
                currentPosition = pixelPerfect.GetPosition();

            // Only the flagged axes follow the parent; Vertical controls y and Horizontal controls
            // x, and any unflagged axis keeps its current value.
            if (Vertical == true) currentPosition.y = parentPositionWithOffset.y;
            if (Horizontal == true) currentPosition.x = parentPositionWithOffset.x;

            if (pixelPerfect != null)
            {
                pixelPerfect.SetPosition(currentPosition);
            }
            else
            {
                transform.position = currentPosition;
            }
        }

        if (_children != null)
            for (int i = 0; i < _children.Count; i++)
                _children[i].UpdateDistance();
    }

    public void UpdateDistance()
    {
        SetRelativeScale(RelativeScale);
    }

    void AddChild(PixelPerfectDistance pChild)
    {
        if (pChild == null)
            return;

        if (_children == null)
        {
            _children = new List<PixelPerfectDistance>();
        }

        // IsInHierarchy checks this node's ancestors; without it, adding an ancestor as a child
        // would make the child updates recurse endlessly.
        if (IsInHierarchy(pChild) == false)
        {
            _children.Add(pChild);
        }
    }

    void RemoveChild(PixelPerfectDistance pChild)
    {
        if (pChild == null)
            return;

        if (_children == null)
        {
            // Creates an empty list so Remove has something to act on; removing a node that is not
            // listed changes nothing.
            _children = new List<PixelPerfectDistance>();
        }

        _children.Remove(pChild);
    }

    bool IsInHierarchy(PixelPerfectDistance pObject)
    {
        if (Parent == null || pObject == null)
            return false;

        if (Parent == pObject)
            return true;

        // Walks up the Parent chain until it finds pObject or reaches a root.
        return Parent.IsInHierarchy(pObject);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0.5f, 0.5f, 1);
        // Long crosshair lines through the selected node, then the chain up to the root, with the
        // first link red and the higher ones pink.
        Gizmos.DrawLine(transform.position + new Vector3(-1000, 0, 0), transform.position + new Vector3(1000, 0, 0));
        Gizmos.DrawLine(transform.position + new Vector3(0, -1000, 0), transform.position + new Vector3(0, 1000, 0));

        DrawGizmosWithColor(Color.red);
    }

    void DrawGizmosWithColor(Color pColor)
    {
        // The chain drawing stops at the first disabled node.
        if (!enabled)
            return;

        Gizmos.color = pColor;

        if (Parent != null)
        {
            Gizmos.DrawLine(transform.position, Parent.transform.position);
            Gizmos.DrawCube(Parent.transform.position, Vector3.one * 10);
            Parent.DrawGizmosWithColor(new Color(1, 0.5f, 0.5f));
        }
        else
            Gizmos.DrawCube(transform.position, Vector3.one * 10);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        // Roots are marked with a green X.
        if (Parent == null)
        {
            Gizmos.DrawLine(transform.position + new Vector3(10, 10, 0), transform.position + new Vector3(-10, -10, 0));
            Gizmos.DrawLine(transform.position + new Vector3(10, -10, 0), transform.position + new Vector3(-10, 10, 0));
        }
    }
}
