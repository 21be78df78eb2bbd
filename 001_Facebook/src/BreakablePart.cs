/*
 * Scatters a piece away from its parent when broken and, unless the break is fatal, brings it back
 * to its starting local pose. Awake adds a kinematic Rigidbody without gravity, records the start
 * pose and parent, and disables the component, so Update runs only after Break or BreakFatal.
 * Update keeps the piece detached and under physics for the first half of the break time. It then
 * re-parents the piece and eases it back, snapping it exactly into place once the time runs out. A
 * fatal break never returns.
 */
using UnityEngine;

public class BreakablePart : MonoBehaviour
{
    Vector3 startPosition;
    Quaternion startRotation;
    Rigidbody rigidBody;
    Transform startParent;
    float breakTime;
    float totalBreakTime;
    float ScatterTime = 0.5f;
    bool Assembled = true;
    bool Dead = false;

    void Awake()
    {
        rigidBody = gameObject.AddComponent<Rigidbody>();
        rigidBody.useGravity = false;
        rigidBody.isKinematic = true;
        enabled = false;
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        startParent = transform.parent;
    }

    public void Break()
    {
        breakTime = 0;
        totalBreakTime = 2f;
        rigidBody.isKinematic = false;
        // The launch direction is a random unit offset plus the fixed bias (0, 0.5, -1) run
        // through the parent's InverseTransformDirection. It is normalized, so the speed after
        // scaling is 10.
        rigidBody.velocity = (Random.insideUnitSphere + transform.parent.InverseTransformDirection(new Vector3(0, 0.5f, -1f))).normalized;
        rigidBody.velocity *= 10;
        rigidBody.angularVelocity = Random.insideUnitSphere * 10;
        enabled = true;
    }

    public void BreakFatal()
    {
        Dead = true;
        breakTime = 0;
        totalBreakTime = 9999999f;
        rigidBody.isKinematic = false;
        rigidBody.velocity = (Random.insideUnitSphere + transform.parent.InverseTransformDirection(new Vector3(0, 0.5f, -1f))).normalized;
        rigidBody.velocity *= 10;
        rigidBody.angularVelocity = Random.insideUnitSphere * 10;
        enabled = true;
    }

    void Update()
    {
        breakTime += Time.deltaTime;
        if (breakTime < totalBreakTime * ScatterTime)
        {
            rigidBody.isKinematic = false;
            transform.parent = null;
        }
        else if (!Dead)
        {
            transform.parent = startParent;
            // Blend factor: with totalBreakTime 2 and ScatterTime 0.5, a breakTime of 1.5 gives d
            // = (1.5 - 1) / (2 - 1) = 0.5. Lerping from the current pose each frame makes the
            // return ease in.
            float d = (breakTime - totalBreakTime * ScatterTime) / (totalBreakTime - totalBreakTime * ScatterTime);
            transform.localPosition = Vector3.Lerp(transform.localPosition, startPosition, d);
            transform.localRotation = Quaternion.Slerp(transform.localRotation, startRotation, d);
            rigidBody.isKinematic = true;
        }

        if (breakTime > totalBreakTime && !Dead)
        {
            enabled = false;
            transform.localPosition = startPosition;
            transform.localRotation = startRotation;
        }
    }
}
