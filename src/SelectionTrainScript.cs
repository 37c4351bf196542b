using UnityEngine;

/// <summary>
/// One train on the selection screen: where the camera looks at it from, and where it stands.
/// </summary>
public class SelectionTrainScript : MonoBehaviour
{
	public Transform TrainFrontViewCameraPos;
	public Transform TrainEngineTarget;
	public float mf_AngleForTrain;
	public Vector3 _startPos;

	void Start()
	{
		_startPos = transform.position;
	}

	public void setParent(Transform parent)
	{
		transform.parent = parent;
	}

	public void ResetToOriginalPos()
	{
		iTween.Stop(gameObject);
		transform.parent = null;
		transform.position = _startPos;
	}
}
