// Part of the stand-in for the Unity engine (not engine code): the UI graphics. Nothing is
// drawn; they keep the state the game sets and reads back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_color = Color.white;

        public virtual Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private Sprite m_sprite;
        private Sprite m_overrideSprite;
        private float m_fillAmount = 1f;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        // Reads the sprite shown: the override when there is one, else the sprite.
        public Sprite overrideSprite
        {
            get { return m_overrideSprite != null ? m_overrideSprite : m_sprite; }
            set { m_overrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }

        // Sprites in the stand-in carry no pixel size (there is no art), so the rect keeps its size.
        public void SetNativeSize()
        {
        }
    }

    // The text is kept exactly as set (null becomes empty); no markup is processed.
    public class Text : MaskableGraphic
    {
        private string m_text = string.Empty;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }
    }
}
