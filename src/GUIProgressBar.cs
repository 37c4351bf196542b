using UnityEngine;

/// <summary>
/// The loading page's progress bar object; LoadingPage fills its Image.
/// </summary>
public class GUIProgressBar : MonoBehaviour
{
}
