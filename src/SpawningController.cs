/*
 * Picks and spawns one random special pickup. specialsSpawn lists spawner objects, each with an
 * enabled flag, and the Set methods toggle that flag by matching the spawner's object name.
 * specialSpawn gathers the enabled entries, removes every object tagged "Special", picks one entry
 * at random and calls CreateObject on the component whose type matches the name. Names other than
 * "SuperSpeedSpawn", "SpecialThrowSpawn" and "SlowMoSpawn" are never toggled or spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawningController : MonoBehaviour {

    public GameObject coinSpawn;
    public GameObjectSpawm[] specialsSpawn;
    /// <summary>
    /// Rebuilt on each specialSpawn call, so anything added from outside is discarded.
    /// </summary>
    public List<GameObject> randomSpawn = new List<GameObject>();

	// Use this for initialization
	void Start () {

    }
	
    /// <summary>
    /// Matching uses the GameObject name, so a spawner responds only if its object is named exactly
    /// "SuperSpeedSpawn". Entries without an object are skipped.
    /// </summary>
    public void SetSuperSpeed(bool enabled)
    {
        foreach (GameObjectSpawm spawn in specialsSpawn)
        {
            if (spawn.specialSpawn)
            {
                if (spawn.specialSpawn.name == "SuperSpeedSpawn")
                {
                    spawn.enabled = enabled;
                }
            }
        }
    }

    /// <summary>
    /// Same name matching, for the "SpecialThrowSpawn" entry.
    /// </summary>
    public void SetSpecialThrow(bool enabled)
    {
        foreach (GameObjectSpawm spawn in specialsSpawn)
        {
            if (spawn.specialSpawn)
            {
                if (spawn.specialSpawn.name == "SpecialThrowSpawn")
                {
                    spawn.enabled = enabled;
                }
            }
        }
    }

    /// <summary>
    /// Same name matching, for the "SlowMoSpawn" entry.
    /// </summary>
    public void SetSlowMo(bool enabled)
    {
        foreach (GameObjectSpawm spawn in specialsSpawn)
        {
            if (spawn.specialSpawn)
            {
                if (spawn.specialSpawn.name == "SlowMoSpawn")
                {
                    spawn.enabled = enabled;
                }
            }
        }
    }

    [System.Serializable]
    public class GameObjectSpawm
    {
        public GameObject specialSpawn;
        public bool enabled = true;
    }
    
    public void specialSpawn()
    {
        randomSpawn.Clear();

        foreach (GameObjectSpawm spawn in specialsSpawn)
        {
            // Only entries that have an object and are enabled count; for example, three spawners
            // with slow motion disabled leave two candidates.
            if(spawn.specialSpawn && spawn.enabled == true)
            {
                randomSpawn.Add(spawn.specialSpawn);
            }
        }
        
        // Existing specials are removed before the new one is created, so the new pickup doesn't
        // join earlier ones tagged "Special".
        DestroySpecialObject();

        // The int overload of Random.Range excludes the upper bound, so each candidate has an
        // equal chance; with two candidates the index is 0 or 1.
        GameObject randomObject = randomSpawn[Random.Range(0, randomSpawn.Count)]; 
        if (randomObject.name == "SuperSpeedSpawn")
        {
            randomObject.GetComponent<SuperSpeedSpawn>().CreateObject();
        }
        if (randomObject.name == "SpecialThrowSpawn")
        {
            randomObject.GetComponent<SpecialThrowSpawn>().CreateObject();
        }
        if (randomObject.name == "SlowMoSpawn")
        {
            randomObject.GetComponent<SlowMoSpawn>().CreateObject();
        }
    }

    private void DestroySpecialObject()
    {
        GameObject[] specialObjects = GameObject.FindGameObjectsWithTag("Special");
        foreach (GameObject specialObject in specialObjects)
        {
            Destroy(specialObject);
        }
    }
}
