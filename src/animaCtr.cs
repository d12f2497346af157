using UnityEngine;

/// <summary>
/// Receives animation events by method name and passes them to blockCtr, which must be assigned.
/// </summary>
public class animaCtr : MonoBehaviour
{
    public BlockCtr blockCtr;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void BombEvent()
    {
        blockCtr.BombEvent();
    }
    public void SmokeEvent()
    {
        blockCtr.SmokeEvent();
    }
    public void BombEndEvent()
    {
        blockCtr.BombEndEvent();
    }
}
