// Stand-in for UnityEngine (the Unity engine): a UI transform with a size and pivot; every GameObject's transform is one.
namespace UnityEngine
{
    public class RectTransform : UnityEngine.Transform
    {
        /// <summary>The rectangle around the pivot, of size sizeDelta.</summary>
        public UnityEngine.Rect rect
        {
            get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); }
        }

        public UnityEngine.Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public UnityEngine.Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        internal override void CopyFrom(Transform other, bool world)
        {
            base.CopyFrom(other, world);
            if (other is RectTransform rectTransform)
            {
                pivot = rectTransform.pivot;
                sizeDelta = rectTransform.sizeDelta;
            }
        }
    }
}
