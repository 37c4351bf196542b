// Stand-in for Unity's built-in components the scripts use: Transform, RectTransform, Canvas,
// SpriteRenderer, TextMesh, GUIText, AudioSource and AudioListener. Positions ignore rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); } set { localEulerAngles = value.eulerAngles; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Keeps the world position, as setting parent does in Unity.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = keep;
            }
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
            var pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
            // Unity's LookAt sets the world rotation, but this sets the local angles, with roll
            // always zero, so under a rotated parent the result differs from Unity's.
            localEulerAngles = new Vector3((float)pitch, (float)yaw, 0);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class Canvas : Behaviour { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class TextMesh : Component { public string text; }
    public class GUIText : Behaviour { public string text; }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs a line, where Unity would play the clip.
        /// </summary>
        public void Play() { Debug.Log("Sound: " + name + (AudioListener.volume > 0 ? " plays" : " is muted")); }
    }
}
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public int fontSize = 14;
        public Font font;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
