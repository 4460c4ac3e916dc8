// Stand-in for UnityEngine (the Unity engine): a renderer that draws nothing but keeps its sorting layer.
namespace UnityEngine
{
    public class Renderer : UnityEngine.Component
    {
        public int sortingLayerID
        {
            get { return SortingLayer.NameToID(m_sortingLayerName); }
            set { m_sortingLayerName = SortingLayer.IDToName(value); }
        }

        public string sortingLayerName
        {
            get { return m_sortingLayerName; }
            set { m_sortingLayerName = value; }
        }

        private string m_sortingLayerName = "Default";
    }
}
