/*
 * Manages a magazine of bullets for the Player on the same object. Update redraws the ammo
 * indicators and starts a reload on R or on a click with an empty magazine. Otherwise it fires
 * through Shoot while the Player allows it. Left click fires one bullet after a cooldown, and
 * right click empties the whole magazine at once unless the player is carrying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class shoot : MonoBehaviour
{
   
    [Header("Ammo and Relode")]
    public int MagammoCapacity;
    public int CurAmmo;
    public float RelodeTime;
    /// <summary>
    /// While set, Update returns at once, so the display, the cooldown and firing all pause until
    /// Reload refills.
    /// </summary>
    bool isReloading = false;
    int Numberbullets;
    //Gameobjects and materials for bullet count
    public GameObject[] bullets;
    public Material fullBullet;
    public Material empty;

    [Header("Components")]
    public GameObject bulletprefab;
    public Transform ShotPoint;
    Player plScript;
    [Header("Shooting times")]
    public float StartTimeShootDelay;
    public float ShootDelay;



    // Start is called before the first frame update
    void Start()
    {
        plScript = GetComponent<Player>();
        CurAmmo = MagammoCapacity;

    }

    // Update is called once per frame
    void Update()
    {
        if (isReloading)
        {
            return;
        }
        for (int i = 0; i < bullets.Length; i++)
        {
            if (i < CurAmmo)
            {
                bullets[i].GetComponent<Renderer>().material = fullBullet;
                bullets[i].GetComponentInChildren<Light>().color = Color.yellow ;

            }
            else
            {
                bullets[i].GetComponent<Renderer>().material = empty;
                bullets[i].GetComponentInChildren<Light>().color = Color.black ;
            }

        }
        // R works only when the magazine is not full; the isReloading guard keeps a second reload
        // from starting during one.
        if (CurAmmo < MagammoCapacity && Input.GetKeyUp(KeyCode.R))
        {
            StartCoroutine(Reload());
        }
        // An empty magazine blocks Shoot, so CurAmmo never drops below 0.
        if (CurAmmo <= 0)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1))
            {

                Debug.Log("Click..");
                StartCoroutine(Reload());
            }
            return;
        }
        if (plScript.canShoot)
        {
            Shoot();

        }

    }
    void Shoot()
    {
        // ShootDelay counts down only on frames that take the else branch. With
        // StartTimeShootDelay 0.5, about half a second of such frames must pass before the next
        // left-click shot.
        if (Input.GetKeyDown(KeyCode.Mouse0) && ShootDelay <= 0)
        {
            Instantiate(bulletprefab, ShotPoint.position, this.transform.rotation);
            Debug.Log("shooting");
            CurAmmo -= 1;
            ShootDelay = StartTimeShootDelay;
        }
        else if (Input.GetKeyDown(KeyCode.Mouse1) && plScript.isCarrying==false)
        {
            // Spawns one bullet per remaining round at the same point and rotation, so 4 rounds
            // give 4 overlapping bullets.
            for (int i = 0; i < CurAmmo; i++)
            {
                Instantiate(bulletprefab, ShotPoint.position, this.transform.rotation);
            }
           
            Debug.Log("shooting");
            CurAmmo = 0;
        }
        
        else 
        {
            ShootDelay -= Time.deltaTime;
        }
    }
    IEnumerator Reload()
    {
        isReloading = true;
        Debug.Log("Reloading...");
        yield return new WaitForSeconds(RelodeTime);
        isReloading = false;
        Debug.Log("reloaded");
        CurAmmo = MagammoCapacity;
    }
}
