/*
 * Builds a scrollable row of copies of the listed transforms and moves them together with swipes.
 * Start adds a box collider for hit tests and calls CreateList, which creates the copies under
 * this object. While a drag that began on this object lasts, Update feeds swipe deltas to Scroll.
 * Scroll applies a delta only if ScrollAllowed keeps this object's position between the first and
 * last copy. On release with scrollLock set, InstanceCurrent picks the copy nearest this object,
 * and ScrollToCenter steps the row each frame until that copy sits at local zero.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformScroller : MonoBehaviour
{
    public Transform[] transformList = new Transform[0];
    public ScrollDirection direction = ScrollDirection.Horizontal;
    public float spacing = 1f;
    public Vector2 scrollSize;
    public bool scrollBeyond = true;
    public bool scrollLock = true;
    public float scrollLockSpeed = 0.1f;
    public Camera cameraCurrent;
    /// <summary>
    /// Copies made by CreateList in transformList order; Scroll, ScrollAllowed, InstanceCurrent and
    /// both TransformInstance overloads read this array.
    /// </summary>
    private Transform[] instList;
    private bool isScrolling;
    private Transform scrollTransform;
    /// <summary>
    /// Set on release when scrollLock is on, and cleared by ScrollToCenter once the chosen copy is
    /// centred.
    /// </summary>
    private bool scrollToCenter;

    public virtual void Start()
    {
        BoxCollider boxCollider = (BoxCollider)gameObject.AddComponent(typeof(BoxCollider));
        // The collider is flat along x, scrollSize.y high and scrollSize.x long along z.
        boxCollider.size = new Vector3(0, scrollSize.y, scrollSize.x);
        if (!cameraCurrent) cameraCurrent = Camera.main;
        CreateList();
    }

    public virtual void Update()
    {
        if (Interface.IsHitting())
        {
            GameObject hitObject = Interface.ObjectFromHit(cameraCurrent);
            if (hitObject == this.gameObject)
            {
                Scroll(Interface.CheckForSwipe());
                isScrolling = true;
            }
            else
            {
                // A hit elsewhere keeps scrolling only if a drag on this object is already under
                // way, so a swipe can continue after it leaves the collider.
                if (!isScrolling) return;
                Scroll(Interface.CheckForSwipe());
                isScrolling = true;
            }
        }
        else
        {
            if (isScrolling)
            {
                if (scrollLock)
                {
                    scrollTransform = InstanceCurrent();
                    scrollToCenter = true;
                }
                isScrolling = false;
            }
            if (scrollToCenter) ScrollToCenter();
        }
    }

    public virtual void Scroll(Vector2 swipe)
    {
        int index = 0;
        // A zero swipe, or one that would push the row past its ends, is dropped whole rather than
        // clamped.
        if (!(swipe != new Vector2()) || !ScrollAllowed(swipe)) return;
        for (; index < instList.Length; ++index)
        {
            // Translate works in this transform's space: horizontal rows use swipe.x along x, and
            // vertical rows use swipe.y along local z.
            if (direction == ScrollDirection.Horizontal) instList[index].Translate(swipe.x, 0, 0, transform);
            else instList[index].Translate(0, 0, swipe.y, transform);
        }
    }

    public virtual void ScrollToCenter()
    {
        if (direction == ScrollDirection.Horizontal)
        {
            float x = scrollTransform.localPosition.x;
            if (x < 0)
            {
                // With scrollLockSpeed 0.1 and x at -0.25, steps of 0.1 give -0.15 and then -0.05,
                // and a final step of 0.05 reaches 0 and ends centring.
                if (x < -scrollLockSpeed)
                {
                    Scroll(new Vector2(scrollLockSpeed, 0));
                }
                else
                {
                    Scroll(new Vector2(-x, 0));
                    scrollToCenter = false;
                }
            }
            else if (x > 0)
            {
                if (x > scrollLockSpeed)
                {
                    Scroll(new Vector2(-scrollLockSpeed, 0));
                }
                else
                {
                    Scroll(new Vector2(-x, 0));
                    scrollToCenter = false;
                }
            }
        }
        else
        {
            float z = scrollTransform.localPosition.z;
            if (z < 0)
            {
                if (z < -scrollLockSpeed)
                {
                    Scroll(new Vector2(0, scrollLockSpeed));
                }
                else
                {
                    Scroll(new Vector2(0, -z));
                    scrollToCenter = false;
                }
            }
            else
            {
                // At exactly zero nothing moves and scrollToCenter stays set.
                if (z <= 0) return;
                if (z > scrollLockSpeed)
                {
                    Scroll(new Vector2(0, -scrollLockSpeed));
                }
                else
                {
                    Scroll(new Vector2(0, -z));
                    scrollToCenter = false;
                }
            }
        }
    }

    public virtual void CreateList()
    {
        Transform copy = null;
        int index = 0;
        Vector3 nextPos = this.transform.position;
        instList = new Transform[transformList.Length];
        for (; index < transformList.Length; ++index)
        {
            // Each copy is placed at nextPos, using this object's height and rotation.
            copy = (Transform)UnityEngine.Object.Instantiate((UnityEngine.Object)transformList[index], new Vector3(nextPos.x, this.transform.position.y, nextPos.z), this.transform.rotation);
            // Horizontal rows grow toward +x and vertical rows toward -z; each step is the copy's
            // scale plus spacing.
            if (direction == ScrollDirection.Horizontal) nextPos += new Vector3(copy.localScale.x + spacing, 0, 0);
            else nextPos -= new Vector3(0, 0, copy.localScale.z + spacing);
            // Keeping the source name lets TransformInstance(string) find the copy.
            copy.name = transformList[index].name;
            copy.parent = this.transform;
            instList[index] = copy; 
        }
    }

    public virtual bool ScrollAllowed(Vector2 swipe)
    {
        bool allowed = false;
        if (direction == ScrollDirection.Horizontal)
        {
            // For a horizontal row, after the move the first copy must be at or left of this
            // object and the last copy at or right of it.
            if (instList[0].position.x + swipe.x <= transform.position.x && instList[instList.Length - 1].position.x + swipe.x >= transform.position.x)
                allowed = true;
        }
        else
        {
            // Vertical rows run toward -z, so both comparisons are reversed.
            if (instList[0].position.z + swipe.y >= transform.position.z && instList[instList.Length - 1].position.z + swipe.y <= transform.position.z)
                allowed = true;
        }
        return allowed;
    }

    public virtual Transform TransformInstance(int pos)
    {
        return instList[pos];
    }

    public virtual Transform TransformInstance(string name)
    {
        Transform found = null;
        int index = 0;
        for (; index < instList.Length; ++index)
        {
            // Returns the first copy with a matching name, or null if none matches.
            if (instList[index].name == name)
            {
                found = instList[index];
                break;
            }
        }
        return found;
    }

    public virtual Transform InstanceCurrent()
    {
        int index = 0;
        // On a tie the earlier index is kept, because only a strictly smaller distance replaces
        // the current best.
        float nearestDistance = 99999;
        int nearestIndex = 0;
        float distance = 0;
        for (; index < instList.Length; ++index)
        {
            distance = Vector3.Distance(instList[index].position, this.transform.position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearestIndex = index;
            }
        }
        return instList[nearestIndex];
    }
}
