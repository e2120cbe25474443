using UnityEngine;

/// <summary>
/// The places where molds may appear.
/// </summary>
public class PositionGroupData
{
	public Vector2[] positions;
}
