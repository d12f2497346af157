/*
 * A single grid cell that borrows its visual from PoolManager according to its type and returns
 * itself to the pool after a fade, a blink, a bomb or a smoke effect. initBlock chooses and resets
 * the visual. ceilBlock and Twinkle start timers that Update runs down before calling Hint.
 * StartBomb and StartSmoke release the visual and show effect objects, and the event methods then
 * finish those effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockCtr : MonoBehaviour
{

    public GameObject square0;
    public GameObject square1;
    public GameObject square2;
    public GameObject square3;
    public GameObject square4;
    public GameObject square5;
    public GameObject square6;
    public GameObject bomb;
    public GameObject bombGO;
    public GameObject smokeGo;

    private GameObject block;

    public AudioClip bombAudioClip;

    public int type { get; set; }

    public bool isBlock { get; set; }

    /// <summary>
    /// While set, Update raises the visual's alpha from 0 to 0.5 over about half a second, then
    /// deactivates the cell and releases it through Hint.
    /// </summary>
    private bool ceil = false;
    private float timer = 0f;

    /// <summary>
    /// Twinkle sets this to 2, and Update counts it down with alpha = twinkleTime % 1. For example,
    /// 1.9 gives 0.9 and 1.0 gives about 0, so the visual fades out about twice before it is
    /// released at or below 0.2.
    /// </summary>
    private float twinkleTime = 0f;

    void Awake()
    {
    }
    void Start()
    {

    }

    void Update()
    {
        if (ceil)
        {
            timer += Time.deltaTime;
            // Both timers need block to be non-null, so they must not run after StartBomb or
            // StartSmoke has nulled it.
            block.GetComponent<CanvasGroup>().alpha = timer;
            if (timer > 0.5f)
            {
                transform.SetParent(null);
                gameObject.SetActive(false);
                Hint();
                ceil = false;
            }
        }
        if (twinkleTime > 0)
        {
            if (twinkleTime > 0.2f)
            {
                twinkleTime -= Time.deltaTime;
                block.GetComponent<CanvasGroup>().alpha = twinkleTime % 1;
            }
            else
            {
                transform.SetParent(null);
                gameObject.SetActive(false);
                Hint();
                twinkleTime = 0f;
            }
        }

    }

    public void initBlock(int type)
    {

        this.type = type;
        // The previous visual goes back to the pool before a new one is taken, so re-initialising
        // a cell does not leak pooled objects.
        if (block != null)
            PoolManager.ReleaseObject(block);
        if (isBlock)
        {
            // Types 0 to 5 map to square0 to square5, -1 maps to the bomb, and any other value
            // falls back to square6.
            switch (type)
            {
                case 0: block = PoolManager.CreateObject(square0, new Vector3(), transform.rotation);
                    break;
                case 1:
                    block = PoolManager.CreateObject(square1, new Vector3(), transform.rotation);
                    break;
                case 2:
                    block = PoolManager.CreateObject(square2, new Vector3(), transform.rotation);
                    break;
                case 3:
                    block = PoolManager.CreateObject(square3, new Vector3(), transform.rotation);
                    break;
                case 4:
                    block = PoolManager.CreateObject(square4, new Vector3(), transform.rotation);
                    break;
                case 5:
                    block = PoolManager.CreateObject(square5, new Vector3(), transform.rotation);
                    break;
                case -1:
                    block = PoolManager.CreateObject(bomb, new Vector3(), transform.rotation);
                    break;
                default:
                    block = PoolManager.CreateObject(square6, new Vector3(), transform.rotation);
                    break;
            }
            gameObject.SetActive(true);
            // Passing false keeps the zero local position, so the visual sits centred on the cell.
            block.transform.SetParent(transform, false);
            block.GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {
            // An empty cell still gets a square0 visual at alpha 0, so it takes up its place
            // invisibly; it is created at the cell's world position and keeps that position when
            // it is parented.
            block = PoolManager.CreateObject(square0, transform.position, transform.rotation);
            block.transform.SetParent(transform);
            block.GetComponent<CanvasGroup>().alpha = 0;
        }

        block.transform.localScale = new Vector3(1, 1, 1);
        // The effect objects are moved onto this cell on every init, so a later bomb or smoke
        // effect plays where the cell is.
        bombGO.transform.position = transform.position;
        bombGO.transform.rotation = transform.rotation;
        smokeGo.transform.position = transform.position;
        smokeGo.transform.rotation = transform.rotation;
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void ceilBlock()
    {
        timer = 0;
        ceil = true;
    }

    /// <summary>
    /// Releases the visual, then the cell; block is nulled so a later initBlock does not release it
    /// twice.
    /// </summary>
    public void Hint()
    {
        twinkleTime = 0;
        PoolManager.ReleaseObject(block);
        block = null;
        PoolManager.ReleaseObject(gameObject);
    }

    public void Twinkle()
    {
        twinkleTime = 2;
    }

    public void StartBomb()
    {
        // The visual is released and nulled at once, so a later Hint or initBlock does not release
        // it a second time; the cell itself stays until BombEndEvent.
        bombGO.SetActive(true);
        PoolManager.ReleaseObject(block);
        block = null;
    }
    public void StartSmoke()
    {
        smokeGo.SetActive(true);
        PoolManager.ReleaseObject(block);
        block = null;
    }
    public void BombEvent()
    {
        // Tag 2 plays only when the stored sound level is 2.
        AudioPlayCtr.instance.playVoice(2, bombAudioClip);
        GameHelp.instance.BombSmoke();
    }
    public void SmokeEvent()
    {
        smokeGo.SetActive(false);
        // The smoke object is hidden before the cell goes back to the pool, so a reused cell does
        // not show old smoke.
        PoolManager.ReleaseObject(gameObject);
    }
    public void BombEndEvent()
    {
        bombGO.SetActive(false);
        PoolManager.ReleaseObject(gameObject);
        // PreSquare.instance.CheckList is called only after this cell has been returned to the
        // pool.
        PreSquare.instance.CheckList();
    }
}
