/*
 * Enemy projectile. On start it gets a forward impulse of size force and is set to remove itself
 * after lifetime seconds. Hitting an object that has a Killable component deals damage and removes
 * the bullet at once.
 */
using UnityEngine;

public class BulletEn : MonoBehaviour
{
    Rigidbody rb;
    [SerializeField] float lifetime;
    public int damage = 5;
    public float force = 0.5f;

    // Start is called before the first frame update
    void Start()
    {

        rb = GetComponent<Rigidbody>();
        rb.AddRelativeForce(Vector3.forward * force, ForceMode.Impulse);
        // The string must match the private method name below. A hit on an object without Killable
        // leaves the bullet alive until this timer runs out.
        Invoke("destroy", lifetime);
    }
    private void OnCollisionEnter(Collision collision)
    {
        Killable target = collision.gameObject.GetComponent<Killable>();
        if (target != null)
        {
            target.TakeDamage(damage);
            Destroy(gameObject);
        }
        
    }
    private void destroy()
    {
        Destroy(gameObject);
    }
}
