using UnityEngine;

/// <summary>
/// The tray: three slots, each holding one piece or none.
/// </summary>
public class PreSquare : MonoBehaviour
{
    public static PreSquare instance;

    public GameObject square;
    public Transform[] squarePos;
    public SquareCtr[] squares = new SquareCtr[3];

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Puts a new piece of that shape and colour in the slot, in place of what it held.
    /// </summary>
    public void SetSquare(int index, int type, int blockType)
    {
        RemoveSquare(index);
        squares[index] = PoolManager.CreateObject(square, new Vector3(), transform.rotation).GetComponent<SquareCtr>();
        squares[index].transform.SetParent(squarePos[index], false);
        squares[index].initSquare(type, blockType);
    }

    public void RemoveSquare(int index)
    {
        if (squares[index] != null)
        {
            squares[index].Hint();
            squares[index] = null;
        }
    }

    public void replaySquare()
    {
        for (int i = 0; i < squares.Length; i++)
        {
            SetSquare(i, Random.Range(0, SquareCtr.shapes.Length), Random.Range(0, 7));
        }
    }

    public void ChangBomb()
    {
        SetSquare(0, -1, -1);
    }

    /// <summary>
    /// Refills an empty tray, then ends the game when no piece fits anywhere.
    /// </summary>
    public void CheckList()
    {
        if (System.Array.TrueForAll(squares, item => item == null))
        {
            replaySquare();
        }
        foreach (SquareCtr item in squares)
        {
            for (int i = 0; item != null && i < 64; i++)
            {
                if (GameHelp.instance.IsFit(item, i / 8, i % 8))
                {
                    return;
                }
            }
        }
        GameHelp.instance.GameOver();
    }
}
