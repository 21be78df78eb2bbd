/*
 * Follows the player cart along the track and exposes itself through the static inst. Each physics
 * step it lerps toward a point trailing the cart by CartOffset, shifted by a grid dodge offset. It
 * looks at a smoothed point LookAheadDistance ahead, and both smoothing rates scale with the
 * cart's speed. Dodge objects queue in a list, and only the first one steers HPosition and
 * VPosition. On exit the grid resets before the next object's path is applied. overrideUpdate
 * hands placement to ResetPos or UpdateCameraMovement instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCamera : MonoBehaviour
{
    public static GameCamera inst;

    public Transform Target;
    public DemonControl DM;
    public PlayerCart PC;
    public TrackManagement trackManagement;

    public float LookAheadDistance = 20;
    public float CartOffset = -5f;
    public float ShakeAmount = 2;

    public AnimationCurve CrashZoomEffect;
    public AnimationCurve CrashFieldViewEffect;

    public float CamOffsetY;

    Vector3 SmoothLook;
    Vector3 CamLookOffset;
    Vector3 CamOffset;

    float StartFieldOfView;
    float shakeTime;

    public int VPosition = 0;
    public int HPosition = 0;
    public bool overrideUpdate = false;

    private List<DodgeObject> DodgeObjectList = new List<DodgeObject>();

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        trackManagement.SetCameraTrailAmount(CartOffset);
        StartFieldOfView = GetComponent<Camera>().fieldOfView;
    }

    void FixedUpdate()
    {
        if (!overrideUpdate)
        {
            // The lerp rate is deltaTime times half the cart speed. At speed 10 with a 0.02 step,
            // the camera closes 10% of the gap each step.
            transform.position = Vector3.Lerp(transform.position, trackManagement.CartPosition(CartOffset) + trackManagement.CartRotation(0) * GetTargetLocation() + CamOffset + new Vector3(0, CamOffsetY, 0), Time.deltaTime * PC.Speed * 0.5f);

            SmoothLook = Vector3.Lerp(SmoothLook, trackManagement.CartPosition(LookAheadDistance), Time.deltaTime * PC.Speed);
            transform.LookAt(SmoothLook, trackManagement.CartRotation(0) * Vector3.up);
        }
    }

    public void ResetPos()
    {
        transform.position = new Vector3(-0.1999028f, 0.7199972f, 2.040003f);
        transform.eulerAngles = new Vector3(21.8059f, 179.9999f, -1.753943f);
        overrideUpdate = true;
    }

    public void ResetSmoothing()
    {
        VPosition = 0;
        HPosition = 0;
        transform.position = new Vector3(-0.1999028f, 0.7199972f, 2.040003f);
        transform.eulerAngles = new Vector3(21.8059f, 179.9999f, -1.753943f);
        SmoothLook = trackManagement.CartPosition(LookAheadDistance);
        overrideUpdate = false;
        DodgeObjectList = new List<DodgeObject>();
    }

    Vector3 GetTargetLocation()
    {
        // Grid cell plus DemonControl's center offset, scaled per axis. For example, HPosition 1,
        // offset 0 and scale 2 give x = 2, which is then rotated into the cart's frame.
        return new Vector3((HPosition + DM.CenterOffset.x) * DM.MovementScale.x, (DM.CenterOffset.y + VPosition) * DM.MovementScale.y, 0);
    }

    void CrashEffect()
    {
        shakeTime = 0.2f;
    }

    public void AvoidObject(DodgeObject DO)
    {
        DodgeObjectList.Add(DO);
        // Always steers toward the head of the list, so an object added behind an earlier one does
        // not move the camera until the earlier one exits.
        AvoidObstical(DodgeObjectList[0]);
    }

    void AvoidObstical(DodgeObject DO)
    {
        List<Vector2> shortestPath = DO.ShortistPathFrom(new Vector2(HPosition, VPosition));
        foreach (Vector2 v in shortestPath)
        {
            // Each path step is a cell offset added onto the grid position. Fractional parts are
            // dropped by the int cast.
            HPosition += (int)v.x;
            VPosition += (int)v.y;
        }
    }

    public void AvoidObjectExit(DodgeObject DO)
    {
        DodgeObjectList.Remove(DO);
        if (DodgeObjectList.Count == 0)
        {
            VPosition = 0;
            HPosition = 0;
        }
        else
        {
            // The position is set back to the origin, then the path to the next object is applied.
            HPosition = 0;
            VPosition = 0;
            AvoidObstical(DodgeObjectList[0]);
        }
    }

    public void UpdateCameraMovement(Vector3 p, Quaternion r)
    {
        transform.position = p;
        transform.rotation = r;
    }

    public void CameraEndIntro()
    {
        enabled = true;
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.TransformPoint(new Vector3(HPosition * 0.5f, VPosition * 0.5f, 5)), 0.4f);
    }
}
