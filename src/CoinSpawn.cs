/*
 * Spawns one coin prefab for the named opponent and removes objects tagged Destroy.
 */
using UnityEngine;

public class CoinSpawn : MonoBehaviour
{
    public Transform[] spawnPoint;
    public GameObject[] coins;

    public void CreateCoins(string opponent)
    {
        int x = 0;

        // Opponents 1 to 4 map to indices 0 to 3, and opponents 5 to 8 reuse the same four. For
        // example, "Opponent 6" gives 1, and any other name keeps index 0.
        switch (opponent)
        {            
            case "Opponent 1": //Coin1
                x = 0;
                break;
            case "Opponent 2": //Coin2
                x = 1;
                break;
            case "Opponent 3": //Coin3
                x = 2;
                break;
            case "Opponent 4": //Coin4
                x = 3;
                break;
            case "Opponent 5": //Coin1
                x = 0;
                break;
            case "Opponent 6": //Coin2
                x = 1;
                break;
            case "Opponent 7": //Coin3
                x = 2;
                break;
            case "Opponent 8": //Coin4
                x = 3;
                break;
                       
        }
        // The same index picks both the prefab and its spawn point, so coins and spawnPoint must
        // be paired by position and hold at least four entries.
        Instantiate(coins[x], spawnPoint[x].position, spawnPoint[x].rotation);
    }

    public void DestroyCoins()
    {
        // Collects every active object in the scene carrying the Destroy tag.
        GameObject[] destroyCoins = GameObject.FindGameObjectsWithTag("Destroy");

        foreach (GameObject destroy in destroyCoins)
            GameObject.Destroy(destroy);
        
    }
}
