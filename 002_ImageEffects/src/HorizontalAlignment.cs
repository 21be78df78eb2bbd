/// <summary>
/// Four horizontal placements; none is the default value zero.
/// </summary>
public enum HorizontalAlignment {
	none,
	left,
	right,
	center
}
