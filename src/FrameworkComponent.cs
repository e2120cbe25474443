using UnityEngine;

/// <summary>
/// Base of the game's components: a pointer over the collider is passed on as a hit while input
/// is enabled.
/// </summary>
public class FrameworkComponent : MonoBehaviour
{
	public bool inputEnabled = true;

	// 入力を受けた時。入力を受けないコンポーネントでは何もしない。
	public virtual void OnHitInputUI( Vector3 pos, GameObject obj )
	{
	}

	// Unity sends this in each frame that the pointer is over the collider.
	public void OnMouseOver()
	{
		if( inputEnabled )
		{
			OnHitInputUI( Input.mousePosition, gameObject );
		}
	}
}
