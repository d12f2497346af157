/*
 * Builds a copy of a SquareCtr's shape out of pooled BlockCtr cells, which starts invisible and
 * can be shown at half alpha or at full alpha. Hint releases every cell and then this object, so
 * initSquare must run before Hint for map to be filled.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShadowCtr : MonoBehaviour
{
    public BlockCtr[,] map;
    public GameObject block;
    public int type { get; set; }
    public int blockType { get; set; }
    public int offX { get; set; }
    public int offY { get; set; }
    void Start()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    void Update()
    {

    }

    public void initSquare(SquareCtr squareCtr)
    {
        type = squareCtr.type;
        blockType = squareCtr.blockType;
        // Dimension 0 holds the rows and dimension 1 the columns, matching the source square's
        // map.
        int h = squareCtr.map.GetLength(0);
        int w = squareCtr.map.GetLength(1);
        map = new BlockCtr[h, w];
        for (int i = 0; i < h; i++)
        {
            for (int j = 0; j < w; j++)
            {
                // Cells are 94 units apart: column j sits at x = j*94 and row i at y = -i*94, so
                // row 2, column 1 is at (94, -188); SetParent with false keeps these values as
                // local positions.
                GameObject item = PoolManager.CreateObject(block, new Vector3(j * 94, -i * 94), transform.rotation);
                map[i, j] = item.GetComponent<BlockCtr>();
                map[i, j].transform.SetParent(transform, false);
                map[i, j].isBlock = squareCtr.map[i, j].isBlock;
                // Every cell gets the same blockType, and empty cells still get an invisible
                // square0 visual from initBlock.
                map[i, j].initBlock(blockType);
            }
        }
        gameObject.GetComponent<CanvasGroup>().alpha = 0f;


        // Negative types are drawn 1.8 times larger; all other types use normal scale.
        if (type < 0)
        {
            transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public void show()
    {
        gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
    }
    public void hint()
    {
        gameObject.GetComponent<CanvasGroup>().alpha = 0f;
    }
    public void playSet()
    {
        gameObject.GetComponent<CanvasGroup>().alpha = 1f;
    }
    public void Hint()
    {
        // Scale and alpha are reset before the object goes back to the pool, so the next user
        // starts from defaults.
        transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        foreach (BlockCtr block in map)
        {
            block.Hint();
        }
        PoolManager.ReleaseObject(gameObject);
    }
}
