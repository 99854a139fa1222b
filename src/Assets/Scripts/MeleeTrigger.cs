/*
 * Stores the strength of a melee hit, which enemies read through GetStrength. SetStrength computes
 * it as baseStrength times a factor, with minStrength as a floor, and plays a swing clip matching
 * that strength.
 */
using UnityEngine;

public class MeleeTrigger : MonoBehaviour
{
    public float baseStrength, minStrength;
    float strength;
    public AudioClip[] weakSwings, midSwings, strongSwings;
    public float midStrengthCutoff, upperStrengthCutoff;
    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    public void SetStrength(float f)
    {
        strength = baseStrength * f;
        if (strength < minStrength)
            strength = minStrength;
        // Above upperStrengthCutoff a strong swing plays with 1, above midStrengthCutoff a mid
        // swing with 0.8, otherwise a weak swing with 0.6; cutoffs 5 and 10 with strength 7 pick a
        // mid swing.
        if (strength > midStrengthCutoff) {
            if (strength > upperStrengthCutoff) {
                SfxInstancer.instance.SpawnSfx (strongSwings [Random.Range (0, strongSwings.Length)], transform, 1);
            } else
                SfxInstancer.instance.SpawnSfx (midSwings [Random.Range (0, midSwings.Length)], transform, 0.8f);
        } else
            SfxInstancer.instance.SpawnSfx (weakSwings [Random.Range (0, weakSwings.Length)], transform, 0.6f);
    }

    public float GetStrength()
    {
        return strength;
    }
}
