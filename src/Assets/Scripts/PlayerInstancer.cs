/*
 * Turns the list of ready player selections into spawned characters at fixed spawn points, and is
 * reached through a static instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInstancer : MonoBehaviour
{
    public Transform[] instancePoints;
    public GameObject wizard, knight, rouge, monk;
    public static PlayerInstancer instance;

    
    // Use this for initialization
    void Awake ()
    {
        // The last PlayerInstancer to wake becomes the one that PlayerManager calls after the
        // scene loads.
        instance = this;
    }

    public void Spawn(List<PlayerSelect> classesToLoad)
    {
        for(int i = 0; i < classesToLoad.Count; i++)
        {
            // Wizard is the fallback prefab.
            GameObject characterPrefab = wizard;
            switch (classesToLoad[i].myClass)
            {
                case PlayerManager.characterClass.knight:
                    characterPrefab = knight;
                    break;
                case PlayerManager.characterClass.wizard:
                    characterPrefab = wizard;
                    break;
                case PlayerManager.characterClass.rouge:
                    characterPrefab = rouge;
                    break;
                case PlayerManager.characterClass.monk:
                    characterPrefab = monk;
                    break;
            }
            // The i-th selection uses the i-th spawn point; selections beyond the number of points
            // are skipped.
            if (i < instancePoints.Length)
            {
                GameObject character = Instantiate(characterPrefab, instancePoints[i].position, Quaternion.identity);         
                // playerNum picks which input axes the spawned Player reads.
                character.GetComponent<Player>().playerNum = classesToLoad[i].playerNum;
            }
        }
    }
}
