using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The exit popup's promotion image, shown while showingMore is true.
/// </summary>
public class ExitPageImage : MonoBehaviour
{
	public static bool showingMore;

	void Update()
	{
		GetComponent<Image>().enabled = showingMore;
	}
}
