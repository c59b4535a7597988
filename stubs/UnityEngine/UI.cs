// Stand-in for Unity's engine, not Unity: the UI components that the scripts use, with no renderer.
using System.Collections;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        Coroutine fade;

        // Fades the object's CanvasRenderer alpha to alpha over duration; a new fade replaces the last.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (fade != null)
                StopCoroutine(fade);
            fade = StartCoroutine(Fade(GetComponent<CanvasRenderer>(), alpha, duration));
        }

        IEnumerator Fade(CanvasRenderer renderer, float alpha, float duration)
        {
            float start = renderer.GetAlpha();
            for (float elapsed = Time.deltaTime; elapsed < duration; elapsed += Time.deltaTime)
            {
                renderer.SetAlpha(start + (alpha - start) * elapsed / duration);
                yield return null;
            }
            renderer.SetAlpha(alpha);
        }
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
