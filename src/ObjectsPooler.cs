using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a queue of ready copies for each pooled tag; copies are reused in turn instead of being
/// created and destroyed during play.
/// </summary>
public class ObjectsPooler : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public static ObjectsPooler instance;

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The copies are made once every Awake has run, so their OnEnable finds the other singletons.
    /// </summary>
    void Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    public GameObject InstantiatePooledObject(string tag, Vector3 position, Quaternion rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + " doesn't exist.");
            return null;
        }

        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;
        objectToSpawn.SetActive(true);
        poolDictionary[tag].Enqueue(objectToSpawn);

        return objectToSpawn;
    }

    public GameObject InstantiateAndDeactivatePooledObject(string tag, Vector3 position, Quaternion rotation, float time)
    {
        GameObject objectToSpawn = InstantiatePooledObject(tag, position, rotation);
        StartCoroutine(Deactivate(objectToSpawn, time));
        return objectToSpawn;
    }

    IEnumerator Deactivate(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }
}
