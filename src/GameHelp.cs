/*
 * Holds the 8x8 board as BlockCtr references, null for an empty cell, and carries out each
 * placing. Drag code asks IsFit, then PutSquare saves an undo snapshot, takes the piece out of the
 * tray, builds its filled spots on the board from the shared pool, clears full lines, updates the
 * score text and lets the tray refill or end the game. A bomb piece instead drops one cell and
 * records its position, which BombSmoke later uses to empty the 3x3 around it. The snapshot keeps
 * only ints (cell types, score, each slot's shape and colour), so undo rebuilds fresh objects.
 * NewGame runs from Start and calls into PreSquare.instance and textAdd, so both must be set by
 * then.
 */
using System;
using UnityEngine;

/// <summary>
/// The 8x8 board: cell (row, col) sits at local (94 * col, -94 * row). Placing scores 1 a cell and
/// 10 a cleared line; one step can be undone.
/// </summary>
public class GameHelp : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the tray, the pieces and the tray check reach the board through it.
    /// </summary>
    public static GameHelp instance;

    public GameObject block;
    public GameObject gameOver;
    public TextAdd textAdd;
    public BackSquare backSquare;

    public BlockCtr[,] map = new BlockCtr[8, 8];

    private int score;
    /// <summary>
    /// Where the last bomb went, kept for BombSmoke.
    /// </summary>
    private int bombRow;
    private int bombCol;

    //undo
    private bool canBack;
    /// <summary>
    /// Undo snapshot, written by SaveBack before each placing: the score, each cell's type (-1 for
    /// empty), and each slot's shape and colour (null for an empty slot).
    /// </summary>
    private int backScore;
    private int[,] backMap = new int[8, 8];
    private int[][] backSquares = new int[3][];

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        NewGame();
    }

    /// <summary>
    /// The bomb fits on any board cell; another piece where each filled spot lands on an empty cell.
    /// </summary>
    public bool IsFit(SquareCtr square, int row, int col)
    {
        // A bomb checks only the range, so it may land on a filled cell.
        if (square.type < 0)
        {
            return row >= 0 && row < 8 && col >= 0 && col < 8;
        }
        // Only filled spots are checked, so an empty spot of the shape may lie off the board or
        // over a filled cell; 11/1. at row 7 fails because its spot (1,0) lands on row 8.
        for (int i = 0; i < square.map.GetLength(0); i++)
        {
            for (int j = 0; j < square.map.GetLength(1); j++)
            {
                int r = row + i;
                int c = col + j;
                if (square.map[i, j].isBlock && (r < 0 || r >= 8 || c < 0 || c >= 8 || map[r, c] != null))
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void PutSquare(SquareCtr square, int row, int col)
    {
        // The snapshot is taken before anything changes, so undo returns to the board as it was
        // before this move.
        SaveBack();
        SetBackSquare(true);
        PreSquare.instance.RemoveSquare(Array.IndexOf(PreSquare.instance.squares, square));
        if (square.type < 0)
        {
            bombRow = row;
            bombCol = col;
            // The bomb cell is never stored in map, and this path returns before any scoring, line
            // clearing or tray check.
            CreateBlock(row, col, -1).StartBomb();
            return;
        }
        for (int i = 0; i < square.map.GetLength(0); i++)
        {
            for (int j = 0; j < square.map.GetLength(1); j++)
            {
                if (square.map[i, j].isBlock)
                {
                    map[row + i, col + j] = CreateBlock(row + i, col + j, square.blockType);
                    score++;
                }
            }
        }
        ClearLines();
        textAdd.addToText(score);
        // Runs after clearing, so the freed cells count when the tray checks whether any piece
        // still fits.
        PreSquare.instance.CheckList();
    }

    /// <summary>
    /// Full rows and full columns clear together, 10 points a line.
    /// </summary>
    void ClearLines()
    {
        // Lines are found on the whole board first and cleared after, so a cell in both a full row
        // and a full column goes once while both lines score: a full row 2 and a full column 5
        // give 20 points and free 15 cells.
        bool[,] ceil = new bool[8, 8];
        for (int i = 0; i < 8; i++)
        {
            bool fullRow = true;
            bool fullCol = true;
            for (int j = 0; j < 8; j++)
            {
                fullRow &= map[i, j] != null;
                fullCol &= map[j, i] != null;
            }
            for (int j = 0; j < 8; j++)
            {
                ceil[i, j] |= fullRow;
                ceil[j, i] |= fullCol;
            }
            score += (fullRow ? 10 : 0) + (fullCol ? 10 : 0);
        }
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (ceil[i, j])
                {
                    map[i, j].ceilBlock();
                    map[i, j] = null;
                }
            }
        }
    }

    BlockCtr CreateBlock(int row, int col, int blockType)
    {
        // A pooled copy comes without a parent; local (94 * col, -94 * row) puts row 2, column 3
        // at (282, -188).
        BlockCtr item = PoolManager.CreateObject(block, new Vector3(), transform.rotation).GetComponent<BlockCtr>();
        item.transform.SetParent(transform, false);
        item.transform.localPosition = new Vector3(col * 94, -row * 94);
        // Set every time, since a pooled cell may come from an empty spot of a tray piece, with
        // isBlock false.
        item.isBlock = true;
        item.initBlock(blockType);
        return item;
    }

    /// <summary>
    /// The bomb's event: the filled cells in the 3x3 around it smoke and leave the board.
    /// </summary>
    public void BombSmoke()
    {
        // Clamped to the board: a bomb at (0, 7) covers rows 0-1 and columns 6-7. The score is not
        // changed.
        for (int i = Math.Max(bombRow - 1, 0); i <= Math.Min(bombRow + 1, 7); i++)
        {
            for (int j = Math.Max(bombCol - 1, 0); j <= Math.Min(bombCol + 1, 7); j++)
            {
                if (map[i, j] != null)
                {
                    map[i, j].StartSmoke();
                    map[i, j] = null;
                }
            }
        }
    }

    public void GameOver()
    {
        // The panel is shown from the callback handed to AdManager, so when it appears depends on
        // that call.
        AdManager.instance.ShowGameOverAd(() => { gameOver.SetActive(true); });
    }

    public void NewGame()
    {
        ClearMap();
        score = 0;
        textAdd.setText(0);
        gameOver.SetActive(false);
        // Undo is switched off, so the last game's snapshot cannot be restored into the new one.
        SetBackSquare(false);
        PreSquare.instance.replaySquare();
    }

    void ClearMap()
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (map[i, j] != null)
                {
                    map[i, j].Hint();
                    map[i, j] = null;
                }
            }
        }
    }

    public void SetBackSquare(bool flag)
    {
        canBack = flag;
        backSquare.Show(flag);
    }

    void SaveBack()
    {
        backScore = score;
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                backMap[i, j] = map[i, j] == null ? -1 : map[i, j].type;
            }
        }
        for (int k = 0; k < 3; k++)
        {
            SquareCtr item = PreSquare.instance.squares[k];
            backSquares[k] = item == null ? null : new int[] { item.type, item.blockType };
        }
    }

    /// <summary>
    /// Undoes the last placing: board, score and tray. With nothing saved it does nothing.
    /// </summary>
    public void BackSquareNoAd()
    {
        // canBack is false before a game's first placing and after an undo, so only one step can
        // be undone.
        if (!canBack)
        {
            return;
        }
        ClearMap();
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (backMap[i, j] >= 0)
                {
                    // Cells are rebuilt from the pool, since ClearMap has just released the
                    // current ones.
                    map[i, j] = CreateBlock(i, j, backMap[i, j]);
                }
            }
        }
        score = backScore;
        textAdd.setText(score);
        for (int k = 0; k < 3; k++)
        {
            if (backSquares[k] == null)
            {
                PreSquare.instance.RemoveSquare(k);
            }
            else
            {
                PreSquare.instance.SetSquare(k, backSquares[k][0], backSquares[k][1]);
            }
        }
        SetBackSquare(false);
        backSquare.ChangCanNotClick();
    }

    /// <summary>
    /// Undo through the rewarded ad.
    /// </summary>
    public void BackSquare()
    {
        // BackSquareNoAd is the reward callback and ToastAdE the failure one; AdManager decides
        // which runs.
        AdManager.instance.ShowBackRewardedAd(BackSquareNoAd, ToastAdE);
    }

    void ToastAdE()
    {
        ToastCtr.instance.ToastMsg("ad is not yet");
    }
}
