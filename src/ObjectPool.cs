/*
 * Holds a named queue of pre-made, inactive objects for each entry in pools, built in Start. Awake
 * stores the component in the static Instance for other scripts. SpawnFromPool takes the oldest
 * object, activates and places it, then puts it back at the end, so objects are reused in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool Instance;
    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolsDictionary;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
        poolsDictionary = new Dictionary<string, Queue<GameObject>>();
        foreach (Pool pool in pools)
        {
            Queue<GameObject> objpool = new Queue<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                GameObject newobj = Instantiate(pool.prefab);
                newobj.SetActive(false);
                objpool.Enqueue(newobj);

            }
            // Dictionary.Add throws if two pools share a name.
            poolsDictionary.Add(pool.name, objpool);
        }
    }
    public GameObject SpawnFromPool(string name , Vector3 position, Quaternion rotation)
    {
        if (!poolsDictionary.ContainsKey(name))
        {
            Debug.LogError("error");
            return null;
        }
        // Dequeue throws on a pool whose size was 0; an object still in use is handed out again
        // once every other one has been used.
        GameObject obj = poolsDictionary[name].Dequeue();
        obj.SetActive(true);
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        poolsDictionary[name].Enqueue(obj);
        return obj;
    }
    [System.Serializable]
    public class Pool
    {
        public string name;
        public GameObject prefab;
        public int size;
    }
}
