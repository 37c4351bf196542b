// Stand-in for the cross-promotion plug-in's component: shows or hides its promotion buttons.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
    public static PlusButtonsAPIExample mee;
    GameObject buttons;

    void Awake()
    {
        mee = this;
        buttons = new GameObject("PlusButtons");
        buttons.AddComponent<UnityEngine.UI.Button>();
        buttons.transform.parent = transform;
        buttons.SetActive(false);
    }

    public void ShoweButtons() { buttons.SetActive(true); }
    public void HideButtons() { buttons.SetActive(false); }
}
