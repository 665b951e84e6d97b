using System.Collections.Generic;
using UnityEngine;

//This script controls generation of terrain and obstacles

public class MapGenerator : MonoBehaviour
{

    //TESTING
    public static MapGenerator instance;


    //ACTUAL POZ OF NEXT FLOOR
    public float actualPosZ = 10.0f;

    //HARVEST POZ -> if some object more far than this pos then she will disappear
    public float harvestPosZ =-50f;
    /// <summary>
    /// Starts equal to harvestPosZ, so nothing is harvested until harvestPosZ is changed from
    /// outside.
    /// </summary>
    public float lastHarvestPosZ =-50f;

    //bool for ryb (testing)
    public bool ryb = false;

    //after this number will spawn obstacle
    public int obstaclesSpawn = 3;
    
    //counter for obstacles - spawn obstacle spawn when (counForObstacle == obstaclesSpawn)
    public int countForObstacle = 0;

    //array of generated objects
    public List<GameObject> arrayOfObjects;

    void Awake()
    {
        instance = this;
    }
    //Spawn floors at the start
    void Start()
    {
        // Floors are 10 apart from z 10, so 15 floors cover z 10 to 150 and leave actualPosZ at
        // 160.
        for (int i=0; i<15; i++)
        {
            SpawnFloor();
        }
    }

    
    void Update()
    {
        //TESTING
        if (ryb)
        {
            SpawnFloor();
        }

        //update only when harvest position changes
        //actual pos give us next harvestPos
        if (lastHarvestPosZ != harvestPosZ)
        {
            lastHarvestPosZ = harvestPosZ;
            // Runs once per change of harvestPosZ, not every frame.
            CheckForHarvest();
        }
    }

    //Function to help us see where is next obstacle
    public void SetTransparentHelper()
    {
        //For every array
        for(int i=0; i<=arrayOfObjects.Count-1; i++)
        {
            //search here for closest obstacle and set it for specifit position
            if(arrayOfObjects[i].tag == "Obstacle" && Player.instance.rb.GetComponent<Transform>().position.z < arrayOfObjects[i].transform.position.z - 0.5f)
            {
                // Keeps the player's x and y and takes only the obstacle's z.
                Vector3 newPosition = new Vector3(Player.instance.rb.GetComponent<Transform>().position.x, Player.instance.transform.position.y, arrayOfObjects[i].transform.position.z);

                //Set position for CastQuad
                Player.instance.CastQuad.transform.position = newPosition;

                // Obstacles are added with growing z, so the first match in list order is the
                // nearest one ahead of the player.
                break;
            }
        }
    }

    //Game reset - delete all obstacles (when you back from Game to ButtonScreen)
    public void DeleteObstacles()
    {
        //delete obstacles 
        for (int i = arrayOfObjects.Count - 1; i >= 0; i--)
        {
            // Backward loops let RemoveAt run without skipping the next item.
            if (arrayOfObjects[i].tag == "Obstacle")
            {
                arrayOfObjects[i].SetActive(false);
                arrayOfObjects.RemoveAt(i);
            }
        }

        //delete other objects
        for (int i = arrayOfObjects.Count - 1; i >= 0; i--)
        {
            //If actual object is more far than before expected harvest poz then delete object and spawn new floor
            if (arrayOfObjects[i].transform.position.z<harvestPosZ + 10)
            {
                // Second pass also clears anything within 10 units ahead of the harvest line, and
                // replaces each cleared floor.
                bool wasFloor = arrayOfObjects[i].tag == "Floor";

                arrayOfObjects[i].SetActive(false);

                arrayOfObjects.RemoveAt(i);

                if(wasFloor)
                {
                    // The new floor is appended past index i, so this backward loop never visits
                    // it.
                    SpawnFloor();
                }
            }
        }
    }



    //Delete object
    private void CheckForHarvest()
    {
        //For every array in game
        for (int i = arrayOfObjects.Count - 1; i >= 0; i--)
        {
            //If actual object is more far than before expected harvest poz then delete object and spawn new floor
            if (arrayOfObjects[i].transform.position.z<harvestPosZ)
            {
                bool wasFloor = arrayOfObjects[i].tag == "Floor";

                arrayOfObjects[i].SetActive(false);

                arrayOfObjects.RemoveAt(i);

                if(wasFloor)
                {
                    SpawnFloor();
                }
            }
        }
    }

    //Spawn floor
    private void SpawnFloor()
    {
        GameObject spawnedFloor = ObjectPooler.instance.SpawnFromPool("Floor", new Vector3(0f,0,actualPosZ), Quaternion.identity);

        // Null when the floor pool has no free object; then the counter, actualPosZ and list stay
        // unchanged.
        if (spawnedFloor)
        {
            //spawn obstacle
            countForObstacle++;
            if (obstaclesSpawn == countForObstacle)
            {
                // Called before actualPosZ moves on, so the obstacle shares the z of the floor
                // just placed. With obstaclesSpawn 3, every third floor gets one.
                SpawnObstacle();

                //reset counter to 0
                countForObstacle = 0;
            }
            spawnedFloor.transform.parent = gameObject.transform;

            actualPosZ += 10f;

            arrayOfObjects.Add(spawnedFloor);
        }
    }

    //Spawn obstacle
    private void SpawnObstacle()
    {
        //choice one of the object
        int randomObstacle = Random.Range(0, 3);

        //variable for spawned object
        GameObject spawnedObject = null;

        //spawn object and save it in spawnedObject
        if (randomObstacle == 0) {
            // Random.Range with ints excludes the upper bound, so only 0, 1 and 2 occur.
            spawnedObject = ObjectPooler.instance.SpawnFromPool("obsLow", new Vector3(0f, 0, actualPosZ), Quaternion.identity);
        }
        else if (randomObstacle == 1) {
            spawnedObject = ObjectPooler.instance.SpawnFromPool("obsMid", new Vector3(0f, 0, actualPosZ), Quaternion.identity);
        }
        else if (randomObstacle == 2) {
            spawnedObject = ObjectPooler.instance.SpawnFromPool("obsHigh", new Vector3(0f, 0, actualPosZ), Quaternion.identity);
        }

        //no free object in the pool -> no obstacle this time
        if (!spawnedObject){return;}

        //set every instance of children at the spanwed object to active
        foreach(Transform ch in spawnedObject.transform)
        {
            // Every direct child of a pooled obstacle is switched back on at each spawn.
            ch.gameObject.SetActive(true);
        }

        //add object to the array
        arrayOfObjects.Add(spawnedObject);

        SetTransparentHelper();
    }


}
