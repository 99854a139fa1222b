/*
 * Handles character selection for one player, reading axes whose names end in playerNum. Vertical
 * input steps classIndex once per press, using the stick or the keyboard axis when the stick reads
 * zero. The index wraps around mySprites and sets both the class and the sprite, and it cannot
 * change while the player is ready. Each Jump press toggles ready, plays a select or unselect
 * sound, and shows the sheen while ready.
 */
using UnityEngine;

public class PlayerSelect : MonoBehaviour
{
    public PlayerManager.characterClass myClass;
    int classIndex;
    public int playerNum;
    bool scrolledClass = false;
    public bool ready;
    bool hitReady;
    public Sprite[] mySprites;
    SpriteRenderer myRenderer;
    public AudioClip selectPlayer, unselectPlayer, switchPlayer;
    public GameObject mySheen;
    // Use this for initialization
    void Start ()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        // Only wizard maps to index 1; every other starting class leaves the index at 0.
        if (myClass == PlayerManager.characterClass.wizard)
            classIndex = 1;
    }
	
    // Update is called once per frame
    void Update ()
    {
        float vAxis = Input.GetAxis("Vertical" + playerNum);

        if (vAxis == 0)
            vAxis = Input.GetAxis("KeyVer" + playerNum);
        if (vAxis != 0 && !ready)
        {
            // scrolledClass makes a held axis step only once; it clears when the axis returns to
            // zero or the player is ready.
            if (!scrolledClass)
            {
                if (vAxis > 0)
                    classIndex++;
                else
                    classIndex--;

                // With four sprites, moving up from index 3 wraps to 0, and moving down from 0
                // wraps to 3.
                if (classIndex >= mySprites.Length)
                    classIndex = 0;
                if (classIndex < 0)
                    classIndex = mySprites.Length - 1;

                SfxInstancer.instance.SpawnSfx(switchPlayer, transform, 1);
            }
            scrolledClass = true;

            switch (classIndex)
            {
                case 0:
                    myClass = PlayerManager.characterClass.knight;
                    break;

                case 1:
                    myClass = PlayerManager.characterClass.wizard;
                    break;

                case 2:
                    myClass = PlayerManager.characterClass.rouge;
                    break;

                case 3:
                    myClass = PlayerManager.characterClass.monk;
                    break;

            }
            myRenderer.sprite = mySprites[classIndex];
        }
        else
            scrolledClass = false;

        if (Input.GetAxis("Jump" + playerNum) > 0)
        {
            // hitReady makes a held Jump toggle ready only once, until the axis is released.
            if (!hitReady)
            {
                ready = !ready;

                if (ready)
                {
                    SfxInstancer.instance.SpawnSfx(selectPlayer, transform, 1);
                    mySheen.SetActive(true);
                }
                else
                {
                    SfxInstancer.instance.SpawnSfx(unselectPlayer, transform, 1);
                    mySheen.SetActive(false);
                }
            }
            hitReady = true;
        }
        else
            hitReady = false;
    }
}
