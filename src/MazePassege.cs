using UnityEngine;

/// <summary>
/// Open side between two cells; all behaviour comes from MazeCellEdge.
/// </summary>
public class MazePassege : MazeCellEdge
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
