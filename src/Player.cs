/*
 * Drives a physics body each FixedUpdate. It turns the body toward the point under the mouse, sets
 * its velocity from the input axes and, while Left Shift is held, enters a squished state that
 * drops gravity, collider, shooting, rotation and speed. shoot reads canShoot, and TargetScript
 * clears canShrink and sets isCarrying.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [Header("Components")]
    Rigidbody rb;
    Collider col;
    Camera cam;
    [Header("controls Variables")]
    [SerializeField] float speed;
    float walkSpeed;
    public bool isCarrying;
    public float offset;
    public bool canShrink = true;
    //Encopasses so you can't move while shirinking
    bool canRotate = true, canMove = true;
    public bool canShoot = true;
    // Start is called before the first frame update
    void Start()
    { col = GetComponent<Collider>();
        rb = GetComponent<Rigidbody>();
        // Keeps the inspector speed so that leaving the squished state can restore it.
        walkSpeed = speed;
       cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
       
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (canRotate)
        {
            rotate();
        }
       
        Move();
        if (canShrink)
        {
            squish();
        }
        
    }
    void Move()
    {
        float x = Input.GetAxis("Horizontal") * speed;
        float z = Input.GetAxis("Vertical") * speed;
        // Vertical velocity is forced to 0 every step, so gravity cannot build up falling speed.
        rb.velocity = new Vector3(x, 0, z);
    }
    void rotate()
    {
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            Vector3 target = hit.point - transform.position;

            // Atan2(z, x) measures the angle counterclockwise from +x, while Unity's yaw runs the
            // other way, so it is negated; a target along +z gives 90 and a yaw of -90 plus
            // offset.
            float dirX = Mathf.Atan2(target.z, target.x) * Mathf.Rad2Deg;

            rb.rotation = Quaternion.Euler(0, -dirX+offset, 0);

        }

    }
    void squish()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            rb.useGravity = false;
            col.enabled = false;
            canShoot = false;
            canRotate = false;
            // squish runs after Move, so the speed change takes effect from the next FixedUpdate.
            speed = 0;
        }
        else
        {
            rb.useGravity = true;
            col.enabled = true;
            canShoot = true;
            canRotate = true;
            speed = walkSpeed;
        }
    }
}
