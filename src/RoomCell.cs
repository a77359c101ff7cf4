using UnityEngine;

public class RoomCell : MonoBehaviour
{

    // Start is called before the first frame update
    public IntVector2 coordinates;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
