/*
 * On the selection screen, waits for a ready player to press Start, then gathers every ready
 * selection, loads the main scene and passes the list to PlayerInstancer once that scene has
 * loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour
{
    List<PlayerSelect> classesToLoad = new List<PlayerSelect>();
    public enum characterClass { knight, wizard, rouge, monk};
    public PlayerSelect[] playerSelects;
    // Use this for initialization
    void Start ()
    {
        
    }
	
    // Update is called once per frame
    void Update ()
    {
        bool transition = false;
        for (int i = 0; i < playerSelects.Length; i++) {
            // Start counts only from a player whose selection is ready; the axis index matches the
            // array index.
            if (Input.GetAxis ("Start" + i) > 0 && playerSelects [i].ready)
                transition = true;
        }

        if (transition) {
            for (int i = 0; i < playerSelects.Length; i++) {
                if (playerSelects [i].ready)
                    classesToLoad.Add (playerSelects [i]);
            }
            SceneManager.LoadScene ("main");
			
            // Subscribing right after LoadScene still catches the event, because the load
            // completes on a later frame.
            SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        }
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Unsubscribing first means the spawn happens only for this load.
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        // The event fires after the loaded scene's Awake calls, so PlayerInstancer.instance refers
        // to that scene's spawner.
        PlayerInstancer.instance.Spawn(classesToLoad);
    }
}
