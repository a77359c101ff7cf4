using UnityEngine;

public class HeartScript : MonoBehaviour
{
    float modifier = 1f;
    /// <summary>
    /// These stay at zero as nothing sets them, so rotation and scaling amounts are zero.
    /// </summary>
    float transformSpeed;
    float maxtransform;
    float mintransform;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward, transformSpeed);
        // The clamped value is only used to flip modifier; it never changes the transform.
        var curtransform = Mathf.Clamp((maxtransform - mintransform + Time.deltaTime * modifier) * transformSpeed, mintransform, maxtransform);

        if(curtransform == maxtransform)
        {
            modifier = -1f;
        }
        if(curtransform == mintransform)
        {
            modifier = 1f;
        }
    }
}
