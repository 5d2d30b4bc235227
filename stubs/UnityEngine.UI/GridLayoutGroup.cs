// Stand-in for Unity's UI GridLayoutGroup: holds its cell size, lays out nothing.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField]
        private Vector2 _cellSize = new Vector2(100f, 100f);

        public Vector2 cellSize
        {
            get { return _cellSize; }
            set { _cellSize = value; }
        }
    }
}
