// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup (a fixed number of columns): the layout pass lays the active
// children of its rect out in rows of cells from the upper left, once a frame before the frame is drawn.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public int constraintCount = 1;

        void LateUpdate()
        {
            var area = ((RectTransform)transform).rect;
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                int column = i % constraintCount, row = i / constraintCount;
                i++;
                child.localPosition = new Vector3(area.xMin + (cellSize.x + spacing.x) * column + cellSize.x / 2f,
                                                  area.yMax - (cellSize.y + spacing.y) * row - cellSize.y / 2f, 0f);
            }
        }
    }
}
