/*
 * Gives each cloud a random sprite from cloudShapes and a random horizontal speed from speedRange,
 * moves it by that speed every frame, and destroys it once its x drops below -60.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public Sprite[] cloudShapes;
    public Vector2 speedRange;
    float speed;
    // Use this for initialization
    void Start ()
    {
        GetComponent<SpriteRenderer> ().sprite = cloudShapes [Random.Range (0, cloudShapes.Length)];
        speed = Random.Range (speedRange.x, speedRange.y);
    }
	
    // Update is called once per frame
    void Update ()
    {
        Vector3 pos = transform.position;
        pos.x += speed * Time.deltaTime;
        transform.position = pos;
        if (pos.x < -60)
            Destroy (gameObject);
    }
}
