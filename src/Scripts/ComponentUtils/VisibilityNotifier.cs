/*
 * Tells listeners when this object starts or stops being drawn: OnWillRenderObject marks it as
 * rendered, and OnRenderObject compares that mark with the previous state and calls listeners only
 * on a change.
 */
using UnityEngine;

public class VisibilityNotifier : MonoBehaviour
{
    public delegate void OnObjectVisible(GameObject objectVisible, bool becomesVisible);

    public VisibilityNotifier.OnObjectVisible listeners;
    protected bool wasVisibleLastFrame = false;
    protected bool renderedThisFrame = false;

    private void OnWillRenderObject()
    {
        this.renderedThisFrame = true;
    }

    private void OnRenderObject()
    {
        if (this.renderedThisFrame == this.wasVisibleLastFrame)
        {
            // The mark is cleared even with no change, so the next frame starts unmarked.
            this.renderedThisFrame = false;
            return;
        }

        if (this.listeners != null)
            this.listeners(this.gameObject, this.renderedThisFrame);

        this.wasVisibleLastFrame = this.renderedThisFrame;
        this.renderedThisFrame = false;
    }
}
