// Unity UI stand-in (UnityEngine.UI), TextMeshPro stand-in (TMPro) and the namespaces the scripts name.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    // Keeps the alpha it fades to, in place of a renderer.
    public class Image : Behaviour
    {
        public float alpha = 1;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1, value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard { }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }

    public class TextMeshProFont : Object { }
}
