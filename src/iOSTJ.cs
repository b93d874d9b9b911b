/*
 * Adds no members; behaves exactly as CommonTJ2, which it extends.
 */
using UnityEngine;


public class iOSTJ: CommonTJ2 {

}
