/*
 * An Enemy subclass that adds no members or overrides.
 */
using UnityEngine;

public class Immortal : Enemy
{

}
