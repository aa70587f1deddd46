/*
 * Enemy subclass with no members; all of its behavior comes from Enemy.
 */
using UnityEngine;

public class Reflector : Enemy {

}
