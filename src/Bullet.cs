using UnityEngine;

public class Bullet : MonoBehaviour
{

    Rigidbody rb;
    [SerializeField] float lifetime;
    public int damage=5;
    public float force=100;
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // A single impulse along the bullet's own forward axis; nothing keeps it moving
        // afterwards.
        rb.AddRelativeForce(Vector3.forward * force, ForceMode.Impulse);
        Invoke("destroy", lifetime);
    }
    //Make the callback for a collision
    void OnCollisionEnter(Collision collision)
    {

        KillableEn hit = collision.gameObject.GetComponent<KillableEn>();
        // Only enemies with KillableEn consume the bullet; other hits leave it alive until
        // lifetime ends.
        if (hit != null)
        {
            hit.TakeDamage(damage);
            Destroy(gameObject);
        }
    }

    private void destroy()
    {
        Destroy(gameObject);
    }
}
