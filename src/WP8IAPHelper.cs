/*
 * Empty component class with no fields or methods.
 */
using UnityEngine;

public class WP8IAPHelper : MonoBehaviour
{
}
