// Stand-in for UnityEngine.UI (the Unity engine): a UI image that keeps its sprite and fill.
namespace UnityEngine.UI
{
    public class Image : UnityEngine.UI.Graphic
    {
        public UnityEngine.Sprite sprite { get; set; }

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }

        private float m_fillAmount = 1f;
    }
}
