using UnityEngine;

/// <summary>
/// Closed side of a cell.
/// </summary>
public class MazeWall : MazeCellEdge
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shares the Destroy name with Object.Destroy; the call inside uses the object overload.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
