using UnityEngine;

public class HeartScript : MonoBehaviour
{
    float modifier = 1f;
    /// <summary>
    /// Set in the inspector; the heart turns by transformSpeed degrees each frame.
    /// </summary>
    [SerializeField] float transformSpeed;
    [SerializeField] float maxtransform;
    [SerializeField] float mintransform;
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
