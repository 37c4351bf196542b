using UnityEngine;

/// <summary>
/// The train screen's camera: it moves to a train's front view looking at its engine, and fades out
/// before a scene change.
/// </summary>
public class TrainSelectionCamera : MonoBehaviour
{
	public GameObject _fadePanel;

	public void ChangeTrainCamera(Transform position, Transform target)
	{
		transform.position = position.position;
		transform.LookAt(target);
	}

	public void FadeToLoading()
	{
		_fadePanel.SetActive(true);
		iTween.FadeTo(_fadePanel, iTween.Hash("alpha", 1f, "time", 0.5f));
	}
}
