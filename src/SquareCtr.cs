using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tray piece: one cell per spot of its shape, 94 apart with rows going down. Dragged onto the
/// board, a shadow shows where it would land.
/// </summary>
public class SquareCtr : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // Shapes by type, rows split by '/'; '1' is a filled spot. Type -1 is the bomb, one spot.
    public static readonly string[] shapes = { "1", "11", "1/1", "111", "1/1/1", "1111", "1/1/1/1", "11/11", "111/111/111", "11/1.", "11/.1", "1./11", ".1/11" };

    public GameObject block;
    public GameObject shadow;

    public BlockCtr[,] map;
    public int type { get; set; }
    public int blockType { get; set; }

    private ShadowCtr shadowCtr;
    private int row;
    private int col;

    public void initSquare(int type, int blockType)
    {
        this.type = type;
        this.blockType = blockType;
        string[] rows = (type < 0 ? "1" : shapes[type]).Split('/');
        map = new BlockCtr[rows.Length, rows[0].Length];
        for (int i = 0; i < rows.Length; i++)
        {
            for (int j = 0; j < rows[0].Length; j++)
            {
                GameObject item = PoolManager.CreateObject(block, new Vector3(j * 94, -i * 94), transform.rotation);
                map[i, j] = item.GetComponent<BlockCtr>();
                map[i, j].transform.SetParent(transform, false);
                map[i, j].isBlock = rows[i][j] == '1';
                map[i, j].initBlock(blockType);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        shadowCtr = PoolManager.CreateObject(shadow, new Vector3(), transform.rotation).GetComponent<ShadowCtr>();
        shadowCtr.initSquare(this);
        shadowCtr.transform.SetParent(GameHelp.instance.transform, false);
    }

    /// <summary>
    /// The piece follows the pointer; the shadow sits on the board cell under the piece's [0,0]
    /// cell, shown only where the piece fits.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        Vector3 pos = map[0, 0].transform.position - GameHelp.instance.transform.position;
        col = Mathf.RoundToInt(pos.x / 94);
        row = Mathf.RoundToInt(-pos.y / 94);
        shadowCtr.transform.localPosition = new Vector3(col * 94, -row * 94);
        if (GameHelp.instance.IsFit(this, row, col))
        {
            shadowCtr.show();
        }
        else
        {
            shadowCtr.hint();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        shadowCtr.Hint();
        if (GameHelp.instance.IsFit(this, row, col))
        {
            GameHelp.instance.PutSquare(this, row, col);
        }
        else
        {
            transform.localPosition = new Vector3();
        }
    }

    /// <summary>
    /// Releases every cell, then the piece.
    /// </summary>
    public void Hint()
    {
        foreach (BlockCtr item in map)
        {
            item.Hint();
        }
        PoolManager.ReleaseObject(gameObject);
    }
}
