using UnityEngine;

public class startChecker : MonoBehaviour
{
    public BoxCollider boxcol;
    Game_Manager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = GetComponentInParent<Game_Manager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        gm.canstart = true;

    }
}
