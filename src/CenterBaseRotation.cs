using UnityEngine;

/// <summary>
/// Turns the selection screen's centre base while enabled.
/// </summary>
public class CenterBaseRotation : MonoBehaviour
{
	public float _degreesPerSecond = 10f;

	void Update()
	{
		transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, _degreesPerSecond * Time.deltaTime, 0);
	}
}
