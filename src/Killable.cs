/*
 * Keeps a health count, shows it on a row of heart objects each frame and loads the GameOver scene
 * once it falls to zero or below. Start sets current and full health from the fixed value 3,
 * TakeDamage subtracts from it, Update redraws the hearts and FixedUpdate checks for death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Killable : MonoBehaviour
{

    int NumberOfHearts;
    [Header("Different Healths")]
    int HealthPlayer = 3;

    public GameObject[] hearts;
    public Material fullHeart, emptyHeart;
    public int curHealth;
    int fullHealth;
    private void Start()
    {
        NumberOfHearts = HealthPlayer;
        fullHealth = HealthPlayer;
        curHealth = fullHealth;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            // Hearts below the current health are full and red; with curHealth 2, hearts 0 and 1
            // are full and the rest are empty and black.
            if (i < curHealth)
            {
                hearts[i].GetComponent<Renderer>().material = fullHeart;
                hearts[i].GetComponentInChildren<Light>().color = Color.red;
            }
            else
            {
                hearts[i].GetComponent<Renderer>().material = emptyHeart;
                hearts[i].GetComponentInChildren<Light>().color = Color.black;
            }
        }
    }
    private void FixedUpdate()
    {
        if (curHealth <= 0)
        {
            SceneManager.LoadScene("GameOver");
        }
    }
    public void TakeDamage(int Damage)
    {
        Debug.Log("taking damage");
        curHealth = curHealth - Damage;
    }
}
