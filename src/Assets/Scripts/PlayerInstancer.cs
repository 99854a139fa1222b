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
        instance = this;
    }

    public void Spawn(List<PlayerSelect> cc)
    {
        for(int i = 0; i < cc.Count; i++)
        {
            GameObject c = wizard;
            switch (cc[i].myClass)
            {
                case PlayerManager.characterClass.knight:
                    c = knight;
                    break;
                case PlayerManager.characterClass.wizard:
                    c = wizard;
                    break;
                case PlayerManager.characterClass.rouge:
                    c = rouge;
                    break;
                case PlayerManager.characterClass.monk:
                    c = monk;
                    break;
            }
            if (i < instancePoints.Length)
            {
                GameObject cci = Instantiate(c, instancePoints[i].position, Quaternion.identity);         
                cci.GetComponent<Player>().playerNum = cc[i].playerNum;
            }
        }
    }
}
