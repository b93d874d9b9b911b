/*
 * Uses CommonTJ2's Tapjoy behaviour unchanged, adding no members of its own.
 */
using UnityEngine;


public class AndroidTJ: CommonTJ2 {
}
