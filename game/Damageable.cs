/*
 * Base for hit zones; each subclass decides how the damage from a hit is applied.
 */
using UnityEngine;

public abstract class Damageable : MonoBehaviour
{
    public abstract void Hit(int damage);
}
