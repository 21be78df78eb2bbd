/// <summary>
/// Direction of a CurveAnimationTransform. Only forward and backward move its timer; idle is the
/// stopped state that StopAnimation and the snaps set, and a component never animated is idle.
/// frozen and up are the names other callers use for idle and forward.
/// </summary>
public enum CurveDirection
{
	idle,
	forward,
	backward,
	frozen = idle,
	up = forward
}
