/*
 * Public GameObject fields that Unity serializes, holding a bullet, a fire effect and six hit,
 * death and heal effect objects.
 */
using UnityEngine;

public class VariableScript : MonoBehaviour
{
    public GameObject objBullet;
    public GameObject fireEffect;

    public GameObject parBulletHit;
    public GameObject parAlienDeath;
    public GameObject parAlienHit;
    public GameObject parPlayerDeath;
    public GameObject parPlayerHit;
    public GameObject parHealEffect;
}
