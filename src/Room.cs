using UnityEngine;

public class Room : MonoBehaviour
{

    // Start is called before the first frame update
    public IntVector2 size;
    /// <summary>
    /// Grid position of the room, kept as integer x and z.
    /// </summary>
    public IntVector2 coordinates;
    /// <summary>
    /// Fixed at five slots; nothing in this class fills or resizes them.
    /// </summary>
    public RoomCell[] Cells = new RoomCell[5];
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
