/*
 * Draws a two-point beam from a caster to a target. FireBeam places both ends at the caster and
 * enables the component. LateUpdate keeps the start on the caster and eases the end toward the
 * target, calling the listeners once it is within 0.1 units. After that it fades the material's
 * alpha and disables itself when alpha drops to 0.01 or below. OnEnable restores startingAlpha and
 * zeroes the timer each time the beam is enabled.
 */
using UnityEngine;

[RequireComponent(typeof (LineRenderer))]
public class MagicBeam : MonoBehaviour
{
    protected LineRenderer lineRenderer;

    protected Transform beamCaster;
    protected Transform currentTarget;

    protected Vector3 actualPosition;

    public delegate void BeamTargetReached();
    public BeamTargetReached listeners;
    
    public float timeToTarget = 0.5f;
    public float timeToFade = 5f;
    public float startingAlpha = 0.75f;

    protected float initialAlpha;

    protected float currentTime;

    void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        initialAlpha = lineRenderer.material.color.a;
    }

    public void FireBeam(Transform from, Transform to)
    {
        lineRenderer.SetPosition(0, from.position);
        lineRenderer.SetPosition(1, from.position);
        actualPosition = from.position;
        beamCaster = from;
        currentTarget = to;
        lineRenderer.enabled = true;
        enabled = true;
    }

    void OnEnable()
    {
        Color color = lineRenderer.material.color;
        color.a = startingAlpha;
        lineRenderer.material.color = color;
        currentTime = 0f;
    }

    void Start()
    {
        // Hidden until FireBeam turns both the component and the line on.
        enabled = false;
        lineRenderer.enabled = false;
    }

	void LateUpdate () 
    {
        currentTime += Time.deltaTime;
        lineRenderer.SetPosition(0, beamCaster.position);
        if (Vector3.Distance(actualPosition, currentTarget.position) <= 0.1f)
        {
            Color color = lineRenderer.material.color;
            // The factor currentTime / timeToFade uses the same timer as the travel, so fading
            // begins partway along and reaches zero by the time currentTime reaches timeToFade.
            // For example, at 2.5 of 5 seconds, alpha drops halfway toward 0 in that frame.
            color.a = Mathf.Lerp(color.a, 0f, currentTime / timeToFade);
            lineRenderer.material.color = color;
            if (color.a <= 0.01f)
            {
                enabled = false;
            }
        }
        else
        {
            // The factor reaches 1 when currentTime reaches timeToTarget. For example, with 0.5
            // seconds, at 0.25 seconds the end covers half the remaining distance in that frame.
            actualPosition = Vector3.Lerp(actualPosition, currentTarget.position, currentTime / timeToTarget);
            lineRenderer.SetPosition(1, actualPosition);
            // Listeners fire in the frame the end arrives; the following frames take the fade
            // branch, so they fire once unless the target moves away again.
            if (listeners != null && Vector3.Distance(actualPosition, currentTarget.position) <= 0.1f)
            {
                listeners();
            }
        }
	}
}
