// Stand-in for the Unity engine, which cannot run here: the UI graphics and the pointer events.

namespace UnityEngine.UI
{
    // A fade ends at once: the colour and alpha are the ones faded to.
    public class Graphic : Component
    {
        public Color color = Color.white;

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) =>
            color = new Color(targetColor.r, targetColor.g, targetColor.b, useAlpha ? targetColor.a : color.a);

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
