using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This script is created to make Object Pooling (since we load all objects at game start in file -> not while in game)
public class ObjectPooler : MonoBehaviour
{
    //Create instance (make static to easy pass from other scripts)
    public static ObjectPooler instance;


    //Create new pool for object name tag(the same as in Dictionary), object prefab (the same as in Dictionary) and size in pool
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;

    }

    //List is created to have easy pass from Inspector for object in game
    public List<Pool> pools;


    //dictionary create for easy object passing (for spawn script too)
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    //Init instance at the start
    private void Awake()
    {
        //check if instance already exists

        if (instance != null)
        {
            // A second pooler keeps the first as instance and builds no pools of its own.
            Debug.Log("One instance of ObjectPooler is already using");
            return;
        }

        instance = this;

        //call function of Object Pooling
        InitObjectPooling();
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    //Initialize Object Pooling
    private void InitObjectPooling()
    {
        //At the start of the game, initiaize Dictionary
        poolDictionary=new Dictionary<string, Queue<GameObject>>();

        //For every object in List
        foreach(Pool pool in pools)
        {
            //Create new Queue
            Queue<GameObject> objectPool = new Queue<GameObject>();

            //spawn gameObject for set size and save it into the Queue
            for (int i=0; i<pool.size; i++)
            {
                // Objects are created inactive; activeSelf then marks whether one is in use.
                GameObject sp = Instantiate(pool.prefab);
                sp.transform.parent = gameObject.transform;
                sp.SetActive(false);
                
                objectPool.Enqueue(sp);
            }

            //save in dictionary for future looking for an object
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    //To spawn some objects, use this function (For checking if object exits, for spawnFromPool in other scripts) -> it will return gameObject which we can set for some position
    public GameObject SpawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        //check if exists
        if (!poolDictionary.ContainsKey(tag)){return null;}

        // A pool of size 0 has an empty queue, and Dequeue throws here. Only the front object is
        // checked, so while it is active no spawn succeeds for this tag, even if others are free.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();

        //still used in the scene -> put it back to the queue
        if (objectToSpawn.activeSelf){poolDictionary[tag].Enqueue(objectToSpawn); return null;}

        //set active and parameters for object
        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;

        //enqueue the object to end of the queue
        poolDictionary[tag].Enqueue(objectToSpawn);

        // The object stays in the queue; callers free it with SetActive(false) so it can be reused
        // later.
        return objectToSpawn;
    }

}
